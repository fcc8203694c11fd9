using BraneRix.ComponentModel;
using SettingNames = BraneRix.ComponentModel.XmlNames;

namespace BraneRix.PSGDetectors {
    /// <summary>
    /// Settings for the pulse artifact detector.
    /// </summary>
    public class PulseArtifactSettings : AppDetectorSettings {
        /// <summary>
        /// Default minimum pulse value. It is used both as the initial value and as the fallback
        /// when the stored attribute is absent.
        /// </summary>
        public const double DefaultMinimumPulseValue = 25;

        double m_minimumValue = PulseArtifactSettings.DefaultMinimumPulseValue;

        /// <summary>
        /// Constructor for settings.
        /// </summary>
        public PulseArtifactSettings () {
        }

        /// <summary>
        /// Loads settings into the object.
        /// </summary>
        protected override void Load ()
        {
            // Falls back to the default when the attribute does not exist in the stored settings.
            m_minimumValue = LoadIfExists (PulseArtifactXmlStrings.AttributeMinimumValue, DefaultMinimumPulseValue);
        }

        public double MinimumValue {
            get {
                return m_minimumValue;
            }
            set {
                m_minimumValue = value;
            }
        }

        /// <summary>
        /// Saves the settings.
        /// </summary>
        protected override void Save () {
            // The default is passed along with the value, presumably so that a value still at its
            // default need not be written. Keep it equal to the default used in Load.
            SaveIfDirty (PulseArtifactXmlStrings.AttributeMinimumValue, m_minimumValue, DefaultMinimumPulseValue);
        }

        /// <summary>
        /// Creates the marker descriptions.
        /// </summary>
        protected override void CreateMarkerDescriptions() {
        }

        /// <summary>
        /// Creates the input sources.
        /// </summary>
        protected override void CreateInputSources () {
            // Pulse is the only input. The second argument is true here and for Pleth in the pulse
            // wave settings, while optional-looking inputs pass false.
            AddInputSource (KnownInputs.Describe (KnownInputs.Pulse, true));
        }
    }
}
