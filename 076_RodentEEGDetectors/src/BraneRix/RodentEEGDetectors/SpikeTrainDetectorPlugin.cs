// Written for this build (no part holds it): the plugin of the spike-train detector, from its settings, page and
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
        public override string Category => Strings.CategoryGeneral;
        public override string ID => "BraneRix.RodentEEGDetectors.SpikeTrainDetectorPlugin";
        public override string Name => UiResources.GetLabelText();
        public override string Description => UiResources.GetMessageText();
        public override Version Version => new Version(1, 0);
        public override IDetector CreateDetector() => new SpikeTrainDetector();
        public override DetectorSettings CreateSettings() => new SpikeTrainDetectorSettings();
        public override Control CreateUI() => new SpikeTrainDetectorPropertyPage();
    }
}
