/*
 * Registers the BradyTachyCardia detector under the cardiology category with its name, description
 * and version. It creates a new BradyTachyCardiaDetector and default settings each time the host
 * asks.
 */
using System;
using Lorvitor.CommonStrings;
using Lorvitor.ComponentModel;

namespace Lorvitor.Detectors.BradyTachiCardia
{
    public class BradyTachiCardiaDetectorPlugin : DetectorPlugin
    {
        public override string Category
        {
            get
            {
                return Strings.CategoryCardiology;
            }
        }

        public override IDetector CreateDetector()
        {
            return new BradyTachyCardiaDetector();
        }

        public override DetectorSettings CreateSettings()
        {
            return new BradyTachyCardiaSettings();
        }

        public override string ID
        {
            get
            {
                // The ID spells Tachy with a y, unlike the namespace; plugins name dependencies by
                // this exact string.
                return "Lorvitor.Detectors.BradyTachyCardia";
            }
        }

        public override string Name
        {
            get
            {
                return Strings.BradyTachyDetectorname;
            }
        }

        public override System.Version Version
        {
            get
            {
                return new Version(1, 0, 0);
            }
        }

        public override string Description
        {
            get
            {
                return Strings.BradyTachyDescription;
            }
        }
    }
}
