/*
 * Registers the activity detector with the host. It supplies the identity, category, name,
 * description and version the host shows, and creates a fresh detector and a default settings
 * object on each request.
 */
using System;
using Lorvitor.CommonStrings;
using Lorvitor.ComponentModel;

namespace Lorvitor.Detectors.Activity
{
    public class ActivityDetectorPlugin : DetectorPlugin
    {
        #region Overrides of PluginBase

        public override string Category
        {
            get { return Strings.Movement; }
        }

        #endregion

        #region Overrides of DetectorPlugin

        public override IDetector CreateDetector()
        {
            return new ActivityDetector();
        }

        public override DetectorSettings CreateSettings()
        {
            return new ActivitySettings();
        }

        public override string ID
        {
            // Plugins name their dependencies by this exact string in DependsOn, so renaming it
            // breaks any plugin that lists it.
            get { return "Lorvitor.Detectors.Activity"; }
        }

        public override string Name
        {
            get { return Strings.Activity; }
        }

        public override Version Version
        {
            get { return new Version(1, 0, 0); }
        }

        public override string Description
        {
            get { return Strings.ActivityDescription; }
        }
        #endregion
    }
}
