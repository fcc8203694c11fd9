/*
 * Detects drops in a pulse-wave stream and records each as a Drop marker carrying its drop value.
 * Initialize opens the pulse-wave stream, optionally takes the marker signal type from a second
 * stream, and builds a PulseWaveLocator whose MarkerFound event drives the handler. Process feeds
 * chunks to the locator and closes it at the end. The handler rejects ranges outside the duration
 * limits and, when enabled, ranges overlapping a movement period in the caller-supplied checker.
 * That checker is only read here, so it must hold its periods before drops are found.
 */
using System;
using BraneRix.CommonStrings;
using BraneRix.ComponentModel;
using BraneRix.DetectorLibrary.Components;
using BraneRix.PSGDetectors;

sealed class PulseWavePhase2 : SignalAnalysisPhase
{
    PulseWaveLocator nPulseWaveLocator;
    readonly PulseWaveSettings nAlgorithmSettings;
    readonly PeriodOverlapChecker nMovements;
    /// <summary>
    /// Defaults to Pleth; Initialize replaces it with the type of the second stream when that
    /// stream exists, and that stream is never opened or read.
    /// </summary>
    SignalType nSignalType = SignalTypes.Pleth;

    public PulseWavePhase2(PulseWaveSettings algorithmSettings, PeriodOverlapChecker movements)
    {
        nAlgorithmSettings = algorithmSettings;
        nMovements = movements;
    }

    public override bool Initialize()
    {
        if (!Streams.Contains(StringResolver.DecryptString(-1696393601))) return false;
        IStream pulseWaveStream = Streams.Open(StringResolver.DecryptString(-1696393601));

        if (Streams.Contains(StringResolver.DecryptString(-1696393585)))
            nSignalType = Streams[StringResolver.DecryptString(-1696393585)].Type;

        // MinimumEventDuration is given to the locator here and is also checked again in the
        // handler against the period's time span.
        nPulseWaveLocator = new PulseWaveLocator(
            pulseWaveStream.SamplingRate,
            nAlgorithmSettings.MinimumDrop,
            nAlgorithmSettings.MinimumRecovery,
            nAlgorithmSettings.MinimumEventDuration,
            nAlgorithmSettings.MaximumPulseWaveDuration);
        nPulseWaveLocator.MarkerFound += PulseWaveLocator_MarkerFound;

        ConnectSessionEvents();

        return true;
    }

    void PulseWaveLocator_MarkerFound(object sender, EventArgs<DataIndexRange<double>> e)
    {
        IStream stream = PulseWaveStream;
        var range = new Period(stream.PositionToTime((long) e.Data.FirstIndex),
            stream.PositionToTime((long) e.Data.LastIndex));

        // Both limits are inclusive: with limits of 10 and 120 seconds, 9.5 s and 120.5 s are
        // dropped while 10 s and 120 s pass.
        if (range.Duration.TotalSeconds < nAlgorithmSettings.MinimumEventDuration) return;
        if (range.Duration.TotalSeconds > nAlgorithmSettings.MaximumEventDuration) return;
        if (nAlgorithmSettings.ExcludeDuringMovement == true &&
            nMovements.OverlapsAnyPeriod(range))
            return;

        Marker marker;
        marker = new Marker(range,
            FullTypes.PulseWave.Drop,
            nSignalType,
            null);

        // Invariant culture keeps the formatted drop value independent of the machine's decimal
        // separator.
        marker.Properties.Add(StringResolver.DecryptString(-1696393597), Strings.Drop,
            e.Data.Value.ToString(StringResolver.DecryptString(-1696393578), System.Globalization.CultureInfo.InvariantCulture));

        ((IAddMarkers)Scoring).Add(marker);
    }

    /// <summary>
    /// Looked up from Streams on every access rather than cached, and used by both Process and the
    /// marker handler.
    /// </summary>
    IStream PulseWaveStream
    {
        get
        {
            return Streams[StringResolver.DecryptString(-1696393601)];
        }
    }

    public override bool Process()
    {
        double[] data = PulseWaveStream.Read();

        if (data.Length > 0) nPulseWaveLocator.Process(data);

        if (PulseWaveStream.IsAtEnd)
            nPulseWaveLocator.Finalize((int) PulseWaveStream.Position);

        // Continuation follows IsAtEnd of the whole stream collection, while the Finalize above
        // follows the pulse-wave stream alone.
        return !Streams.IsAtEnd;
    }

    public override void Finalizing()
    {
        // N/A
    }

    protected override void StartSession(object s, StreamEventArgs e)
    {
        nPulseWaveLocator.Initialize((int) e.Position);
    }

    protected override void EndSession(object s, StreamEventArgs e)
    {
        nPulseWaveLocator.Finalize((int) e.Position);
    }
}
