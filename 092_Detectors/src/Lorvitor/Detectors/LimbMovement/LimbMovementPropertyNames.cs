/*
 * Groups the setting keys by the settings group that reads them: optional and required
 * limb-movement values, manual and automatic thresholds, the PLM interval rule, and the periodic
 * options. Because they are const strings, C# copies each value into its callers at compile time,
 * so changing one needs those callers rebuilt.
 */
namespace Lorvitor.Detectors.LimbMovement
{
    // The settings keys of the limb-movement detector (written from its callers). Each is the key its
    // older twin saves, so settings saved by the older detector load here.
    internal static class LimbMovementOptionalProperties
    {
        public const string MaxAllowedAmplitudePropertyName = "MaximumAllowedAmplitude";
        public const string MaximumLmDurationPropertyName = "MaximumLMDuration";
        /// <summary>
        /// The stored key is "JoinInterval", not the constant's name. Renaming the constant is
        /// harmless, but changing the string stops saved values from loading.
        /// </summary>
        public const string MinimumIntermovementIntervalPropertyName = "JoinInterval";
    }

    internal static class LimbMovementRequiredProperties
    {
        public const string MinimumLmDurationPropertyName = "MinimumLMDuration";
        public const string TypePropertyName = "Type";
        public const string ExcludeMovementPropertyName = "ExcludeMovement";
    }

    internal static class LimbMovementManualProperties
    {
        /// <summary>
        /// Manual and automatic thresholds use separate keys, so a saved settings set can hold both
        /// kinds at once.
        /// </summary>
        public const string ManualOnsetThresholdPropertyName = "OnsetThreshold";
        public const string ManualOffsetThresholdPropertyName = "OffsetThreshold";
    }

    internal static class LimbMovementAutomaticProperties
    {
        public const string AutomaticOnsetThresholdPropertyName = "AutomaticOnsetThreshold";
        public const string AutomaticOffsetThresholdPropertyName = "AutomaticOffsetThreshold";
    }

    internal static class PeriodicLimbMovementDetectorLibrary
    {
        /// <summary>
        /// These three keys hold the PLM rule that PLMSettingsPage also edits.
        /// </summary>
        public const string MinimumPLMIntervalPropertyName = "MinimumPLMInterval";
        public const string MaximumPLMIntervalPropertyName = "MaximumPLMInterval";
        public const string MinimumNumberOfLMsPropertyName = "MinimumNumberOfLMs";
    }

    internal static class LimbMovementPeriodicProperties
    {
        public const string JoinToOnePlmPropertyName = "JoinToOnePLM";
        public const string ExcludeLmsCloseToRespEventsPropertyName = "ExcludeLMsCloseToRespEvents";
        public const string RespInterEventIntervalPropertyName = "RespInterEventInterval";
        public const string ExcludeWakePropertyName = "ExcludeWake";
    }
}
