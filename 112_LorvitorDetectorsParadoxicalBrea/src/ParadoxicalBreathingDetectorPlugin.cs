/*
 * Registers the paradoxical breathing detector with the host under the respiratory category. Each
 * call hands out a new detector or a new default settings object. It also supplies the fixed ID,
 * the localized name and description, and version 1.0.0 that identify the plugin.
 */
using System;

using Lorvitor.ComponentModel;
using Lorvitor.CommonStrings;

namespace Lorvitor.Detectors.ParadoxicalBreathingDetector
{
    public class ParadoxicalBreathingDetectorPlugin : DetectorPlugin
    {
        public override string Category { get { return Strings.Respiratory; } }

        public override IDetector CreateDetector()
        {
            return new ParadoxicalBreathingDetector();
        }

        public override DetectorSettings CreateSettings()
        {
            return new ParadoxicalBreathingDetectorSettings();
        }

        public override string ID { get { return "BraneRix.RespiratoryPhaseDetector"; } }

        public override string Name { get { return Strings.Analysis_ParadoxicalBreathing; } }

        public override Version Version { get { return new Version(1, 0, 0); } }

        public override string Description { get { return Strings.ParadoxicalBreathingDescription; } }
    }
}
