using System;
using System.Collections.Generic;

/// <summary>
/// The log of a recording's epochs (written for this build from its callers: the part came without it): the first
/// epoch's start, the epoch length, and each epoch's features with the stage given to it. Only the members its callers
/// read are here; the phase that fills a log is in no part, so a new log holds no epochs.
/// </summary>
internal sealed class EpochLog
{
    private readonly List<EpochFeatures> epochs = new List<EpochFeatures>();
    private DateTime startTime;
    private TimeSpan epochDuration = TimeSpan.FromSeconds(10);

    public DateTime GetStartTime() => startTime;
    public TimeSpan GetEpochDuration() => epochDuration;
    public int GetExpectedEpochCount() => epochs.Count;
    public DateTime GetEpochTime(int index) => startTime + TimeSpan.FromTicks(epochDuration.Ticks * index);
    /// <summary>The epoch's features, or null for an epoch that was not logged.</summary>
    public EpochFeatures GetEpoch(int index) => index < epochs.Count ? epochs[index] : null;

    /// <summary>One epoch's features; its stage indexes the scorer's counts (4: artifact).</summary>
    internal sealed class EpochFeatures
    {
        private int stage = 4;
        public int yb() => stage;
        public void SetStage(int value) { stage = value; }
    }
}
