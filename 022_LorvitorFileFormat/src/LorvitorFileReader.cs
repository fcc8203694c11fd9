/*
 * Parses the header of a tagged binary signal file. After a three-byte ASCII signature and a
 * version byte, ReadHeader reads records made of a 16-bit tag and a 16-bit size into a
 * LorvitorHeader, until tag 256 marks where the data begins. Tag 16 payloads are nested tagged
 * lists. ParseSignalInfo turns them into per-channel signal info and cuts text fields at their
 * first zero byte through GetTerminatedLength.
 */
using BraneRix.ComponentModel;
using BraneRix.DataEngine.LorvitorFileFormat;
using System;
using System.Collections.Generic;
using System.IO;
using System.Text;

internal sealed class LorvitorFileReader
{
	internal static bool IsLorvitorFile(BinaryReader reader)
	{
		byte[] value = reader.ReadBytes(3);
		string @string = Encoding.ASCII.GetString(value);
		bool result;
		if (@string != EmbeddedStrings.Lookup(1315342024))
		{
			result = false;
		}
		else
		{
			int version = reader.ReadByte();
			// Rewinds to the start so the same reader can be handed to ReadHeader, which reads the
			// signature again.
			reader.BaseStream.Seek(0L, SeekOrigin.Begin);
			result = (version < 3 || version > 20);
		}
		return result;
	}

	internal static LorvitorHeader ReadHeader(BinaryReader reader)
	{
		byte[] value = reader.ReadBytes(3);
		string @string = Encoding.ASCII.GetString(value);
		if (@string != EmbeddedStrings.Lookup(1315342024))
		{
			// A wrong signature yields null rather than an exception, so callers must check the
			// result.
			return null;
		}
		int version = reader.ReadByte();
		// Keyed by channel number, so Signals comes out sorted by channel. Add throws on a
		// repeated channel number, which ends header parsing at that point.
		SortedList<int, LorvitorSignalInfo> sortedList = new SortedList<int, LorvitorSignalInfo>();
		LorvitorHeader lorvitorHeader = new LorvitorHeader();
		lorvitorHeader.Version = version;
		// A read failure anywhere in the loop, such as a truncated file, is swallowed, and the
		// header keeps whatever was parsed before it.
		try
		{
			// Parsing continues while at least 8 bytes remain, or until tag 256 is met.
			while (reader.BaseStream.Position < reader.BaseStream.Length - 7L)
			{
				short tag = reader.ReadInt16();
				if (tag == 256)
				{
					lorvitorHeader.DataOffset = reader.BaseStream.Position;
					break;
				}
				ushort size = reader.ReadUInt16();
				switch (tag)
				{
					case 1:
						lorvitorHeader.HASH = Encoding.UTF8.GetString(reader.ReadBytes((int)size));
						break;
					case 2:
					{
						string startTime = Encoding.UTF8.GetString(reader.ReadBytes((int)size));
						lorvitorHeader.StartTime = startTime.CompactISOAsDateTime();
						break;
					}
					case 3:
						// Tags 3, 4, 6 and -32768 read a fixed-width value and ignore size, so
						// their size field must match that width for the following tags to stay
						// aligned.
						lorvitorHeader.NumDataRecords = reader.ReadInt32();
						break;
					case 4:
						lorvitorHeader.Duration = reader.ReadInt32();
						break;
					case 5:
						lorvitorHeader.Properties[EmbeddedStrings.Lookup(1315341963)] = Encoding.UTF8.GetString(reader.ReadBytes((int)size));
						break;
					case 6:
						lorvitorHeader.TimeStamp = reader.ReadUInt32();
						break;
					case -32768:
						lorvitorHeader.Properties[EmbeddedStrings.Lookup(1315342121)] = reader.ReadInt32();
						break;
					case -32767:
						lorvitorHeader.Properties[EmbeddedStrings.Lookup(1315342103)] = Encoding.UTF8.GetString(reader.ReadBytes((int)size));
						break;
					case 16:
					{
						// Duration is whatever tag 4 has set so far, so a tag 4 that appears after
						// this tag 16 does not reach this signal.
						LorvitorSignalInfo signalInfo = LorvitorFileReader.ParseSignalInfo(reader.ReadBytes((int)size), lorvitorHeader.Duration);
						if (!string.IsNullOrEmpty(signalInfo.SignalType))
						{
							sortedList.Add(signalInfo.ChannelNumber, signalInfo);
						}
						break;
					}
					case 4097:
						lorvitorHeader.Properties[EmbeddedStrings.Lookup(1315341943)] = Encoding.UTF8.GetString(reader.ReadBytes((int)size));
						break;
					case 4098:
						lorvitorHeader.Properties[EmbeddedStrings.Lookup(1315341921)] = Encoding.UTF8.GetString(reader.ReadBytes((int)size));
						break;
					case 4099:
						lorvitorHeader.Properties[EmbeddedStrings.Lookup(1315341903)] = Encoding.UTF8.GetString(reader.ReadBytes((int)size));
						break;
					case 4100:
						lorvitorHeader.Properties[EmbeddedStrings.Lookup(1315341882)] = Encoding.UTF8.GetString(reader.ReadBytes((int)size));
						break;
					case 4101:
						lorvitorHeader.Properties[EmbeddedStrings.Lookup(1315341856)] = Encoding.UTF8.GetString(reader.ReadBytes((int)size));
						break;
					case 4102:
						lorvitorHeader.Properties[EmbeddedStrings.Lookup(1315341839)] = Encoding.UTF8.GetString(reader.ReadBytes((int)size));
						break;
					case 4103:
						lorvitorHeader.Properties[EmbeddedStrings.Lookup(1315342325)] = Encoding.UTF8.GetString(reader.ReadBytes((int)size));
						break;
					default:
						// Unknown tags are skipped by their size, which keeps the stream aligned
						// on the next tag.
						if (size > 0)
						{
							reader.BaseStream.Seek((long)size, SeekOrigin.Current);
						}
						break;
				}
			}
		}
		catch (Exception)
		{
		}
		lorvitorHeader.Signals = new List<LorvitorSignalInfo>(sortedList.Values).ToArray();
		// For versions below 2 with no record count, the count is derived from the data size at 2
		// bytes per sample. For example, 9,000 bytes after DataOffset with 450 samples per record
		// give 9000 / (450 * 2) = 10 records.
		if (lorvitorHeader.Version < 2 && lorvitorHeader.NumDataRecords == 0 && lorvitorHeader.TotalSamplesInDataRecord() > 0)
		{
			lorvitorHeader.NumDataRecords = (int)((reader.BaseStream.Length - lorvitorHeader.DataOffset) / (lorvitorHeader.TotalSamplesInDataRecord() * 2));
		}
		return lorvitorHeader;
	}

