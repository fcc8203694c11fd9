/*
 * Holds a threshold and a minimum ratio, reads them from and writes them to a settings description
 * under the keys Threshold and MinimumRatio, and declares the markers and the input the task uses.
 * The property page edits MinimumRatio as a percent divided by 100, so the stored value is a
 * fraction, 0.5 by default.
 */
#region Using Directives

using System;
using Lorvitor.ComponentModel;
using Lorvitor.ApplicationModel;

#endregion

namespace BraneRix.PSGDetectors
{
    public class EMGSleepScoringSettings : AppDetectorSettings
    {
        #region Constructors (1) 

        public EMGSleepScoringSettings()
        {
        }

        #endregion Constructors 

        #region Methods (2) 

        // Protected Methods (2) 

        protected override void ApplyDetectorSpecificSettings(DetectorSettingsDescription settingsDescription)
        {
            // A description without the Threshold key yields 0.001 here.
            threshold = settingsDescription.LoadIfExists("Threshold", .001);
            minimumRatio = settingsDescription.LoadIfExists("MinimumRatio", 0.5);
        }

        protected override void GetDetectorSpecificSettings(DetectorSettingsDescription settingsDescription)
        {
            // These keys must match the names read in ApplyDetectorSpecificSettings, or saved
            // values come back as the defaults.
            settingsDescription.Add("Threshold", threshold);
            settingsDescription.Add("MinimumRatio", minimumRatio);
        }

        #endregion Methods 

        private double threshold = 1.0;
        /// <summary>
        /// Threshold
        /// </summary>
        public double Threshold
        {
            get { return threshold; }
            set { threshold = value; }
        }

        private double minimumRatio = 0.5;
        /// <summary>
        /// Minimum ratio
        /// </summary>
        public double MinimumRatio
        {
            get { return minimumRatio; }
            set { minimumRatio = value; }
        }

        #region Methods (2)
        /// <summary>
        /// Create markers descriptions
        /// </summary>
        protected override void CreateMarkerDescriptions()
        {
            // Both marker kinds are declared with a 10-second duration; wake markers are drawn
            // yellow and slow-wave sleep markers green.
            AddMarkerDescription(FullTypes.Sleep.Wake, CommonStrings.Strings.WakeMarkerName, System.Drawing.Color.Yellow, TimeSpan.FromSeconds(10), false, true);
            AddMarkerDescription(FullTypes.Sleep.SWS, CommonStrings.Strings.SlowWaveSleepMarkerName, System.Drawing.Color.Green, TimeSpan.FromSeconds(10), false, true);
		}

        #endregion

        #region Methods (3)
        /// <summary>
        /// Create input source
        /// </summary>
        protected override void CreateInputSources()
        {
            // The only input described is the one named Eeg.
            AddInputSource(KnownInputs.Describe("Eeg", true));
        }
        #endregion
    }
}
