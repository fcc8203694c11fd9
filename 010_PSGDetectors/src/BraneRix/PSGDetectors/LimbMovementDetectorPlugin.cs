/*
 * Registers the limb movement task with the host. It supplies the localized category, name and
 * description, a fixed ID and version 1.0.0, and factory methods that each return a new
 * LimbMovementDetector, LimbMovementSettings or LimbMovementPropertyPage.
 */
#region Using Directives

using System;
using System.Windows.Forms;

using BraneRix.CommonStrings;
using BraneRix.ComponentModel;

#endregion

namespace BraneRix.PSGDetectors
{
    public sealed class LimbMovementDetectorPlugin : AppDetectorPlugin
    {
        #region Properties (5) 

        public override string Category
        {
            get { return Strings.CategoryMovement; }
        }

        public override string ID
        {
            // This is a literal identifier that does not follow the UI language, unlike Name.
            get { return "BraneRix.All.Movement.LimbMovementDetectorPlugin"; }
        }

        public override string Name
        {
            get { return Strings.LimbMovementDetectorName; }
        }

        public override Version Version
        {
            get { return new Version(1, 0, 0); }
        }

        public override string Description
        {
            get { return Strings.LimbMovmentDescription; }
        }
        #endregion Properties 

        #region Methods (3) 

        // Public Methods (3) 

        public override IDetector CreateDetector()
        {
            // Each call returns a fresh detector; its phases are chosen in Initialize from the
            // streams available.
            return new LimbMovementDetector();
        }

        public override DetectorSettings CreateSettings()
        {
            return new LimbMovementSettings();
        }

        public override Control CreateUI()
        {
            return new LimbMovementPropertyPage();
        }

        #endregion Methods 

    }
}
