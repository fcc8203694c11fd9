/*
 * Adds one ManualPositionPhase that is given the whole settings object, so the phase reads the
 * position ranges from it while processing.
 */
using Lorvitor.ComponentModel;
using BraneRix.DetectorLibrary.Phases;
using Lorvitor.CommonStrings;

namespace Lorvitor.Detectors.Position
{
    public class ManualPositionDetector: DetectorBase<ManualPositionDetectorSettings>
    {
        public ManualPositionDetector() { }

        protected override void Initialize()
        {
            AddPhase(new ManualPositionPhase(Settings));
        }

    }
}
