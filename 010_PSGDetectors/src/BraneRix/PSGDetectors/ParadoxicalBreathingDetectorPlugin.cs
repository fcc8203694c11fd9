using System;
using System.ComponentModel;
using System.Windows.Forms;
using BraneRix.ComponentModel;
using BraneRix.CommonStrings;

namespace BraneRix.PSGDetectors
{
  /// <summary>
  /// Describes the plugin for the paradoxical breathing detector.
  /// </summary>
  public sealed class ParadoxicalBreathingDetectorPlugin : AppDetectorPlugin
  {
    /// <summary>
    /// Gets the category of this plugin.
    /// </summary>
    public override string Category
    {
      // Groups this plugin with the respiration detectors.
      get { return Strings.CategoryRespiration; }
    }

    /// <summary>
    /// Creates an instance of the detector associated with this plugin.
    /// </summary>
    /// <returns>An instance of the detector.</returns>
    public override IDetector CreateDetector()
    {
      // A new detector is created on every call; the caller owns it and must dispose it.
      return new ParadoxicalBreathingDetector();
    }

    /// <summary>
    /// Gets the help identifier associated with this plugin.
    /// </summary>
    public override int HelpID
    {
      // Help topic number used for this plugin.
      get { return 1700; }
    }

    /// <summary>
    /// Creates the settings object associated with the detector.
    /// </summary>
    /// <returns>The settings object associated with a detector.</returns>
    public override DetectorSettings CreateSettings()
    {
      // Returns unloaded settings holding the field defaults of 40, 30 and 10.
      return new ParadoxicalBreathingDetectorSettings();
    }

    /// <summary>
    /// Creates the user interface control for the plugin.
    /// </summary>
    /// <returns>The user interface control for the plugin.</returns>
    public override Control CreateUI()
    {
      // A new page is created on every call. The host attaches the settings through DataSource.
      return new ParadoxicalBreathingDetectorPage();
    }

    /// <summary>
    /// Gets a unique identifier of this item.
    /// </summary>
    /// <returns>A string containing a unique identifier for this item.</returns>
    public override string ID
    {
      // Stable identifier for the plugin; changing it makes the host treat this as a different
      // plugin.
      get { return "9C30FA92-9144-4594-8231-D4332D9A88C0"; }
    }

    /// <summary>
    /// Gets the name of this item.
    /// </summary>
    /// <returns>A string containing the name of this item.</returns>
    public override string Name
    {
      get { return Strings.Analysis_ParadoxicalBreathing; }
    }

    /// <summary>
    /// Gets the version of this item.
    /// </summary>
    /// <value>The version of this item.</value>
    public override Version Version
    {
      // Fixed at 1.0.0.
      get { return new Version(1, 0, 0); }
    }

    /// <summary>
    /// Gets the description of this item.
    /// </summary>
    /// <value>The description.</value>
    public override string Description
    {
      get { return Strings.RespiratoryPhaseDescription; }
    }
  }
}
