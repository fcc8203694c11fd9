/*
 * Registers the flow limitation task with the host. It supplies the localized category, name and
 * description, a fixed ID and version, and factory methods that each return a new detector,
 * settings object or property page.
 */
#region Using Directives

using System;
using System.Windows.Forms;

using BraneRix.CommonStrings;
using BraneRix.ComponentModel;

#endregion

namespace BraneRix.PSGDetectors
{
    public sealed class FlowLimitationDetectorPlugin : AppDetectorPlugin
    {
        #region Properties (5) 

        public override string Category
        {
            get { return Strings.CategoryRespiration; }
        }

        public override string ID
        {
            // This is a literal identifier, unlike the localized Name, so it stays the same in
            // every UI language.
            get { return "BraneRix.All.Respiratory.FlowLimitationDetectorPlugin"; }
        }

        public override string Name
        {
            get { return Strings.FlowLimitation; }
        }

        public override Version Version
        {
            // A new Version object, 1.0.0, is built on each read.
            get { return new Version(1, 0, 0); }
        }

        public override string Description
        {
            get { return Strings.RespiratoryPhaseDescription; }
        }
        #endregion Properties 

        #region Methods (3) 

        // Public Methods (3) 

        public override IDetector CreateDetector()
        {
            return new FlowLimitationDetector();
        }

        public override DetectorSettings CreateSettings()
        {
            return new FlowLimitationDetectorSettings();
        }

        public override Control CreateUI()
        {
            return new FlowLimitationDetectorPage();
        }
       
        #endregion Methods 

    }
}
