/*
 * Sets up bruxism detection. BruxismEventTracker watches one signal with a phasic and a tonic
 * threshold locator, plus a burst locator that groups phasic events, and its results go out
 * through the onResult callback. ThresholdBaselinePhase finds sustained periods above a fixed
 * level in the "Activity" stream. PeriodStore holds the periods its callers add and answers
 * whether a given period touches any of them; both the tracker and ThresholdBaselinePhase receive
 * one through their constructors.
 */
using System;
using System.Collections.Generic;
using Lorvitor.ComponentModel;
using Lorvitor.Detectors.Bruxism;
using BraneRix.DetectorLibrary.Components;
using BraneRix.SignalProcessing.Base;
using BraneRix.SignalProcessing.Filter;
using BraneRix.SignalProcessing.Filter.Designer;
using BraneRix.SignalProcessing.Statistics;
using BraneRix.SignalProcessing.Windowing;

internal sealed partial class BruxismEventTracker
{
    private readonly IStream SignalStream;
    private readonly Action<Marker> Result;
    private readonly StaticThresholdLocator PhasicLocator;
    private readonly StaticThresholdLocator TonicLocator;
    private readonly CircularStatisticsCalculator CircStatsCalc;
    private readonly double PhasicThreshold;
    private readonly double TonicThreshold;
    private double CurrentThreshold;
    private List<Period> LastPhasicEvents = new List<Period>();
    private SortedList<DateTime, Marker> ScoredMarkers = new SortedList<DateTime, Marker>();
    private readonly MarkerPeriodLocator LocatePhasicBursts;
    private IFilter extraFilter;
    private SampleDropper sampleDropper;
    private readonly BlockLine totalAmplitudeWindow;
    private readonly PeriodStore threshold;

    public BruxismEventTracker(IStream signal, BruxismSettings settings, PeriodStore threshold, Action<Marker> onResult)
    {
        this.threshold = threshold;
        Result = onResult;
        SignalStream = signal;
        // Both locators start with an action value of 1e10, the same as CurrentThreshold. They
        // count durations and a 0.25 s gap in samples, so at 256 Hz the gap is 64 samples.
        PhasicLocator = new StaticThresholdLocator(1e10, ThresholdOperator.Greater,
            (long)(settings.PhasicMinimumDuration * signal.SamplingRate),
            (long)(settings.PhasicMaximumDuration * signal.SamplingRate), (long)(.25 * signal.SamplingRate));
        TonicLocator = new StaticThresholdLocator(1e10, ThresholdOperator.Greater,
            (long)(settings.TonicMinimumDuration * signal.SamplingRate),
            (long)(settings.TonicMaximumDuration * signal.SamplingRate), (long)(.25 * signal.SamplingRate));

        PhasicThreshold = settings.PhasicDetectionThreshold;
        TonicThreshold = settings.TonicDetectionThreshold;

        // LocatePhasicBursts is initialized before its handler is attached. It and PhasicLocator
        // both report to PhasicBursts_IntervalFound.
        LocatePhasicBursts =
            new MarkerPeriodLocator(settings.PhasicMinimumDuration, -1, settings.PhasicMinimumInterval, settings.PhasicMaximumInterval, settings.PhasicMinimumNumberOfEvents,
            MarkerPeriodLocator.PeriodLocationMethod.OnsetToOnset);
        LocatePhasicBursts.Initialize();
        LocatePhasicBursts.PeriodFound += PhasicBursts_IntervalFound;

        CurrentThreshold = 1e10;

        PhasicLocator.PeriodFound += PhasicBursts_IntervalFound;
        TonicLocator.PeriodFound += TonicBursts_IntervalFound;
        signal.StartSession += PhasicBursts_StartSession;
        // Above 80 Hz the stream itself gets a 10–40 Butterworth filter, and a sample dropper of
        // half the rate and a 2 Hz low-pass of one second's length are built; at 256 Hz these are
        // 128 and 256. At or below 80 Hz the dropper and filter fields stay null.
        if (signal.SamplingRate > 80) // skip for respiratory sensors
        {
            signal.ApplyButterworthFilter(10, 40, false);
            sampleDropper = new SampleDropper((int)(0.5 * signal.SamplingRate));
            extraFilter = FIRWindowFilterDesigner.LowPass(signal.SamplingRate, 2, WindowType.Hamming,
                (int)signal.SamplingRate);
        }
        // The statistics calculator takes the fixed values 120 and 1, which are not scaled by the
        // sampling rate. The amplitude window takes one second of samples per block.
        CircStatsCalc = new CircularStatisticsCalculator(120, 1);
        totalAmplitudeWindow = new BlockLine((int)signal.SamplingRate);
    }
}

internal sealed partial class ThresholdBaselinePhase : SignalAnalysisPhase
{
    readonly PeriodStore myPeriods;
    StaticThresholdLocator thresholdLocator;

    public ThresholdBaselinePhase(PeriodStore _periods)
    {
        myPeriods = _periods;
    }

    /// <summary>
    /// This phase reports a short duration and declares no scored markers.
    /// </summary>
    public override PhaseDuration Duration => PhaseDuration.Short;

    public override Expression ScoredMarkers => null;

    public override bool Initialize()
    {
        if (!Streams.Contains("Activity"))
            return false;

        Streams.Open("Activity");

        // The values are fixed rather than taken from settings: readings above 0.2 held for 3 s,
        // with a 10 s minimum gap. At 10 Hz these become 30 and 100 samples.
        thresholdLocator = new StaticThresholdLocator(
            0.2, // action value
            ThresholdOperator.Greater, // operator for action value
            (long)(3 * ActivityStream().SamplingRate), // min duration
            long.MaxValue, // max duration - no limit
            (long)(10 * ActivityStream().SamplingRate)); // min gap between non-consecutive events
        thresholdLocator.PeriodFound += thresholdLocator_PeriodFound;
        ConnectSessionEvents();
        return true;
    }

    public override bool Process()
    {
        var data = ActivityStream().Read();
        if (data.Length != 0)
            thresholdLocator.Process(data);

        // The locator is finalized here as soon as the Activity stream reaches its end. EndSession
        // also finalizes it, at each session's end position.
        if (ActivityStream().IsAtEnd)
            thresholdLocator.Finalize((int)ActivityStream().Position);

        return !Streams.IsAtEnd;
    }

    public override void Finalizing()
    {
    }

    protected override void StartSession(object sender, StreamEventArgs e)
    {
        thresholdLocator.Initialize((int)e.Position);
    }

    protected override void EndSession(object sender, StreamEventArgs e)
    {
        thresholdLocator.Finalize((int)e.Position);
    }
}

internal sealed class PeriodStore
{
    private Periods periods = new Periods();

    // The members the bruxism phases call (written from its callers, as the older twin's exclusion store): movement
    // periods are added, and a burst counts when it touches none of them.
    public void Add(Period period)
    {
        periods.Add(period);
    }

    public bool IsUnrelated(Period period) => !periods.Overlap(period);
}
