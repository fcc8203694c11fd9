/*
 * Holds the phasic and tonic bruxism parameters plus a movement-exclusion switch, declares five
 * marker types and two inputs, and copies its ten values to and from a
 * DetectorSettingsDescription. BruxismDetector reads ExcludeMovement to decide whether a baseline
 * phase runs before detection. Values are stored and loaded by fixed key strings, which must stay
 * identical in both overrides.
 */
using Lorvitor.CommonStrings;
using Lorvitor.ComponentModel;
using System;
using System.Drawing;
using System.Text;

namespace Lorvitor.Detectors.Bruxism
{
    public class BruxismSettings : AppDetectorSettings
    {
        #region Fields

        private double phasicMinimumDuration = 0.25;
        private double phasicMaximumDuration = 2.0;
        private double phasicDetectionThreshold = 2.0;
        private double phasicMinimumInterval = 0.25;
        private double phasicMaximumInterval = 3.0;
        /// <summary>
        /// This is an int in memory, but it is written to the description as a double and truncated
        /// back on load, so a stored 3.9 comes back as 3.
        /// </summary>
        private int phasicMinimumNumberOfEvents = 3;
        private double tonicMinimumDuration = 2.0;
        private double tonicMaximumDuration = 60.0;
        private double tonicDetectionThreshold = 2.0;
        /// <summary>
        /// BruxismDetector adds ThresholdBaselinePhase ahead of the detection phase only while this
        /// is true.
        /// </summary>
        private bool excludeMovement = true;

        #endregion

        #region Properties

        public double PhasicMinimumDuration
        {
            get => phasicMinimumDuration;
            set => phasicMinimumDuration = value;
        }
        public double PhasicMaximumDuration
        {
            get => phasicMaximumDuration;
            set => phasicMaximumDuration = value;
        }
        public double PhasicDetectionThreshold
        {
            get => phasicDetectionThreshold;
            set => phasicDetectionThreshold = value;
        }
        public double PhasicMinimumInterval
        {
            get => phasicMinimumInterval;
            set => phasicMinimumInterval = value;
        }
        public double PhasicMaximumInterval
        {
            get => phasicMaximumInterval;
            set => phasicMaximumInterval = value;
        }
        public int PhasicMinimumNumberOfEvents
        {
            get => phasicMinimumNumberOfEvents;
            set => phasicMinimumNumberOfEvents = value;
        }
        public double TonicMinimumDuration
        {
            get => tonicMinimumDuration;
            set => tonicMinimumDuration = value;
        }
        public double TonicMaximumDuration
        {
            get => tonicMaximumDuration;
            set => tonicMaximumDuration = value;
        }
        public double TonicDetectionThreshold
        {
            get => tonicDetectionThreshold;
            set => tonicDetectionThreshold = value;
        }
        public bool ExcludeMovement
        {
            get => excludeMovement;
            set => excludeMovement = value;
        }
        #endregion

        #region Overriden methods

        protected override void CreateMarkerDescriptions()
        {
            // The phasic, tonic and mixed markers share a 5-second length, the burst marker uses 1
            // second and teeth grinding uses 30 seconds, and the last flag is false for all five.
            AddMarkerDescription(FullTypes.Bruxism.Phasic, Strings.Phasic, Color.Salmon, TimeSpan.FromSeconds(5), false);
            AddMarkerDescription(FullTypes.Bruxism.Tonic, Strings.Tonic, Color.SeaGreen, TimeSpan.FromSeconds(5), false);
            AddMarkerDescription(FullTypes.Bruxism.Mixed, Strings.Mixed, Color.DarkBlue, TimeSpan.FromSeconds(5), false);
            AddMarkerDescription(FullTypes.BruxismBurst.Burst, Strings.Burst, Color.Blue, TimeSpan.FromSeconds(1), false);
            AddMarkerDescription(FullTypes.Sounds.TeethGrinding, Strings.Bruxism_TeethGrinding, Color.DarkGreen, TimeSpan.FromSeconds(30), false);
        }

        protected override void CreateInputSources()
        {
            // AMG is described with the flag true and ACC with false, which is the only difference
            // between the two input declarations.
            AddInputSource(KnownInputs.Describe(KnownInputs.AMG, true));
            AddInputSource(KnownInputs.Describe(KnownInputs.ACC, false));
        }


        protected override string GetSettingsSummary()
        {
            StringBuilder summaryBuilder = new StringBuilder();
            return summaryBuilder.ToString();
        }

        protected override void GetDetectorSpecificSettings(DetectorSettingsDescription detectorSettingsDescription)
        {
            // The fields are written directly, bypassing the properties, and these key strings are
            // the ones ApplyDetectorSpecificSettings looks up.
            detectorSettingsDescription.Add("PhasicMinimumDuration", phasicMinimumDuration);
            detectorSettingsDescription.Add("PhasicMaximumDuration", phasicMaximumDuration);
            detectorSettingsDescription.Add("PhasicDetectionThreshold", phasicDetectionThreshold);
            detectorSettingsDescription.Add("PhasicMinimumInterval", phasicMinimumInterval);
            detectorSettingsDescription.Add("PhasicMaximumInterval", phasicMaximumInterval);
            // The count is handed to the description as a double, mirroring the double fallback
            // used when it is read back.
            detectorSettingsDescription.Add("PhasicMinimumNumberOfEvents", (double)phasicMinimumNumberOfEvents);
            detectorSettingsDescription.Add("TonicMinimumDuration", tonicMinimumDuration);
            detectorSettingsDescription.Add("TonicMaximumDuration", tonicMaximumDuration);
            detectorSettingsDescription.Add("TonicDetectionThreshold", tonicDetectionThreshold);
            detectorSettingsDescription.Add("ExcludeMovement", excludeMovement);
        }

        protected override void ApplyDetectorSpecificSettings(DetectorSettingsDescription detectorSettingsDescription)
        {
            // The fallbacks are fixed literals equal to the field initializers, not the current
            // field values. Applying a description that lacks a key therefore resets that setting:
            // a PhasicMaximumInterval changed to 5 returns to 3.0 if its key is absent.
            phasicMinimumDuration = detectorSettingsDescription.LoadIfExists("PhasicMinimumDuration", 0.25);
            phasicMaximumDuration = detectorSettingsDescription.LoadIfExists("PhasicMaximumDuration", 2.0);
            phasicDetectionThreshold = detectorSettingsDescription.LoadIfExists("PhasicDetectionThreshold", 2.0);
            phasicMinimumInterval = detectorSettingsDescription.LoadIfExists("PhasicMinimumInterval", 0.25);
            phasicMaximumInterval = detectorSettingsDescription.LoadIfExists("PhasicMaximumInterval", 3.0);
            // The double read back is cast to int, which truncates toward zero, so 3.0 gives 3 and
            // 4.8 gives 4.
            phasicMinimumNumberOfEvents = (int)detectorSettingsDescription.LoadIfExists("PhasicMinimumNumberOfEvents", 3.0);
            tonicMinimumDuration = detectorSettingsDescription.LoadIfExists("TonicMinimumDuration", 2.0);
            tonicMaximumDuration = detectorSettingsDescription.LoadIfExists("TonicMaximumDuration", 60.0);
            tonicDetectionThreshold = detectorSettingsDescription.LoadIfExists("TonicDetectionThreshold", 2.0);
            excludeMovement = detectorSettingsDescription.LoadIfExists("ExcludeMovement", true);
        }

        #endregion


    }
}
