using Lorvitor.CNNDetectorUtilities;
using Lorvitor.CommonStrings;
using Lorvitor.ComponentModel;
using System;
using System.Collections.Generic;
using System.IO;
using System.Reflection;

namespace Lorvitor.PSGArousalDetector
{
  /// <summary>
  /// Arousal detector plugin class.
  /// </summary>
  public class PSGArousalDetectorPlugin : DetectorPlugin
  {
    /// <summary>
    /// Construct the arousal detector plugin.
    /// </summary>
    public PSGArousalDetectorPlugin()
    {
    }

    /// <summary>
    /// Gets the detector category.
    /// </summary>
    public override string Category => Strings.CategorySleep;

    /// <summary>
    /// Gets the (preferably) globally unique ID that identifies the kind of detector.
    /// </summary>
    public override string ID => nameof(TranslatedNames.AROUSAL_DETECTOR_HUMAN_PRETTY);

    /// <summary>
    /// Gets the human-readable name.
    /// </summary>
    public override string Name => Strings.ArousalDetector;

    /// <summary>
    /// Gets the version number.
    /// </summary>
    public override Version Version => new Version(2, 1, 0);

    /// <summary>
    /// Construct the arousal detector.
    /// </summary>
    /// <returns></returns>
    public override IDetector CreateDetector()
    {
      return new CNNArousalDetector();
    }

    /// <summary>
    /// Construct the arousal detector settings object.
    /// </summary>
    /// <returns></returns>
    public override DetectorSettings CreateSettings()
    {
      // nameof yields the member identifier, not translated text, so these keys stay fixed across
      // languages but change if a member is renamed.
      var requiredSignals = new List<string>
      {
        nameof(TranslatedNames.FREQUENCY_EEG_MUSCLE),
        nameof(TranslatedNames.FREQUENCY_ECG_MUSCLE),
        nameof(TranslatedNames.FREQUENCY_MENTALIS),
        nameof(TranslatedNames.FREQUENCY_INTERCOSTAL_LEFT_LOWER),
        nameof(TranslatedNames.FREQUENCY_INTERCOSTAL_LEFT_UPPER),
        nameof(TranslatedNames.FREQUENCY_INTERCOSTAL_RIGHT_LOWER),
        nameof(TranslatedNames.FREQUENCY_INTERCOSTAL_RIGHT_UPPER),
        nameof(TranslatedNames.FREQUENCY_AIRFLOW_ORAL),
        nameof(TranslatedNames.FREQUENCY_AIRFLOW_NASAL),
        nameof(TranslatedNames.FREQUENCY_SNORE),
        nameof(TranslatedNames.FREQUENCY_INTERCOSTAL_RIGHT),
        nameof(TranslatedNames.FREQUENCY_INTERCOSTAL_LEFT),
        nameof(TranslatedNames.FREQUENCY_SPO2),
      };

      // Each electrode group is paired with the key of its tooltip text.
      var electrodeSignalGroups = new List<(string Name, string TooltipKey)>
      {
        (nameof(TranslatedNames.FREQUENCY_CHIN_LEFT_RIGHT), nameof(TranslatedNames.FREQUENCY_CHIN_LEFT_RIGHT_TT)),
        (nameof(TranslatedNames.FREQUENCY_LEG_LEFT_RIGHT), nameof(TranslatedNames.FREQUENCY_LEG_LEFT_RIGHT_TT)),
        (nameof(TranslatedNames.FREQUENCY_NASAL_CAVITY_LEFT_RIGHT), nameof(TranslatedNames.FREQUENCY_NASAL_CAVITY_LEFT_RIGHT_TT)),
        (nameof(TranslatedNames.FREQUENCY_EYE_ALL), nameof(TranslatedNames.FREQUENCY_EYE_ALL_TT)),
      };

      // Unlike the signal lists, this passes the member's value rather than its name.
      var resourceName = TranslatedNames.AROUSAL_DETECTOR;

      // The trailing arguments are positional, so their order must match the settings
      // constructor's parameters.
      return new CNNArousalDetectorSettings(
        requiredSignals, resourceName, electrodeSignalGroups, String.Empty, false, 3, 1, 0.305, OpenEmbeddedResource);
    }

    /// <summary>
    /// GetExecutingAssembly always resolves to this plugin's assembly, whoever calls the delegate,
    /// so the model must be embedded here under its full manifest name. A name that does not match
    /// yields null rather than an exception.
    /// </summary>
    internal static Stream OpenEmbeddedResource(string name)
      => Assembly.GetExecutingAssembly().GetManifestResourceStream(name);
  }
}
