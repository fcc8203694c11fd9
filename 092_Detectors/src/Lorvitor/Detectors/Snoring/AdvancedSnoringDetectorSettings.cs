/*
 * Holds nine snoring parameters, set in the constructor and saved to or loaded from a settings
 * description under keys prefixed with AdvancedSnoring. Two of the flags decide which optional
 * phases AdvancedSnoringDetector adds. The two integer settings are saved as doubles and cast back
 * to int on load. The class declares five input streams and no markers.
 */
namespace Lorvitor.Detectors.Snoring
{
    using Lorvitor.CommonStrings;
    using Lorvitor.ComponentModel;

    /// <summary>
    /// Summary description for AdvancedSnoringDetectorSettings
    /// </summary>
    public class AdvancedSnoringDetectorSettings : AppDetectorSettings
    {
        private double dynamicThreshold;
        private double absoluteThreshold;
        /// <summary>
        /// Saved as a double and cast back to int on load; only the default 0 appears in this code.
        /// </summary>
        private int thresholdType;
        private double shortestDuration;
        private double longestDuration;
        private int minimumNumberOfSnores;
        /// <summary>
        /// When true, the detector adds a MovementExclusionPhase ahead of detection.
        /// </summary>
        private bool excludeDuringMovement;
        /// <summary>
        /// When true, the detector adds a BreathRateMonitorPhase ahead of detection.
        /// </summary>
        private bool synchronizeWithInhalation;
        private bool testCenterFreqeucny;

        #region Constructor
        /// <summary>
        /// Defaults are set through the properties, and each must equal its fallback in
        /// ApplyDetectorSpecificSettings (for example, AbsoluteThreshold is 65.0 in both). That
        /// way, loading a description with no keys leaves a new object unchanged.
        /// </summary>
        public AdvancedSnoringDetectorSettings()
        {
            this.DynamicThreshold       = 5.0;
            this.AbsoluteThreshold      = 65.0;
            this.ThresholdType          = 0;
            this.ShortestDuration       = 0.2;
            this.LongestDuration        = 2.0;
            this.MinimumNumberOfSnores  = 3;
            this.ExcludeDuringMovement  = true;
            this.SynchronizeWithInhalation = true;
            this.TestCenterFreqeucny    = true;

        }
        #endregion

        #region properties

        public double DynamicThreshold
        {
            get
            {
                return this.dynamicThreshold;
            }

            set
            {
                this.dynamicThreshold = value;
            }
        }

        public double AbsoluteThreshold
        {
            get
            {
                return this.absoluteThreshold;
            }

            set
            {
                this.absoluteThreshold = value;
            }
        }

        public int ThresholdType
        {
            get
            {
                return this.thresholdType;
            }

            set
            {
                this.thresholdType = value;
            }
        }

        /// <summary>
        /// The setters accept any value without checking against LongestDuration; the defaults give
        /// a range of 0.2 to 2.0.
        /// </summary>
        public double ShortestDuration 
        {
            get
            {
                return this.shortestDuration;
            }

            set
            {
                this.shortestDuration = value;
            }
        }

        public double LongestDuration
        {
            get
            {
                return this.longestDuration;
            }
            
            set
            {
                this.longestDuration = value;
            }
        }

        public int MinimumNumberOfSnores 
        {
            get
            {
                return this.minimumNumberOfSnores;
            }

            set
            {
                this.minimumNumberOfSnores = value;
            }
        }

        public bool ExcludeDuringMovement
        {
            get
            {
                return this.excludeDuringMovement;
            }

            set
            {
                this.excludeDuringMovement = value;
            }
        }

        public bool SynchronizeWithInhalation
        {
            get
            {
                return this.synchronizeWithInhalation;
            }

            set
            {
                this.synchronizeWithInhalation = value;
            }
        }

        public bool TestCenterFreqeucny
        {
            get
            {
                return this.testCenterFreqeucny;
            }

            set
            {
                this.testCenterFreqeucny = value;
            }
        }
        #endregion

        #region methods
        /// <summary>
        /// Creates the descriptions of the markers that the detector generates.
        /// </summary>
        protected override void CreateMarkerDescriptions()
        {
            // this is an analysis detector - no need for marker definitions
        }

