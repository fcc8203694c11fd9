/*
 * Registers a respiration-category detector plugin that offers no custom UI, creates a
 * RipDetector2 as its detector and a DetectorInputSettings object as its settings, and identifies
 * itself by the fixed ID "RipPlugin" at version 1.0.0.
 */
using System;
using System.Windows.Forms;

using BraneRix.ComponentModel;
using BraneRix.CommonStrings;

namespace BraneRix.PSGDetectors
{
    public class RipDetectorPlugin : AppDetectorPlugin
    {
        public RipDetectorPlugin()
        {
        }

        public override Control CreateUI()
        {
            // No control is built here, so DetectorInputSettings from CreateSettings is this
            // plugin's only configuration.
            return null;
        }

        public override string Category
        {
            get { return Strings.CategoryRespiration; }
        }

        public override IDetector CreateDetector()
        {
            return new RipDetector2();
        }

        public override DetectorSettings CreateSettings()
        {
            return new DetectorInputSettings();
        }

        public override string ID
        {
            // The ID is a fixed literal, while Name and Description come from the localized string
            // resources.
            get { return "RipPlugin"; }
        }

        public override string Name
        {
            get { return Strings.RipDetector; }
        }

        public override string Description
        {
            get { return Strings.RipDetectorDescription; }
        }

        public override System.Version Version
        {
            get { return new Version(1, 0, 0); }
        }
    }
}
