/*
 * Finds periods of raised movement in the "Activity" stream and reports them through
 * thresholdLocator_PeriodFound. Initialize must succeed first, because it opens the stream, builds
 * the locator from the settings and hooks the session events. After that, each Process call feeds
 * the next block to the locator, and StartSession and EndSession start and finish the locator at
 * the bounds of each session.
 */
using Lorvitor.ComponentModel;
using Lorvitor.Detectors.Activity;
using BraneRix.DetectorLibrary.Components;
using BraneRix.SignalProcessing;

internal sealed partial class ActivityPhase : SignalAnalysisPhase
{
    StaticThresholdLocator thresholdLocator;
    int progress;
    readonly ActivitySettings mySettings;

    public ActivityPhase(ActivitySettings _settings)
    {
        mySettings = _settings;
    }

    public override bool Initialize()
    {
        if (mySettings == null)
            return false;

        if (!Streams.Contains("Activity"))
            return false;

        Streams.Open("Activity");

        var fs = Streams["Activity"].SamplingRate;
        // The settings are in seconds and the locator counts samples, so each setting is
        // multiplied by the sampling rate. At 10 Hz a MinimumDuration of 2 s becomes 20 samples
        // and a JoinInterval of 5 s becomes 50.
        thresholdLocator = new StaticThresholdLocator(
            mySettings.Threshold, // action value
            ThresholdOperator.Greater, // operator for action value
            (long)(mySettings.MinimumDuration * fs), // min duration
            long.MaxValue, // max duration - no limit
            (long)(mySettings.JoinInterval * fs) // min gap between non-consecutive events
            );
        thresholdLocator.PeriodFound += thresholdLocator_PeriodFound;
        ConnectSessionEvents();
        return true;
    }

    public override bool Process()
    {
        var data = (DoubleVector)Streams["Activity"].Read();
        if (!DoubleVector.IsNullOrEmpty(data))
            thresholdLocator.Process(data);
        return !Streams["Activity"].IsAtEnd;
    }

    public override void Finalizing()
    {
    }

    public override Expression ScoredMarkers => FullTypes.Activity.Movement;

    protected override void StartSession(object sender, StreamEventArgs e)
    {
        thresholdLocator.Initialize(e.Position);
    }

    protected override void EndSession(object sender, StreamEventArgs e)
    {
        thresholdLocator.Finalize(e.Position);
    }
}
