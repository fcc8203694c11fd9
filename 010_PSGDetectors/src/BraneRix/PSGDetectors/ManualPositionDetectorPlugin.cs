/*
 * Registers the manual position detector with the host. Each factory call returns a new detector,
 * settings object or settings page. The plugin also reports the fixed ID "ManualPosition", a name
 * and category taken from Strings, and version 1.0.0.
 */
using BraneRix.CommonStrings;
using BraneRix.ComponentModel;
using System;
using System.Windows.Forms;

namespace BraneRix.PSGDetectors
{
    public class ManualPositionDetectorPlugin : AppDetectorPlugin
    {
        public override BraneRix.ComponentModel.IDetector CreateDetector()
        {
            return new ManualPositionDetector();
        }

        public override DetectorSettings CreateSettings()
        {
            return new ManualPositionDetectorSettings();
        }

        public override System.Windows.Forms.Control CreateUI()
        {
            return new ManualPositionDetectorSettingsPage();
        }

        /// <summary>
        /// A literal constant, whereas Name and Category are read from Strings resources.
        /// </summary>
        public override string ID
        {
            get { return "ManualPosition"; }
        }

        public override string Name
        {
            get { return Strings.Position_ManualPosition; }
        }

        public override System.Version Version
        {
            get { return new Version(1, 0, 0); }
        }

        public override string Category
        {
            get { return Strings.CategoryMovement; }
        }
    }
}
