/*
 * Holds the limb-movement and periodic-limb-movement parameters and chooses between automatic and
 * manual onset thresholds. It serializes everything to a DetectorSettingsDescription under
 * property-name constants from several helper classes. LimbMovementDetector reads JoinToOnePLM to
 * decide whether a scoring phase is added. GetSettingsSummary builds multi-line text whose first
 * line depends on Type and whose later lines appear only for flags that are set. Each key in
 * GetDetectorSpecificSettings must match the one in ApplyDetectorSpecificSettings, or the value
 * falls back to its literal default on load.
 */
using System;
using System.Drawing;
using System.Text;
using Lorvitor.CommonStrings;
using Lorvitor.ComponentModel;

namespace Lorvitor.Detectors.LimbMovement
{
    public class LimbMovementSettings : AppDetectorSettings
    {
        #region ThresholdType enum

        /// <summary>
        /// Selects which pair of onset and offset thresholds applies. The member name, not the
        /// number, is what gets stored, so renaming a member makes previously stored names fail to
        /// parse.
        /// </summary>
        public enum ThresholdType
        {
            Automatic,
            Manual
        }

        #endregion


        #region fields
        /// <summary>
        /// The defaults below are repeated as literal fallbacks in ApplyDetectorSpecificSettings.
        /// Changing one place without the other makes a newly created object and one loaded from an
        /// empty description disagree.
        /// </summary>
        private double maximumAllowedAmplitude = 3.0e-4;
        private double minimumLMDuration = 0.5;
        private double maximumLMDuration = 10;
        private double minimumInterMovementInterval = 0.5;
        private ThresholdType type = ThresholdType.Automatic;
        /// <summary>
        /// The manual thresholds are small absolute values, 8e-6 onset and 2e-6 offset, and the
        /// summary multiplies the onset by 1,000,000 so it reads 8. The automatic thresholds are
        /// plain numbers, 5 and 3.
        /// </summary>
        private double manualOnsetThreshold = 8e-6;
        private double manualOffsetThreshold = 2e-6;
        private double automaticOnsetThreshold = 5;
        private double automaticOffsetThreshold = 3;
        private double minimumPLMInterval = 5;
        private double maximumPLMInterval = 90;
        /// <summary>
        /// This count is stored as a double and truncated back to int on load.
        /// </summary>
        private int minimumNumberOfLMs = 4;
        private bool excludeMovement = true;
        private bool joinToOnePLM = true;
        private bool excludeLMsCloseToRespEvents = true;
        private double respInterEventInterval = 0.5;
        private bool excludeWake = true;
        #endregion

        public double MaximumAllowedAmplitude
        {
            get => maximumAllowedAmplitude;
            set => maximumAllowedAmplitude = value;
        }

        public double MinimumLMDuration
        {
            get => minimumLMDuration;
            set => minimumLMDuration = value;
        }

        public double MaximumLMDuration
        {
            get => maximumLMDuration;
            set => maximumLMDuration = value;
        }

        public double MinimumInterMovementInterval
        {
            get => minimumInterMovementInterval;
            set => minimumInterMovementInterval = value;
        }

        public ThresholdType Type
        {
            get => type;
            set => type = value;
        }

        public double ManualOnsetThreshold
        {
            get => manualOnsetThreshold;
            set => manualOnsetThreshold = value;
        }

        public double ManualOffsetThreshold
        {
            get => manualOffsetThreshold;
            set => manualOffsetThreshold = value;
        }

        public double AutomaticOnsetThreshold
        {
            get => automaticOnsetThreshold;
            set => automaticOnsetThreshold = value;
        }

        public double AutomaticOffsetThreshold
        {
            get => automaticOffsetThreshold;
            set => automaticOffsetThreshold = value;
        }

        public double MinimumPLMInterval
        {
            get => minimumPLMInterval;
            set => minimumPLMInterval = value;
        }

        public double MaximumPLMInterval
        {
            get => maximumPLMInterval;
            set => maximumPLMInterval = value;
        }

        public int MinimumNumberOfLMs
        {
            get => minimumNumberOfLMs;
            set => minimumNumberOfLMs = value;
        }

        public bool ExcludeMovement
        {
            get => excludeMovement;
            set => excludeMovement = value;
        }

        public bool JoinToOnePLM
        {
            get => joinToOnePLM;
            set => joinToOnePLM = value;
        }

        public bool ExcludeLMsCloseToRespEvents
        {
            get => excludeLMsCloseToRespEvents;
            set => excludeLMsCloseToRespEvents = value;
        }

        public double RespInterEventInterval
        {
            get => respInterEventInterval;
            set => respInterEventInterval = value;
        }

        public bool ExcludeWake
        {
            get => excludeWake;
            set => excludeWake = value;
        }

