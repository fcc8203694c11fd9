using System;
using System.Collections.Generic;
using BraneRix.ComponentModel;
using BraneRix.PSGDetectors;

/// <summary>
/// Baseline soft reject phase processes the input masseter(s).
/// </summary>
sealed class BruxismPhase : SignalAnalysisPhase
{
    private readonly BruxismSettings m_settings;
    private readonly PeriodCollector m_posBasedExclusion;
    private readonly List<BruxismStreamDetector> m_streams = new List<BruxismStreamDetector>();

    /// <summary>
    /// Implementation of the bruxism phase.
    /// </summary>
    /// <param name="settings">The detector settings.</param>
    /// <param name="posBasedExclusion">The periods to exclude.</param>
    public BruxismPhase(BruxismSettings settings, PeriodCollector posBasedExclusion)
    {
        m_settings = settings;
        m_posBasedExclusion = posBasedExclusion;
    }

    /// <summary>
    /// Initializes the instance.
    /// </summary>
    /// <returns>Returns <see langword="true"/> if successful, otherwise <see langword="false"/>.</returns>
    public override bool Initialize()
    {
        if (null == m_settings)
            return false;

        // Only one stream is checked, so at most one detector is created.
        if (Streams.Contains(StringResolver.DecryptString(-1696398643)))
        {
            AddStreamReader(StringResolver.DecryptString(-1696398643));
        }

        // Fails when that stream is missing, because there is then nothing to process.
        return (m_streams.Count != 0);
    }

    /// <summary>
    /// Processes available epochs.
    /// </summary>
    /// <returns>Returns <see langword="true"/> if successful, otherwise <see langword="false"/>.</returns>
    public override bool Process()
    {
        // process all the masseter stream until all of them are nthe end of signal
        foreach (BruxismStreamDetector streamProcessor in m_streams)
        {
            streamProcessor.ProcessStream();
        }

        return !Streams.IsAtEnd;
    }

    /// <summary>
    /// Finalizing the instance.
    /// </summary>
    public override void Finalizing()
    {
        // Grouping can only run once all the bursts are known.
        foreach (BruxismStreamDetector streamProcessor in m_streams)
        {
            streamProcessor.FinalizeScoring();
        }
    }

    private void AddStreamReader(string streamNameID)
    {
        Streams.Open(streamNameID);
        AddStreamReader(Streams[streamNameID]);
    }

    private void AddStreamReader(IStream inputStream)
    {
        if (null == inputStream)
            return;

        var streamProcessor = new BruxismStreamDetector(inputStream, Scoring, m_settings, m_posBasedExclusion);
        m_streams.Add(streamProcessor);
    }
}
