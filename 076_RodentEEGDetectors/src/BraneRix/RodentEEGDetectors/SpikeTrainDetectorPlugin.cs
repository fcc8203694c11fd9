// Written from its callers: the plugin of the spike-train detector, from its settings, page and
// phase, on the base the program's loader takes.
using System;
using System.Windows.Forms;
using BraneRix.CommonStrings;
using Lorvitor.ApplicationModel;
using Lorvitor.ComponentModel;

namespace BraneRix.RodentEEGDetectors
{
    public sealed class SpikeTrainDetectorPlugin : AppDetectorPlugin
    {
        public override string Category { get { return Strings.CategoryGeneral; } }
        public override string ID { get { return "BraneRix.RodentEEGDetectors.SpikeTrainDetectorPlugin"; } }
        public override string Name { get { return UiResources.GetLabelText(); } }
        public override string Description { get { return UiResources.GetMessageText(); } }
        public override Version Version { get { return new Version(1, 0); } }
        public override IDetector CreateDetector()
        {
            return new SpikeTrainDetector();
        }

        public override DetectorSettings CreateSettings()
        {
            return new SpikeTrainDetectorSettings();
        }

        public override Control CreateUI()
        {
            return new SpikeTrainDetectorPropertyPage();
        }
    }
}
