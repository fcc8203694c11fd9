using System;
using System.Collections.Generic;
using Lorvitor.ComponentModel;
using Lorvitor.SleepScoringDetectorV1Plugin;

// Written from its callers: the half of StageScoringPhase that its Process calls.
internal sealed partial class StageScoringPhase
{
    /// <summary>A lone epoch between two epochs of one other stage takes their stage as its final stage (its original
    /// stage keeps the prediction).</summary>
    void SmoothStages(SortedList<int, StageEntry> segment)
    {
        var entries = segment.Values;
        for (int i = 1; i + 1 < entries.Count; i++)
            if (entries[i - 1].FinalStage == entries[i + 1].FinalStage && entries[i].FinalStage != entries[i - 1].FinalStage)
                entries[i].FinalStage = entries[i - 1].FinalStage;
    }

    /// <summary>One marker of the final stage for each epoch of the segment, at its epoch's time from the reader's start.</summary>
    void CreateMarkers(SortedList<int, StageEntry> segment)
    {
        foreach (var epoch in segment)
            ScoreMarker(new Marker(new Period(stageStore.StartTime.AddTicks(settings.EpochDuration.Ticks * epoch.Key), settings.EpochDuration),
                ScoredMarkerTypes[epoch.Value.FinalStage]));
    }
}
