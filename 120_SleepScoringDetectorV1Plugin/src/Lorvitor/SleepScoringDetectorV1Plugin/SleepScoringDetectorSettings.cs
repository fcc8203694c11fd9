using Lorvitor.ComponentModel;

namespace Lorvitor.SleepScoringDetectorV1Plugin
{
    /// <summary>
    /// Declares the signals the detector reads; it adds no markers and no detector-specific
    /// settings.
    /// </summary>
    public class SleepScoringDetectorSettings : AppDetectorSettings
    {
        public SleepScoringDetectorSettings()
        {
        }

        protected override void CreateMarkerDescriptions()
        {

        }

        protected override void CreateInputSources()
        {
            // Eight signals are added in this order: muscle, heart, right and left eye, two brain,
            // then the two breathing channels, each passed with false; then the second chin, activity and
            // saturation that the feature calculator and the phase's checks read.
            AddInputSource(KnownInputs.Describe("LChin_M2", false));
            AddInputSource(KnownInputs.Describe("ECG", false));
            AddInputSource(KnownInputs.Describe("E2_M1", false));
            AddInputSource(KnownInputs.Describe("E1_M2", false));
            AddInputSource(KnownInputs.Describe("PZ_F4_M2", false));
            AddInputSource(KnownInputs.Describe("PZ_F4_M1", false));
            AddInputSource(KnownInputs.Describe("Thorax", false));
            AddInputSource(KnownInputs.Describe("Abdomen", false));
            AddInputSource(KnownInputs.Describe("RChin_M1", false));
            AddInputSource(KnownInputs.Describe("Activity", false));
            AddInputSource(KnownInputs.Describe("Saturation", false));
        }

        protected override void GetDetectorSpecificSettings(DetectorSettingsDescription detectorSettingsDescription)
        {
            // no detector-specific settings.
        }

        protected override void ApplyDetectorSpecificSettings(DetectorSettingsDescription detectorSettingsDescription)
        {
            // no detector-specific settings.
        }
    }
}
