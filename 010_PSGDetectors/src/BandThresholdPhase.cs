/*
 * Finds stretches where one stream stays above 0.2 for at least three seconds. Each stretch is
 * extended by ten seconds at its end and passed to the shared PeriodCollector. Initialize opens
 * the stream and wires the locator. Session events then reset and finalize the locator, while
 * Process feeds it each block it reads.
 */
using System;
using System.Linq;

using BraneRix.CommonStrings;
using BraneRix.ComponentModel;
using BraneRix.DetectorLibrary.Components;
using BraneRix.SignalProcessing;

internal sealed class BandThresholdPhase : SignalAnalysisPhase
{
    private readonly PeriodCollector collector;
    private StaticThresholdLocator locator;

    public BandThresholdPhase(PeriodCollector periodCollector)
    {
        collector = periodCollector;
    }

    public override PhaseDuration Duration
    {
        get
        {
            return PhaseDuration.PerSession;
        }
    }

    public override bool Initialize()
    {
        if ( !Streams.Contains( StringResolver.DecryptString(-1696396790))) { return false; }

        Streams.Open( StringResolver.DecryptString(-1696396790));

        // Sample counts come from the stream rate. At 100 Hz the minimum length is 300 samples and
        // the last argument is 1000 samples.
        locator = new StaticThresholdLocator( 0.2, ThresholdOperator.GreaterThan, (long)(3 * GetStream().SamplingRate), long.MaxValue, (long)(10 * GetStream().SamplingRate) );
        locator.PeriodFound += new EventHandler<EventArgs<IndexRange>>( OnPeriodFound );
        
        ConnectSessionEvents();

        return true;
    }

    private IStream GetStream()
    {
        return Streams[StringResolver.DecryptString(-1696396790)];
    }

    private void OnPeriodFound(object sender, EventArgs<IndexRange> e)
    {
        // The end time is padded by 10 seconds, so a range whose last sample falls at 60 s is
        // stored as ending at 70 s.
        var period = new Period(GetStream().PositionToTime(e.Data.FirstIndex), GetStream().PositionToTime(e.Data.LastIndex).AddSeconds(10) );
        
        collector.AddPeriod( period );
    }

    public override bool Process()
    {
        double[] samples = GetStream().Read();

        if( samples.Length > 0 )
        {
            locator.Process( samples );
        }

        // Finalizing at stream end closes any period still open. The loop itself keeps going while
        // the stream collection as a whole is not at its end.
        if( GetStream().IsAtEnd )
        {
            locator.Finalize( (int)GetStream().Position );
        }

        return ! Streams.IsAtEnd;
    }

    public override void Finalizing()
    {
        
    }

    protected override void StartSession(object sender, StreamEventArgs e)
    {
        locator.Initialize((int)e.Position);
    }

    protected override void EndSession(object sender, StreamEventArgs e)
    {
        locator.Finalize((int)e.Position);
    }

}
