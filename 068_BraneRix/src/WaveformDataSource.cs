using System;
using System.Collections.Generic;
using Lorvitor.ComponentModel;
using BraneRix.DataEngine;

/// <summary>
/// Opens and creates waveform files with plain file streams.
/// </summary>
internal sealed class FileAccessProvider : Garrezo.WaveformFile.ICustomFileAccess
{
    public FileAccessProvider()
    {
    }

    public System.IO.Stream CustomCreateFile(
        string fileName
        )
    {
        return System.IO.File.Create(fileName);
    }
    public System.IO.Stream CustomCreateFile(
        string fileName,
        System.IO.FileAccess access,
        System.IO.FileShare fileshare
        )
    {
        return new System.IO.FileStream(fileName, System.IO.FileMode.Create, access, fileshare);
    }
    public System.IO.Stream CustomOpenFile(
        string fileName,
        System.IO.FileAccess access
        )
    {
        return System.IO.File.Open(fileName, System.IO.FileMode.Open, access);
    }

    public System.IO.Stream CustomOpenFile(
        string fileName,
        System.IO.FileAccess access,
        System.IO.FileShare fileshare
        )
    {
        return System.IO.File.Open(fileName, System.IO.FileMode.Open, access, fileshare);
    }
}

/// <summary>
/// This class is used to store the location and time range of a block entry of a channel.
/// </summary>
internal sealed class BlockEntryAccessor
{
    private long _channelId;
    private DateTime _bufferStartTime;
    private DateTime _bufferEndTime;
    private long _fileLocation;

    public BlockEntryAccessor()
    {

    }

    public long GetChannelId()
    {
        return _channelId;
    }
    public void SetChannelId(long value)
    {
        _channelId = value;
    }
    public DateTime GetBufferStartTime()
    {
        return _bufferStartTime;
    }
    public void SetBufferStartTime(DateTime value)
    {
        _bufferStartTime = value;
    }
    public DateTime GetBufferEndTime()
    {
        return _bufferEndTime;
    }
    public void SetBufferEndTime(DateTime value)
    {
        _bufferEndTime = value;
    }
    public long GetFileLocation()
    {
        return _fileLocation;
    }
    public void SetFileLocation(long value)
    {
        _fileLocation = value;
    }
}

/// <summary>
/// This is a <see cref="Session"/> sampled at 1 Hz that reports a constant value
/// over each of the periods added to it.
/// </summary>
internal sealed class PeriodValueSession : Session
{
    private DateTime _stopTime;
    private Dictionary<Period, float> _table = new Dictionary<Period, float>();

    /// <summary>
    /// Stop time starts equal to start time, so an empty session has zero samples and ReadSamples
    /// returns an empty array.
    /// </summary>
    public PeriodValueSession(DateTime startTime) : base(startTime, 1, false)
    {
        _stopTime = startTime;
    }

    /// <summary>
    /// Adds a constant-value period to the table and extends the session's
    /// stop time to the end of that period.
    /// </summary>
    /// <param name="period">The period to add.</param>
    /// <param name="value">The constant value in the period.</param>
    public void AddPeriodValue(Period period, float value)
    {
        // Dictionary.Add throws if an equal period has already been added.
        _table.Add(period, value);
        // The stop time is taken from the last period added, not the latest one, so periods have
        // to be added in ascending time order or the session gets shorter.
        _stopTime = period.To;
    }

    public override DateTime StopTime
    {
        get
        {
            return _stopTime;
        }
    }

    public override double[] ReadSamples(long index, long length, ReadOptions options)
    {
        if (index < 0)
        {
            length += index;
            index = 0;
        }
        // A negative index is clipped to zero and the length shortened by the same amount, so
        // index -3 with length 10 reads samples 0 to 6. The result is then capped at
        // NumberOfSamples and never goes below zero.
        var actualLength = Math.Max(0, index + length > NumberOfSamples ? NumberOfSamples - index : length);
        if (actualLength <= 0)
            return new double[0];
        var data = new double[actualLength];
        var startTime = IndexToDate(index);
        var endTime = IndexToDate(index + actualLength);
        var requestedPeriod = new Period(startTime, endTime);
        // Each period writes its constant value over the sample indices it shares with the
        // request. Samples that no period covers stay 0.
        foreach (var subPeriod in _table)
            if (subPeriod.Key.Overlaps(requestedPeriod))
            {
                // The loop runs from the later of the period start and the request start up to the
                // earlier of the two ends. The period end is exclusive, so a period from 10 s to
                // 13 s fills samples 10, 11 and 12 when the session starts at 0 s.
                for (long i = Math.Max(DateToIndex(subPeriod.Key.From), index), iend = Math.Min(DateToIndex(subPeriod.Key.To), index + actualLength); i < iend; i++)
                    data[i - index] = subPeriod.Value;
            }
        return data;
    }

    public override long NumberOfSamples
    {
        get
        {
            // At 1 Hz this is the whole number of seconds between start and stop, with any
            // fraction dropped.
            return (long)((StopTime - StartTime).TotalSeconds * SamplingRate);
        }
    }
}
