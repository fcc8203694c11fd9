/*
 * Finds snore breaths on a snore or audio-volume stream and groups them into snore trains.
 * Initialize picks the stream, fixes the marker signal type and builds a breath locator. The
 * locator's thresholds are either fixed from HighThreshold or, when Delay() is nonzero, recomputed
 * on every Process call from a baseline of recent 0.1-second RMS values. Each breath the locator
 * reports passes up to three optional checks against the overlap tracker and the raw audio
 * spectrum. Accepted breaths are both scored and fed to the train locator, and the session events
 * initialize and then finalize both locators, breath locator first.
 */
using System;
using BraneRix.ComponentModel;
using BraneRix.SignalProcessing;
using BraneRix.SignalProcessing.Base;
using BraneRix.SignalProcessing.Spectral;
using BraneRix.DetectorLibrary.Components;

/// <summary>
/// Scores snore breaths and snore trains
/// </summary>
internal sealed class SnoreDetectionPhase : SignalAnalysisPhase
{
    private const String PreferredStreamName = "";
    private const String FallbackStreamName = "";
    private const String RawAudioStreamName = "";

    private readonly PhaseThresholdSettings settings;
    private BlockLine blockLine;
    private CircularArray<double> rmsHistory;
    private StaticTriggeredThresholdLocator breathLocator;
    private MarkerPeriodLocator trainLocator;
    private ISignal rawSignal;
    private IStream snoreStream;
    private PeriodOverlapTracker overlapTracker;
    private SignalType signalType;

