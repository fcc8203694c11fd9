/*
 * Finds movement periods in the combined stream and records each one as a Movement marker on
 * Scoring. Initialize must run first, because it creates the threshold locator. It converts the
 * duration settings from seconds to sample counts using the stream's sampling rate. Process passes
 * each non-empty block read from the stream to the locator until the stream ends, and the session
 * handlers start and finish the locator at the session positions.
 */
using System;
using BraneRix.ComponentModel;
using BraneRix.DetectorLibrary.Components;
using BraneRix.PSGDetectors;

internal sealed class MovementDetector : SignalAnalysisPhase
{
    private readonly ActivitySettings _settings;

    private StaticThresholdLocator _locator;
    private int _eventCount;

    public MovementDetector(ActivitySettings settings)
    {
        _settings = settings;
    }


    public override bool Initialize()
    {
        if (_settings == null)
        {
            return false;
        }
        // Without the combined stream there is nothing to read, so setup fails and no locator is
        // created.
        if (!Streams.Contains(CommonStreamSymbols.Values.Combined))
        {
            return false;
        }

        Streams.Open(CommonStreamSymbols.Values.Combined);

        double rate = Streams[CommonStreamSymbols.Values.Combined].SamplingRate;

        // Durations become sample counts by truncation, e.g. MinimumDuration 2.5 at 100 Hz gives
        // 250 samples; only values strictly above Threshold qualify, and long.MaxValue leaves
        // period length unbounded.
        _locator = new StaticThresholdLocator(_settings.Threshold, ThresholdOperator.GreaterThan, (long)(_settings.MinimumDuration * rate), long.MaxValue, (long)(_settings.JoinInterval * rate));
        _locator.PeriodFound += new EventHandler<EventArgs<IndexRange>>(this.PeriodFound);

        ConnectSessionEvents();

        return true;
    }

    public override bool Process()
    {
        var vector = (BraneRix.SignalProcessing.DoubleVector)Streams[CommonStreamSymbols.Values.Combined].Read();
        if (!BraneRix.SignalProcessing.DoubleVector.IsNullOrEmpty(vector))
        {
            _locator.Process(vector);
        }

        return !Streams[CommonStreamSymbols.Values.Combined].IsAtEnd;

    }

    public override void Finalizing()
    {

    }

    // Session
    protected override void StartSession(object sender, StreamEventArgs e)
    {
        _locator.Initialize(e.Position);
    }
    protected override void EndSession(object sender, StreamEventArgs e)
    {
        _locator.Finalize(e.Position);
    }

    // Locator event
    private void PeriodFound(object sender, EventArgs<IndexRange> e)
    {
        // The index range is converted to start and end times through the same stream, so the
        // marker spans from the first to the last sample of the period.
        DateTime markerStart = Streams[CommonStreamSymbols.Values.Combined].PositionToTime(e.Data.FirstIndex);
        DateTime markerEnd = Streams[CommonStreamSymbols.Values.Combined].PositionToTime(e.Data.LastIndex);

        ((IAddMarkers)Scoring).Add(new Marker(new Period(markerStart, markerEnd), FullTypes.Activity.Movement, Streams[CommonStreamSymbols.Values.Combined].Type));

        ++_eventCount;
    }
}
