namespace Lorvitor.Detectors.SingleBodySource
{
    using Lorvitor.CommonStrings;
    using Lorvitor.ComponentModel;

    /// <summary>
    /// Has no options and no markers; only the input declarations matter here.
    /// </summary>
    public class SingleBodySourceDetectorSettings : AppDetectorSettings
    {
        #region Constructor

        public SingleBodySourceDetectorSettings()
        {
        }
        #endregion

        #region Overrides of DetectorSettings

        protected override void CreateInputSources()
        {
            // The selection stream is described with true and the two belt streams with false; the
            // phase itself requires the selection stream and at least one belt stream.
            AddInputSource(KnownInputs.Describe("PolysomnogramSelection", true));
            // These names must match the keys the phase looks up in Streams.
            AddInputSource(KnownInputs.Describe("RipBreathingCorrected", false));
            AddInputSource(KnownInputs.Describe("RipBreathingCorrectedThorax", false));
        }

        /// <summary>
        /// Creates the descriptions of the markers that the detector generates.
        /// </summary>
        protected override void CreateMarkerDescriptions()
        {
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
