/*
 * Registers the limb-movement detector as plugin "LimbMovement", version 1.1.0, in the movement
 * category. It declares a dependency on the plugin with ID "ECG_ARTIFACT_FILTER", and DependsOn
 * returns a new array on every read.
 */
using System;
using Lorvitor.CommonStrings;
using Lorvitor.ComponentModel;

namespace Lorvitor.Detectors.LimbMovement
{
    public class LimbMovementDetectorPlugin : DetectorPlugin
    {
        #region Overridden methods

        public override string[] DependsOn
        {
            get { return new string[] { "ECG_ARTIFACT_FILTER" }; }
        }

        public override string Category => Strings.Movement;

        public override IDetector CreateDetector()
        {
            return new LimbMovementDetector();
        }
        
        public override DetectorSettings CreateSettings()
        {
            return new LimbMovementSettings();
        }

        public override string ID => "LimbMovement";

        public override string Name => Strings.LimbMovementDetectorName;

        public override Version Version => new Version(1, 1, 0);

        public override string Description => Strings.LimbMovmentDescription;


        #endregion

    }
}
