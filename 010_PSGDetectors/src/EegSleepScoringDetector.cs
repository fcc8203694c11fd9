using Lorvitor.ComponentModel;
using Lorvitor.ApplicationModel;
using BraneRix.PSGDetectors;

/// <summary>
/// Detector bound to the EEG sleep scoring settings; it adds no phases
/// </summary>
internal sealed class EegSleepScoringDetector : DetectorBase<EEGSleepScoringDetectorSettings>
{
    public EegSleepScoringDetector() {}

    /// <summary>
    /// Adds no phases, so running this detector produces no markers.
    /// </summary>
    protected override void Initialize() {}
}