    /// <summary>
    /// Constructor
    /// </summary>
    /// <param name="settings">Set of the settings to use in detector</param>
    /// <param name="overlapTracker">Tracks the periods the breaths are compared with</param>
    public SnoreDetectionPhase(PhaseThresholdSettings settings, PeriodOverlapTracker overlapTracker)
    {
        this.settings = settings;
        this.overlapTracker = overlapTracker;
    }
    /// <summary>Initializes the detector according to the specified parameters</summary>
    /// <returns>true if initialize successful; false otherwise.</returns>
    public override bool Initialize()
    {
        if (settings == null)
            return false;
        // The preferred stream is used only when Delay() is zero; otherwise, or if it is absent,
        // the fallback stream must exist or initialization fails.
        if (settings.Delay() == 0 && Streams.Contains(PreferredStreamName))
            snoreStream = Streams.Open(PreferredStreamName);
        if (snoreStream == null)
        {
            if (!Streams.Contains(FallbackStreamName))
                return false;
            snoreStream = Streams.Open(FallbackStreamName);
        }
        // When the opened stream is an audio volume type, markers carry the preferred stream's
        // type if that stream exists.
        if ((snoreStream.Type.CompareTo(SignalTypes.AudioVolume) == 0 || snoreStream.Type.CompareTo(SignalTypes.AudioVolumeDB) == 0)
            && Streams.Contains(PreferredStreamName))
            signalType = Streams[PreferredStreamName].Type;
        else
            signalType = snoreStream.Type;

        // Without this raw audio source, the center-frequency check always passes.
        if (Streams.Contains(RawAudioStreamName))
            rawSignal = Streams[RawAudioStreamName].Source;

        double samplingRate = snoreStream.SamplingRate;
        // Blocks are 0.1 second long, for example 20 samples at 200 Hz; the history keeps 100
        // block RMS values, about ten seconds of audio.
        int blockSize = (int)(0.1 * samplingRate);
        blockLine = new BlockLine(blockSize);
        rmsHistory = new CircularArray<double>(100);
        // The thresholds of 1 are replaced below or on every Process call. Ratio() and Factor()
        // are read in seconds and become sample counts in the positions where the limb detector
        // passes its minimum and maximum durations, and half a second of samples takes the join
        // position.
        breathLocator = new StaticTriggeredThresholdLocator(1,
                                                            1,
                                                            Double.MaxValue,
                                                            ThresholdOperator.AboveOrEqual,
                                                            (int)(settings.Ratio() * samplingRate),
                                                            (int)(settings.Factor() * samplingRate),
                                                            (int)(samplingRate / 2));
        breathLocator.PeriodFound += OnBreathFound;
        // The arguments follow the limb detector's order for minimum interval, maximum interval
        // and minimum count, so here breaths are grouped at intervals from 1 to 10, with the count
        // taken from Window().
        trainLocator = new MarkerPeriodLocator(Double.NaN,
                                               Double.NaN,
                                               1,
                                               10,
                                               settings.Window(),
                                               MarkerPeriodLocator.PeriodLocationMethod.First);
        trainLocator.PeriodFound += OnTrainFound;
        // In fixed mode a breath starts at HighThreshold and holds while at or above 95% of it.
        if (settings.Delay() == 0)
        {
            breathLocator.Threshold = 0.95 * settings.HighThreshold();
            breathLocator.TriggerThreshold = settings.HighThreshold();
        }
        ConnectSessionEvents();
        return true;
    }
    private void OnTrainFound(Object sender, PeriodEventArgs args)
    {
        Scoring.Add(new Marker(args.Period, FullTypes.Snore.Train, signalType));
    }
    private void OnBreathFound(Object sender, EventArgs<IndexRange> args)
    {
        Period period = new Period(snoreStream.PositionToTime(args.Data.FirstIndex), snoreStream.PositionToTime(args.Data.LastIndex));
        if (IsSnoreBreath(period))
        {
            Scoring.Add(new Marker(period, FullTypes.SnoreBreath.Breath, signalType));
            trainLocator.Process(period);
        }
    }
    private bool IsSnoreBreath(Period period)
    {
        // Each check applies only when its setting is on, and a breath is rejected by the first
        // enabled check it fails.
        if (settings.Enabled() && !IsOutsideOtherPeriods(period))
            return false;
        if (settings.MergeShortEvents() && !HasSufficientOverlap(period))
            return false;
        if (settings.RejectArtifacts() && !HasLowCenterFrequency(period))
            return false;
        return true;
    }
    private bool IsOutsideOtherPeriods(Period period)
    {
        return !overlapTracker.OverlapsSecondPeriod(period);
    }
    private bool HasLowCenterFrequency(Period period)
    {
        // Audio that is missing or sampled under 2000 Hz passes unchecked; otherwise the breath
        // needs a center frequency below 500 Hz.
        if (rawSignal == null || rawSignal.SamplingRate < 2000)
            return true;
        double[] samples = rawSignal.ReadSamples(period);
        double centerFrequency = SpectralUtilities.CenterFreq(samples, rawSignal.SamplingRate);
        return centerFrequency < 500;
    }
    private bool HasSufficientOverlap(Period period)
    {
        double overlapFraction = overlapTracker.GetOverlapFraction(period);
        // The test is strictly more than half, so a breath that overlaps exactly 50% is rejected.
        return overlapFraction > 0.5;
    }
    /// <summary>Processes segments of data from the current position.</summary>
    /// <returns>false when processing is complete; true otherwise.</returns>
    public override bool Process()
    {
        DoubleVector data = snoreStream.Read();
        blockLine.AddData(data);
        // In adaptive mode every complete block adds its RMS to the history before the thresholds
        // are recomputed from it.
        if (settings.Delay() != 0)
        {
            while (blockLine.IsBlockReady)
            {
                double rms = Maths.RMS(blockLine.GetBlock());
                rmsHistory.AddData(rms);
            }
            double[] sorted = rmsHistory.Array;
            // The baseline averages the sorted RMS values from the 10th to the 30th percent: with
            // 100 entries that is indices 10 to 29, twenty values. A baseline of 0.02 and a
            // LowThreshold of 3 give a trigger of 0.06 and a holding threshold of 0.057.
            Array.Sort(sorted);
            double baseline = 0;
            int count = 0;
            int first = (int)(sorted.Length * 0.1);
            int last = (int)(sorted.Length * 0.3);
            for (int index = first; index < last; index++)
            {
                baseline += sorted[index];
                count++;
            }
            baseline /= count;
            breathLocator.TriggerThreshold = settings.LowThreshold() * baseline;
            breathLocator.Threshold = breathLocator.TriggerThreshold * 0.95;
        }
        // The locator sees rectified samples, so the thresholds are compared against magnitude.
        breathLocator.Process(Maths.Abs(data));
        return !snoreStream.IsAtEnd;
    }
    /// <summary>Perform cleanup code associated with invoking the process routine</summary>
    public override void Finalizing()
    {
    }
    /// <summary>Called once before processing begins.</summary>
    /// <param name="sender">Object that raised the event</param>
    /// <param name="args">Event arguments for this event</param>
    protected override void StartSession(Object sender, StreamEventArgs args)
    {
        // Both locators restart at the session start, and the breath locator aligns its indices to
        // this position.
        breathLocator.Initialize((int)args.Position);
        trainLocator.Initialize();
    }
    /// <summary>Called once after processing is complete.</summary>
    /// <param name="sender">Object that raised the event</param>
    /// <param name="args">Event arguments for this event</param>
    protected override void EndSession(Object sender, StreamEventArgs args)
    {
        // The breath locator is finalized first, so a breath still open at the end can reach the
        // train locator before FinalizeAll closes the trains.
        breathLocator.Finalize((int)args.Position);
        trainLocator.FinalizeAll();
    }
}
