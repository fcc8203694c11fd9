/*
 * Wraps one DesaturationSettings object holding the minimum drop, lowest SpO2, longest plateau
 * duration and shortest desaturation duration. The object is created with defaults on first
 * access, or replaced wholesale by Load. The detector and the property page both reach it through
 * GetDesaturationSettings, so they share the same instance. Save compares each value against a
 * fresh default object.
 */
using System;
using System.Drawing;
using BraneRix.ComponentModel;
using BraneRix.ComponentModel.FullTypes;
using BraneRix.DetectorLibrary.Phases;


namespace BraneRix.PSGDetectors
{
    public class DesaturationDetectorSettings : AppDetectorSettings
    {
        public DesaturationDetectorSettings()
        {
        }

        #region Private members

        /// <summary>
        /// Stays null until GetDesaturationSettings or Load creates it.
        /// </summary>
        private DesaturationSettings settings;

       

         /// <summary>
         /// Creates the default object lazily, then returns the same instance on every later call
         /// until Load replaces it.
         /// </summary>
         internal DesaturationSettings GetDesaturationSettings()
        {
                if (settings == null)
                    settings = GetDefault();
                
                return settings;
        }


         /// <summary>
         /// The constructor order is drop, lowest SpO2, plateau duration, shortest duration, as
         /// Load's call shows, so 3, 50, 45, 3 means drop 3, lowest 50, plateau 45 and shortest 3.
         /// </summary>
         static DesaturationSettings GetDefault()
         {
             return new DesaturationSettings(3, 50, 45, 3);

         }

        #endregion

        #region XML Persistence

        protected override void Load()
        {
            // The fallbacks equal GetDefault's numbers, and the (double) casts select the double
            // overload.
            double drop = this.LoadIfExists("MinimumDrop", (double)3);
            double plateauDuration = this.LoadIfExists("LongestPlateauDuration", (double)45);
            double durationCutoff = this.LoadIfExists("ShortestDesaturationDuration", (double)3);
            // The key "LowestSpO2" differs from the property name LowestSaturationValue; Save uses
            // the same key.
            double lowestSpO2 = LoadIfExists("LowestSpO2", (double)50);

            settings = new DesaturationSettings(drop, lowestSpO2, plateauDuration, durationCutoff);
        }

        protected override void Save()
        {
            // If settings was never created, nothing is written.
            if (settings != null)
            {
                DesaturationSettings defaults = GetDefault();
                this.SaveIfDirty("MinimumDrop", settings.MinimumDrop, defaults.MinimumDrop);
                this.SaveIfDirty("LongestPlateauDuration", settings.LongestPlateauDuration, defaults.LongestPlateauDuration);
                this.SaveIfDirty("ShortestDesaturationDuration", settings.ShortestDesaturationDuration, defaults.ShortestDesaturationDuration);
                this.SaveIfDirty("LowestSpO2", settings.LowestSaturationValue, defaults.LowestSaturationValue);
                
            }
        }
        #endregion


        protected override void CreateMarkerDescriptions()
        {
           AddMarkerDescription(OxygenSaturation.Drop, CommonStrings.Strings.DesaturationMarkerName, Color.Orange, TimeSpan.FromSeconds(8), true, false);
        }

        protected override void CreateInputSources()
        {
            AddInputSource(KnownInputs.Describe("SpO2", true));
        }


        /// <summary>
        /// The format string receives drop, shortest duration and plateau duration, in that order;
        /// the lowest SpO2 value is not passed.
        /// </summary>
        protected override string GetSettingsSummary()
        {
            return String.Format(CommonStrings.Strings.DesatDescription,
                                GetDesaturationSettings().MinimumDrop,
                                GetDesaturationSettings().ShortestDesaturationDuration,
                                GetDesaturationSettings().LongestPlateauDuration);

        }
    }
}
