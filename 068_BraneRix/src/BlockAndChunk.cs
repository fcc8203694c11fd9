/*
 * Buffers one channel's 16-bit samples as raw bytes in a 16 KB array until a flush is due, and
 * defines a segment record that carries a channel id and a data offset. ChannelSampleBuffer's
 * StartTime moves forward one InterSampleSpan for each sample written. It is copied into LastTime
 * when a batch's first sample arrives, so EstimateEndTime can extend LastTime by SampleCount
 * spans. ShouldFlush tells the caller when to take Buffer and SampleCount and then call Reset.
 */
using System;
using System.Linq;
using System.Text;
using System.IO;

using Garrezo.WaveformFile;

sealed class ChannelSampleBuffer
{
    ChannelDefinition definition;
    bool isClosed;
    Byte[] buffer;
    int sampleCount;
    /// <summary>
    /// Time of the next sample to be written, not of the first buffered one; each write moves it
    /// forward.
    /// </summary>
    DateTime startTime;
    DateTime lastTime;
    

    /// <summary>
    /// Default Constructor
    /// </summary>
    public ChannelSampleBuffer()
    {
        SampleCount = 0;
        Buffer = null;
        // We come to the party with pretty much no data
        Definition = new ChannelDefinition();
    }

    /// <summary>
    /// Channel information associated with this parent object.
    /// </summary>
    public ChannelDefinition Definition
    {
        get { return definition; }
        private set { definition = value; }
    }

    public bool IsClosed
    {
        get { return isClosed; }
        set { isClosed = value; }
    }

    public void WriteSample(Int16 data)
    {
        if (Buffer == null)
        {
            // Allocated on the first write and kept across Reset, so later batches reuse the same
            // array.
            Buffer = new Byte[16384];  // 8192 samples × 2 Bytes/sample = 16K
        }

        if (SampleCount == 0)
        {
            LastTime = StartTime;
        }

        System.Array.Copy(BitConverter.GetBytes(data), 0, Buffer, SampleCount * 2, 2);
        SampleCount = (SampleCount + 1);
        StartTime = (StartTime + Definition.InterSampleSpan);
    }

    public int WriteSamples(Int16[] data)
    {
        return WriteSamples(data, 0);
    }
    
    public int WriteSamples(Int16[] data, int offset)
    {
        if (Buffer == null)
        {
            Buffer = new Byte[16384];  // 8192 samples × 2 Bytes/sample = 16K
        }

        if (SampleCount == 0)
        {
            LastTime = StartTime;
        }

        // Copies only what fits in the 8192-sample capacity and returns that count, so the caller
        // can resume from offset plus the result. Example: SampleCount 8000 with 500 input samples
        // at offset 0 copies 192 and returns 192.
        int remainingSpace = 8192 - SampleCount;
        int spaceAvailable = Math.Min(remainingSpace, data.Length - offset);
        System.Buffer.BlockCopy(data, offset * 2, Buffer, SampleCount * 2, spaceAvailable * 2);
        SampleCount = (SampleCount + spaceAvailable);
        StartTime = (StartTime + new TimeSpan(Definition.InterSampleSpan.Ticks * spaceAvailable));

        return spaceAvailable;
    }

    public bool ShouldFlush()
    {
        if (SampleCount >= 8192)
            return true;

        if (0 == Definition.InterSampleSpan.Ticks)   // Corrupt file
            throw new InvalidDataException("Found bad channel definition");
        // Flush once more than five minutes of samples are buffered
        Int64 ticksInFiveMin = new TimeSpan(0, 0, 5, 0).Ticks;
        // Number of samples in five minutes. With a 1 s span (10,000,000 ticks) step is 300, so a
        // flush is due at 301 samples. At a 4 ms span step is 75,000, so the 8192 cap triggers
        // first.
        long step = ticksInFiveMin / Definition.InterSampleSpan.Ticks;
        if (SampleCount > step)
        {
            return true;
        }
        return false;
    }

    public byte[] Buffer
    {
        get { return buffer; }
        private set { buffer = value; }
    }

    public int SampleCount
    {
        get { return sampleCount; }
        private set { sampleCount = value; }
    }

    public void Reset()
    {
        SampleCount = 0;
    }

    public DateTime StartTime
    {
        get { return startTime; }
        private set { startTime = value; }
    }

    public void BeginAt(DateTime time)
    {
        StartTime = time;
    }

    public DateTime LastTime
    {
        get { return lastTime; }
        private set { lastTime = value; }
    }

    public DateTime EstimateEndTime()
    {
        return LastTime + new TimeSpan(SampleCount * Definition.InterSampleSpan.Ticks);
    }
}

/// <summary>
/// Contains time data about for a chunk of data
/// for a given channelInformation.
/// </summary>
sealed class ChannelSegment : Garrezo.WaveformFile.TimeSegment
{
    long channelId;
    long dataOffset;

    public ChannelSegment()
    {
    }

    /// <summary>
    /// Channel that this segment belongs to.
    /// </summary>
    public long ChannelId() => channelId;

    public void ChannelId(long value) => channelId = value;

    public long DataOffset() => dataOffset;

    public void DataOffset(long value) => dataOffset = value;

}
