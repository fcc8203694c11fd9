/*
 * Holds the three PTT-drop parameters, declares the uncalibrated PTT input, registers one PTTDrop
 * marker description, formats the parameters into an analysis summary, and saves and loads them
 * under string keys.
 */
using System;
using Lorvitor.ComponentModel;
using System.Drawing;
using Lorvitor.CommonStrings;

namespace Lorvitor.Detectors.PTT
{
    public class PTTDropsSettings : AppDetectorSettings
    {
        /// <summary>
        /// Defaults are 10 for the minimum drop and 4 for both durations;
        /// ApplyDetectorSpecificSettings passes the same 10 and 4 to LoadIfExists, so both places
        /// must be changed together.
        /// </summary>
        private double minimumPTTDrop = 10;


        private double movingAverageDuration = 4;

        private double minimumArousalDuration = 4;

        public PTTDropsSettings() { }

        public double MinimumPTTDrop
        {
            get { return minimumPTTDrop; }
            set { minimumPTTDrop = value; }
        }

        public double MovingAverageDuration
        {
            get { return movingAverageDuration; }
            set { movingAverageDuration = value; }
        }

        public double MinimumArousalDuration
        {
            get { return minimumArousalDuration; }
            set { minimumArousalDuration = value; }
        }

        protected override void CreateMarkerDescriptions()
        {
            AddMarkerDescription(FullTypes.PTT.PTTDrop, Strings.Drop, Color.Orange, TimeSpan.FromSeconds(5), true, false);
        }

        protected override void CreateInputSources()
        {
            AddInputSource(KnownInputs.Describe(Constants.UncalibratedPTTInputName, true));
        }

        protected override string GetSettingsSummary()
        {
            // Arguments go in the order moving average, minimum drop, minimum arousal, so the
            // resource placeholders {0}, {1} and {2} must follow that order.
            return String.Format(Strings.PTTAnalysisDescription, MovingAverageDuration, MinimumPTTDrop, MinimumArousalDuration);
        }

        protected override void GetDetectorSpecificSettings(DetectorSettingsDescription detectorSettingsDescription)
        {
            // Keys are literals with mixed casing and must match the keys read in
            // ApplyDetectorSpecificSettings character for character.
            detectorSettingsDescription.Add("MinimumPTTDrop", minimumPTTDrop);

            detectorSettingsDescription.Add("movingAverageDuration", movingAverageDuration);

            detectorSettingsDescription.Add("minimumArousalDuration", minimumArousalDuration);

        }

        protected override void ApplyDetectorSpecificSettings(DetectorSettingsDescription detectorSettingsDescription)
        {
            minimumPTTDrop = detectorSettingsDescription.LoadIfExists("MinimumPTTDrop", 10d);             
            movingAverageDuration = detectorSettingsDescription.LoadIfExists("movingAverageDuration", 4d);              
            minimumArousalDuration = detectorSettingsDescription.LoadIfExists("minimumArousalDuration", 4d);          
        }
    }
}