        #region Overridden methods
        protected override void CreateMarkerDescriptions()
        {
            // The default and twitch markers share the same display name and 2-second length and
            // differ only in colour, while the periodic marker uses 10 seconds.
            AddMarkerDescription(FullTypes.LimbMovement.Default, Strings.LimbMovementMarkerName, Color.Yellow, TimeSpan.FromSeconds(2), true);
            AddMarkerDescription(FullTypes.LimbMovement.Twitch, Strings.LimbMovementMarkerName, Color.Orange, TimeSpan.FromSeconds(2), true);
            AddMarkerDescription(FullTypes.LimbMovements.Periodic, Strings.Analysis_LimbMovements_PeriodicLimbMovement, Color.Purple, TimeSpan.FromSeconds(10), true);
        }


        protected override void CreateInputSources()
        {
            // All three inputs are declared with the flag false, and LimbMovementDetector itself
            // checks which of LM, LM2 and PLM are present.
            AddInputSource(KnownInputs.Describe(KnownInputs.LM, false));
            AddInputSource(KnownInputs.Describe(KnownInputs.LM2, false));
            AddInputSource(KnownInputs.Describe(KnownInputs.PLM, false));
        }



        protected override string GetSettingsSummary()
        {
            StringBuilder summaryBuilder = new StringBuilder();
            // Only the threshold set that matches Type is described. For example, Manual with the
            // defaults prints onset 8 (8e-6 × 1,000,000) together with durations 0.5 and 10.
            if (Type == ThresholdType.Automatic)
            {
                summaryBuilder.AppendLine(string.Format(Strings.LMAutomaticDescription, AutomaticOnsetThreshold, MinimumLMDuration, MaximumLMDuration));
            }
            else
            {
                summaryBuilder.AppendLine(string.Format(Strings.LMManualDescription, ManualOnsetThreshold * 1000000, MinimumLMDuration, MaximumLMDuration));
            }
            summaryBuilder.AppendLine(string.Format(Strings.PLMDescription, MinimumNumberOfLMs, MinimumPLMInterval, MaximumPLMInterval));
            // The ECG artifact filter line is added whatever the settings are.
            summaryBuilder.AppendLine(Strings.EcgArtifactFilterDetectorSummary);

            // Each of the four flags adds its own line only when true, so with all defaults all
            // four lines appear.
            if (JoinToOnePLM)
            {
                summaryBuilder.AppendLine(Strings.Analysis_PLM_LMsFromAllChannelsAreCombinedIntoOnePLMScoring_);
            }
            if (ExcludeLMsCloseToRespEvents)
            {
                summaryBuilder.AppendLine(string.Format(Strings.Analysis_PLM_LMsCloseToRespEventsAreExcluded_, RespInterEventInterval));
            }
            if (ExcludeMovement)
            {
                summaryBuilder.AppendLine(Strings.Analysis_PLM_LMsDuringMovementAreExcluded_);
            }
            if (ExcludeWake)
            {
                summaryBuilder.AppendLine(Strings.Analysis_PLM_LMsDuringWakeAreExcluded_);
            }
            return summaryBuilder.ToString();
        }

        protected override void GetDetectorSpecificSettings(DetectorSettingsDescription detectorSettingsDescription)
        {
            detectorSettingsDescription.Add(LimbMovementOptionalProperties.MaxAllowedAmplitudePropertyName, MaximumAllowedAmplitude);
            detectorSettingsDescription.Add(LimbMovementRequiredProperties.MinimumLmDurationPropertyName, MinimumLMDuration);
            detectorSettingsDescription.Add(LimbMovementOptionalProperties.MaximumLmDurationPropertyName, MaximumLMDuration);
            detectorSettingsDescription.Add(LimbMovementOptionalProperties.MinimumIntermovementIntervalPropertyName, MinimumInterMovementInterval);

            detectorSettingsDescription.Add(LimbMovementManualProperties.ManualOnsetThresholdPropertyName, ManualOnsetThreshold);
            detectorSettingsDescription.Add(LimbMovementManualProperties.ManualOffsetThresholdPropertyName, ManualOffsetThreshold);
            detectorSettingsDescription.Add(LimbMovementAutomaticProperties.AutomaticOnsetThresholdPropertyName, AutomaticOnsetThreshold);
            detectorSettingsDescription.Add(LimbMovementAutomaticProperties.AutomaticOffsetThresholdPropertyName, AutomaticOffsetThreshold);

            // Type goes in as its name string, for example "Automatic", and is parsed back by name
            // on load.
            detectorSettingsDescription.Add(LimbMovementRequiredProperties.TypePropertyName, Type.ToString());

            detectorSettingsDescription.Add(PeriodicLimbMovementDetectorLibrary.MinimumPLMIntervalPropertyName, MinimumPLMInterval);
            detectorSettingsDescription.Add(PeriodicLimbMovementDetectorLibrary.MaximumPLMIntervalPropertyName, MaximumPLMInterval);
            // The count is written as a double to match the double-typed fallback used when it is
            // read.
            detectorSettingsDescription.Add(PeriodicLimbMovementDetectorLibrary.MinimumNumberOfLMsPropertyName, (double)MinimumNumberOfLMs);


            detectorSettingsDescription.Add(LimbMovementRequiredProperties.ExcludeMovementPropertyName, ExcludeMovement);
            detectorSettingsDescription.Add(LimbMovementPeriodicProperties.JoinToOnePlmPropertyName, JoinToOnePLM);
            detectorSettingsDescription.Add(LimbMovementPeriodicProperties.ExcludeLmsCloseToRespEventsPropertyName, ExcludeLMsCloseToRespEvents);
            detectorSettingsDescription.Add(LimbMovementPeriodicProperties.RespInterEventIntervalPropertyName, RespInterEventInterval);
            detectorSettingsDescription.Add(LimbMovementPeriodicProperties.ExcludeWakePropertyName, ExcludeWake);

        }

