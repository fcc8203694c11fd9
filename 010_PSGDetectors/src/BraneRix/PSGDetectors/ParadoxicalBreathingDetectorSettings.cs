using BraneRix.ComponentModel;
using BraneRix.CommonStrings;

namespace BraneRix.PSGDetectors
{
  /// <summary>
  /// Describes the settings used to detect paradoxical breathing from a signal.
  /// </summary>
  public class ParadoxicalBreathingDetectorSettings : DetectorSettings
	{
    /// <summary>
    /// Field defaults must match the fallbacks in Load and the defaults in Save, so that an unsaved
    /// value equal to its default is never written.
    /// </summary>
    private double threshold = 40;
    private double minimumDuration = 30;
    private double joinInterval = 10;
    /// <summary>
    /// Not exposed, loaded or saved, so it always stays 0.15.
    /// </summary>
    private double cyclicInterval = 0.15;

    /// <summary>
    /// Initializes a new instance of the <see cref="ParadoxicalBreathingDetectorSettings"/> class.
    /// </summary>
    public ParadoxicalBreathingDetectorSettings()
		{
		}

    /// <summary>
    /// Gets or sets the threshold, in percent, between expansion and compression signals above which
    /// paradoxical breathing is indicated.
    /// </summary>
    public double Threshold
    {
      get { return threshold; }
      set { threshold = value; }
    }

    /// <summary>
    /// Gets or sets the minimum required duration, in seconds, of the paradoxical breathing event.
    /// </summary>
    public double MinimumDuration
    {
      get { return minimumDuration; }
      set { minimumDuration = value; }
    }

    /// <summary>
    /// Gets or sets the join interval, in seconds, of paradoxical breathing events.
    /// </summary>
    public double JoinInterval
    {
      get { return joinInterval; }
      set { joinInterval = value; }
    }

    /// <summary>
    /// Loads the settings from the underlying storage.
    /// </summary>
    protected override void Load()
    {
      // A missing key keeps the same default used by the field initializer.
      threshold = LoadIfExists(SettingNames.ParadoxicalBreathingThreshold, 40.0);
      minimumDuration = LoadIfExists(SettingNames.ParadoxicalBreathingMinimumDuration, 30.0);
      joinInterval = LoadIfExists(SettingNames.ParadoxicalBreathingJoinInterval, 10.0);
    }

    /// <summary>
    /// Saves the settings to the underlying storage.
    /// </summary>
    protected override void Save()
    {
      // Values equal to their defaults are passed along with those defaults, so SaveIfDirty can
      // tell whether each one changed.
      SaveIfDirty(SettingNames.ParadoxicalBreathingThreshold, threshold, 40.0);
      SaveIfDirty(SettingNames.ParadoxicalBreathingMinimumDuration, minimumDuration, 30.0);
      SaveIfDirty(SettingNames.ParadoxicalBreathingJoinInterval, joinInterval, 10.0);
    }

    /// <summary>
    /// Creates the list of inputs sources needed by this detector.
    /// </summary>
    protected override void CreateInputSources()
    {
      // Only one input is described, and it is passed false where the other detectors pass true.
      AddInputSource(KnownInputs.Describe("8034E8F5-6F95-4F9B-98C8-10CDB053E59B", false));
    }

    protected override string GetSettingsSummary()
    {
      // Only threshold and minimum duration appear in the summary; the join interval is left out.
      return string.Format(Strings.ParadoxicalBreathingAnalysisDescription, Threshold, MinimumDuration);
    }
  }
}
