/*
 * Wraps sleep-scoring detector settings in an analysis phase that reports no scored markers.
 * Initialize returns false whether or not settings is null, and Process always returns false.
 */
using Lorvitor.ComponentModel;
using Lorvitor.ApplicationModel;
using BraneRix.PSGDetectors;

internal sealed class EegSleepScoringPhase : SignalAnalysisPhase
{
    // Scores nothing itself.
    public override Expression ScoredMarkers { get { return null; } }
    private readonly EEGSleepScoringDetectorSettings settings;

    public EegSleepScoringPhase(EEGSleepScoringDetectorSettings settings)
    {
        this.settings = settings;
    }
    
    public override bool Initialize()
    {
        return settings == null ? false : false;
    }
    
    public override bool Process()
    {
        return false;
    }

    public override void Finalizing()
    {
    }
}
