/*
 * Registers the Cheyne-Stokes detector with the host. Each create call returns a new detector or
 * settings object, and the properties report a fixed ID, the respiration category, a name and
 * version 1.0.
 */
using System;
using System.Windows.Forms;
using BraneRix.ComponentModel;
using BraneRix.DetectorLibrary.Phases;
using BraneRix.CommonStrings;


namespace BraneRix.PSGDetectors.CheyneStokes
{
    public class CheyneStokesDetectorPlugin : AppDetectorPlugin
    {
        public CheyneStokesDetectorPlugin()
        {
        }

        /// <summary>
        /// Returning null gives the detector no property page; its settings class also has empty
        /// Load and Save overrides.
        /// </summary>
        public override System.Windows.Forms.Control CreateUI()
        {
            return null;
        }

        public override string Category
        {
            get { return Strings.CategoryRespiration; }
        }

        public override IDetector CreateDetector()
        {
            return new CheyneStokesDetector();
        }

        public override DetectorSettings CreateSettings()
        {
            return new CheyneStokesDetectorSettings();
        }

        public override string ID
        {
            get { return "57d5b947-5ab2-445b-ae65-86f85a18efc0"; }
        }

        public override string Name
        {
            get { return Strings.CheyneStokes; }
        }

        public override Version Version
        {
            get { return new Version(1, 0); }
        }
        
    }
}
