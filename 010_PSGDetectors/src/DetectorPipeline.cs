/*
 * Builds a three-phase detector: spectral, arousal, then duration filtering, added in that order.
 * All three phases share one SampleBuffer, created fresh on each Initialize.
 */
using System;

using BraneRix.ComponentModel;

internal sealed class DetectorPipeline : DetectorBase<DurationDetectorSettings>, IDisposable
{
    public DetectorPipeline()
    {
        
    }

    public void Dispose() 
    {
    }

    protected override void Initialize()
    {
        SampleBuffer buffer = new SampleBuffer();

        AddPhase( new SpectralFeaturePhase( Settings, buffer ) );
        AddPhase( new ArousalDetectionPhase( Settings, buffer ) );
        AddPhase( new DurationFilterPhase( Settings, buffer ) );
    }
}
