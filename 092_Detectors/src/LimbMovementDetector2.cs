/*
 * Sets up a limb-movement detector over one signal stream. An onset/offset threshold locator finds
 * single movements and reports them to LmLocatorPeriodFound, and the stream's session start is
 * hooked to LmLocatorInit_SessionStarted. The constructor also picks manual or automatic onset and
 * offset levels and builds an optional PLM locator. It adds a sample dropper with a low-pass
 * filter for fast signals and a rolling statistics calculator, and results leave through the
 * onResult callback.
 */
using System;
using System.Collections.Generic;
using Lorvitor.ComponentModel;
using Lorvitor.Detectors.LimbMovement;
using BraneRix.DetectorLibrary.Components;
using BraneRix.SignalProcessing.Filter;
using BraneRix.SignalProcessing.Filter.Designer;
using BraneRix.SignalProcessing.Statistics;
using BraneRix.SignalProcessing.Windowing;
using SampleDropper = BraneRix.SignalProcessing.Base.SampleDropper;

internal sealed partial class LimbMovementDetector2
{
    private readonly double OffsetThreshold;
    private readonly double OnsetThreshold;
    private readonly IStream SignalStream;
    private readonly Action<Marker> Result;
    private readonly IMarkers LMarkers;
    private readonly StaticOnsetOffsetThresholdLocator LmLocator;
    private readonly PLMLocator PlmLocator;
    private readonly CircularStatisticsCalculator CircStatsCalc;
    private double CurrentThreshold;
    private readonly List<Period> LastPlmEvents = new List<Period>();
    private readonly LimbMovementState adaptiveThreshold;
    private readonly IFilter extraFilter;
    private readonly SampleDropper sampleDropper;
    private readonly LimbMovementSettings.ThresholdType thresholdType;

    public LimbMovementDetector2(IStream signal, IMarkers stages, LimbMovementSettings settings,
        LimbMovementState threshold, Action<Marker> onResult)
    {
        adaptiveThreshold = threshold;

        SignalStream = signal;
        Result = onResult;
        LMarkers = stages;
        // The locator's levels are the manual settings plus 2e-6. Durations and the inter-movement
        // gap are converted from seconds into samples: at 200 Hz a 0.5 s minimum is 100 samples.
        LmLocator = new StaticOnsetOffsetThresholdLocator(2e-6 + settings.ManualOnsetThreshold,
            2e-6 + settings.ManualOffsetThreshold,
            settings.MaximumAllowedAmplitude,
            ThresholdOperator.Greater,
            (long)(settings.MinimumLMDuration * signal.SamplingRate),
            (long)(settings.MaximumLMDuration * signal.SamplingRate),
            (long)(settings.MinimumInterMovementInterval * signal.SamplingRate));
        thresholdType = settings.Type;

        // PlmLocator is built only when movements are not joined into one PLM; otherwise it stays
        // null.
        if (!settings.JoinToOnePLM)
            PlmLocator = new PLMLocator(settings.MinimumPLMInterval, settings.MaximumPLMInterval,
                settings.MinimumNumberOfLMs, settings.JoinToOnePLM, settings.ExcludeWake, settings.ExcludeMovement,
                settings.ExcludeLMsCloseToRespEvents, settings.RespInterEventInterval);

        if (settings.Type == LimbMovementSettings.ThresholdType.Automatic)
        {
            OffsetThreshold = settings.AutomaticOffsetThreshold;
            OnsetThreshold = settings.AutomaticOnsetThreshold;
        }
        else
        {
            OffsetThreshold = settings.ManualOffsetThreshold;
            OnsetThreshold = settings.ManualOnsetThreshold;
        }

        LmLocator.PeriodFound += LmLocatorPeriodFound;
        signal.StartSession += LmLocatorInit_SessionStarted;

        // Signals at or below 20 Hz get no sample dropper or extra filter, and both fields stay
        // null. At 200 Hz the dropper gets 200 and the 2 Hz Hamming low-pass gets a length
        // argument of 400, which is two seconds of samples.
        if (signal.SamplingRate > 20) // skip for respiratory sensors
        {
            sampleDropper = new SampleDropper((int)signal.SamplingRate);
            extraFilter = FIRWindowFilterDesigner.LowPass(signal.SamplingRate, 2, WindowType.Hamming,
                (int)(2 * signal.SamplingRate));
        }
        // The first argument is 120 seconds of samples, which is 24000 at 200 Hz.
        CircStatsCalc = new CircularStatisticsCalculator((int)(120 * SignalStream.SamplingRate),
            2e-6); //once evry two minutes
    }
}
