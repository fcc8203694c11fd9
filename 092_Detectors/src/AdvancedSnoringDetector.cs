/*
 * Holds two phases that share one PeriodBuffers object, which is passed into both constructors.
 * BreathRateMonitorPhase runs a breath locator over the "Flow" stream. SnoringDetectionPhase turns
 * a snore-energy stream into snore periods with a threshold locator, and it also feeds a train
 * locator whose periods go to the same handler. The snore threshold is either fixed from the
 * settings or recomputed on each block from recent amplitude levels. Each phase needs Initialize
 * to succeed before Process is called, and its session handlers start and close the locators at
 * each session bound.
 */
using System;
using Lorvitor.ComponentModel;
using Lorvitor.CommonStrings;
using Lorvitor.Detectors.Snoring;
using BraneRix.DetectorLibrary.Components;
using BraneRix.SignalProcessing;
using BraneRix.SignalProcessing.Base;
using Maths = BraneRix.SignalProcessing.Maths;

internal sealed partial class BreathRateMonitorPhase : SignalAnalysisPhase
{
    BreathLocator myDetector;
    readonly AdvancedSnoringDetectorSettings mySettings;
    PeriodBuffers adaptiveThreshold;

    public BreathRateMonitorPhase(AdvancedSnoringDetectorSettings _settings, PeriodBuffers _threshold)
    {
        mySettings = _settings;
        adaptiveThreshold = _threshold;
    }

    public override bool Initialize()
    {
        if (mySettings == null)
            return false;

        if (!Streams.Contains("Flow"))
            return false;

        Streams.Open("Flow");

        myDetector = new BreathLocator(BreathLocator.ValidationRule.ExcludeTooShortLong,
            Streams["Flow"].SamplingRate, 0.25, 6, 1);
        myDetector.SamplesInRangeFound += myDetector_SamplesInRangeFound;
        ConnectSessionEvents();
        return true;
    }

    public override bool Process()
    {
        var data = Streams["Flow"].Read();
        if (data.Length != 0)
            myDetector.Process(data);

        // Finalize runs here as soon as the stream reports its end, using the stream position cast
        // to int. EndSession also finalizes the detector, at each session's end position.
        if (Streams["Flow"].IsAtEnd)
            myDetector.Finalize((int)Streams["Flow"].Position);

        return !Streams["Flow"].IsAtEnd;
    }

    public override void Finalizing()
    {
    }

    public override Expression ScoredMarkers => null;

    protected override void StartSession(object sender, StreamEventArgs e)
    {
        myDetector.Initialize((int)e.Position);
    }

    protected override void EndSession(object sender, StreamEventArgs e)
    {
        myDetector.Finalize((int)e.Position);
    }
}

internal sealed partial class SnoringDetectionPhase : SignalAnalysisPhase
{
    readonly AdvancedSnoringDetectorSettings mySettings;
    BlockLine totalAmplitudeWindow;
    CircularArray<double> totalAmplitudeArray;
    StaticTriggeredThresholdLocator snoreLocator;
    MarkerPeriodLocator trainLocator;
    ISignal myPositionSignal;
    IStream snoringSignal;
    PeriodBuffers adaptiveThreshold;
    SignalType myOldType;

    public SnoringDetectionPhase(AdvancedSnoringDetectorSettings _settings, PeriodBuffers _threshold)
    {
        mySettings = _settings;
        adaptiveThreshold = _threshold;
    }