        /// <summary>
        /// The first input is described with true and the remaining four with false.
        /// </summary>
        protected override void CreateInputSources()
        {
            this.AddInputSource(KnownInputs.Describe("FineMovementDetectorNuisanceFlags", true));
            this.AddInputSource(KnownInputs.Describe("CoarseMovementDetectorPositiveFlags", false));
            this.AddInputSource(KnownInputs.Describe("CoarseMovementDetectorNegativeFlags", false));
            this.AddInputSource(KnownInputs.Describe("Snores", false));
            this.AddInputSource(KnownInputs.Describe("RipExhalationStart", false));
        }

        /// <summary>
        /// Gets the settings of the detector.
        /// </summary>
        /// <param name="detectorSettingsDescription">A description of the settings.</param>
        protected override void GetDetectorSpecificSettings(DetectorSettingsDescription detectorSettingsDescription)
        {
            detectorSettingsDescription.Add("AdvancedSnoringExcludeDuringMovement",     this.ExcludeDuringMovement);
            detectorSettingsDescription.Add("AdvancedSnoringAbsoluteThreshold",         this.AbsoluteThreshold);
            detectorSettingsDescription.Add("AdvancedSnoringDynamicThreshold",          this.DynamicThreshold);
            // Integer settings are written as doubles, the same type as their load fallbacks (0.0
            // and 3.0).
            detectorSettingsDescription.Add("AdvancedSnoringThresholdType",             (double)this.ThresholdType);
            detectorSettingsDescription.Add("AdvancedSnoringShortestDuration",          this.ShortestDuration);
            detectorSettingsDescription.Add("AdvancedSnoringLongestDuration",           this.LongestDuration);
            detectorSettingsDescription.Add("AdvancedSnoringMinimumNumberOfSnores",     (double)this.MinimumNumberOfSnores);
            detectorSettingsDescription.Add("AdvancedSnoringSynchronizeWithInhalation", this.SynchronizeWithInhalation);
            // This key must match the one read for TestCenterFreqeucny on load, spelling included.
            detectorSettingsDescription.Add("AdvancedSnoringTestCenterFreqeucny",       this.TestCenterFreqeucny);

        }

        /// <summary>
        /// Sets the settings of the detector.
        /// </summary>
        /// <param name="detectorSettingsDescription">A description of the settings.</param>
        protected override void ApplyDetectorSpecificSettings(DetectorSettingsDescription detectorSettingsDescription)
        {
            // Every property is assigned on each call, so any absent key resets that property to
            // its constructor default.
            this.ExcludeDuringMovement      = detectorSettingsDescription.LoadIfExists("AdvancedSnoringExcludeDuringMovement", true);
            this.AbsoluteThreshold          = detectorSettingsDescription.LoadIfExists("AdvancedSnoringAbsoluteThreshold", 65.0);
            this.DynamicThreshold           = detectorSettingsDescription.LoadIfExists("AdvancedSnoringDynamicThreshold", 5.0);
            // The int cast truncates toward zero: a stored 1.7 loads as 1, and -0.5 loads as 0.
            this.ThresholdType              = (int) detectorSettingsDescription.LoadIfExists("AdvancedSnoringThresholdType", 0.0);
            this.ShortestDuration           = detectorSettingsDescription.LoadIfExists("AdvancedSnoringShortestDuration", 0.2);
            this.LongestDuration            = detectorSettingsDescription.LoadIfExists("AdvancedSnoringLongestDuration", 2.0);
            // The same truncation applies here: a stored 3.9 loads as 3.
            this.MinimumNumberOfSnores      = (int) detectorSettingsDescription.LoadIfExists("AdvancedSnoringMinimumNumberOfSnores", 3.0);
            this.SynchronizeWithInhalation  = detectorSettingsDescription.LoadIfExists("AdvancedSnoringSynchronizeWithInhalation", true);
            this.TestCenterFreqeucny        = detectorSettingsDescription.LoadIfExists("AdvancedSnoringTestCenterFreqeucny", true);
        }

        #endregion
    }
}
