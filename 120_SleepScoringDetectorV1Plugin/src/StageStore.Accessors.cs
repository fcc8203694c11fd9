using System;
using System.Collections.Generic;
using Lorvitor.SleepScoringDetectorV1Plugin;

// Written from its callers: the members of StageStore that its three phases call, over its own fields.
internal sealed partial class StageStore
{
    public DateTime StartTime => startTime;

    public void SetStartTime(DateTime time) { startTime = time; }

    public void SetFeatures(List<Tuple<int, double[]>> rows) { features = rows; }

    public int FeatureCount() => features.Count;

    public Tuple<int, double[]> GetFeature(int index) => features[index];

    /// <summary>Stores the prediction under its epoch index; an index that does not follow the last one (an epoch
    /// without a feature row lies between) starts a new segment.</summary>
    public void AddPrediction(int index, Tuple<string, double> prediction)
    {
        if (index != lastIndex + 1)
        {
            currentSegment = new SortedList<int, StageEntry>();
            segments.Add(currentSegment);
        }
        currentSegment.Add(index, new StageEntry(prediction.Item1, prediction.Item2));
        lastIndex = index;
    }

    public int SegmentCount() => segments.Count;

    public SortedList<int, StageEntry> GetSegment(int index) => segments[index];
}
