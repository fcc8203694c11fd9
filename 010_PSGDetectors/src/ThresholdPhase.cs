/*
 * Detects runs where one stream exceeds 0.4 and hands each one, as a time range, to the
 * PeriodOverlapTracker as a second period. Initialize fails without settings or without that
 * stream. Otherwise it opens the stream, builds the locator and hooks session events. Those events
 * initialize and finalize the locator around the Process calls that feed it each block.
 */
using System;
using System.Linq;

using BraneRix.CommonStrings;
using BraneRix.ComponentModel;
using BraneRix.DetectorLibrary.Components;
using BraneRix.SignalProcessing;

internal sealed class ThresholdPhase : SignalAnalysisPhase 
{
    private readonly PhaseThresholdSettings settings;
    private StaticThresholdLocator locator;
    private PeriodOverlapTracker tracker;

    public ThresholdPhase(PhaseThresholdSettings phaseSettings, PeriodOverlapTracker overlapTracker)
    {
        settings = phaseSettings;
        tracker = overlapTracker;
    }

    public override bool Initialize()
    {
        if( settings == null ) { return false; }

        if ( !Streams.Contains( StringResolver.DecryptString(-1696396790))) { return false; }

        Streams.Open( StringResolver.DecryptString(-1696396790));

        double samplingRate = Streams[StringResolver.DecryptString(-1696396790)].SamplingRate;
        // The minimum run is two samples regardless of rate. The last argument equals one second
        // of samples, for example 256 at 256 Hz.
        locator = new StaticThresholdLocator( 0.4, ThresholdOperator.GreaterThan, 2, long.MaxValue, (long)samplingRate );
        locator.PeriodFound += new EventHandler<EventArgs<IndexRange>>( OnPeriodFound );
        
        ConnectSessionEvents();
        
        return true;
    }

    public override bool Process()
    {
        DoubleVector samples = (DoubleVector)Streams[StringResolver.DecryptString(-1696396790)].Read();

        // Empty reads are skipped, so the locator never receives zero-length input.
        if( !DoubleVector.IsNullOrEmpty( samples ) )
        {
            locator.Process( (double[])samples );
        }

        // Process never finalizes the locator itself; only EndSession does.
        return !Streams[StringResolver.DecryptString(-1696396790)].IsAtEnd;
    }

    public override void Finalizing()
    {
        
    }

    protected override void StartSession( object sender, StreamEventArgs e )
    {
        locator.Initialize( e.Position );
    }

    protected override void EndSession( object sender, StreamEventArgs e )
    {
        locator.Finalize( e.Position );
    }

    private void OnPeriodFound( object sender, EventArgs<IndexRange> e )
    {
        // Both ends are converted through the same stream. The range therefore spans the first to
        // the last matching sample with no padding.
        DateTime from = Streams[StringResolver.DecryptString(-1696396790)].PositionToTime( e.Data.FirstIndex );
        DateTime to = Streams[StringResolver.DecryptString(-1696396790)].PositionToTime( e.Data.LastIndex );

        tracker.AddSecondPeriod( new Period( from, to ) );

    }

}
