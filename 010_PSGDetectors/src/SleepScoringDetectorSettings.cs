/*
 * Detector settings that hold no values of their own. The apply and get hooks are empty, and no
 * marker descriptions are created. CreateInputSources registers fifteen input sources through
 * KnownInputs.Describe, each with false as its second argument.
 */
using Lorvitor.ComponentModel;
using Lorvitor.ApplicationModel;

/// <summary>
/// Settings for the sleep scoring detector.
/// </summary>
sealed class SleepScoringDetectorSettings : AppDetectorSettings
{
    /// <summary>
    /// Initializes a new instance of the <see cref="SleepScoringDetectorSettings"/> class.
    /// </summary>
    public SleepScoringDetectorSettings()
     {
     }

    /// <summary>
    /// Empty, so applying a settings description changes nothing beyond what the base class does.
    /// </summary>
    protected override void ApplyDetectorSpecificSettings(DetectorSettingsDescription settingsDescription)
    {
    }

    /// <summary>
    /// Empty, so reading the settings back adds no detector-specific entries.
    /// </summary>
    protected override void GetDetectorSpecificSettings(DetectorSettingsDescription settingsDescription)
    {
    }

    protected override void CreateMarkerDescriptions()
    {
        //Don't need to set the marker descriptions in this case
    }

    protected override void CreateInputSources()
    {
        // These first four identifiers are the same ones that ArousalDetectionPhase.Initialize
        // probes, in this order, to choose its signal type.
        AddInputSource(KnownInputs.Describe(StringResolver.DecryptString(-1696395491), false));
        AddInputSource(KnownInputs.Describe(StringResolver.DecryptString(-1696395502), false));
        AddInputSource(KnownInputs.Describe(StringResolver.DecryptString(-1696395477), false));
        AddInputSource(KnownInputs.Describe(StringResolver.DecryptString(-1696395488), false));
        AddInputSource(KnownInputs.Describe(StringResolver.DecryptString(-1696394106), false));
        AddInputSource(KnownInputs.Describe(StringResolver.DecryptString(-1696394081), false));
        AddInputSource(KnownInputs.Describe(StringResolver.DecryptString(-1696395463), false));
        // The same identifier that ThresholdLocatorPhase opens as its base stream.
        AddInputSource(KnownInputs.Describe(StringResolver.DecryptString(-1696396790), false));
        AddInputSource(KnownInputs.Describe(StringResolver.DecryptString(-1696394092), false));
        AddInputSource(KnownInputs.Describe(StringResolver.DecryptString(-1696394071), false));
        AddInputSource(KnownInputs.Describe(StringResolver.DecryptString(-1696394054), false));
        AddInputSource(KnownInputs.Describe(StringResolver.DecryptString(-1696394033), false));
        AddInputSource(KnownInputs.Describe(StringResolver.DecryptString(-1696394048), false));
        AddInputSource(KnownInputs.Describe(StringResolver.DecryptString(-1696394027), false));
        AddInputSource(KnownInputs.Describe(StringResolver.DecryptString(-1696394010), false));
    }
}
