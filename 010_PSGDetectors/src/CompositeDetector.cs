using System;
using Lorvitor.ComponentModel;
using Lorvitor.ApplicationModel;

/// <summary>
/// Runs the spectral feature, sleep scoring and sleep stage marker phases on a shared epoch store
/// </summary>
internal sealed class CompositeDetector : DetectorBase<SleepScoringDetectorSettings>, IDisposable
{
    public CompositeDetector() {}

    public void Dispose() {}

    protected override void Initialize()
    {
        // One store is shared so the later phases read the epochs the spectral phase fills; the
        // order of the phases matters.
        EpochStore store = new EpochStore();
        AddPhase(new SpectralFeaturePhase2(Settings, store));
        AddPhase(new SleepScoringPhase(Settings, store));
        AddPhase(new SleepStageMarkerPhase(Settings, store));
    }
}
