using System;
using System.Collections.Generic;
using System.Linq;

using BraneRix.DataEngine.Garrezo2FileFormat;
using Lorvitor.ComponentModel;
using BraneRix.DataEngine;
using Garrezo.WaveformFile;


sealed class ResultsSignal : Signal
{
    KeyValuePair<Period, float>[] _periods;

    public ResultsSignal(Garrezo2ResultsChannelContextInfo parameter, KeyValuePair<Period, float>[] periods, TimeZoneInfo timeZone)
        : base(new ChannelTemplate { Type = new SignalType(string.Format("{0}:{1}", parameter.AlgorithmLabel, parameter.ParameterId)), Label = parameter.Label, Unit = String.Empty, SourceType = SourceType.Parameters, ChannelNumber = (int)(1000 + parameter.ParameterId) })
    {
        _periods = periods;

        GenerateSessions();
    }

    /// <summary>
    /// Gets the name of the data source.
    /// </summary>
    /// <value>The name of the data source.</value>
    public string Name
    {
        get
        {
            return " Data Engine";
        }
    }

    /// <summary>
    /// Gets the source type type for the signal. Source type indicates the nature or origin of the signal. 
    /// Signals that are defined as the same source type always follow the same rules for units and scale.
    /// </summary>
    /// <value>The type of the source.</value>
    public SourceType SourceType
    {
        get
        {
            return SourceType.Parameters;
        }
    }

    /// <summary>
    /// Splits the result periods into sessions. A new session starts when the gap between one
    /// period's end and the next period's start is more than 10 seconds. Throws if there are no
    /// periods, because First() is called on the array.
    /// </summary>
    private void GenerateSessions()
    {
        // Seeding with the first period's end makes the first gap negative, so the first period
        // always lands in a new session because session is still null.
        DateTime nextPeriodStartTime = _periods.First().Key.To;
        PeriodValueSession session = null;
        foreach (var period in _periods)
        {
            // Example: the previous period ends at 12:00:05 and the next starts at 12:00:20. The
            // gap is 15 s, which is more than 10, so a new session begins.
            TimeSpan startTimeGap = period.Key.From - nextPeriodStartTime;
            if (session == null || startTimeGap.TotalSeconds > 10d)
            {
                session = new PeriodValueSession(period.Key.From);
                this.Sessions.Add(session);

                session.AddPeriodValue(period.Key, period.Value);
            }
            else
            {
                session.AddPeriodValue(period.Key, period.Value);
            }
            nextPeriodStartTime = period.Key.To;
        }
    }

    /// <summary>
    /// Returns the median spacing between consecutive keys, using at most the first 100 entries (99
    /// differences). Returns zero for zero or one entries.
    /// </summary>
    private TimeSpan GetGap(KeyValuePair<DateTime, float>[] periods)
    {
        if (periods.Length <= 1)
            return TimeSpan.Zero;

        List<TimeSpan> timeSpans = new List<TimeSpan>();
        for (int i = 1; i < Math.Min(periods.Length, 100); i++)
        {
            timeSpans.Add(periods[i].Key - periods[i - 1].Key);
        }

        timeSpans.Sort();

        // Example: the sorted spans are 1s, 2s, 9s. Count/2 = 1, so the result is 2s.
        if (timeSpans.Count > 0)
            return timeSpans[timeSpans.Count / 2];

        return TimeSpan.Zero;
    }
}
