using System;
using System.Collections.Generic;
using System.Linq;

/// <summary>
/// The log of a recording's epochs (written from its callers): the first
/// epoch's start, the epoch length, each epoch's features with the stage given to it, and the log's own reference
/// levels (the median of its epochs' delta power, theta/delta ratio and EMG RMS) that the classification's thresholds
/// scale. EpochLogPhase fills it.
/// </summary>
internal sealed class EpochLog
{
    private readonly List<EpochFeatures> epochs = new List<EpochFeatures>();
    private DateTime startTime;
    private TimeSpan epochDuration = TimeSpan.FromSeconds(10);

    /// <summary>Begins the log at its first epoch's start, of epochs of the given length.</summary>
    public void Start(DateTime startTime, TimeSpan epochDuration)
    {
        this.startTime = startTime;
        this.epochDuration = epochDuration;
    }

    public void Add(EpochFeatures epoch)
    {
        epochs.Add(epoch);
    }

    public DateTime GetStartTime()
    {
        return startTime;
    }

    public TimeSpan GetEpochDuration()
    {
        return epochDuration;
    }

    public int GetExpectedEpochCount()
    {
        return epochs.Count;
    }

    public DateTime GetEpochTime(int index)
    {
        return startTime + TimeSpan.FromTicks(epochDuration.Ticks * index);
    }
    /// <summary>The epoch's features, or null for an epoch that was not logged.</summary>
    public EpochFeatures GetEpoch(int index)
    {
        return index < epochs.Count ? epochs[index] : null;
    }

    public double GetDeltaThreshold()
    {
        return Median(epochs.Where(e => e.GetDeltaPower() != null).Select(e => e.GetDeltaPower()[0]));
    }

    public double GetRatioThreshold()
    {
        return Median(epochs.Where(e => e.GetBandPowers() != null && e.GetBandPowers()[0] > 0).Select(e => e.GetBandPowers()[1] / e.GetBandPowers()[0]));
    }

    public double GetRmsThreshold()
    {
        return Median(epochs.Select(e => e.GetRms()).Where(r => !double.IsNaN(r)));
    }

    private static double Median(IEnumerable<double> values)
    {
        var sorted = values.OrderBy(v => v).ToArray();
        return sorted.Length == 0 ? double.NaN : sorted[sorted.Length / 2];
    }

    /// <summary>One epoch's features; its stage indexes the scorer's counts (4: artifact).</summary>
    internal sealed class EpochFeatures
    {
        private int stage = 4;
        private readonly double[] deltaPower, bandPowers;
        private readonly double rms, spindleDensity;
        private readonly bool artifact, saturated, excluded;

        public EpochFeatures() : this(null, null, double.NaN, double.NaN, false, false, false) { }

        public EpochFeatures(double[] deltaPower, double[] bandPowers, double rms, double spindleDensity, bool artifact, bool saturated, bool excluded)
        {
            this.deltaPower = deltaPower;
            this.bandPowers = bandPowers;
            this.rms = rms;
            this.spindleDensity = spindleDensity;
            this.artifact = artifact;
            this.saturated = saturated;
            this.excluded = excluded;
        }

        public int yb()
        {
            return stage;
        }
        public void SetStage(int value) { stage = value; }
        public double[] GetDeltaPower()
        {
            return deltaPower;
        }

        public double[] GetBandPowers()
        {
            return bandPowers;
        }

        public double GetRms()
        {
            return rms;
        }

        public double GetSpindleDensity()
        {
            return spindleDensity;
        }

        public bool HasArtifact()
        {
            return artifact;
        }

        public bool IsSaturated()
        {
            return saturated;
        }

        public bool IsExcluded()
        {
            return excluded;
        }
    }
}
