/*
 * Registers a sleep-stage detector with the host by exposing its category, identifier, display
 * name and version, and acting as a factory for both the detector and its settings. Settings
 * combine channel names and signal/reference pairs with a CNN scoring configuration.
 */
using Lorvitor.CNNDetectorUtilities;
using Lorvitor.CommonStrings;
using Lorvitor.ComponentModel;
using System;
using System.Collections.Generic;
using System.Reflection;

namespace Lorvitor.SASSleepStageDetector
{
    public class SASSleepDetectorPlugin : DetectorPlugin
    {
        public SASSleepDetectorPlugin() : base() { }

        public override string Category => Strings.CategorySleep;
        public override string ID => "Dataset:Detector:Sleep:OSAHypopneaSASDetectorPlugin:SASSleepDetectorPlugin";
        public override string Name => Strings.SASSleepDetectorName;
        public override Version Version => new Version(1, 0, 0);

        /// <summary>
        /// Each call constructs a fresh detector, so callers do not share detector state through
        /// this plugin.
        /// </summary>
        public override IDetector CreateDetector()
        {
            return new CNNSleepStageDetector();
        }

        public override DetectorSettings CreateSettings()
        {
            var channelNames = new List<string>
            {
				"Chest RIP AC",
				"Chest RIP DC",
				"Abdomen RIP AC",
				"Abdomen RIP DC",
				"Inductance AC",
				"Inductance DC",
				"Nasal pressure AC",
				"Nasal pressure DC",
            };

            // The pairs alternate AC then DC, all with the RIP signal type.
            var signalTypes = new List<(string, string)>
            {
                (LorvitorSignalTypes.RIP, LorvitorReferenceTypes.AC),
                (LorvitorSignalTypes.RIP, LorvitorReferenceTypes.DC),
                (LorvitorSignalTypes.RIP, LorvitorReferenceTypes.AC),
                (LorvitorSignalTypes.RIP, LorvitorReferenceTypes.DC),
            };

            // With five input epochs numbered 0 to 4, index 2 is the middle one, so two epochs of
            // context lie on each side. Resources are looked up in the assembly holding this
            // plugin.
            return new CNNDetectorSettings(channelNames, defaultScoringLocationGroup: SASHSettings.Window, modelFilesTmp: signalTypes, transitionMatrixPath: SASHSettings.Assembly, runSmoothing: true, numberOfEpochsForInput: 5, indexOfPredictedEpoch: 2, getResourceStream: s => Assembly.GetExecutingAssembly().GetManifestResourceStream(s));
        }
    }
}