	private static LorvitorSignalInfo ParseSignalInfo(byte[] data, double duration)
	{
		LorvitorSignalInfo lorvitorSignalInfo = new LorvitorSignalInfo(duration);
		MemoryStream input = new MemoryStream(data);
		BinaryReader binaryReader = new BinaryReader(input);
		// Entries inside a tag 16 payload use the same 16-bit tag and 16-bit size layout.
		while (input.Position < input.Length)
		{
			short tag = binaryReader.ReadInt16();
			ushort size = binaryReader.ReadUInt16();
			switch (tag)
			{
				case 128:
					lorvitorSignalInfo.ChannelNumber = binaryReader.ReadInt32();
					break;
				case 32:
				{
					byte[] labelBytes = binaryReader.ReadBytes((int)size);
					lorvitorSignalInfo.Label = Encoding.UTF8.GetString(labelBytes, 0, LorvitorFileReader.GetTerminatedLength(labelBytes));
					break;
				}
				case 80:
					lorvitorSignalInfo.Offset = binaryReader.ReadDouble();
					break;
				case 112:
					lorvitorSignalInfo.SamplesPerRecord = binaryReader.ReadInt32();
					break;
				case 96:
					lorvitorSignalInfo.Scale = binaryReader.ReadDouble();
					break;
				case 48:
				{
					byte[] signalTypeBytes = binaryReader.ReadBytes((int)size);
					lorvitorSignalInfo.SignalType = Encoding.UTF8.GetString(signalTypeBytes, 0, LorvitorFileReader.GetTerminatedLength(signalTypeBytes));
					break;
				}
				case 64:
				{
					byte[] unitBytes = binaryReader.ReadBytes((int)size);
					lorvitorSignalInfo.Unit = Encoding.UTF8.GetString(unitBytes, 0, LorvitorFileReader.GetTerminatedLength(unitBytes));
					break;
				}
				case 144:
					lorvitorSignalInfo.SamplingRate = binaryReader.ReadDouble();
					break;
				default:
					binaryReader.BaseStream.Position = binaryReader.BaseStream.Position + (long)size;
					break;
			}
		}
		return lorvitorSignalInfo;
	}

	/// <summary>
	/// Returns the index of the first zero byte, or the full length when there is none. For bytes
	/// 'A', 'B', 0, 0 it returns 2, so padding after the terminator is not decoded.
	/// </summary>
	private static int GetTerminatedLength(byte[] data)
	{
		for (int i = 0; i < data.Length; i++)
		{
			if (data[i] == 0)
			{
				return i;
			}
		}
		return data.Length;
	}
}
