using BraneRix.ComponentModel;

/// <summary>
/// PSG detector.
/// </summary>
sealed class CompositeEventDetector : DetectorBase<PhaseThresholdSettings>
{
    /// <summary>
    /// Initializes a new instance of the <see cref="CompositeEventDetector"/> class.
    /// </summary>
    public CompositeEventDetector()
    {
    }

    /// <summary>Initializes the detector.</summary>
    protected override void Initialize()
    {
        // All phases share one tracker, so periods added by an earlier phase are seen by the
        // phases that run after it.
        var positionBasedExclusion = new PeriodOverlapTracker();

        if (Settings.Enabled())
            AddPhase(new ThresholdPhase(Settings, positionBasedExclusion));

        if (Settings.MergeShortEvents())
            AddPhase(new BreathSessionPhase(Settings, positionBasedExclusion));

        AddPhase(new SnoreDetectionPhase(Settings,positionBasedExclusion));
 }
}
