/*
 * Classifies each breath found in one flow stream as normal or flow-limited and records one marker
 * for it. Initialize opens the stream and builds a breath locator and a flattening index
 * calculator that share the stream's sampling rate and the 0.25 and 6 parameters. Process feeds
 * each read chunk to the locator, which reports each breath's sample range through
 * SamplesInRangeFound. The handler scores that range and adds the marker. Session start and end
 * events reset and close the locator, so Initialize must succeed before Process or any session
 * event.
 */
using System;
using BraneRix.ComponentModel;
using BraneRix.DetectorLibrary.Components;
using BraneRix.PSGDetectors;

sealed class FlowLimitationPhase : SignalAnalysisPhase
{
    BreathLocator nBreathLocator;
    readonly FlowLimitationDetectorSettings nSettings;
    FlatteningIndexCalculator nFlatteningCalculator;

    public FlowLimitationPhase(FlowLimitationDetectorSettings settings)
    {
        nSettings = settings;
    }

    public override bool Initialize()
    {
        // error handling
        if (nSettings == null) return false;
        // Returns false before opening anything when the flow stream is absent, so nothing is
        // subscribed.
        if (!Streams.Contains(StringResolver.DecryptString(-1696395613))) return false;

        Streams.Open(StringResolver.DecryptString(-1696395613));

        // Create a breath locator
        nBreathLocator =
            new BreathLocator(BreathLocator.ValidationRule.SizeBoth,
                Streams[StringResolver.DecryptString(-1696395613)].SamplingRate, 0.25, 6, 1);
        // Breaths reach this class only through this event, so it must be attached before Process
        // runs.
        nBreathLocator.SamplesInRangeFound += BreathLocator_SamplesInRangeFound;

        // Create a flattening index calculator
        nFlatteningCalculator =
            new FlatteningIndexCalculator(0.25, 6, Streams[StringResolver.DecryptString(-1696395613)].SamplingRate, 0.2, 0.3,
                true);

        ConnectSessionEvents();

        return true;
    }

    public override bool Process()
    {
        double[] samples = Streams[StringResolver.DecryptString(-1696395613)].Read();

        if (samples.Length > 0) nBreathLocator.Process(samples);

        // Once the stream is exhausted, the locator is closed at the final position, and the
        // method then returns false to stop further calls.
        if (Streams[StringResolver.DecryptString(-1696395613)].IsAtEnd)
            nBreathLocator.Finalize((int)Streams[StringResolver.DecryptString(-1696395613)].Position);

        return !Streams[StringResolver.DecryptString(-1696395613)].IsAtEnd;
    }

    public override void Finalizing()
    {
    }

    protected override void StartSession(object s, StreamEventArgs e)
    {
        nBreathLocator.Initialize((int)e.Position);
    }

    protected override void EndSession(object s, StreamEventArgs e)
    {
        nBreathLocator.Finalize((int)e.Position);
    }

    void BreathLocator_SamplesInRangeFound(object sender, SamplesInRangeEventArgs e)
    {
        double flatteningIndex;
        nFlatteningCalculator.Process(e.Value, out flatteningIndex);
        if (double.IsNaN(flatteningIndex)) return;

        IStream stream = Streams[StringResolver.DecryptString(-1696395613)];
        var breathPeriod = new Period(stream.PositionToTime((long) e.Value.FirstIndex),
            stream.PositionToTime((long) e.Value.LastIndex));

        // Only an index strictly above FLThreshold counts as normal: with a threshold of 0.15, an
        // index of 0.2 gives Normal and 0.15 gives Limitation.
        if (flatteningIndex > nSettings.FLThreshold)
        {
            ((IAddMarkers)Scoring).Add(
            new Marker(breathPeriod,
            FullTypes.Breath.Normal,
                stream.Type,
                null));
            return;
        }

        ((IAddMarkers)Scoring).Add(
            new Marker(breathPeriod,
            FullTypes.Breath.Limitation,
            stream.Type,
                null));
    }
}
