namespace Lorvitor.Detectors.RIP
{
    using Lorvitor.CommonStrings;
    using Lorvitor.ComponentModel;

    /// <summary>
    /// Derives from DetectorSettings rather than AppDetectorSettings and has no options of its own,
    /// so nothing is saved or loaded.
    /// </summary>
    public class RipDetectorSettings : DetectorSettings
    {
        #region Methods
        /// <summary>
        /// Creates the input sources that the detector uses.
        /// </summary>
        protected override void CreateInputSources()
        {
            // The order and names match the phases added in RipDetector.Initialize.
            this.AddInputSource(KnownInputs.Describe("RipBreathingCorrectedThorax", true));
            this.AddInputSource(KnownInputs.Describe("RipBreathingCorrected", true));
        }

        /// <summary>
        /// Gets the settings of the detector.
        /// </summary>
        /// <param name="detectorSettingsDescription">A description of the settings.</param>
        protected override void GetDetectorSpecificSettings(DetectorSettingsDescription detectorSettingsDescription)
        {
        }

        /// <summary>
        /// Sets the settings of the detector.
        /// </summary>
        /// <param name="detectorSettingsDescription">A description of the settings.</param>
        protected override void ApplyDetectorSpecificSettings(DetectorSettingsDescription detectorSettingsDescription)
        {
        }
        #endregion
    }
}
