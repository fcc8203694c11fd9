/*
 * Wraps one XpneaSettings instance as application detector settings. The constructors store either
 * the defaults or a given object, Load rebuilds it from stored keys, and Save writes each field
 * back under the same keys. It also registers the seven input signals the detector takes and
 * declares no markers. The property page edits the object returned by Base in place.
 */
using BraneRix.ComponentModel;
using BraneRix.DetectorLibrary.Settings;

namespace BraneRix.PSGDetectors
{
    public class XpneaDetectorSettings : AppDetectorSettings
    {
        /// <summary>
        /// Load() swaps in a new instance, so a reference obtained from Base earlier keeps pointing
        /// at the old one.
        /// </summary>
        private XpneaSettings baseSettings;
        private double desatSettings;        

        public XpneaDetectorSettings()
            : base()
        {
            Load(XpneaSettings.Default);
        }
        /// <summary>
        /// The given object is kept by reference, so later edits through Base change the caller's
        /// instance too.
        /// </summary>
        public XpneaDetectorSettings(XpneaSettings baseSettings)
            : base()
        {
            Load(baseSettings);
        }

        public XpneaSettings Base
        {
            get { return baseSettings; }
        }

        /// <summary>
        /// Stores the reference as given with no null check; Save's Base != null test is what
        /// covers a null passed to the second constructor.
        /// </summary>
        private void Load(XpneaSettings settings)
        {
            baseSettings = settings;
        }

        protected override void CreateMarkerDescriptions()
        {
            // no markers
        }

        /// <summary>
        /// Seven inputs are registered in a fixed order, with the flag set for Flow, SaO2, ARO and
        /// Arousals only.
        /// </summary>
        protected override void CreateInputSources()
        {
            AddInputSource(KnownInputs.Describe("Flow", true));
            AddInputSource(KnownInputs.Describe("ABDO", false));
            AddInputSource(KnownInputs.Describe("THOR", false));
            AddInputSource(KnownInputs.Describe("SaO2", true));
            AddInputSource(KnownInputs.Describe("ARO", true));
            AddInputSource(KnownInputs.Describe("Arousals", true));
            AddInputSource(KnownInputs.Describe("Desaturations", false));
        }

        /// <summary>
        /// Each value falls back to the matching field of XpneaSettings.Default when its key is
        /// absent, then a fresh XpneaSettings is built and swapped in. The lowest-saturation key
        /// has no XPNEA prefix and its fallback is the literal 50, which Save also uses, so the two
        /// must change together.
        /// </summary>
        protected override void Load()
        {
            XpneaSettings settings;
            XpneaSettings defaults = XpneaSettings.Default;

            double apneaDropPercentage = base.LoadIfExists("XPNEA.ApneaDropPercentage", defaults.ApneaDropPercentage);
            double hypopneaDropPercentage = base.LoadIfExists("XPNEA.HypopneaDropPercentage", defaults.HypopneaDropPercentage);
            bool linkHypopneasToDesats = base.LoadIfExists("XPNEA.LinkHypopneasToDesats", defaults.LinkHypopneasToDesats);
            bool linkHypopneasToArousal = base.LoadIfExists("XPNEA.LinkHypopneasToArousals", defaults.LinkHypopneasToArousals);
            double desaturationDrop = base.LoadIfExists("XPNEA.DesaturationDrop", defaults.DesaturationDrop);
            double lowestSaturation = base.LoadIfExists("DesaturationLowestSaturationValue", 50d);
            double shortestDuration = base.LoadIfExists("XPNEA.ShortestApneaHypopneaDurationSeconds", defaults.ShortestApneaHypopneaDurationSeconds);
            double longestDuration = base.LoadIfExists("XPNEA.LongestApneaHypopneaDurationSeconds", defaults.LongestApneaHypopneaDurationSeconds);
            bool scoreHypopneaWithoutDesats = base.LoadIfExists("XPNEA.ScoreHypopneaWithoutDesats", defaults.ScoreHypopneasStandAlone);
            double hypopDropWithoutDesats = base.LoadIfExists("XPNEA.HypopneaDropPercentageWithoutDesats", defaults.HypopneaDropPercentageStandAlone);

            settings = new XpneaSettings();
            settings.ApneaDropPercentage = apneaDropPercentage;
            settings.HypopneaDropPercentage = hypopneaDropPercentage;
            settings.LinkHypopneasToDesats = linkHypopneasToDesats;
            settings.LinkHypopneasToArousals = linkHypopneasToArousal;
            settings.DesaturationDrop = desaturationDrop;
            settings.LowestSaturationValue = lowestSaturation;
            settings.ShortestApneaHypopneaDurationSeconds = shortestDuration;
            settings.LongestApneaHypopneaDurationSeconds = longestDuration;
            settings.ScoreHypopneasStandAlone = scoreHypopneaWithoutDesats;
            settings.HypopneaDropPercentageStandAlone = hypopDropWithoutDesats;
            Load(settings);
        }

        /// <summary>
        /// Does nothing when Base is null. Otherwise it passes each current value with its default
        /// under the same key strings Load reads; changing a key in only one method would stop that
        /// value from being read back.
        /// </summary>
        protected override void Save()
        {
            if (Base != null)
            {
                XpneaSettings defaults = XpneaSettings.Default;

                base.SaveIfDirty("XPNEA.ApneaDropPercentage", Base.ApneaDropPercentage, defaults.ApneaDropPercentage);
                base.SaveIfDirty("XPNEA.HypopneaDropPercentage", Base.HypopneaDropPercentage, defaults.HypopneaDropPercentage);
                base.SaveIfDirty("XPNEA.LinkHypopneasToDesats", Base.LinkHypopneasToDesats, defaults.LinkHypopneasToDesats);
                base.SaveIfDirty("XPNEA.LinkHypopneasToArousals", Base.LinkHypopneasToArousals, defaults.LinkHypopneasToArousals);
                base.SaveIfDirty("XPNEA.DesaturationDrop", Base.DesaturationDrop, defaults.DesaturationDrop);
                base.SaveIfDirty("DesaturationLowestSaturationValue", Base.LowestSaturationValue, 50d);
                base.SaveIfDirty("XPNEA.ShortestApneaHypopneaDurationSeconds", Base.ShortestApneaHypopneaDurationSeconds, defaults.ShortestApneaHypopneaDurationSeconds);
                base.SaveIfDirty("XPNEA.LongestApneaHypopneaDurationSeconds", Base.LongestApneaHypopneaDurationSeconds, defaults.LongestApneaHypopneaDurationSeconds);
                base.SaveIfDirty("XPNEA.HypopneaDropPercentageWithoutDesats", Base.HypopneaDropPercentageStandAlone, defaults.HypopneaDropPercentageStandAlone);
                base.SaveIfDirty("XPNEA.ScoreHypopneaWithoutDesats", Base.ScoreHypopneasStandAlone, defaults.ScoreHypopneasStandAlone);
            }
        }


        /// <summary>
        /// Plain get/set over desatSettings; Load and Save do not persist it.
        /// </summary>
        public double DesatSettings
        {
            get { return this.desatSettings; }
            set { this.desatSettings = value; }
        }
    }

}
