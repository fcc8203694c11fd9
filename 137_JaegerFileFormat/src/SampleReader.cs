using System;
using System.IO;

/// <summary>
/// Written from its callers (JaegerScanResult, ChannelSession): reads one channel's raw sample bytes
/// from the recording's data file (the file without extension). Chosen layout: one-second records, one
/// after another; a record holds, for each channel in header order, its rate's worth of samples of its BitDepth
/// (little-endian). Shared by every channel of a recording.
/// </summary>
internal sealed class SampleReader : IDisposable
{
    private readonly BinaryReader _reader;
    private readonly RecordFormat.RecordFile _file;
    private readonly int _recordSize;
    private readonly long _records;

    internal SampleReader(BinaryReader reader, RecordFormat.RecordFile file)
    {
        _reader = reader;
        _file = file;
        foreach (var channel in file.Channels)
            _recordSize += (int)channel.SamplingRate * channel.SampleSize;
        _records = _recordSize == 0 ? 0 : reader.BaseStream.Length / _recordSize;
    }

    internal TimeSpan GetTotalDuration() => TimeSpan.FromSeconds(_records);

    internal long GetSampleCount(RecordFormat.ChannelHeader channel) => _records * (long)channel.SamplingRate;

    /// <summary>The bytes of samples startIndex to startIndex + count of the channel, fewer at the end.</summary>
    internal byte[] ReadSamples(long startIndex, long count, RecordFormat.ChannelHeader channel)
    {
        int perRecord = (int)channel.SamplingRate;
        int size = channel.SampleSize;
        long total = GetSampleCount(channel);
        if (startIndex < 0 || perRecord == 0 || startIndex >= total)
            return new byte[0];
        count = Math.Min(count, total - startIndex);
        int before = 0;
        foreach (var other in _file.Channels)
        {
            if (other == channel)
                break;
            before += (int)other.SamplingRate * other.SampleSize;
        }
        var result = new byte[count * size];
        long done = 0;
        while (done < count)
        {
            long index = startIndex + done;
            long record = index / perRecord;
            int inRecord = (int)(index % perRecord);
            int take = (int)Math.Min(perRecord - inRecord, count - done);
            _reader.BaseStream.Seek(record * _recordSize + before + (long)inRecord * size, SeekOrigin.Begin);
            _reader.BaseStream.Read(result, (int)(done * size), take * size);
            done += take;
        }
        return result;
    }

    public void Dispose()
    {
        _reader.Dispose();
    }
}
