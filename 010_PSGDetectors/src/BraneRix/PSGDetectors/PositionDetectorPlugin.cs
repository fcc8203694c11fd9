using System;
using System.ComponentModel;
using System.Windows.Forms;
using BraneRix.ComponentModel;
using BraneRix.CommonStrings;

namespace BraneRix.PSGDetectors
{
  /// <summary>
  /// Describes the plugin for the position detector.
  /// </summary>
  public class PositionDetectorPlugin : AppDetectorPlugin
  {
    /// <summary>
    /// Gets the category of this plugin.
    /// </summary>
    public override string Category
    {
      // Groups this plugin with the movement detectors.
      get { return Strings.CategoryMovement; }
    }

    /// <summary>
    /// Creates an instance of the detector associated with this plugin.
    /// </summary>
    /// <returns>An instance of the detector.</returns>
    public override IDetector CreateDetector()
    {
      // A new detector is created on each call.
      return new PositionDetector();
    }

    /// <summary>
    /// Creates the settings object associated with the detector.
    /// </summary>
    /// <returns>The settings object associated with a detector.</returns>
    public override DetectorSettings CreateSettings()
    {
      return new PositionDetectorSettings();
    }

    /// <summary>
    /// Creates the user interface control for the plugin.
    /// </summary>
    /// <returns>The user interface control for the plugin.</returns>
    public override Control CreateUI()
    {
      // A new settings page is created on each call.
      return new PositionDetectorSettingsPage();
    }

    /// <summary>
    /// Gets a unique identifier of this item.
    /// </summary>
    /// <returns>A string containing a unique identifier for this item.</returns>
    public override string ID
    {
      // Stable identifier for the plugin; changing it makes the host treat this as a different
      // plugin.
      get { return "44735A00-29D8-4A3D-97C4-813E4E81C742"; }
    }

    /// <summary>
    /// Gets the name of this item.
    /// </summary>
    /// <returns>A string containing the name of this item.</returns>
    public override string Name
    {
      get { return Strings.PositionDetector; }
    }

    /// <summary>
    /// Gets the version of this item.
    /// </summary>
    /// <value>The version of this item.</value>
    public override Version Version
    {
      get { return new Version(1, 0, 0); }
    }

    /// <summary>
    /// Gets the description of this item.
    /// </summary>
    /// <value>The description.</value>
    public override string Description
    {
      get { return Strings.PositionDetectorDescription; }
    }
  }
}