    public override bool Initialize()
    {
        if (mySettings == null)
            return false;

        // Energy2 is chosen only for absolute thresholds, and only when it exists. Otherwise
        // Energy1 is used, and the phase fails to initialize when Energy1 is missing too.
        if (mySettings.ThresholdType == SnoringThresholdType.Absolute &&
            Streams.Contains(Canonical.Snore.Energy2))
            snoringSignal = Streams.Open(Canonical.Snore.Energy2);

        if (snoringSignal == null)
        {
            if (!Streams.Contains(Canonical.Snore.Energy1))
                return false;
            snoringSignal = Streams.Open(Canonical.Snore.Energy1);
        }

        // When the chosen stream carries audio volume, plain or in dB, and Energy2 exists,
        // myOldType is taken from Energy2. In every other case it is the chosen stream's own type.
        if ((snoringSignal.Type.CompareTo(SignalTypes.AudioVolume) == 0 ||
             snoringSignal.Type.CompareTo(SignalTypes.AudioVolumeDB) == 0) &&
            Streams.Contains(Canonical.Snore.Energy2))
            myOldType = Streams[Canonical.Snore.Energy2].Type;
        else
            myOldType = snoringSignal.Type;

        if (Streams.Contains(Canonical.Respiratory.Position))
            myPositionSignal = Streams[Canonical.Respiratory.Position].Source;

        var fs = snoringSignal.SamplingRate;
        // For example, at 200 Hz each block is 20 samples, and the 100-element circular buffer
        // below then holds the RMS of the last 100 blocks, about 10 seconds.
        var blockSize = (int)(0.1 * fs); // this meens that each block will contain 100ms of samples

        totalAmplitudeWindow = new BlockLine(blockSize);
        totalAmplitudeArray = new CircularArray<double>(100); // creae a buffer of 100 elements

        // The action and trigger values given here are overwritten later: once in Initialize for
        // absolute thresholds, and on every Process call otherwise. The minimum gap is half a
        // second of samples.
        snoreLocator = new StaticTriggeredThresholdLocator(
            1, // action value
            1, // trigger value
            double.MaxValue,
            ThresholdOperator.GreaterOrEqual, // operator for action value
            (long)(mySettings.ShortestDuration * fs), // min duration
            (long)(mySettings.LongestDuration * fs), // max duration
            (long)(fs / 2)); // min gap between non-consecutive events

        snoreLocator.PeriodFound += thresholdLocator_PeriodFound;

        trainLocator = new MarkerPeriodLocator(
            double.NaN,
            double.NaN,
            1,
            10,
            mySettings.MinimumNumberOfSnores,
            MarkerPeriodLocator.PeriodLocationMethod.OnsetToOnset);

        trainLocator.PeriodFound += thresholdLocator_PeriodFound;

        if (mySettings.ThresholdType == SnoringThresholdType.Absolute)
        {
            // The action threshold is 95% of the trigger threshold, the same ratio Process uses in
            // dynamic mode. In absolute mode these two values stay fixed for the whole run.
            snoreLocator.Threshold = 0.95 * mySettings.AbsoluteThreshold;
            snoreLocator.TriggerThreshold = mySettings.AbsoluteThreshold;
        }

        ConnectSessionEvents();
        return true;
    }

    public override bool Process()
    {
        var inputBlock = (DoubleVector)snoringSignal.Read();

        totalAmplitudeWindow.AddData(inputBlock);

        if (mySettings.ThresholdType != SnoringThresholdType.Absolute)
        {
            // Only blocks that IsBlockReady reports as complete are reduced to their RMS, and one
            // read can add several block values to the circular buffer.
            while (totalAmplitudeWindow.IsBlockReady)
            {
                var blockScore = Maths.RMS(totalAmplitudeWindow.GetBlock());
                totalAmplitudeArray.AddData(blockScore);
            }

            var heapArray = totalAmplitudeArray.Array;

            // The buffered RMS values are sorted in ascending order, and the mean of those from
            // the 10% position up to just under the 30% position becomes the base level. With 100
            // values, indices 10 through 29 are averaged, 20 values in all.
            Array.Sort(heapArray);

            double threshold = 0;
            int count = 0;

            var lowerIndex = (int)(heapArray.Length * 0.10);
            var upperIndex = (int)(heapArray.Length * 0.30);

            for (var trigger = lowerIndex; trigger < upperIndex; trigger++)
            {
                threshold += heapArray[trigger];
                count++;
            }

            threshold /= count;

            // For example, with DynamicThreshold 3 and a base level of 0.02, the trigger becomes
            // 0.06 and the action threshold becomes 0.057.
            snoreLocator.TriggerThreshold = mySettings.DynamicThreshold * threshold;
            snoreLocator.Threshold = snoreLocator.TriggerThreshold * 0.95; // default to 95% of trigger
        }

        // The locator sees the absolute values of the raw input samples, not the block RMS values
        // that set the threshold.
        snoreLocator.Process(Maths.Abs(inputBlock));

        return !snoringSignal.IsAtEnd;
    }

    public override void Finalizing()
    {
    }

    public override Expression ScoredMarkers
        => FullTypes.SnoreBreath.Breath | FullTypes.Snore.Train;

    protected override void StartSession(object sender, StreamEventArgs e)
    {
        // snoreLocator starts at the session position cast to int, while trainLocator is reset
        // with no position.
        snoreLocator.Initialize((int)e.Position);
        trainLocator.Initialize();
    }

    protected override void EndSession(object sender, StreamEventArgs e)
    {
        snoreLocator.Finalize((int)e.Position);
        trainLocator.FinalizeAll();
    }
}
