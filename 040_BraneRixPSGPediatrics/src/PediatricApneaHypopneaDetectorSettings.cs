/*
 * Holds the pediatric apnea/hypopnea detector's settings for the application and moves them to and
 * from a DetectorSettingsDescription. ApplyDetectorSpecificSettings rebuilds the whole settings
 * object from the description, taking each value from the library defaults when its key is absent.
 * GetDetectorSpecificSettings writes the current object back under the same keys. The two drop
 * thresholds are kept as ratios in the settings object but appear as whole percentages in the
 * description and through the percentage properties used by the property page. The class also
 * registers the six input signals the detector can use and creates no marker descriptions.
 */
using Lorvitor.ComponentModel;
using Lorvitor.ApplicationModel;
using BraneRix.DetectorLibrary.Components;
using System;

namespace BraneRix.PSGPediatrics
{
    public class PediatricApneaHypopneaDetectorSettings : AppDetectorSettings
    {
        /// <summary>
        /// Null until Values is read or settings are applied from a description, so edits made
        /// through Values and through the percentage properties land in the same object.
        /// </summary>
        private DetectorLibrary.Components.PediatricApneaHypopneaSettings _settings;

        internal DetectorLibrary.Components.PediatricApneaHypopneaSettings Values
        {
            get
            {
                // On first read the object returned by Default is stored as is, so callers get an
                // object to edit and later edits go into that stored object.
                if (_settings == null)
                {
                    _settings = DetectorLibrary.Components.PediatricApneaHypopneaSettings.Default;
                }

                return _settings;
            }
        }

        /// <summary>
        /// Exposes the apnea drop ratio as a percentage for editing: setting 30 stores 0.3, and a
        /// stored 0.304 reads back as 30.
        /// </summary>
        public double ApneaDropPercentage
        {
            get => RatioToPercentage(_settings.ApneaDropRatio);
            set => _settings.ApneaDropRatio = value / 100.0;
        }

        /// <summary>
        /// Uses the same conversion for the hypopnea threshold: a value set here keeps its
        /// fractional part as a ratio, and is rounded to a whole percent only when read back.
        /// </summary>
        public double HypopneaDropPercentage
        {
            get => RatioToPercentage(_settings.HypopneaDropRatio);
            set => _settings.HypopneaDropRatio = value / 100.0;
        }

        /// <summary>
        /// Scales a ratio to percent and rounds to zero decimals with Math.Round's default midpoint
        /// rule, so any sub-percent part is lost whenever a value passes through here.
        /// </summary>
        private static double RatioToPercentage(double ratio)
        {
            return Math.Round(100.0 * ratio, 0);
        }

        /// <summary>
        /// Replaces _settings wholesale rather than editing it, so an object obtained earlier from
        /// Values no longer reflects these settings after this call.
        /// </summary>
        protected override void ApplyDetectorSpecificSettings(DetectorSettingsDescription settingsDescription)
        {
            var defaultSettings = DetectorLibrary.Components.PediatricApneaHypopneaSettings.Default;
            var minimumNumberOfMissedBreathsValue = (int)settingsDescription.LoadIfExists(SettingsSchema.MinimumNumberOfMissedBreaths, defaultSettings.MinimumNumberOfMissedBreaths);
            // Durations are persisted as seconds, so the default TimeSpan is converted to
            // TotalSeconds to match the stored unit.
            var longestDurationValue = settingsDescription.LoadIfExists(SettingsSchema.LongestDuration, defaultSettings.LongestDuration.TotalSeconds);
            // Drops are persisted as whole percentages, so the fallback goes through
            // RatioToPercentage and the loaded value is divided by 100 below; for example, a
            // stored 30 becomes a ratio of 0.3.
            var apneaDropValue = settingsDescription.LoadIfExists(SettingsSchema.ApneaDrop, RatioToPercentage(defaultSettings.ApneaDropRatio));
            var hypopneaDropValue = settingsDescription.LoadIfExists(SettingsSchema.HypopneaDrop, RatioToPercentage(defaultSettings.HypopneaDropRatio));
            var desatForHypopneaDropValue = settingsDescription.LoadIfExists(SettingsSchema.DesatDropForHypopnea, defaultSettings.DesatDrop);
            // Unlike the other values, the fallback here is a fixed 50.0 rather than a field of
            // the library defaults.
            var lowestSatValue = settingsDescription.LoadIfExists(SettingsSchema.LowestSaturationValue, 50.0);
            var centralHasMinDurationValue = settingsDescription.LoadIfExists(SettingsSchema.CentralHasMinimumDuration, defaultSettings.CentralHasMinimumDuration);
            var shortestCentralDurationValue = settingsDescription.LoadIfExists(SettingsSchema.ShortestCentralDuration, defaultSettings.ShortestCentralDuration.TotalSeconds);
            var linkToArousalValue = settingsDescription.LoadIfExists(SettingsSchema.LinkToArousal, defaultSettings.LinkToArousal);
            var linkToDesatValue = settingsDescription.LoadIfExists(SettingsSchema.LinkToDesat, defaultSettings.LinkToDesat);
            var scoreDuringMovement = settingsDescription.LoadIfExists(SettingsSchema.ScoreDuringMovement, defaultSettings.ScoreDuringMovement);

            // Argument order must match the constructor's parameter order; the order of writes in
            // GetDetectorSpecificSettings does not matter, because each value there is keyed.
            _settings = new DetectorLibrary.Components.PediatricApneaHypopneaSettings(minimumNumberOfMissedBreathsValue,
                longestDurationValue, apneaDropValue / 100.0, hypopneaDropValue / 100.0, 
                desatForHypopneaDropValue , lowestSatValue, centralHasMinDurationValue, shortestCentralDurationValue, 
                linkToArousalValue, linkToDesatValue, scoreDuringMovement);
        }

