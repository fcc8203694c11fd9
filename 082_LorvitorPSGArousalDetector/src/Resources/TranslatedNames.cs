// Written from its callers: the plugin's TranslatedNames resource class, read from
// Resources/TranslatedNames.resx (each name with its name as its text).
using System.Resources;

namespace Lorvitor.PSGArousalDetector
{
  /// <summary>
  /// Holds the plugin's localized names and hands each one out as a static string property that
  /// reads the embedded resource table named in ResourceManager.
  /// </summary>
  internal static class TranslatedNames
  {
    /// <summary>
    /// Null until ResourceManager is first read. After that it keeps the one manager that every
    /// property below shares.
    /// </summary>
    private static ResourceManager _resourceManager;

    /// <summary>
    /// Builds the manager on first use and reuses it after that. The base name must match the
    /// embedded resource's manifest name in this assembly. If it does not, lookups throw
    /// MissingManifestResourceException rather than returning null.
    /// </summary>
    internal static ResourceManager ResourceManager =>
      _resourceManager ?? (_resourceManager = new ResourceManager("Lorvitor.PSGArousalDetector.Resources.TranslatedNames", typeof(TranslatedNames).Assembly));

    /// <summary>
    /// Each property looks up the key equal to its own name through nameof, so renaming a property
    /// changes the key it asks for. No culture is passed, so GetString uses the current UI culture
    /// and falls back to the neutral resources. It returns null when the key is absent.
    /// </summary>
    internal static string AROUSAL_DETECTOR => ResourceManager.GetString(nameof(AROUSAL_DETECTOR));
    internal static string AROUSAL_DETECTOR_HUMAN_PRETTY => ResourceManager.GetString(nameof(AROUSAL_DETECTOR_HUMAN_PRETTY));
    internal static string FREQUENCY_AIRFLOW_NASAL => ResourceManager.GetString(nameof(FREQUENCY_AIRFLOW_NASAL));
    internal static string FREQUENCY_AIRFLOW_ORAL => ResourceManager.GetString(nameof(FREQUENCY_AIRFLOW_ORAL));
    internal static string FREQUENCY_CHIN_LEFT_RIGHT => ResourceManager.GetString(nameof(FREQUENCY_CHIN_LEFT_RIGHT));
    internal static string FREQUENCY_CHIN_LEFT_RIGHT_TT => ResourceManager.GetString(nameof(FREQUENCY_CHIN_LEFT_RIGHT_TT));
    internal static string FREQUENCY_ECG_MUSCLE => ResourceManager.GetString(nameof(FREQUENCY_ECG_MUSCLE));
    internal static string FREQUENCY_EEG_MUSCLE => ResourceManager.GetString(nameof(FREQUENCY_EEG_MUSCLE));
    internal static string FREQUENCY_EYE_ALL => ResourceManager.GetString(nameof(FREQUENCY_EYE_ALL));
    internal static string FREQUENCY_EYE_ALL_TT => ResourceManager.GetString(nameof(FREQUENCY_EYE_ALL_TT));
    internal static string FREQUENCY_INTERCOSTAL_LEFT => ResourceManager.GetString(nameof(FREQUENCY_INTERCOSTAL_LEFT));
    internal static string FREQUENCY_INTERCOSTAL_LEFT_LOWER => ResourceManager.GetString(nameof(FREQUENCY_INTERCOSTAL_LEFT_LOWER));
    internal static string FREQUENCY_INTERCOSTAL_LEFT_UPPER => ResourceManager.GetString(nameof(FREQUENCY_INTERCOSTAL_LEFT_UPPER));
    internal static string FREQUENCY_INTERCOSTAL_RIGHT => ResourceManager.GetString(nameof(FREQUENCY_INTERCOSTAL_RIGHT));
    internal static string FREQUENCY_INTERCOSTAL_RIGHT_LOWER => ResourceManager.GetString(nameof(FREQUENCY_INTERCOSTAL_RIGHT_LOWER));
    internal static string FREQUENCY_INTERCOSTAL_RIGHT_UPPER => ResourceManager.GetString(nameof(FREQUENCY_INTERCOSTAL_RIGHT_UPPER));
    internal static string FREQUENCY_LEG_LEFT_RIGHT => ResourceManager.GetString(nameof(FREQUENCY_LEG_LEFT_RIGHT));
    internal static string FREQUENCY_LEG_LEFT_RIGHT_TT => ResourceManager.GetString(nameof(FREQUENCY_LEG_LEFT_RIGHT_TT));
    internal static string FREQUENCY_MENTALIS => ResourceManager.GetString(nameof(FREQUENCY_MENTALIS));
    internal static string FREQUENCY_NASAL_CAVITY_LEFT_RIGHT => ResourceManager.GetString(nameof(FREQUENCY_NASAL_CAVITY_LEFT_RIGHT));
    internal static string FREQUENCY_NASAL_CAVITY_LEFT_RIGHT_TT => ResourceManager.GetString(nameof(FREQUENCY_NASAL_CAVITY_LEFT_RIGHT_TT));
    internal static string FREQUENCY_SNORE => ResourceManager.GetString(nameof(FREQUENCY_SNORE));
    /// <summary>
    /// Like every property above, this one makes a fresh lookup on each read. Only the manager is
    /// cached, not the strings, so a change of UI culture shows on the next read.
    /// </summary>
    internal static string FREQUENCY_SPO2 => ResourceManager.GetString(nameof(FREQUENCY_SPO2));
  }
}
