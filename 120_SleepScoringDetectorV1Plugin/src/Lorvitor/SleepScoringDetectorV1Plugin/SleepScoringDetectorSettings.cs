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
            // then the two breathing channels, each passed with false.
            AddInputSource(KnownInputs.Describe("EMG", false));
            AddInputSource(KnownInputs.Describe("ECG", false));
            AddInputSource(KnownInputs.Describe("EOGR", false));
            AddInputSource(KnownInputs.Describe("EOGL", false));
            AddInputSource(KnownInputs.Describe("EEG2", false));
            AddInputSource(KnownInputs.Describe("EEG1", false));
            AddInputSource(KnownInputs.Describe("THX", false));
            AddInputSource(KnownInputs.Describe("ABD", false));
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
