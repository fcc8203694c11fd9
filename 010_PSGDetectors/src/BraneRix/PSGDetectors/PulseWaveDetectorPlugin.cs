using System;

namespace BraneRix.PSGDetectors {
    
    /// <summary>
    /// This object defines the detector plugin. The plugin describes the plugin, and handles creating the
    /// user interface and actual detector.
    /// </summary>
    public class PulseWaveDetectorPlugin : BraneRix.ComponentModel.AppDetectorPlugin {
				
        public override string Category {
            get { return BraneRix.CommonStrings.Strings.CategoryOximeter; }
        }

        /// <summary>
        /// Creates the detector.
        /// </summary>
        public override BraneRix.ComponentModel.IDetector CreateDetector () {
            return new PulseWaveDetector ();
        }

        /// <summary>
        /// Creates the settings object for the detector.
        /// </summary>
        public override BraneRix.ComponentModel.DetectorSettings CreateSettings() {
            // Returns fresh settings filled with the defaults set in the PulseWaveSettings
            // constructor.
            return new PulseWaveSettings ();
        }
        /// <summary>
        /// Returns the UI control to use in the detector settings dialog.
        /// </summary>
        public override System.Windows.Forms.Control CreateUI () {
            return new PulseWaveDetectorPropertyPage ();
        }

        /// <summary>
        /// Returns the id of the detector.
        /// </summary>
        public override string ID {
            // Fixed identifier for this plug-in. Changing it makes it a different detector to
            // anything keyed by ID.
            get { return "LORVITOR::Analysis::Pulse Wave Analysis"; }
        }

        /// <summary>
        /// Returns the name of the detector.
        /// </summary>
        public override string Name {
            get { return BraneRix.CommonStrings.Strings.PulseWaveAnalysis; }
        }

        public override System.Version Version {
            get { return new System.Version (1, 0, 0); }
        }

        /// <summary>
        /// Returns a description of this detector.
        /// </summary>
        public override string Description {
            // There is no description text, unlike the pulse artifact plug-in.
            get { return string.Empty; }
        }
    }
}
