/*
 * Registers the bruxism detector with the plugin system under ID "BRUXISM", in the movement
 * category, at version 1.0.0 with an empty description. Every CreateDetector and CreateSettings
 * call returns a new instance.
 */
using System;
using Lorvitor.CommonStrings;
using Lorvitor.ComponentModel;
using Lorvitor.Detectors;

namespace Lorvitor.Detectors.Bruxism
{
    public class BruxismDetectorPlugin : DetectorPlugin
    {

        #region Overridden methods

        public override string Category => Strings.Movement;

        public override IDetector CreateDetector()
        {
            return new BruxismDetector();
        }

        public override DetectorSettings CreateSettings()
        {
            return new BruxismSettings();
        }

        public override string ID => "BRUXISM";

        public override string Name => Strings.Bruxism_Name;

        public override Version Version => new Version(1, 0, 0);

        public override string Description => string.Empty;


        #endregion

    }
}
