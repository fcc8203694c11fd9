/*
 * Detector for BreathDetectorSettings whose Initialize adds a single BreathDetectionPhase built
 * from the current Settings.
 */
using BraneRix.ComponentModel;
using BraneRix.DetectorLibrary;
using BraneRix.SignalProcessing;

namespace BraneRix.PSGDetectors
{
    public class BreathDetector : DetectorBase<BreathDetectorSettings>
    {
        public BreathDetector()
        {
        }

        protected override void Initialize()
        {
            AddPhase(new BreathDetectionPhase(Settings));
        }
    }
}
