/*
 * Marks oxygenation rises in one stream. Initialize needs both the settings and the stream, then
 * builds an OxygenationLocator from the stream's sampling rate and three settings values. Process
 * feeds chunks to the locator, and each range it reports through MarkerFound becomes a Rise marker
 * timed by the stream's positions. Session events reinitialize and close the locator.
 */
using System;
using BraneRix.ComponentModel;
using BraneRix.DetectorLibrary.Components;

internal sealed class OxygenationPhase : SignalAnalysisPhase
{
    internal OxygenationPhase(TimedRangeSettings oxygenation)
    {
        oOxygenationParameters = oxygenation;
    }

    public override bool Initialize()
    {
        if (oOxygenationParameters == null || !Streams.Contains(StringResolver.DecryptString(-1696397879))) return false;

        Streams.Open(StringResolver.DecryptString(-1696397879));
        // The settings are passed as the first, third, then second value; keep that order aligned
        // with the locator's parameters when changing either side.
        oOxygenationLocator = new OxygenationLocator(
            Streams[StringResolver.DecryptString(-1696397879)].SamplingRate,
            oOxygenationParameters.GetFirstValue(),
            oOxygenationParameters.GetThirdValue(),
            oOxygenationParameters.GetSecondValue());
        oOxygenationLocator.MarkerFound +=
            Locator_MarkerFound;

        ConnectSessionEvents();

        return true;
    }

    public override bool Process()
    {
        double[] data = Streams[StringResolver.DecryptString(-1696397879)].Read();

        if (data.Length > 0) oOxygenationLocator.Process(data);

        if (Streams[StringResolver.DecryptString(-1696397879)].IsAtEnd)
            oOxygenationLocator.Finalize((int) Streams[StringResolver.DecryptString(-1696397879)].Position);

        // Continuation follows IsAtEnd of the whole stream collection, while the Finalize above
        // follows this stream alone.
        return !Streams.IsAtEnd;
    }

    public override void Finalizing()
    {
        // N/A
    }

    protected override void StartSession(object s, StreamEventArgs e)
    {
        oOxygenationLocator.Initialize((int) e.Position);
    }

    protected override void EndSession(object s, StreamEventArgs e)
    {
        oOxygenationLocator.Finalize((int) e.Position);
    }

    void Locator_MarkerFound(object sender, EventArgs<DataIndexRange<double>> e)
    {
        IStream stream = Streams[StringResolver.DecryptString(-1696397879)];
        var period = new Period(stream.PositionToTime((long) e.Data.FirstIndex),
            stream.PositionToTime((long) e.Data.LastIndex));

        // An exception while adding is swallowed, so that one marker is lost and detection carries
        // on.
        try
        {
            ((IAddMarkers)Scoring).Add(
                new Marker(period,
                    FullTypes.Oxygenation.Rise,
                    stream.Type,
                    null));
        }
        catch
        {
        }
    }

    readonly TimedRangeSettings oOxygenationParameters;
    OxygenationLocator oOxygenationLocator;
}
