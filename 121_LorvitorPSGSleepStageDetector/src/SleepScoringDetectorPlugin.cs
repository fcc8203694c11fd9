using Lorvitor.CNNDetectorUtilities;
using Lorvitor.CommonStrings;
using Lorvitor.ComponentModel;
using System;
using System.Collections.Generic;
using System.Reflection;

namespace Lorvitor.PSGSleepStageDetector
{
    /// <summary>
    /// This class can be used to create an instance of this plugin.
    /// </summary>
    public class SleepScoringDetectorPlugin : DetectorPlugin
    {
        #region Public Properties

        /// <summary>
        /// Gets the category of this plugin.
        /// </summary>
        public override string Category => Strings.CategorySleep;

        /// <summary>
        /// Gets the identification of this plugin.
        /// </summary>
        public override string ID => "Lorvitor.SleepScoringDetectorV2Plugin";

        /// <summary>
        /// Gets the name of this plugin.
        /// </summary>
        public override string Name => Strings.SleepScoring;

        /// <summary>
        /// Gets the version of this plugin.
        /// </summary>
        public override Version Version => new Version(2, 0, 0);

        #endregion

        #region Public Methods

        /// <summary>
        /// Create an instance of the detector this data plugin uses.
        /// </summary>
        /// <returns></returns>
        public override IDetector CreateDetector()
        {
            // Each call returns a new detector instance, so no detector state is shared between
            // callers.
            return new CNNSleepStageDetector();
        }

        /// <summary>
        /// Create and initialize the settings of the detector.
        /// </summary>
        /// <returns></returns>
        public override DetectorSettings CreateSettings()
        {
            // These are the accepted single channel names. Each is listed once, and the order
            // given here is the order passed to the settings.
            var signalChannels = new List<string>();
            signalChannels.Add("EKG");
            signalChannels.Add("EMG");
            signalChannels.Add("EOGx");
            signalChannels.Add("EOGy");
            signalChannels.Add("EOG");
            signalChannels.Add("ECG");
            signalChannels.Add("Thermal");
            signalChannels.Add("AUX");
            signalChannels.Add("MIC");
            signalChannels.Add("C3-A2");
            signalChannels.Add("C3-LER");
            signalChannels.Add("C3-M2");
            signalChannels.Add("C4-A1");
            // Each tuple pairs two channel names. The first two pairs reuse names from
            // signalChannels, and C3-A2 appears in both.
            var singalChannelsGroup = new List<(string, string)>
            {
                ("C3-A2", "C4-A1"),
                ("C3-A2", "C3-M2"),
                ("CHANNEL_PAIR_3_A", "CHANNEL_PAIR_3_B"),
                ("CHANNEL_PAIR_4_A", "CHANNEL_PAIR_4_B")
            };

            // The arguments are positional, so their order must follow the CNNDetectorSettings
            // constructor. OpenResourceStream is passed as a delegate so that model resources are
            // read from this assembly rather than the caller's.
            return new CNNDetectorSettings(signalChannels,
                                                   "c2938dd2442d24e4527bdc2313192389b01b9264a83a3c5a70001ecb75c18366",
                                                   singalChannelsGroup,
                                                   "b5ee7487a2ba0c1eaa8f844ae4273dc5692c917cd50cfb9f9ee361bd31e157e2",
                                                   true,
                                                   5,
                                                   0x2,
                                                   OpenResourceStream);
        }

        /// <summary>
        /// The detection models are always embedded in a resource file. This function returns a stream of the resource.
        /// If the model is embedded in a different type of the file, for example plug-in, this function needs to be modified.
        /// </summary>
        /// <param name="resourceName"></param>
        /// <returns></returns>
        internal static System.IO.Stream OpenResourceStream(string resourceName)
        {
            // GetManifestResourceStream returns null when no resource has this exact manifest
            // name, so the name must match how the model is embedded in this plug-in's assembly,
            // including any namespace prefix.
            return Assembly.GetExecutingAssembly().GetManifestResourceStream(resourceName);

        }

        #endregion
    }
}
