/*
 * Registers the sleep scoring detector with the host under a fixed ID, localized name and sleep
 * category at version 1.0.0, creating a fresh detector and settings object on each call.
 */
using System;
using Lorvitor.ComponentModel;
using Lorvitor.CommonStrings;

namespace Lorvitor.SleepScoringDetectorV1Plugin
{
    public class SleepScoringDetectorPlugin : DetectorPlugin
    {
        public SleepScoringDetectorPlugin()
        {
        }

        public override string Category => Strings.CategorySleep;

        public override IDetector CreateDetector()
        {
            return new SleepScoringDetector();
        }

        public override DetectorSettings CreateSettings()
        {
            return new SleepScoringDetectorSettings();
        }

        public override string ID => "Lorvitor.SleepScoringDetectorV1Plugin";

        public override string Name => Strings.SleepScoring;

        public override Version Version => new Version(1, 0, 0);
    }
}
