/*
 * Turns the predictions in the shared store into sleep stage markers in one pass. Initialize maps
 * stage labels to marker types. A single Process call then smooths each non-empty segment and
 * creates its markers from it, so the markers reflect the smoothed stages. Progress jumps straight
 * from 0 to 1.
 */
using System;
using System.Collections.Generic;
using Lorvitor.ComponentModel;
using Lorvitor.SleepScoringDetectorV1Plugin;

internal sealed partial class StageScoringPhase : AnalysisPhase
{
    readonly SleepScoringDetectorSettings settings = null;
    readonly StageStore stageStore;
    double progress;
    /// <summary>
    /// Keys are "Wake", "N1", "N2", "N3" and "R"; Dictionary.Add throws on a duplicate key, so
    /// Initialize can fill this map only once per instance.
    /// </summary>
    readonly Dictionary<string, MarkerType> ScoredMarkerTypes = new Dictionary<string,MarkerType>();

    public StageScoringPhase(SleepScoringDetectorSettings settings, StageStore stageStore)
    {
        this.settings = settings;
        this.stageStore = stageStore;
    }

    public override PhaseDuration Duration
    {
        get
        {
            return PhaseDuration.None;
        }
    }

    public override global::Lorvitor.ComponentModel.Expression ScoredMarkers
    {
        get
        {
            return FullTypes.Sleep.Wake | FullTypes.Sleep.N1 | FullTypes.Sleep.N2 | FullTypes.Sleep.N3 | FullTypes.Sleep.REM;
        }
     }

    public override bool Initialize()
    {
        if (settings == null)
            return false;

        ScoredMarkerTypes.Add("Wake", FullTypes.Sleep.Wake);
        ScoredMarkerTypes.Add("N1", FullTypes.Sleep.N1);
        ScoredMarkerTypes.Add("N2", FullTypes.Sleep.N2);
        ScoredMarkerTypes.Add("N3", FullTypes.Sleep.N3);
        ScoredMarkerTypes.Add("R", FullTypes.Sleep.REM);

        return true;
    }

    public override bool Process()
    {
        // SegmentCount is re-read on each pass, and segments with no entries are skipped.
        for (int i = 0; i < stageStore.SegmentCount(); i++)
        {
            SortedList<int, StageEntry> segment = stageStore.GetSegment(i);
            if (segment.Count > 0)
            {
                SmoothStages(segment);
                CreateMarkers(segment);
            }
        }

        progress = 1d;
        return false;
    }

    public override void Finalizing()
    {
    }

    public override double Progress
    {
        get
        {
            return progress;
        }
    }

    public override bool IsDone
    {
        get
        {
            return progress >= 1d;
        }
    }
}
