/*
 * Holds one session of samples given as value-and-time pairs, and reports its start, stop and
 * sampling rate from those times. Both reported times are shifted by ExtraTime and by the start
 * offset (gapSize). Once the third sample arrives, the spacing of the first two samples becomes
 * the expected interval (maxGap), which IsPastSampleGap uses to decide whether a later time lies
 * beyond the session's end.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using BraneRix.DataEngine;
using Lorvitor.ComponentModel;
using BraneRix.DataEngine.EVRALIXFileFormat;
using Lorvitor.ApplicationModel;

/// <summary>
/// Represents a session of timed samples
/// </summary>
internal sealed class SampledSession : Session, IDSISignal
{
    private List<double> samples;
    private List<DateTime> sessionTimes;
    private DateTime stopTime;
    private TimeSpan extraTime;
    private TimeSpan maxGap;
    private TimeSpan gapSize;

    public SampledSession(DateTime startTime, TimeSpan gapSize, TimeSpan maxGap) :
        base(startTime, double.NaN, false)
    {
        samples = new List<double>();
        sessionTimes = new List<DateTime>();
        extraTime = TimeSpan.FromSeconds(0);
        this.gapSize = gapSize;
        this.maxGap = maxGap;
    }

    public override DateTime StartTime
    {
        get
        {
            return base.StartTime + extraTime + gapSize;
        }
    }

    public override DateTime StopTime
    {
        get
        {
            return stopTime + extraTime + gapSize;
        }
    }

    public TimeSpan GetStartOffset()
    {
        return gapSize;
    }

    public void SetStartOffset(TimeSpan GapSize)
    {
        gapSize = GapSize;
    }

    public override double[] ReadSamples(long cursor, long numberMax, ReadOptions options)
    {
        // A cursor at or past the end gives an empty array, and a negative cursor is treated as 0.
        // Example: with 10 samples, cursor 8 and numberMax 5, two samples are returned.
        if (cursor >= samples.Count)
        {
            return new double[0];
        }
        cursor = Math.Max(0, cursor);
        long numberOfSamples = Math.Min(numberMax, Math.Max(0, samples.Count - cursor));
        // Reached only for a negative numberMax.
        if (numberOfSamples < 0)
        {
            return new double[] { };
        }
        double[] output = new double[numberOfSamples];
        samples.CopyTo((int)cursor, output, 0, (int)numberOfSamples);

        return output;
    }

    public override long NumberOfSamples
    {
        get
        {
            return samples.Count;
        }
    }

    public override double SamplingRate
    {
        get
        {
            TimeSpan duration = StopTime - StartTime;
            if (duration.TotalSeconds > 0 && NumberOfSamples > 1)
            {
                // The interval is rounded to whole seconds. Example: 10 s over 6 samples gives 2
                // s, so 0.5 Hz. An interval that rounds to 0 s is kept unrounded.
                double deltaSecond = Math.Round(duration.TotalSeconds / (NumberOfSamples - 1));
                if (deltaSecond == 0)
                {
                    deltaSecond = duration.TotalSeconds / (NumberOfSamples - 1);
                }
                return 1.0 / deltaSecond;
            }
            // With fewer than two samples, or no positive duration, the rate falls back to 1 Hz.
            return 1.0;

        }
    }

    public void AddSample(float sample, DateTime time)
    {
        if (float.IsNaN(sample))
        {
            // NaN values are stored as 0, so every sample counts toward NumberOfSamples and the
            // rate.
            sample = 0;
        }
        samples.Add((double)sample);
        stopTime = time;
        // Only the first two times are kept. From the third sample on, the interval is their
        // difference rounded to whole seconds, replacing the value given to the constructor.
        // Example: samples at 10:00:00 and 10:00:05 give 5 s.
        if (sessionTimes.Count < 2)
        {
            sessionTimes.Add(time);
        }
        else if (sessionTimes.Count == 2)
        {
            maxGap = TimeSpan.FromSeconds(Math.Round((sessionTimes[1] - sessionTimes[0]).TotalSeconds));
        }
    }

    internal bool IsPastSampleGap(DateTime time)
    {
        // An interval of 0, for instance one that rounded to 0 s, disables the check, and no time
        // is ever past the gap.
        return (maxGap.Ticks > 0 && time > StopTime + maxGap);
    }

    internal TimeSpan GetSampleInterval()
    {
        return maxGap;
    }

    public TimeSpan ExtraTime
    {
        set { this.extraTime = value; }
        get { return this.extraTime; }
    }
}
