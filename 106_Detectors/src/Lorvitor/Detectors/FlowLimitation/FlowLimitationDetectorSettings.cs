/*
 * Holds the flow-limitation threshold, declares the breath-rate input, formats the threshold into
 * the protocol summary, and saves and loads it under FlowLimitationThresholdLabel.
 */
using System.Xml.Serialization;
using Lorvitor.ComponentModel;
using Lorvitor.CommonStrings;

namespace Lorvitor.Detectors.FlowLimitation
{
    public class FlowLimitationDetectorSettings : DetectorSettings
    {
        /// <summary>
        /// Starts at 0.15, and the same 0.15 is passed to LoadIfExists in
        /// ApplyDetectorSpecificSettings, so the two values must be changed together.
        /// </summary>
        double flThreshold = 0.15;

        public FlowLimitationDetectorSettings() { }

        public double FLThreshold
        {
            get
            {
                return flThreshold;
            }
            set
            {
                flThreshold = value;
            }
        }


        protected override void CreateInputSources()
        {
            AddInputSource(KnownInputs.Describe(Constants.BreathRateInputName, false));

        }

        protected override string GetSettingsSummary()
        {
            // The threshold is the only format argument, so the resource string can refer only to
            // placeholder {0}; a higher index makes string.Format throw a FormatException.
            return string.Format(Strings.Analysis_FlowLimitationProtocol, FLThreshold);
        }

        protected override void GetDetectorSpecificSettings(DetectorSettingsDescription detectorSettingsDescription)
        {
            detectorSettingsDescription.Add(FlowLimitationDetectionConstants.FlowLimitationThresholdLabel, FLThreshold);
        }

        protected override void ApplyDetectorSpecificSettings(DetectorSettingsDescription detectorSettingsDescription)
        {
            FLThreshold = detectorSettingsDescription.LoadIfExists(FlowLimitationDetectionConstants.FlowLimitationThresholdLabel, 0.15);
        }
    }
}