        protected override void GetDetectorSpecificSettings(DetectorSettingsDescription settingsDescription)
        {
            // With no settings loaded or read yet, nothing is added to the description.
            if (_settings == null)
            {
                return;
            }

            var defaultSettings = DetectorLibrary.Components.PediatricApneaHypopneaSettings.Default;
            settingsDescription.Add(SettingsSchema.MinimumNumberOfMissedBreaths, _settings.MinimumNumberOfMissedBreaths);
            // Values are written in seconds and whole percentages, the same units
            // ApplyDetectorSpecificSettings reads, so saving and then loading gives back the same
            // settings apart from the percent rounding.
            settingsDescription.Add(SettingsSchema.LongestDuration, _settings.LongestDuration.TotalSeconds);
            settingsDescription.Add(SettingsSchema.ApneaDrop, RatioToPercentage(_settings.ApneaDropRatio));
            settingsDescription.Add(SettingsSchema.HypopneaDrop, RatioToPercentage(_settings.HypopneaDropRatio));
            settingsDescription.Add(SettingsSchema.DesatDropForHypopnea, _settings.DesatDrop);
            settingsDescription.Add(SettingsSchema.LowestSaturationValue, _settings.LowestSaturationValue);
            settingsDescription.Add(SettingsSchema.CentralHasMinimumDuration, _settings.CentralHasMinimumDuration);
            settingsDescription.Add(SettingsSchema.ShortestCentralDuration, _settings.ShortestCentralDuration.TotalSeconds);
            settingsDescription.Add(SettingsSchema.LinkToDesat, _settings.LinkToDesat);
            settingsDescription.Add(SettingsSchema.LinkToArousal, _settings.LinkToArousal);
            settingsDescription.Add(SettingsSchema.ScoreDuringMovement, _settings.ScoreDuringMovement);
        }

        protected override void CreateMarkerDescriptions()
        {
        }

        /// <summary>
        /// Registers the signals the detector can draw on; the flag passed to KnownInputs.Describe
        /// is true for Saturation, CannulaFlow, Abdomen and Thorax and false for Thermistor and
        /// CannulaOnly.
        /// </summary>
        protected override void CreateInputSources()
        {
            AddInputSource(KnownInputs.Describe("Saturation", true));
            AddInputSource(KnownInputs.Describe("Thermistor", false));
            AddInputSource(KnownInputs.Describe("CannulaOnly", false));
            AddInputSource(KnownInputs.Describe("CannulaFlow", true));
            AddInputSource(KnownInputs.Describe("Abdomen", true));
            AddInputSource(KnownInputs.Describe("Thorax", true));
        }

        /// <summary>
        /// Holds the keys under which each value is persisted in the description; changing a string
        /// stops ApplyDetectorSpecificSettings from finding values saved under the old key.
        /// </summary>
        private static class SettingsSchema
        {
            public const string MinimumNumberOfMissedBreaths = "PedMinimumNumberOfMissedBreaths";
            public const string LongestDuration = "PedLongestDuration";
            /// <summary>
            /// Despite Ratio in the key, the value stored under it is a whole percentage.
            /// </summary>
            public const string ApneaDrop = "PedApneaDropRatio";
            public const string HypopneaDrop = "PedHypopneaDropRatio";
            public const string DesatDropForHypopnea = "PedDesatDropForHypopnea";
            public const string LowestSaturationValue = "PedLowestSaturationValue";
            public const string CentralHasMinimumDuration = "PedCentralHasMinimumDuration";
            public const string ShortestCentralDuration = "PedShortestCentralDuration";
            public const string ScoreDuringMovement = "PedScoreDuringMovement";
            public const string LinkToArousal = "PedLinkToArousal";
            public const string LinkToDesat = "PedLinkToDesat";
            public const string LegacyHypopneaLinkToArousal = "PedHypopneaLinkToArousal";
            public const string LegacyHypopneaLinkToDesat = "PedHypopneaLinkToDesat";
            public const string LegacyCentralLinkedToArousal = "PedCentralLinkedToArousal";
            public const string LegacyCentralLinkedToDesat = "PedCentralLinkedToDesat";
        }
    }
}
