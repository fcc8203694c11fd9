/*
 * Holds the tachycardia and bradycardia parameters for a detector and connects them to the
 * settings framework that the base class drives. It declares the two marker types and the ECG
 * input, builds a one-line summary, and copies its six values to and from a
 * DetectorSettingsDescription under fixed string keys. The getter and apply overrides must use
 * identical key strings; if they differ, a stored value is skipped on load and the current value
 * stays.
 */
using System;
using System.Drawing;
using Lorvitor.CommonStrings;
using Lorvitor.ComponentModel;

namespace Lorvitor.Detectors.BradyTachiCardia
{
    public class BradyTachyCardiaSettings : AppDetectorSettings
    {
        #region  fields
        /// <summary>
        /// These are the starting values until ApplyDetectorSpecificSettings loads stored ones, and
        /// the apply step falls back to whatever these fields hold at that moment.
        /// </summary>
        private double minimumTachyCardiaDuration = 30;
        private double minimumTachyCardiaInterval = 1;
        private double minimumBradyCardiaDuration = 30;
        private double minimumBradyCardiaInterval = 1;
        /// <summary>
        /// With the defaults, the summary reports the tachycardia pair as 90 and 30 and the
        /// bradycardia pair as 40 and 30.
        /// </summary>
        private double tachyCardiaThreshold = 90;
        private double bradyCardiaThreshold = 40;
        #endregion

        #region Properties 
        public double MinimumTachyCardiaDuration
        {
            get => minimumTachyCardiaDuration;
            set => minimumTachyCardiaDuration = value;
        }

        public double MinimumTachyCardiaInterval
        {
            get => minimumTachyCardiaInterval;
            set => minimumTachyCardiaInterval = value;
        }

        public double MinimumBradyCardiaDuration
        {
            get => minimumBradyCardiaDuration;
            set => minimumBradyCardiaDuration = value;
        }

        public double MinimumBradyCardiaInterval
        {
            get => minimumBradyCardiaInterval;
            set => minimumBradyCardiaInterval = value;
        }

        public double TachyCardiaThreshold
        {
            get => tachyCardiaThreshold;
            set => tachyCardiaThreshold = value;
        }

        public double BradyCardiaThreshold
        {
            get => bradyCardiaThreshold;
            set => bradyCardiaThreshold = value;
        }
        #endregion

        #region Overridden Methods

        protected override void CreateMarkerDescriptions()
        {
            // Both markers pass a 10-second length and a final flag of true, so only the type,
            // name and colour differ between them.
            AddMarkerDescription(FullTypes.Arrhythmia.Bradycardia, Strings.BradycardiaName, Color.Green, TimeSpan.FromSeconds(10), true);
            AddMarkerDescription(FullTypes.Arrhythmia.Tachycardia, Strings.TachycardiaName, Color.Red, TimeSpan.FromSeconds(10), true);
        }

        protected override void CreateInputSources()
        {
            // ECG is the only input source declared for this configuration.
            AddInputSource(KnownInputs.Describe(KnownInputs.ECG, true));
        }

        protected override string GetSettingsSummary()
        {
            // The argument order fixes the placeholders: with the defaults the format string gets
            // 90, 30, 40 and 30 as items 0 to 3, and the two interval settings are not shown.
            return string.Format(Strings.CardiaDescription, this.TachyCardiaThreshold, this.MinimumTachyCardiaDuration, this.BradyCardiaThreshold, this.MinimumBradyCardiaDuration);
        }

        protected override void GetDetectorSpecificSettings(DetectorSettingsDescription detectorSettingsDescription)
        {
            detectorSettingsDescription.Add("MinimumTachyCardiaDuration", this.MinimumTachyCardiaDuration);
            detectorSettingsDescription.Add("MinimumTachyCardiaInterval", this.MinimumTachyCardiaInterval);
            detectorSettingsDescription.Add("MinimumBradyCardiaDuration", this.MinimumBradyCardiaDuration);
            detectorSettingsDescription.Add("MinimumBradyCardiaInterval", this.MinimumBradyCardiaInterval);

            detectorSettingsDescription.Add("TachyCardiaThreshold", this.TachyCardiaThreshold);
            detectorSettingsDescription.Add("BradyCardiaThreshold", this.BradyCardiaThreshold);
        }

        protected override void ApplyDetectorSpecificSettings(DetectorSettingsDescription detectorSettingsDescription)
        {
            // Each property's present value is the fallback, so a key absent from the description
            // leaves that setting unchanged instead of resetting it.
            this.MinimumTachyCardiaDuration = detectorSettingsDescription.LoadIfExists("MinimumTachyCardiaDuration", this.MinimumTachyCardiaDuration);
            this.MinimumTachyCardiaInterval = detectorSettingsDescription.LoadIfExists("MinimumTachyCardiaInterval", this.MinimumTachyCardiaInterval);
            this.MinimumBradyCardiaDuration = detectorSettingsDescription.LoadIfExists("MinimumBradyCardiaDuration", this.MinimumBradyCardiaDuration);
            this.MinimumBradyCardiaInterval = detectorSettingsDescription.LoadIfExists("MinimumBradyCardiaInterval", this.MinimumBradyCardiaInterval);

            this.TachyCardiaThreshold = detectorSettingsDescription.LoadIfExists("TachyCardiaThreshold", this.TachyCardiaThreshold);
            this.BradyCardiaThreshold = detectorSettingsDescription.LoadIfExists("BradyCardiaThreshold", this.BradyCardiaThreshold);
        }


        #endregion
    }
}
