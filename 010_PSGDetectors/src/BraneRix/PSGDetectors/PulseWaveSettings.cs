/*
 * Holds the thresholds for the pulse wave detector as eight doubles and one flag. The constructor
 * gives every property its default. Load sets each property through LoadIfExists with its name and
 * default. Save hands each current value and its default to SaveIfDirty. CreateInputSources
 * declares the signals used: pleth, major movement and excluded.
 */
using BraneRix.ComponentModel;
using SettingNames = BraneRix.ComponentModel.XmlNames;

namespace BraneRix.PSGDetectors {
    public class PulseWaveSettings : AppDetectorSettings {
        /// <summary>
        /// Each default is used in three places: the constructor, Load and Save. Changing a default
        /// therefore changes the starting value, the value passed to LoadIfExists and the value
        /// passed to SaveIfDirty together.
        /// </summary>
        public const double DefaultMinimumDrop = 30;
        public const double DefaultMinimumRecovery = 20;
        public const double DefaultMinimumEventDuration = 3;
        public const double DefaultMaximumEventDuration = 50;
        public const double DefaultMaximumEventInterval = 10;
        public const double DefaultMaximumDifferenceBetweenPulseWaves = 5000;
        public const double DefaultMaximumPulseWaveDuration = 10;
        public const double DefaultMinimumIntervalBetweenPulseWaves = .3;
        public const bool DefaultExcludeDuringMovement = true;


        /// <summary>
        /// Assigning defaults here means a new object holds usable values even if Load is never
        /// called.
        /// </summary>
        public PulseWaveSettings () {
            MinimumDrop = DefaultMinimumDrop;
            MinimumRecovery = DefaultMinimumRecovery;
            MinimumEventDuration = DefaultMinimumEventDuration;
            MaximumEventDuration = DefaultMaximumEventDuration;
            MaximumEventInterval = DefaultMaximumEventInterval;
            MaximumDifferenceBetweenPulseWaves = DefaultMaximumDifferenceBetweenPulseWaves;
            MaximumPulseWaveDuration = DefaultMaximumPulseWaveDuration;
            MinimumIntervalBetweenPulseWaves = DefaultMinimumIntervalBetweenPulseWaves;
            ExcludeDuringMovement = DefaultExcludeDuringMovement;
        }


        /// <summary>
        /// Overwrites every property in the same order as the constructor, passing the matching
        /// default constant alongside each name.
        /// </summary>
        protected override void Load () {
            MinimumDrop = LoadIfExists (SettingNames.MinimumDrop, DefaultMinimumDrop);
            MinimumRecovery = LoadIfExists (SettingNames.MinimumRecovery, DefaultMinimumRecovery);
            MinimumEventDuration = LoadIfExists (SettingNames.MinimumEventDuration, DefaultMinimumEventDuration);
            MaximumEventDuration = LoadIfExists (SettingNames.MaximumEventDuration, DefaultMaximumEventDuration);
            MaximumEventInterval = LoadIfExists (SettingNames.MaximumEventInterval, DefaultMaximumEventInterval);
            MaximumDifferenceBetweenPulseWaves = LoadIfExists (SettingNames.MaximumDifferenceBetweenPulseWaves, DefaultMaximumDifferenceBetweenPulseWaves);
            MaximumPulseWaveDuration = LoadIfExists (SettingNames.MaximumPulseWaveDuration, DefaultMaximumPulseWaveDuration);
            MinimumIntervalBetweenPulseWaves = LoadIfExists (SettingNames.MinimumIntervalBetweenPulseWaves, DefaultMinimumIntervalBetweenPulseWaves);
            ExcludeDuringMovement = LoadIfExists (XmlNames.ExcludeDuringMovement, DefaultExcludeDuringMovement);
        }

        /// <summary>
        /// Backing fields start at the type's zero value until the constructor sets them to the
        /// defaults.
        /// </summary>
        double m_minimumDrop;
        double m_minimumRecovery;
        double m_minimumEventDuration;
        double m_maximumEventDuration;
        double m_maximumEventInterval;
        double m_maximumDifferenceBetweenPulseWaves;
        double m_maximumPulseWaveDuration;
        double m_minimumIntervalBetweenPulseWaves;
        bool m_excludeDuringMovement;


