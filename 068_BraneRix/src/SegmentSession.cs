/*
 * Reads one channel segment's samples on demand for the Session base class. IndexToDate turns
 * sample indices into local times. Those times are converted back to UTC for the reader, and the
 * returned floats are scaled by the channel gain.
 */
using System;
using Lorvitor.ComponentModel;
using BraneRix.DataEngine;
using Garrezo.WaveformFile;


sealed class SegmentSession : Session
{
    private object m_readLock;
    private WaveformFileReader m_reader;
    private TimeSegment m_timeSegment;
    private TimeZoneInfo m_timeZone;
    private long m_waveformChannelId;
    private double m_gain = 1.0;

    public SegmentSession(long waveformChannelId, TimeSegment timeSegment, TimeZoneInfo timeZone, WaveformFileReader reader, double frequency, double gain, object readLock)
        : base(timeSegment.Start, frequency, false)
    {
        m_readLock = readLock;
        m_reader = reader;
        m_timeSegment = timeSegment;
        m_timeZone = timeZone;
        m_waveformChannelId = waveformChannelId;
        m_gain = gain;
    }

    public override DateTime StopTime
    {
        get { return m_timeSegment.End; }
    }

    public override double[] ReadSamples(long index, long count, ReadOptions options)
    {
        if (index < 0)
        {
            // A window that starts before the segment is clipped; for example, index -5 with count
            // 20 becomes index 0 with count 15.
            count = Math.Max(0, count + index);
            index = 0;
        }

        if (count < 0)
        {
            count = 0;
        }

        if (count == 0)
        {
            return new double[0];
        }

        DateTime readStart = IndexToDate(index);
        DateTime utcReadStart = TimeZoneInfo.ConvertTimeToUtc(readStart, m_timeZone);

        float[] buffer = new float[count];
        int actualCount = 0;
        // The lock object is passed in by the caller, so sessions given the same object serialise
        // their reads on the shared reader.
        lock (m_readLock)
        {
            // M_READER IS NOT THREAD SAFE!
            actualCount = m_reader.GetSamples(m_waveformChannelId, utcReadStart, buffer, (int)count);
        }

        // The reader may return fewer samples than requested, and the result is sized to what it
        // returned.
        if (actualCount == 0)
        {
            return new double[0];
        }

        double[] retVal = new double[actualCount];

        for (int counter = 0; counter < actualCount; counter++)
        {
            double value = m_gain * buffer[counter];
            if ((options == ReadOptions.ZeroFillInvalidData) && (Double.IsNaN(value)))
            {
                value = 0.0d;
            }
            retVal[counter] = value;
        }
        return retVal;
    }


    public override long NumberOfSamples
    {
        get
        {
            TimeSpan duration = StopTime - StartTime;

            // Truncates toward zero; for example, a 10-minute segment at 250 Hz gives 150,000
            // samples.
            return (long)(duration.TotalSeconds * SamplingRate);
        }
    }
}
