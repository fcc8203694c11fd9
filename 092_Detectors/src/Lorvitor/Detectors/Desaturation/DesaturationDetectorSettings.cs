/*
 * Wraps a DesaturationSettings object as detector settings. It creates defaults lazily, declares
 * the drop marker and the SpO2 input, summarizes the drop and duration limits, and copies four
 * values to and from a DetectorSettingsDescription. Applying a description replaces the whole
 * wrapped object rather than editing it.
 */
using System;
using System.Drawing;
using Lorvitor.CommonStrings;
using Lorvitor.ComponentModel;
using BraneRix.DetectorLibrary.Components;

namespace Lorvitor.Detectors.Desaturation
{
    public class DesaturationDetectorSettings : AppDetectorSettings
    {
        #region Fields

        /// <summary>
        /// This stays null until Values is first read or ApplyDetectorSpecificSettings runs.
        /// </summary>
        private DesaturationSettings values;


        #endregion


        #region Properties

        public DesaturationSettings Values
        {
            get
            {
                if (values == null)
                {
                    values = GetDefault();
                }

                return values;
            }
        }


        #endregion


        #region Private static methods

        private static DesaturationSettings GetDefault()
        {
            // These defaults match the fallbacks in ApplyDetectorSpecificSettings: 3.0, 50, 45 and
            // 3.
            return new DesaturationSettings
                (
                minimumFall: 3.0,
                lowestSaturationValue: 50,
                longestPlateauDuration: 45,
                shortestDesatDuration: 3

                );
        }


        #endregion


        #region Overridden methods

        protected override void CreateMarkerDescriptions()
        {
            AddMarkerDescription(FullTypes.OxygenSaturation.Drop, Strings.Desaturation, Color.Orange, TimeSpan.FromSeconds(8), true);
        }

        protected override void CreateInputSources()
        {
            AddInputSource(KnownInputs.Describe(KnownInputs.SpO2, true));
        }

        protected override string GetSettingsSummary()
        {
            return string.Format(Strings.DesatDescription, Values.MinimumDrop, Values.ShortestDesaturationDuration, Values.LongestPlateauDuration);

        }

        protected override void GetDetectorSpecificSettings(DetectorSettingsDescription detectorSettingsDescription)
        {
            // While values is still null nothing is written, so a description taken before Values
            // was read or before settings were applied holds none of the four keys.
            if (values == null) return;

            detectorSettingsDescription.Add("MinimumDrop", this.values.MinimumDrop);
            detectorSettingsDescription.Add("LongestPlateauDuration", this.values.LongestPlateauDuration);
            detectorSettingsDescription.Add("LowestSaturationValue", this.values.LowestSaturationValue);
            detectorSettingsDescription.Add("ShortestDesaturationDuration", this.values.ShortestDesaturationDuration);
        }

        protected override void ApplyDetectorSpecificSettings(DetectorSettingsDescription detectorSettingsDescription)
        {
            double minimumDrop = detectorSettingsDescription.LoadIfExists("MinimumDrop", 3.0);
            double longestPlateauDuration = detectorSettingsDescription.LoadIfExists("LongestPlateauDuration", 45.0);
            double lowestSaturationValue = detectorSettingsDescription.LoadIfExists("LowestSaturationValue", 50.0);
            double shortestDesaturationDuration = detectorSettingsDescription.LoadIfExists("ShortestDesaturationDuration", 3.0);

            // The arguments are positional and follow the constructor order shown in GetDefault:
            // drop, lowest saturation, plateau duration, shortest duration. Swapping two of them
            // here would mix their values up without any error.
            values = new DesaturationSettings(minimumDrop, lowestSaturationValue, longestPlateauDuration, shortestDesaturationDuration);
        }



        #endregion
    }
}
