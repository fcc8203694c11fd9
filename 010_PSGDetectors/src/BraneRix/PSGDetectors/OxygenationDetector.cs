/*
 * Registers a single OxygenationPhase, built from what Settings.Thresholds() returns, during
 * initialization.
 */
using BraneRix.ComponentModel;

namespace BraneRix.PSGDetectors
{
    public class OxygenationDetector : DetectorBase<OxygenationDetectorSettings>
    {
        protected override void Initialize()
        {
            AddPhase(new OxygenationPhase(Settings.Thresholds()));
        }
    }
}
