/*
 * Exposes the desaturation detector to the plugin system with ID "DESAT", the oximeter category,
 * version 1.0.0, and a localized name and description. CreateDetector and CreateSettings build new
 * objects on every call, so the plugin holds no state between them.
 */
using System;
using Lorvitor.CommonStrings;
using Lorvitor.ComponentModel;
using Lorvitor.Detectors;

namespace Lorvitor.Detectors.Desaturation
{
    public class DesaturationDetectorPlugin : DetectorPlugin
    {
        #region Overridden methods

        public override string Category => Strings.Oximeter;

        public override IDetector CreateDetector()
        {
            return new DesaturationDetector();
        }

        public override DetectorSettings CreateSettings()
        {
            return new DesaturationDetectorSettings();
        }

        public override string ID
        {
            get { return "DESAT"; }
        }


        public override string Name
        {
            get { return Strings.Desaturation; }
        }

        public override Version Version
        {
            get { return new Version(1, 0, 0); }
        }

        public override string Description
        {
            get { return Strings.DesaturationDetectorDescription; }
        }


        #endregion
    }
}