        protected override void ApplyDetectorSpecificSettings(DetectorSettingsDescription detectorSettingsDescription)
        {
            // The fallbacks are fixed literals, so a key missing from the description resets that
            // property to its default rather than keeping the current value.
            MaximumAllowedAmplitude = detectorSettingsDescription.LoadIfExists(LimbMovementOptionalProperties.MaxAllowedAmplitudePropertyName, 3.0e-4);
            MinimumLMDuration = detectorSettingsDescription.LoadIfExists(LimbMovementRequiredProperties.MinimumLmDurationPropertyName, 0.5);
            MaximumLMDuration = detectorSettingsDescription.LoadIfExists(LimbMovementOptionalProperties.MaximumLmDurationPropertyName, 10.0);
            MinimumInterMovementInterval = detectorSettingsDescription.LoadIfExists(LimbMovementOptionalProperties.MinimumIntermovementIntervalPropertyName, 0.5);
            ManualOnsetThreshold = detectorSettingsDescription.LoadIfExists(LimbMovementManualProperties.ManualOnsetThresholdPropertyName, 8e-6);
            ManualOffsetThreshold = detectorSettingsDescription.LoadIfExists(LimbMovementManualProperties.ManualOffsetThresholdPropertyName, 2e-6);
            AutomaticOnsetThreshold = detectorSettingsDescription.LoadIfExists(LimbMovementAutomaticProperties.AutomaticOnsetThresholdPropertyName, 5.0);
            AutomaticOffsetThreshold = detectorSettingsDescription.LoadIfExists(LimbMovementAutomaticProperties.AutomaticOffsetThresholdPropertyName, 3.0);
            // The stored string is parsed with Enum.Parse, which throws for a name that is not a
            // ThresholdType member, and a missing key falls back to "Automatic".
            Type = (ThresholdType)Enum.Parse(typeof(ThresholdType), detectorSettingsDescription.LoadIfExists(LimbMovementRequiredProperties.TypePropertyName, ThresholdType.Automatic.ToString()));

            MinimumPLMInterval = detectorSettingsDescription.LoadIfExists(PeriodicLimbMovementDetectorLibrary.MinimumPLMIntervalPropertyName, 5.0);
            MaximumPLMInterval = detectorSettingsDescription.LoadIfExists(PeriodicLimbMovementDetectorLibrary.MaximumPLMIntervalPropertyName, 90.0);
            // The double is cast to int, which truncates toward zero, so 4.0 and 4.9 both give 4.
            MinimumNumberOfLMs = (int)detectorSettingsDescription.LoadIfExists(PeriodicLimbMovementDetectorLibrary.MinimumNumberOfLMsPropertyName, 4.0);
            ExcludeMovement = detectorSettingsDescription.LoadIfExists(LimbMovementRequiredProperties.ExcludeMovementPropertyName, true);

            JoinToOnePLM = detectorSettingsDescription.LoadIfExists(LimbMovementPeriodicProperties.JoinToOnePlmPropertyName, true);
            ExcludeLMsCloseToRespEvents = detectorSettingsDescription.LoadIfExists(LimbMovementPeriodicProperties.ExcludeLmsCloseToRespEventsPropertyName, true);
            RespInterEventInterval = detectorSettingsDescription.LoadIfExists(LimbMovementPeriodicProperties.RespInterEventIntervalPropertyName, 0.5);
            ExcludeWake = detectorSettingsDescription.LoadIfExists(LimbMovementPeriodicProperties.ExcludeWakePropertyName, true);
        }


        #endregion
    }
}
