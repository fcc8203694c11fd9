/*
 * Shared state passed between phases: recording start time, indexed feature vectors, and stage
 * entries grouped into sorted segments.
 */
using System;
using System.Collections.Generic;
using Lorvitor.SleepScoringDetectorV1Plugin;

internal sealed partial class StageStore
{
    SortedList<int, StageEntry> currentSegment;
    DateTime startTime;
    List<Tuple<int, double[]>> features = new List<Tuple<int, double[]>>();
    List<SortedList<int, StageEntry>> segments = new List<SortedList<int, StageEntry>>();
    int lastIndex = -1000;
}
