/*
 * Detector for BradyTachyCardiaSettings; Initialize adds a single BradyTachyCardiaPhase built from
 * the current Settings.
 */
using BraneRix.ComponentModel;
using BraneRix.ComponentModel.FullTypes;
using BraneRix.ComponentModel.ViewModels;
using BraneRix.SignalProcessing;
using BraneRix.CommonStrings;
using BraneRix.DetectorLibrary;

namespace BraneRix.PSGDetectors
{
    public class BradyTachyCardiaDetector : DetectorBase<BradyTachyCardiaSettings>
    {
        public BradyTachyCardiaDetector()
        {
        }

        protected override void Initialize()
        {

            AddPhase(new BradyTachyCardiaPhase(Settings));
        }
    }
}
