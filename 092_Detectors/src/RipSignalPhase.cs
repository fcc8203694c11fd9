/*
 * Streams one input through a ThresholdRangeLocator set to its within-range option with both
 * bounds at 0, and this phase handles its PeriodFound event. The phase scores artifact markers of
 * that stream's type.
 */
using System;
using Lorvitor.ComponentModel;
using BraneRix.DetectorLibrary.Components;
using BraneRix.SignalProcessing;

internal sealed partial class RipSignalPhase : SignalAnalysisPhase
{
    private readonly string inputType;
    private ThresholdRangeLocator thresholding;

    public RipSignalPhase(string inputType)
    {
        this.inputType = inputType;
    }

    public override bool Initialize()
    {
        if (!Streams.Contains(inputType))
            return false;

        Streams.Open(inputType);

        // The third argument is five times the sampling rate rounded up, e.g. 25 Hz gives 125 and
        // 10.1 Hz gives 51.
        thresholding = new ThresholdRangeLocator(0, 0, (long)Math.Ceiling(5 * CurrentStream().SamplingRate), ThresholdRangeLocator.LocateOption.WithinRange);
        thresholding.PeriodFound += Thresholding_PeriodFound;

        ConnectSessionEvents();

        return true;
    }

    public override bool Process()
    {
        var values = CurrentStream().Read();
        if (values.Length > 0)
            thresholding.Process(values);

        if (!CurrentStream().IsAtEnd)
            return true;

        // At stream end the locator is finalized at the final position before returning false
        // stops the phase.
        thresholding.Finalize(CurrentStream().Position);
        return false;
    }

    public override void Finalizing()
    {
    }

    public override Expression ScoredMarkers
    {
        get
        {
            // With no current stream, no marker types are scored.
            if (CurrentStream() != null)
                return FullTypes.Signal.Artifact & CurrentStream().Type;
            return null;
        }
    }

    protected override void StartSession(object sender, StreamEventArgs e)
    {
        thresholding.Initialize(e.Position);
    }

    protected override void EndSession(object sender, StreamEventArgs e)
    {
        thresholding.Finalize(e.Position);
    }
}
