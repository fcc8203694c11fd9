/*
 * Registers a single ManualPositionPhase, given this detector's settings object, during
 * initialization.
 */
using BraneRix.ComponentModel;

namespace BraneRix.PSGDetectors
{
    public class ManualPositionDetector : DetectorBase<ManualPositionDetectorSettings>
    {
        protected override void Initialize()
        {
            AddPhase(new ManualPositionPhase(this.Settings));
        }
    }
}
