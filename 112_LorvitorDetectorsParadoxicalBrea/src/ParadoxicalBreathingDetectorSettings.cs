/*
 * Holds the tunable values of the paradoxical breathing detector, and each field starts at its
 * matching default constant. The detector hands this object to its single phase. Threshold,
 * minimum duration and join interval round-trip through a settings description under the Schema
 * key names. The summary text shows only threshold and minimum duration.
 */
using Lorvitor.ComponentModel;
using Lorvitor.CommonStrings;

namespace Lorvitor.Detectors.ParadoxicalBreathingDetector
{
    public class ParadoxicalBreathingDetectorSettings : DetectorSettings
    {
        /// <summary>
        /// These fields can be initialised from constants declared below them because constants are
        /// compile-time values, whatever their order.
        /// </summary>
        private double _threshold = DefaultThreshold;
        private double _minimumDuration = DefaultMinimumDuration;
        private double _joinInterval = DefaultJoinInterval;
        private double _flThreshold = DefaultFLThreshold;
        private const double DefaultThreshold = 40;
        private const double DefaultMinimumDuration = 30;
        private const double DefaultJoinInterval = 10;
        private const double DefaultFLThreshold = 0.15;

        /// <summary>
        /// FL threshold has no Schema key, so the description methods neither store nor reset it,
        /// and it keeps its current value.
        /// </summary>
        public double FLThreshold
        {
            get
            {
                return _flThreshold;
            }
            set
            {
                _flThreshold = value;
            }
        }

        public double Threshold
        {
            get
            {
                return _threshold;
            }
            set
            {
                _threshold = value;
            }
        }

        public double MinimumDuration
        {
            get
            {
                return _minimumDuration;
            }
            set
            {
                _minimumDuration = value;
            }
        }

        public double JoinInterval
        {
            get
            {
                return _joinInterval;
            }
            set
            {
                _joinInterval = value;
            }
        }

        protected override void CreateInputSources()
        {
            // Declares one input source for this detector, named Phase.
            AddInputSource(KnownInputs.Describe("Phase", false));
        }

        protected override string GetSettingsSummary()
        {
            // Threshold fills the template's first argument and MinimumDuration its second; with
            // the defaults these are 40 and 30.
            return string.Format(Strings.ParadoxicalBreathingAnalysisDescription, Threshold, MinimumDuration);
        }

        protected override void GetDetectorSpecificSettings(DetectorSettingsDescription detectorSettingsDescription)
        {
            detectorSettingsDescription.Add(Schema.Threshold, _threshold);
            detectorSettingsDescription.Add(Schema.MinimumDuration, _minimumDuration);
            detectorSettingsDescription.Add(Schema.JoinInterval, _joinInterval);
        }
        protected override void ApplyDetectorSpecificSettings(DetectorSettingsDescription detectorSettingsDescription)
        {
            // A key missing from the description resets its field to the default constant, not to
            // its current value; for example, no Threshold entry gives 40.
            _threshold = detectorSettingsDescription.LoadIfExists(Schema.Threshold, DefaultThreshold);
            _minimumDuration = detectorSettingsDescription.LoadIfExists(Schema.MinimumDuration, DefaultMinimumDuration);
            _joinInterval = detectorSettingsDescription.LoadIfExists(Schema.JoinInterval, DefaultJoinInterval);
        }

        /// <summary>
        /// The save and load methods share these key names, so a saved description loads back into
        /// the same fields.
        /// </summary>
        static class Schema
        {
            internal const string Threshold = "Threshold";
            internal const string MinimumDuration = "MinimumDuration";
            internal const string JoinInterval = "JoinInterval";
        }
    }
}
