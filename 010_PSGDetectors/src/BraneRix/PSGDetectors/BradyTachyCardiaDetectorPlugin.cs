/*
 * Registers the brady/tachycardia detector with the host. It reports a fixed category, name,
 * description, version 1.0.0 and ID, and on each call it creates a new detector, settings object
 * or property page.
 */
using System;
using System.Windows.Forms;

using BraneRix.ComponentModel;
using BraneRix.ComponentModel.ViewModels;
using BraneRix.ComponentModel.FullTypes;
using BraneRix.CommonStrings;

namespace BraneRix.PSGDetectors
{
    public sealed class BradyTachyCardiaDetectorPlugin : AppDetectorPlugin
    {
        public BradyTachyCardiaDetectorPlugin()
            : base()
        {
        }
        public override string Category
        {
            get { return Strings.CategoryCardiology; }
        }
        public override string ID
        {
            // Fixed text equal to the detector class's full namespace-qualified name.
            get { return "BraneRix.PSGDetectors.BradyTachyCardiaDetector"; }
        }

        public override string Name
        {
            get { return Strings.BradyTachyDetectorname; }
        }

        public override Version Version
        {
            get { return new Version(1, 0, 0); }
        }

        public override string Description
        {
            get { return Strings.BradyTachyDescription; }
        }

        public override IDetector CreateDetector()
        {
            return new BradyTachyCardiaDetector();
        }

        public override DetectorSettings CreateSettings()
        {
            return new BradyTachyCardiaSettings();
        }

        /// <summary>
        /// The returned page edits BradyTachyCardiaSettings, and its DataSource setter ignores any
        /// other type.
        /// </summary>
        public override Control CreateUI()
        {
            return new BradyTachyCardiaPropertyPage();
        }
    }
}
