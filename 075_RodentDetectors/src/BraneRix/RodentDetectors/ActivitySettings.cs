/*
 * Holds the three activity-detector parameters: amplitude threshold, minimum duration and join
 * interval. Their defaults are 2.0, 1.0 and 20. The two protected overrides read and write them in
 * a DetectorSettingsDescription under the keys "ActivityRatio", "ActivityDelay" and
 * "ActivityJoin". These keys must stay identical in both methods for saved values to load back.
 */
using System;
using System.Drawing;

using Lorvitor.ComponentModel;
using BraneRix.SignalProcessing;

namespace BraneRix.RodentDetectors
{
    public class ActivitySettings : AppDetectorSettings
    {
        private double amplitude = 2.0;
        private double delay = 1.0;
        private double join = 20;

        public ActivitySettings()
        {}

        public double ActivityAmplitude
        {
            get { return amplitude; }
            set { amplitude = value; }
        }
        public double MinimumDuration
        {
            get { return delay; }
            set { delay = value; }
        }
        public double JoinInterval
        {
            get { return join; }
            set { join = value; }
        }

        protected override void ApplyDetectorSpecificSettings(DetectorSettingsDescription settingsDescription)
        {
            // The fallback values equal the field initializers, so a description without a key
            // yields the same value as a new instance.
            amplitude = settingsDescription.LoadIfExists("ActivityRatio", 2.0);
            delay = settingsDescription.LoadIfExists("ActivityDelay", 1.0);
            join = settingsDescription.LoadIfExists("ActivityJoin", 20.0);
        }

        protected override void GetDetectorSpecificSettings(DetectorSettingsDescription settingsDescription)
        {
            settingsDescription.Add("ActivityRatio", amplitude);
            settingsDescription.Add("ActivityDelay", delay);
            settingsDescription.Add("ActivityJoin", join);
        }

        protected override string GetSettingsSummary()
        {
            // The ".#" format drops a trailing ".0" and any leading zero. The defaults give "2, 1,
            // 20", and 0.5 would print as ".5".
            return String.Format("{0:.#}, {1:.#}, {2:.#}", ActivityAmplitude, MinimumDuration, JoinInterval);
        }

        protected override void CreateMarkerDescriptions()
        {
            base.AddMarkerDescription(FullTypes.Activity.Movement, "Movement", Color.Yellow, TimeSpan.FromSeconds(1), false, false);
        }

        protected override void CreateInputSources()
        {
            InputSourceDescription desc = KnownInputs.Describe("Sample 1", true);
            desc.MaxEpochDuration = 300;    // 5 minutes worth of 1 second epochs
            this.AddInputSource(desc);
        }
    }
}
