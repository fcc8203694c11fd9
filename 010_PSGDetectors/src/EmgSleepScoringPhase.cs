/*
 * Scores each fixed-length epoch of one input stream as slow-wave sleep or wake. The score comes
 * from the fraction of samples whose absolute value is above a threshold. Initialize checks the
 * settings and the stream, then builds a synchronous reader, so it must run before Process. Each
 * Process call reads one epoch and compares its active-sample ratio with MinimumRatio. It then
 * scores a marker one EpochDuration long, starting at the reader's time from before the read.
 */
using System;
using System.Collections.Generic;
using Lorvitor.ComponentModel;
using Lorvitor.ApplicationModel;
using BraneRix.PSGDetectors;
using FullTypes = Lorvitor.ComponentModel.FullTypes;

/// <summary>
/// Performs EMG epoch scoring using thresholds settings in setup
/// </summary>
sealed class EmgSleepScoringPhase : SignalAnalysisPhase
{
    // Scores each epoch as slow-wave sleep or wake.
    public override Expression ScoredMarkers { get { return FullTypes.Sleep.SWS | FullTypes.Sleep.Wake; } }
    private SynchronousStreamReader m_syncStreamReader = null;
    private readonly EMGSleepScoringSettings m_settings = null;

    public EmgSleepScoringPhase(EMGSleepScoringSettings settings)
    {
        m_settings = settings;
    }

    public override bool Initialize()
    {
        if (null == m_settings)
            return false;

        if (false == Streams.Contains(StringResolver.DecryptString(-1696392638)))
            return false;

        // With no phase Period, the reader spans DateTime.MinValue to DateTime.MaxValue, so
        // reading is not limited to a time window.
        m_syncStreamReader = (null != this.Period) ? SynchronousStreamReader.CreateFromStreams(this.Streams, m_settings.EpochDuration, this.Period.From, this.Period.To)
                                                    : SynchronousStreamReader.CreateFromStreams(this.Streams, m_settings.EpochDuration, DateTime.MinValue, DateTime.MaxValue);
        return true;
    }

    public override bool Process()
    {
        // The time is taken before ReadSamples advances the reader, so the marker starts where the
        // epoch starts.
        DateTime startTime = m_syncStreamReader.CurrentTime;

        Dictionary<string, double[]> data = m_syncStreamReader.ReadSamples();

        // If this read has no data for the stream, that epoch gets no marker but the loop goes on.
        if (data.ContainsKey(StringResolver.DecryptString(-1696392638)))
        {
            int numActivitySamples = 0;
            foreach (double sample in data[StringResolver.DecryptString(-1696392638)])
            {
                if (System.Math.Abs(sample) > m_settings.Threshold)
                    numActivitySamples++;
            }

            // Example: 300 of 1000 samples above the threshold give 0.3, which is Wake when
            // MinimumRatio is 0.25; a ratio equal to MinimumRatio is also Wake. An empty array
            // gives 0/0 = NaN, so the comparison is false and the epoch stays SWS.
            double ratioActiveSamples = (double)numActivitySamples / (double)data[StringResolver.DecryptString(-1696392638)].Length;
            MarkerType scoringEpoch = FullTypes.Sleep.SWS; // If an epoch is flat, default to SWS, not W
            if (ratioActiveSamples >= m_settings.MinimumRatio)
            {
                scoringEpoch = FullTypes.Sleep.Wake;
            }

            GenerateScoringEpoch(scoringEpoch, startTime);
        }

        // Returning false once the reader is at its end stops the Process loop.
        return !m_syncStreamReader.IsAtEnd;
    }

    public override void Finalizing()
    {
    }

    private void GenerateScoringEpoch(MarkerType markerType, DateTime startTime)
    {
        // The end is always start plus EpochDuration, whatever number of samples was read.
        ScoreMarker(new Marker(new Period(startTime, startTime + m_settings.EpochDuration), markerType));
    }
}
