/*
 * Holds one adjustable minimum value for the pulse artifact detector, stored under the key
 * MinimumValue. It declares one input stream and no markers.
 */
namespace Lorvitor.Detectors.PulseArtifact
{
    using Lorvitor.CommonStrings;
    using Lorvitor.ComponentModel;

    public class PulseArtifactSettings : AppDetectorSettings
    {
        /// <summary>
        /// Shared by the field initializer and the load fallback, so both defaults stay at 25.
        /// </summary>
        public const double DefaultMinimumPulseValue = 25;

        private double minimumValue = DefaultMinimumPulseValue;

        #region properties
        public double MinimumValue
        {
            get
            {
                return minimumValue;
            }

            set
            {
                this.minimumValue = value;
            }
        }
        #endregion

        #region methods
        ///<inheritdoc/>
        protected override void CreateMarkerDescriptions()
        {
            // this is an analysis detector - no need for marker definitions
        }

        ///<inheritdoc/>
        protected override void CreateInputSources()
        {
            this.AddInputSource(KnownInputs.Describe("PulseArtifactFinalSignal", true));
        }

        ///<inheritdoc/>
        protected override void GetDetectorSpecificSettings(DetectorSettingsDescription detectorSettingsDescription)
        {
            detectorSettingsDescription.Add("MinimumValue", this.MinimumValue);
        }

        ///<inheritdoc/>
        protected override void ApplyDetectorSpecificSettings(DetectorSettingsDescription detectorSettingsDescription)
        {
            // The property is always assigned here, so a description without MinimumValue resets
            // it to DefaultMinimumPulseValue and discards any earlier value.
            this.MinimumValue = detectorSettingsDescription.LoadIfExists("MinimumValue", DefaultMinimumPulseValue);
        }
        #endregion
    }
}
