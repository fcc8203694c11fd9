using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Text;
using Lorvitor.ComponentModel;

namespace BraneRix.DataEngine.BrarovanFileFormat
{
	/// <summary>
	/// Written from its callers (EBMLoader) and the layout EBMExport writes: the file header's kind.
	/// FixedWidth files carry four-byte chunk ids, Unknown (older) ones one-byte ids.
	/// </summary>
	internal sealed class NamedSlot
	{
		public enum SlotKind { Unknown, FixedWidth }

		private readonly string name;
		private readonly SlotKind kind;

		public NamedSlot(string name, SlotKind kind)
		{
			this.name = name;
			this.kind = kind;
		}

		public string Name() { return name; }
		public SlotKind Kind() { return kind; }
	}

	/// <summary>
	/// Written from its callers: one chunk of an EBM file, its id (EBMDefs), the offset of its payload and the payload's length.
	/// </summary>
	internal sealed class ChunkHeader
	{
		private readonly uint id;
		private readonly long offset;
		private readonly uint size;

		public ChunkHeader(uint id, long offset, uint size)
		{
			this.id = id;
			this.offset = offset;
			this.size = size;
		}

		public uint Id() { return id; }
		public long Offset() { return offset; }
		public uint Size() { return size; }
	}

	/// <summary>
	/// Written from EBMLoader's calls and EBMExport's layout: reads the payloads of an EBM file's chunks.
	/// The names are the callers' (EBMLoader notes that they do not match the fields they feed): ReadAuthor gives the
	/// calibration unit, ReadFullName the signal type, ReadLabel the channel name, ReadGain the sampling rate,
	/// ReadUnitScale the unit gain, ReadSource the calibration function, ReadEnabledFlag whether samples are signed,
	/// ReadChannelIndex the 16-bit data mask, ReadDescription the subject's name and ReadSecondaryNote the subject's id.
	/// A value whose chunk is missing is empty (numbers 0, the mask 0xFFFF, signed true).
	/// </summary>
	internal sealed class EbmReader
	{
		private readonly BinaryReader reader;
		private readonly List<ChunkHeader> chunks;

		public EbmReader(BinaryReader reader, List<ChunkHeader> chunks)
		{
			this.reader = reader;
			this.chunks = chunks;
		}

		private byte[] Payload(uint id)
		{
			var chunk = chunks.FirstOrDefault(c => c.Id() == id);
			return chunk == null ? null : Payload(chunk);
		}

		private byte[] Payload(ChunkHeader chunk)
		{
			reader.BaseStream.Seek(chunk.Offset(), SeekOrigin.Begin);
			return reader.ReadBytes((int)chunk.Size());
		}

		private string Text(uint id)
		{
			var bytes = Payload(id);
			return bytes == null ? string.Empty : Encoding.UTF8.GetString(bytes).TrimEnd('\0');
		}

		public string ReadAuthor() { return Text(EBMDefs.BrarovanCalibrationUnit); }

		public string ReadFullName()
		{
			return SignalType.Parse(Text(EBMDefs.InputMainType), Text(EBMDefs.InputSubType), Text(EBMDefs.InputReference)).FullType;
		}

		public string ReadLabel() { return Text(EBMDefs.BrarovanChannelName); }

		public double ReadGain()
		{
			var rate = Payload(EBMDefs.BrarovanDoubleSamplingRate);
			if (rate != null && rate.Length >= 8)
				return BitConverter.ToDouble(rate, 0);
			rate = Payload(EBMDefs.BrarovanSamplingRate);
			return rate != null && rate.Length >= 4 ? BitConverter.ToUInt32(rate, 0) : 0;
		}

		/// <summary>The unit gain is stored in steps of 1e-9 (EBMExport.WriteSignalInfo).</summary>
		public double ReadUnitScale()
		{
			var gain = Payload(EBMDefs.BrarovanUnitGain);
			return gain != null && gain.Length >= 4 ? BitConverter.ToUInt32(gain, 0) * 1e-9 : 0;
		}

		public string ReadSource() { return Text(EBMDefs.BrarovanCalibrationFunction); }

		public bool ReadEnabledFlag()
		{
			var flag = Payload(EBMDefs.BrarovanSignedData);
			return flag == null || flag.Length == 0 || flag[0] != 0;
		}

		public ushort ReadChannelIndex()
		{
			var mask = Payload(EBMDefs.BrarovanDataMask16bit);
			return mask != null && mask.Length >= 2 ? BitConverter.ToUInt16(mask, 0) : (ushort)0xFFFF;
		}

		public string ReadDescription() { return Text(EBMDefs.BrarovanSubjectName); }

		public string ReadSecondaryNote() { return Text(EBMDefs.BrarovanSubjectID); }

		/// <summary>The first time chunk's time (the start of the file's first session).</summary>
		public DateTime ReadTimestamp()
		{
			var chunk = chunks.First(c => c.Id() == EBMDefs.BrarovanTime);
			reader.BaseStream.Seek(chunk.Offset(), SeekOrigin.Begin);
			return EBMLoader.ReadTimestamp(reader);
		}

		/// <summary>Each data chunk with the time of the time chunk before it: one session each.</summary>
		public List<KeyValuePair<DateTime, ChunkHeader>> IndexByTime()
		{
			var sessions = new List<KeyValuePair<DateTime, ChunkHeader>>();
			DateTime? time = null;
			foreach (var chunk in chunks)
			{
				if (chunk.Id() == EBMDefs.BrarovanTime)
				{
					reader.BaseStream.Seek(chunk.Offset(), SeekOrigin.Begin);
					time = EBMLoader.ReadTimestamp(reader);
				}
				else if (chunk.Id() == EBMDefs.BrarovanData && time.HasValue)
				{
					sessions.Add(new KeyValuePair<DateTime, ChunkHeader>(time.Value, chunk));
					time = null;
				}
			}
			return sessions;
		}

		/// <summary>The payloads of the event chunks.</summary>
		public List<byte[]> ReadMarkers()
		{
			return chunks.Where(c => c.Id() == EBMDefs.BrarovanEvent).Select(Payload).ToList();
		}
	}
}
