using System.Linq;
using BraneRix.ComponentModel;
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
    protected override void Load()
    {

    }
    /// <summary>Save settings to persistent storage</summary>
    protected override void Save()
    {

    }
    
}
