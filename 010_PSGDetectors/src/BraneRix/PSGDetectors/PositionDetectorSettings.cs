using System;
using System.Drawing;
using BraneRix.ComponentModel;
using BraneRix.CommonStrings;

namespace BraneRix.PSGDetectors
{
  /// <summary>
  /// Describes the settings used to detect sleep position events from a signal.
  /// </summary>
  public class PositionDetectorSettings : AppDetectorSettings
  {
    /// <summary>
    /// The default of 5 seconds must stay equal to the values used in Load and Save.
    /// </summary>
    private double minimumDuration = 5;

    /// <summary>
    /// Initializes a new instance of the <see cref="PositionDetectorSettings"/> class.
    /// </summary>
    public PositionDetectorSettings()
    {
    }

    /// <summary>
    /// Gets or sets the minimum required duration, in seconds, of the sleep position event.
    /// </summary>
    public double MinimumDuration
    {
      get { return minimumDuration; }
      set { minimumDuration = value; }
    }

    /// <summary>
    /// Loads the settings from the underlying storage.
    /// </summary>
    protected override void Load()
    {
      // A missing key falls back to 5 seconds, the same as the field default.
      minimumDuration = LoadIfExists(SettingNames.PositionMinimumDuration, 5.0);
    }

    /// <summary>
    /// Saves the settings to the underlying storage.
    /// </summary>
    protected override void Save()
    {
      // Passes the 5-second default so SaveIfDirty can tell whether the value changed.
      SaveIfDirty(SettingNames.PositionMinimumDuration, minimumDuration, 5.0);
    }

    /// <summary>
    /// Creates the list of detector markers to be displayed in the user interface.
    /// </summary>
    protected override void CreateMarkerDescriptions()
    {
      // One marker type per position, each with its own colour and a one-second span. Unknown is
      // included, so every position has a marker type.
      AddMarkerDescription(FullTypes.Position.Left, Strings.PositionLeft, Color.Orange, TimeSpan.FromSeconds(1), false, false);
      AddMarkerDescription(FullTypes.Position.Right, Strings.PositionRight, Color.Green, TimeSpan.FromSeconds(1), false, false);
      AddMarkerDescription(FullTypes.Position.Prone, Strings.PositionProne, Color.Blue, TimeSpan.FromSeconds(1), false, false);
      AddMarkerDescription(FullTypes.Position.Supine, Strings.PositionSupine, Color.Red, TimeSpan.FromSeconds(1), false, false);
      AddMarkerDescription(FullTypes.Position.Upright, Strings.PositionUpright, Color.Purple, TimeSpan.FromSeconds(1), false, false);
      AddMarkerDescription(FullTypes.Position.Unknown, Strings.PositionUnknown, Color.Gray, TimeSpan.FromSeconds(1), false, false);
    }

    /// <summary>
    /// Creates the list of inputs sources needed by this detector.
    /// </summary>
    protected override void CreateInputSources()
    {
      // Two inputs are described, and both are passed true.
      AddInputSource(KnownInputs.Describe("892C3185-4C77-4BB2-A76B-4551AA331EB4", true));
      AddInputSource(KnownInputs.Describe("057F7DA6-E56A-4B48-A05F-ED55F264AA32", true));
    }

    protected override string GetSettingsSummary()
    {
      // The summary formats the minimum duration only.
      return string.Format(Strings.PositionAnalysisDescription, MinimumDuration);
    }
  }
}
