using System.Linq;
using Lorvitor.ComponentModel;
using Lorvitor.ApplicationModel;
using BraneRix.CommonStrings;

/// <summary>
/// Encapsulates all of the configurable parameters.
/// </summary>
internal sealed class DetectorInputSettings : DetectorSettings
{
    /// <summary>
    /// Create a list of required inputs
    /// </summary>
    protected override void CreateInputSources()
    {
        // Both position channels are marked as required inputs.
        AddInputSource(KnownInputs.Describe(KnownStreamNames.Channels.Inclination, true));
        AddInputSource(KnownInputs.Describe(KnownStreamNames.Channels.Azimuth, true));
    }
    /// <summary>Load settings from persistent storage</summary>
    protected override void ApplyDetectorSpecificSettings(DetectorSettingsDescription settingsDescription)
    {

    }
    /// <summary>Save settings to persistent storage</summary>
    protected override void GetDetectorSpecificSettings(DetectorSettingsDescription settingsDescription)
    {

    }
    
}
