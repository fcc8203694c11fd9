/*
 * Wraps one XpneaSettings object as the Base that XpneaDetector reads, starting from
 * XpneaSettings.Default unless another is passed in. Saving writes ten Base values under fixed
 * keys. Loading reads the same keys, falls back to the defaults for any missing key, and replaces
 * Base with a newly built XpneaSettings instead of changing the old one. The key strings form the
 * saved layout, so Get and Apply must keep them identical.
 */
using Lorvitor.CommonStrings;
using Lorvitor.ComponentModel;
using BraneRix.DetectorLibrary.Phases;
using BraneRix.DetectorLibrary.Settings;

namespace Lorvitor.Detectors.ApneaHypopnea
{
    /// <summary>
    /// Settings that allow users to tune apnea/hypopnea scoring.
    /// </summary>
    public class XpneaDetectorSettings : AppDetectorSettings
    {
        /// <summary>
        /// Can be null when the second constructor is given null; GetDetectorSpecificSettings then
        /// writes nothing.
        /// </summary>
        private XpneaSettings baseSettings;
        private double desatSettings;

        public XpneaDetectorSettings()
        {
            Initialize(XpneaSettings.Default);
        }

        public XpneaDetectorSettings(XpneaSettings baseSettings)
        {
            Initialize(baseSettings);
        }

        public XpneaSettings Base
        {
            get { return baseSettings; }
        }

        /// <summary>
        /// The only place Base is assigned, shared by both constructors and
        /// ApplyDetectorSpecificSettings.
        /// </summary>
        private void Initialize(XpneaSettings settings)
        {
            baseSettings = settings;
        }

        #region Overrides of DetectorSettings

        /// <summary>
        /// Declares no marker descriptions of its own.
        /// </summary>
        protected override void CreateMarkerDescriptions()
        {
        }

        protected override void CreateInputSources()
        {
            // Seven input declarations; the flag passed to KnownInputs.Describe varies per stream,
            // and EffortBands is declared once with each value.
            AddInputSource(KnownInputs.Describe(Names.Streams.Spo2Masimo, true));
            AddInputSource(KnownInputs.Describe(Names.Streams.CannulaPressure, false));
            AddInputSource(KnownInputs.Describe(Names.Streams.EffortBands, false));
            AddInputSource(KnownInputs.Describe(Names.Streams.EffortBands, true));
            AddInputSource(KnownInputs.Describe(Names.Streams.NasalPressure, true));
            AddInputSource(KnownInputs.Describe(Names.Streams.Thermistor, true));
            AddInputSource(KnownInputs.Describe(Names.Streams.SnoringSignal, false));
        }

        protected override void GetDetectorSpecificSettings(DetectorSettingsDescription detectorSettingsDescription)
        {
            // With no Base, none of the keys below are added to the description.
            if(Base == null)
                return;

            detectorSettingsDescription.Add("apneaDropPercentage", Base.ApneaDropPercentage);
            detectorSettingsDescription.Add("hypopneaDropPercentage", Base.HypopneaDropPercentage);
            detectorSettingsDescription.Add("linkHypopneasToDesats", Base.LinkHypopneasToDesats);
            detectorSettingsDescription.Add("linkHypopneasToArousals", Base.LinkHypopneasToArousals);
            // The desaturation drop is saved under hypopneaDesatDrop rather than a key named after
            // the property, and Apply reads that same key.
            detectorSettingsDescription.Add("hypopneaDesatDrop", Base.DesaturationDrop);
            detectorSettingsDescription.Add("lowestSaturationValue", Base.LowestSaturationValue);
            // Durations are stored in seconds through the Seconds properties, while XpneaDetector
            // reads the TimeSpan forms via TotalSeconds.
            detectorSettingsDescription.Add("shortestApneaHypopneaDuration", Base.ShortestApneaHypopneaDurationSeconds);
            detectorSettingsDescription.Add("longestApneaHypopneaDuration", Base.LongestApneaHypopneaDurationSeconds);
            detectorSettingsDescription.Add("hypopneaDropPercentageStandAlone", 
                                 Base.HypopneaDropPercentageStandAlone);
            detectorSettingsDescription.Add("scoreHypopneasStandAlone", Base.ScoreHypopneasStandAlone);
        }

        protected override void ApplyDetectorSpecificSettings(DetectorSettingsDescription detectorSettingsDescription)
        {
            // Read once and used for each fallback below.
            var defaultBaseSetting = XpneaSettings.Default;

            var apneaDropPercentage = detectorSettingsDescription.LoadIfExists("apneaDropPercentage",
                defaultBaseSetting.ApneaDropPercentage);
            var hypopneaDropPercentage = detectorSettingsDescription.LoadIfExists("hypopneaDropPercentage",
                defaultBaseSetting.HypopneaDropPercentage);
            var linkHypopneasToDesats = detectorSettingsDescription.LoadIfExists("linkHypopneasToDesats",
                defaultBaseSetting.LinkHypopneasToDesats);
            var linkHypopneasToArousals = detectorSettingsDescription.LoadIfExists("linkHypopneasToArousals",
                defaultBaseSetting.LinkHypopneasToArousals);
            var desaturationDrop = detectorSettingsDescription.LoadIfExists("hypopneaDesatDrop",
                defaultBaseSetting.DesaturationDrop);
            // Unlike the other keys, the saturation floor falls back to the literal 50.0 rather
            // than a value from the default settings.
            var lowestSaturationValue = detectorSettingsDescription.LoadIfExists("lowestSaturationValue",
                50.0);
            var shortestApneaHypopneaDuration = detectorSettingsDescription.LoadIfExists("shortestApneaHypopneaDuration",
                defaultBaseSetting.ShortestApneaHypopneaDurationSeconds);
            var longestApneaHypopneaDuration = detectorSettingsDescription.LoadIfExists("longestApneaHypopneaDuration",
                defaultBaseSetting.LongestApneaHypopneaDurationSeconds);
            var scoreHypopneasStandAlone = detectorSettingsDescription.LoadIfExists("scoreHypopneasStandAlone",
                defaultBaseSetting.ScoreHypopneasStandAlone);
            var hypopneaDropPercentageStandAlone = detectorSettingsDescription.LoadIfExists("hypopneaDropPercentageStandAlone",
                defaultBaseSetting.HypopneaDropPercentageStandAlone);

            // Builds a fresh XpneaSettings from the ten loaded values and swaps it in as Base. Any
            // property not listed keeps whatever the XpneaSettings constructor gives it.
            Initialize(new XpneaSettings
                           {
                               ApneaDropPercentage = apneaDropPercentage,
                               HypopneaDropPercentage = hypopneaDropPercentage,
                               LinkHypopneasToDesats = linkHypopneasToDesats,
                               LinkHypopneasToArousals = linkHypopneasToArousals,
                               DesaturationDrop = desaturationDrop,
                               LowestSaturationValue = lowestSaturationValue,
                               ShortestApneaHypopneaDurationSeconds = shortestApneaHypopneaDuration,
                               LongestApneaHypopneaDurationSeconds = longestApneaHypopneaDuration,
                               ScoreHypopneasStandAlone = scoreHypopneasStandAlone,
                               HypopneaDropPercentageStandAlone = hypopneaDropPercentageStandAlone
                           });
        }

        #endregion

        #region Derived Values
        public double DesatSettings { get { return desatSettings; } set { desatSettings = value; }}
#endregion
    }
}
