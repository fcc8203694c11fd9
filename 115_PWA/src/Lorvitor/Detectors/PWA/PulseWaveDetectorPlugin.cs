/*
 * Supplies a pulse wave detector's category, fixed ID, name, version and empty description, plus
 * factories that return a new detector and a new settings object on each call.
 */
using System;
using Lorvitor.ComponentModel;
using Lorvitor.CommonStrings;

namespace Lorvitor.Detectors.PWA
{
    public class PulseWaveDetectorPlugin : DetectorPlugin
    {
        public PulseWaveDetectorPlugin() { }

        public override string Category
        {
            get { return Strings.Oximeter; }
        }

        public override IDetector CreateDetector()
        {
            return new PulseWaveDetector();
        }

        public override DetectorSettings CreateSettings()
        {
            return new PulseWaveSettings();
        }

        public override string ID
        {
            // A literal GUID string, so every call and every run reports the same ID.
            get { return @"17358036-d5b2-45ef-877c-1b8c2945ef44"; }
        }

        public override string Name
        {
            get { return Strings.PulseWaveDetector; }
        }

        public override Version Version
        {
            get { return new Version(1, 0, 0); }
        }

        public override string Description
        {
            // Returns an empty string, not null.
            get { return string.Empty; }
        }
    }
}
