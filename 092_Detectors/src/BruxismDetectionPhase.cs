/*
 * Runs bruxism trackers over an EMG stream within the signal-analysis phase cycle. Initialize adds
 * a tracker only when the Emg2 stream exists, and the phase fails when no tracker was added.
 * Process then advances every tracker once per call until the streams reach their end, and
 * Finalizing lets each tracker close out.
 */
using System.Collections.Generic;
using Lorvitor.CommonStrings;
using Lorvitor.ComponentModel;
using System;
using Lorvitor.Detectors.Bruxism;
using BraneRix.DetectorLibrary.Components;
using BraneRix.SignalProcessing;

internal sealed partial class BruxismDetectionPhase : SignalAnalysisPhase
{
    private readonly BruxismSettings settings;
    private readonly PeriodStore periodStore;
    /// <summary>
    /// Filled only during Initialize; an empty list makes Initialize return false.
    /// </summary>
    private readonly List<BruxismEventTracker> bruxSeekers = new List<BruxismEventTracker>();

    public BruxismDetectionPhase(BruxismSettings settings, PeriodStore periodStore)
    {
        this.settings = settings;
        this.periodStore = periodStore;
    }

    public override bool Initialize()
    {
        // There must be settings specified.
        if (settings == null)
            return false;

        if (Streams.Contains(Names.Streams.Emg2))
        {
            AddTracker(Names.Streams.Emg2);
        }

        return bruxSeekers.Count > 0;
    }

    public override bool Process()
    {
        foreach (var bruxSeeker in bruxSeekers)
        {
            bruxSeeker.Process();
        }

        // Reports more work until the stream set is at its end, whatever the trackers found.
        return !Streams.IsAtEnd;
    }

    public override void Finalizing()
    {
        foreach (var bruxSeeker in bruxSeekers)
        {
            bruxSeeker.Finalize();
        }
    }

    public override Expression ScoredMarkers
    {
        get { return FullTypes.BruxismBurst.Burst | FullTypes.Bruxism.Tonic | FullTypes.Bruxism.Phasic; }
    }
}
