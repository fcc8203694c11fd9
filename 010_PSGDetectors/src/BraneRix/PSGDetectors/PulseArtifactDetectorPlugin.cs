/*
 * Registers the pulse artifact detector with the host through factory methods that return new
 * detector, settings and property page objects, plus fixed identity values. Each Create call
 * builds a new instance, so nothing is shared between calls.
 */
using System;
using BraneRix.ComponentModel;
using System.Windows.Forms;

namespace BraneRix.PSGDetectors {
    
    /// <summary>
    /// Defines the pulse artifact detector plugin.
    /// </summary>
    public class PulseArtifactDetectorPlugin : AppDetectorPlugin {
				
        public override string Category {
            get { return BraneRix.CommonStrings.Strings.CategoryOximeter; }
        }

        public override IDetector CreateDetector () {
            return new PulseArtifactDetector ();
        }

        public override DetectorSettings CreateSettings () {
            return new PulseArtifactSettings ();
        }

        public override Control CreateUI () {
            return new PulseArtifactDetectorPropertyPage ();
        }

        public override string ID {
            get {
                // A constant string, unlike Name and Description, which are read from the shared
                // Strings class.
                return "LORVITOR::Analysis::Pulse Artifact";
            }
        }

        public override string Name {
            get {
                return BraneRix.CommonStrings.Strings.PulseArtifactDetector;
            }
        }

        public override Version Version {
            get {
                return new Version (1,0,0);
            }
        }

        public override string Description  {
            get {
                return BraneRix.CommonStrings.Strings.PulseArtifactDetectorDescription;
            }
        }
    }

}
