using System;
using System.Drawing;
using BraneRix.ComponentModel;
using BraneRix.CommonStrings;
using BraneRix.PSGDetectors.Properties;

namespace BraneRix.PSGDetectors
{
  /// <summary>
  /// Describes the settings used to detect oxygenation events.
  /// </summary>
  public class OxygenationDetectorSettings : AppDetectorSettings
  {
    /// <summary>
    /// Created lazily by Thresholds() or replaced by Load(). Save writes nothing while it is still
    /// null.
    /// </summary>
    private TimedRangeSettings oxygenationDetectorSerializationData;

    /// <summary>
    /// Initializes a new instance of the <see cref="OxygenationDetectorSettings"/> class.
    /// </summary>
    public OxygenationDetectorSettings()
    {
      
    }

    /// <summary>
    /// Always returns a non-null object, falling back to the built-in defaults when nothing has
    /// been loaded yet.
    /// </summary>
    internal TimedRangeSettings Thresholds()
    {
      if (oxygenationDetectorSerializationData == null)
      {
        oxygenationDetectorSerializationData = CreateSerializationData();
      }

      return oxygenationDetectorSerializationData;
    }

    /// <summary>
    /// Defaults passed in constructor order 4, 25, 3. Save compares against this same object, so
    /// these numbers must stay equal to the fallbacks used in Load.
    /// </summary>
    private static TimedRangeSettings CreateSerializationData()
    {
      return new TimedRangeSettings(4, 25, 3);
    }

    /// <summary>
    /// Loads the settings from the underlying storage.
    /// </summary>
    protected override void Load()
    {
      // Each value falls back to its default when nothing is stored under that key.
      double threshold = LoadIfExists(Resources.OxygenationThreshold, 4.0);
      double slopeDuration = LoadIfExists(Resources.OxygenationSlopeDuration, 25.0);
      double hysteresis = LoadIfExists(Resources.OxygenationHysteresis, 3.0);

      this.oxygenationDetectorSerializationData = new TimedRangeSettings(threshold, slopeDuration, hysteresis);
    }

    /// <summary>
    /// Saves the settings to the underlying storage.
    /// </summary>
    protected override void Save()
    {
      if (this.oxygenationDetectorSerializationData != null)
      {
        // A fresh defaults object is used so that SaveIfDirty can compare each value with its
        // default.
        TimedRangeSettings defaults = CreateSerializationData();
        SaveIfDirty(Resources.OxygenationThreshold, this.oxygenationDetectorSerializationData.GetFirstValue(), defaults.GetFirstValue());
        SaveIfDirty(Resources.OxygenationSlopeDuration, this.oxygenationDetectorSerializationData.GetSecondValue(), defaults.GetSecondValue());
        SaveIfDirty(Resources.OxygenationHysteresis, this.oxygenationDetectorSerializationData.GetThirdValue(), defaults.GetThirdValue());
      }
    }

    /// <summary>
    /// Creates the list of detector markers produced by the detector to be displayed in the
    /// user interface.
    /// </summary>
    protected override void CreateMarkerDescriptions()
    {
      // A single rise marker type, shown in green with a four-second span.
      AddMarkerDescription(FullTypes.Oxygenation.Rise, Strings.OxygenationMarkerName, 
                           Color.Green, TimeSpan.FromSeconds(4), true, false);
    }

    /// <summary>
    /// Creates the list of inputs sources needed by this detector.
    /// </summary>
    protected override void CreateInputSources()
    {
      AddInputSource(KnownInputs.Describe(Resources.OxygenationInput, true));
    }

    protected override string GetSettingsSummary()
    {
      // The argument order must match the placeholders in the OxygenationAnalysisDescription
      // format string.
      return
        string.Format(Strings.OxygenationAnalysisDescription,
                      Thresholds().GetFirstValue(),
                      Thresholds().GetThirdValue(),
                      Thresholds().GetSecondValue());
    }
  }
}
