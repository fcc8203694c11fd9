using System;
using System.Collections.Generic;

/// <summary>
/// Describes where the samples of one channel are stored in the file.
/// </summary>
internal sealed class SignalRecord
{
    long position;
    int count;
    uint byteSize;
    int index;

    /// <summary>
    /// To initialize a signal record.
    /// </summary>
    /// <param name="index">The index of the record.</param>
    /// <param name="position">The position inside the binary stream of the file.</param>
    /// <param name="count">The amount of samples in the record.</param>
    /// <param name="byteSize">The size of the record in bytes.</param>
    public SignalRecord(int index, long position, int count, uint byteSize)
    {
        this.index = index;
        this.count = count;
        this.position = position;
        this.byteSize = byteSize;
    }

    /// <summary>
    /// Gets the position of the stream where the channel data starts.
    /// </summary>
    public long Position()
    {
        return position;
    }

    public void SetPosition(long value)
    {
        position = value;
    }

    /// <summary>
    /// Gets the amount of channel samples in the record.
    /// </summary>
    public int Count()
    {
        return count;
    }

    public void SetCount(int value)
    {
        count = value;
    }

    /// <summary>
    /// Gets the size of the record in bytes.
    /// </summary>
    public uint ByteSize()
    {
        return byteSize;
    }

    public void SetByteSize(uint value)
    {
        byteSize = value;
    }

    public int Index()
    {
        return index;
    }
}

/// <summary>
/// OVERVIEW
/// 
/// A ChunkTracker collects the sample bytes of one channel into data records.
/// A new record starts with the first write and whenever the time stamp jumps
/// more than five sample intervals ahead of the expected time.
/// </summary>
internal sealed class ChunkTracker
{
    int channelId;
    DataRecord currentRecord;
    double expectedTime;
    double segmentStart;
    List<int> sampleCounts;
    List<double> durations;
    bool trimOverflow;
    int segmentIndex;
    List<DataRecord> records = new List<DataRecord>();
    double sampleInterval = 1d;

    public ChunkTracker(int channelId, double sampleInterval, bool trimOverflow)
    {
        this.channelId = channelId;
        this.sampleInterval = sampleInterval;
        durations = new List<double>();
        sampleCounts = new List<int>();
        segmentIndex = 0;
        this.trimOverflow = trimOverflow;
    }

    public int ChannelId()
    {
        return channelId;
    }

    public double Rate()
    {
        // Durations are in milliseconds, so the result is samples per second. With no positive
        // duration the result is Infinity or NaN.
        return 1000d * SumCounts() / SumDurations();
    }

    int SumCounts()
    {
        int total = 0;
        foreach (int i in sampleCounts)
        {
            if (i > 0)
            {
                total += i;
            }
        }
        return total;
    }

    double SumDurations()
    {
        double total = 0d;
        foreach (double d in durations)
        {
            if (d > 0d)
            {
                total += d;
            }
        }
        return total;
    }

    public int Total()
    {
        return SumCounts();
    }

    public bool Write(byte[] bytes, uint timestamp)
    {
        // Samples are two bytes each, and the timestamp marks the end of the chunk. For example,
        // with an interval of 4 and 10 samples at 1000, the chunk starts at 960 and is a gap if
        // 960 is more than 20 past expectedTime.
        if (currentRecord == null || IsGap(timestamp - bytes.Length / 2 * sampleInterval))
        {
            // Every new segment gets its own count and duration slot, so Rate ignores the time
            // between segments.
            StartRecord(timestamp);
            expectedTime = timestamp - bytes.Length / 2 * sampleInterval;
            segmentStart = timestamp - bytes.Length / 2 * sampleInterval;
            durations.Add(0d);
            sampleCounts.Add(0);
            segmentIndex = durations.Count - 1;
        }
        if (currentRecord != null)
        {
            if (trimOverflow)
            {
                sampleCounts[segmentIndex] = sampleCounts[segmentIndex] + bytes.Length / 2;
                durations[segmentIndex] = timestamp - segmentStart;
                // If the samples exceed the rounded duration divided by the interval, the last
                // sample is dropped. For example, 26 samples over 100 at an interval of 4 gives a
                // carry of 1, so 25 are kept. At most one sample is dropped per write.
                int carry = sampleCounts[segmentIndex] - (int)Math.Round(durations[segmentIndex] / sampleInterval);
                if (carry > 0)
                {
                    byte[] new_bytes = new byte[bytes.Length - 2];
                    for (int i = 0; i < new_bytes.Length; i++)
                    {
                        new_bytes[i] = bytes[i];
                    }
                    currentRecord.AppendBytes(new_bytes);
                    sampleCounts[segmentIndex] = sampleCounts[segmentIndex] - 1;
                }
                else currentRecord.AppendBytes(bytes);
            }
            else
            {
                currentRecord.AppendBytes(bytes);
                sampleCounts[segmentIndex] = sampleCounts[segmentIndex] + bytes.Length / 2;
                durations[segmentIndex] = timestamp - segmentStart;
            }
            // expectedTime advances by the full chunk even when a sample was trimmed.
            expectedTime += bytes.Length / 2 * sampleInterval;

            return true;
        }
        return false;
    }

    bool IsGap(double timestamp)
    {
        double ms = timestamp - expectedTime;
        return ms > 5d * sampleInterval;
    }

    void StartRecord(uint timestamp)
    {
        currentRecord = new DataRecord(channelId, timestamp);
        records.Add(currentRecord);
    }

    internal void Save(System.IO.BinaryWriter lorvitorStream)
    {
        if (records.Count > 0)
        {
            foreach (DataRecord record in records)
            {
                record.WriteRecord(lorvitorStream);
            }
        }
    }
}

/// <summary>
/// OVERVIEW
/// 
/// SectionHeader holds the type, the position and the size of one section of a Lorvitor file.
/// The size can be corrected after the section was read.
/// </summary>
internal sealed class SectionHeader
{
    long offset;
    short type;
    uint size;

    public SectionHeader(short type, long offset, uint size)
    {
        this.type = type;
        this.offset = offset;
        this.size = size;
    }

    public long Offset() { return this.offset; }
    public short Type() { return this.type; }
    public uint Size() { return this.size; }

    public void SetSize(uint value)
    {
        size = value;
    }
}

/// <summary>
/// A block of bytes together with the offset where it starts.
/// </summary>
internal sealed class DataBlock
{
    long offset;
    byte[] data;

    public DataBlock(long offset, byte[] data)
    {
        this.offset = offset;
        this.data = data;
    }

    public long Offset()
    {
        return offset;
    }

    public int Length()
    {
        return data.Length;
    }

    public byte[] Data()
    {
        return data;
    }

    public long EndOffset()
    {
        return offset + data.Length;
    }
}
