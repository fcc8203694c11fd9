/*
 * Indexes the data area of a signal file once, at construction, grouping each record's payload
 * position, length and timestamp by channel. It then reads 2-byte samples from those positions on
 * request.
 */
using BraneRix.DataEngine.LorvitorFileFormat;
using System;
using System.Collections.Generic;
using System.IO;

internal sealed class SignalFileReader
{
	private readonly Dictionary<int, List<SignalRecord>> blocks;

	private readonly BinaryReader reader;

	private readonly LorvitorHeader header;

	private readonly object syncRoot;

	private bool isOpen;

	internal SignalFileReader(BinaryReader reader, LorvitorHeader header)
	{
		this.isOpen = true;
		this.blocks = new Dictionary<int, List<SignalRecord>>();
		this.syncRoot = new object();
		this.reader = reader;
		this.header = header;
		if (this.reader != null && this.header != null)
		{
			this.IndexBlocks();
		}
	}

	private void IndexBlocks()
	{
		// Each record is a 256 tag, a 32-bit channel, a timestamp and a length, followed by length
		// bytes. The first other tag, or a read past the end, stops indexing and keeps the records
		// found so far.
		this.reader.BaseStream.Seek(this.header.DataOffset, SeekOrigin.Begin);
		try
		{
			while (this.reader.BaseStream.Position < this.reader.BaseStream.Length)
			{
				short tag = this.reader.ReadInt16();
				if (tag != 256)
				{
					break;
				}
				int channel = this.reader.ReadInt32();
				uint timestamp = this.reader.ReadUInt32();
				int length = this.reader.ReadInt32();
				if (!this.blocks.ContainsKey(channel))
				{
					this.blocks.Add(channel, new List<SignalRecord>());
				}
				this.blocks[channel].Add(new SignalRecord(channel, this.reader.BaseStream.Position, length, timestamp));
				this.reader.BaseStream.Seek((long)length, SeekOrigin.Current);
			}
		}
		catch (Exception)
		{
		}
	}

	public void Close()
	{
		if (this.reader != null && this.isOpen)
		{
			this.isOpen = false;
			this.reader.Close();
		}
	}

	public int GetSignalCount()
	{
		return this.header.Signals.Length;
	}

	public SignalRecord[] GetBlocks(int channel)
	{
		SignalRecord[] result;
		if (!this.blocks.ContainsKey(channel))
		{
			result = new SignalRecord[0];
		}
		else
		{
			result = this.blocks[channel].ToArray();
		}
		return result;
	}

	public byte[] ReadSamples(SignalRecord record, long start, long count)
	{
		byte[] result;
		// The lock keeps one call's seek and read from interleaving with another call's.
		lock (this.syncRoot)
		{
			if (record == null)
			{
				result = new byte[0];
			}
			else
			{
				// Samples are 2 bytes each. A 100-byte record holds 50 samples, so start 40 with
				// count 20 yields 10 samples: 20 bytes read from the payload start plus 80. A
				// start past the end yields an empty array.
				long available = Math.Max(0L, Math.Min(count, record.Count() / 2 - start));
				this.reader.BaseStream.Seek(record.Position() + 2L * start, SeekOrigin.Begin);
				result = this.reader.ReadBytes((int)available * 2);
			}
		}
		return result;
	}
}
