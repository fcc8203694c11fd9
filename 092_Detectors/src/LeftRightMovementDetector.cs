/*
 * Holds two phases for limb movements and a shared period buffer type. LimbMovementPhase filters
 * one named signal, drives each LimbMovementDetector2 in its list once per Process call, and
 * finishes them in Finalizing. LimbMovementScoringPhase takes the limb movements and exclusion
 * markers from a LimbMovementState and runs a PLM locator until its progress reaches 1, then
 * writes the scored PLMs into the state's result markers. PeriodBuffers keeps two time-ordered
 * period lists, each with a forward-only read position for overlap queries.
 */
using System;
using System.Collections.Generic;
using Lorvitor.ComponentModel;
using Lorvitor.Detectors.LimbMovement;
using BraneRix.DetectorLibrary.Components;

internal sealed partial class LimbMovementPhase : SignalAnalysisPhase
{
    readonly List<LimbMovementDetector2> smSmarts = new List<LimbMovementDetector2>();
    readonly LimbMovementSettings mySettings;
    readonly LimbMovementState myAdaptiveThreshold;
    readonly string mySignal;
    readonly string mySignalDesc;

    public LimbMovementPhase(string _signal, LimbMovementSettings settings, LimbMovementState threshold,
        string _desc)
    {
        mySignal = _signal;
        mySettings = settings;
        myAdaptiveThreshold = threshold;
        mySignalDesc = _desc;
    }

    public override bool Initialize()
    {
        if (mySettings == null)
            return false;

        if (Streams.Contains(mySignal))
        {
            // The 10–70 Butterworth filter and the ECG artifact filter are applied to the stream
            // before SetSignalProcessor is called for it.
            Streams[mySignal].ApplyButterworthFilter(10, 70, true);
            Streams[mySignal].ApplyEcgArtifactFilter();
            SetSignalProcessor(mySignal);
        }

        // Initialize succeeds only when at least one detector is in smSmarts at this point. A
        // missing signal skips the setup above, and the result then depends only on what the list
        // already holds.
        return smSmarts.Count != 0;
    }

    public override bool Process()
    {
        foreach (var smSmart in smSmarts)
            smSmart.Preprocess();

        return !Streams.IsAtEnd;
    }

    public override void Finalizing()
    {
        foreach (var smSmart in smSmarts)
            smSmart.Finish();
    }

    public override Expression ScoredMarkers => FullTypes.LimbMovement.Twitch |
                                                FullTypes.LimbMovement.PeriodicTwitch |
                                                FullTypes.LimbMovement.Periodic;
}

internal sealed class LimbMovementScoringPhase : AnalysisPhase
{
    readonly LimbMovementState myState;
    double progress;
    readonly PLMLocator plmLocator;

    public LimbMovementScoringPhase(LimbMovementSettings settings, LimbMovementState state)
    {
        myState = state;
        progress = 0;
        if (settings != null)
            plmLocator = new PLMLocator(settings.MinimumPLMInterval, settings.MaximumPLMInterval,
                settings.MinimumNumberOfLMs, settings.JoinToOnePLM, settings.ExcludeWake, settings.ExcludeMovement,
                settings.ExcludeLMsCloseToRespEvents, settings.RespInterEventInterval);
    }

    public override double Progress => progress;

    public override Expression ScoredMarkers => FullTypes.LimbMovement.Twitch |
                                                FullTypes.LimbMovement.PeriodicTwitch |
                                                FullTypes.LimbMovement.Periodic;

    public override bool IsDone => progress >= 1;

    public override bool Initialize()
    {
        plmLocator.Initialize(myState.GetLimbMovements(), myState.GetExclusionMarkers(), Scorings.Active);
        return true;
    }

    public override bool Process()
    {
        progress = plmLocator.Process();
        // The locator's progress value drives both this return value and IsDone, so Process stops
        // and IsDone turns true at the same value of 1.
        return progress < 1;
    }

    public override void Finalizing()
    {
        // PLMs are scored only when the state returns a result marker collection to write into.
        if (myState.GetResultMarkers() != null)
            plmLocator.ScorePLMs(myState.GetResultMarkers());
    }
}

internal sealed class PeriodBuffers
{
    List<Period> backupThreshold = new List<Period>();
    List<Period> posOne = new List<Period>();
    int ptIndex;
    int ptLength;

    // The members the snoring phases call (written from its callers, as PeriodOverlapTracker, the older form of
    // these buffers): the breaths (first periods) and the movements (second periods), each added in time order and
    // asked about in time order, so each index only moves forward.
    public void AddFirstPeriod(Period range)
    {
        backupThreshold.Add(range);
    }

    /// <summary>The fraction of the range that the breaths cover.</summary>
    public double GetOverlapFraction(Period range)
    {
        // The scan starts at ptIndex and stops at the first breath that starts after the range
        // ends. The intersections of all overlapping breaths are summed and divided by the range
        // length: a 10 s range overlapped by 3 s of one breath and 2 s of another gives 0.5.
        // ptIndex is left at the last overlapping breath, so that breath is checked again for the
        // next range.
        TimeSpan total = TimeSpan.Zero;
        for (int x = ptIndex; x < backupThreshold.Count; x++)
        {
            Period period = backupThreshold[x];
            if (period.From > range.To)
            {
                ptIndex = x;
                break;
            }
            if (range.Overlaps(period))
            {
                ptIndex = x;
                total += (range & period).Duration;
            }
        }
        return total.TotalSeconds / range.Duration.TotalSeconds;
    }

    public void AddSecondPeriod(Period range)
    {
        posOne.Add(range);
    }

    public bool OverlapsSecondPeriod(Period range)
    {
        // Runs the same forward scan over the movements, returning true at the first overlap and
        // leaving ptLength there. A range that lies before all remaining movements returns false,
        // with ptLength moved to the first movement after it.
        for (int x = ptLength; x < posOne.Count; x++)
        {
            Period period = posOne[x];
            if (period.From > range.To)
            {
                ptLength = x;
                break;
            }
            if (range.Overlaps(period))
            {
                ptLength = x;
                return true;
            }
        }
        return false;
    }
}