        /// <summary>
        /// Plain get and set with no validation, so any value, negative included, is kept. The
        /// property page checks 0 to 100 only when its box is validated, and its Apply does no
        /// range check.
        /// </summary>
        public double MinimumDrop {
            get {
                return m_minimumDrop; 
            }
            set {
                m_minimumDrop = value; 
            }
        }


        public double MinimumRecovery {
            get {
                return m_minimumRecovery; 
            }
            set {
                m_minimumRecovery = value; 
            }
        }

        public double MinimumEventDuration {
            get {
                return m_minimumEventDuration; 
            }
            set {
                m_minimumEventDuration = value; 
            }
        }

        public double MaximumEventDuration {
            get {
                return m_maximumEventDuration; 
            }
            set {
                m_maximumEventDuration = value; 
            }
        }

        /// <summary>
        /// The property page shown here edits only MinimumDrop, MinimumRecovery, both event
        /// durations and ExcludeDuringMovement. This property and the next three get their values
        /// only from the constructor or Load.
        /// </summary>
        public double MaximumEventInterval {
            get {
                return m_maximumEventInterval; 
            }
            set {
                m_maximumEventInterval = value; 
            }
        }


        public double MaximumDifferenceBetweenPulseWaves {
            get {
                return m_maximumDifferenceBetweenPulseWaves; 
            }
            set {
                m_maximumDifferenceBetweenPulseWaves = value; 
            }
        }

        public double MaximumPulseWaveDuration {
            get {
                return m_maximumPulseWaveDuration; 
            }
            set {
                m_maximumPulseWaveDuration = value; 
            }
        }

        public double MinimumIntervalBetweenPulseWaves {
            get {
                return m_minimumIntervalBetweenPulseWaves; 
            }
            set {
                m_minimumIntervalBetweenPulseWaves = value; 
            }
        }

        /// <summary>
        /// Defaults to true; the property page's Apply copies it from the checkbox.
        /// </summary>
        public bool ExcludeDuringMovement {
            get {
                return m_excludeDuringMovement; 
            }
            set {
                m_excludeDuringMovement = value; 
            }
        }

        /// <summary>
        /// Saves the settings.
        /// </summary>
        protected override void Save () {
            // Each call passes the name, the current value and its default, in the same order as
            // Load.
            SaveIfDirty (SettingNames.MinimumDrop, MinimumDrop, DefaultMinimumDrop);
            SaveIfDirty (SettingNames.MinimumRecovery, MinimumRecovery, PulseWaveSettings.DefaultMinimumRecovery);
            SaveIfDirty (SettingNames.MinimumEventDuration, MinimumEventDuration, PulseWaveSettings.DefaultMinimumEventDuration);
            SaveIfDirty (SettingNames.MaximumEventDuration, MaximumEventDuration, PulseWaveSettings.DefaultMaximumEventDuration);
            SaveIfDirty (SettingNames.MaximumEventInterval, MaximumEventInterval, PulseWaveSettings.DefaultMaximumEventInterval);
            SaveIfDirty (SettingNames.MaximumDifferenceBetweenPulseWaves, MaximumDifferenceBetweenPulseWaves, PulseWaveSettings.DefaultMaximumDifferenceBetweenPulseWaves);
            SaveIfDirty (SettingNames.MaximumPulseWaveDuration, MaximumPulseWaveDuration, PulseWaveSettings.DefaultMaximumPulseWaveDuration);
            SaveIfDirty (SettingNames.MinimumIntervalBetweenPulseWaves, MinimumIntervalBetweenPulseWaves, PulseWaveSettings.DefaultMinimumIntervalBetweenPulseWaves);
            SaveIfDirty (SettingNames.ExcludeDuringMovement, ExcludeDuringMovement, DefaultExcludeDuringMovement);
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
            // Pleth is the only source described with true; the movement and excluded inputs are
            // passed false.
            AddInputSource (KnownInputs.Describe (KnownInputs.Pleth, true));
            AddInputSource (KnownInputs.Describe(KnownInputs.MajorMovement, false));
            AddInputSource (KnownInputs.Describe (KnownInputs.Excluded, false));
        }

    }
}
