/*
 * Collects payload bytes for one channel and timestamp and writes them as one record: a 256
 * marker, the channel, the timestamp, the byte count and then the bytes. This is the layout that
 * SignalFileReader.IndexBlocks walks.
 */
using System.Collections.Generic;
using System.IO;

internal sealed class DataRecord
{
	private int channel;

	private uint timestamp;

	private List<byte> data = new List<byte>();

	public DataRecord(int channel, uint timestamp)
	{
		this.channel = channel;
		this.timestamp = timestamp;
	}

	public int GetChannel()
	{
		return this.channel;
	}

	public uint GetTimestamp()
	{
		return this.timestamp;
	}

	public bool AppendBytes(byte[] bytes)
	{
		if (bytes != null && bytes.Length > 0)
		{
			this.data.AddRange(bytes);
		}
		return false;
	}

	internal void WriteRecord(BinaryWriter writer)
	{
		// When no bytes were appended, nothing is written, so empty records never reach the
		// stream.
		if (this.data.Count > 0)
		{
			writer.Write((short)256);
			writer.Write(this.channel);
			writer.Write(this.timestamp);
			writer.Write(this.data.Count);
			writer.Write(this.data.ToArray());
		}
	}
}
