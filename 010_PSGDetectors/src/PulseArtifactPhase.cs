/*
 * Finds artifact periods in one input stream with a ThresholdRangeLocator and adds each as an
 * artifact marker. Initialize opens the stream and wires the locator's PeriodFound to
 * period_PeriodFound, which converts the index range to times. Process feeds each block it reads.
 * Session events and the stream's end initialize and finalize the locator at a position.
 */
using System;
using BraneRix.ComponentModel;
using BraneRix.DetectorLibrary.Components;
using BraneRix.PSGDetectors;

internal sealed class PulseArtifactPhase : SignalAnalysisPhase
{
    private ThresholdRangeLocator pulseArtifactFinder;
    private readonly PulseArtifactSettings settings;

    public PulseArtifactPhase(PulseArtifactSettings settings)
    {
        this.settings = settings;
    }
    
    public override bool Initialize()
    {
        if (!Streams.Contains(StringResolver.DecryptString(-1696394937)))
            return false;
        
        Streams.Open(StringResolver.DecryptString(-1696394937));
        
        // The locator's lower threshold comes from settings.MinimumValue, and the other arguments
        // are fixed.
        pulseArtifactFinder = new ThresholdRangeLocator(settings.MinimumValue, 300, 1, ThresholdRangeLocator.LocateOption.MaxDurationBackMinGap);
        pulseArtifactFinder.PeriodFound += period_PeriodFound;

        ConnectSessionEvents();
        
        return true;
    }
    private IStream hr()
    {
        return Streams[StringResolver.DecryptString(-1696394937)];
    }

    private void period_PeriodFound(object sender, EventArgs<IndexRange> r)
    {
        Period p = new Period(hr().PositionToTime(r.Data.FirstIndex), hr().PositionToTime(r.Data.LastIndex));

        Scoring.Add(new Marker(p, FullTypes.Signal.Artifact, hr().Type));
    }
    
    public override bool Process()
    {
        // The local array named hr hides the hr() helper for the rest of this method, so the
        // stream is indexed by name directly.
        double[] hr = Streams[StringResolver.DecryptString(-1696394937)].Read();
        if (hr.Length > 0)
        {
            pulseArtifactFinder.Process(hr);
        }
        
        if (Streams[StringResolver.DecryptString(-1696394937)].IsAtEnd)
        {
            // The position is truncated to int before it is passed, here and in both session
            // handlers.
            pulseArtifactFinder.Finalize((int)Streams[StringResolver.DecryptString(-1696394937)].Position);
        }
        
        return !Streams.IsAtEnd;
    }

    public override void Finalizing()
    {
    }

    protected override void StartSession(object sender, StreamEventArgs e)
    {
        pulseArtifactFinder.Initialize((int)e.Position);
    }

    protected override void EndSession(object sender, StreamEventArgs e)
    {
        pulseArtifactFinder.Finalize((int)e.Position); 
    }
}
