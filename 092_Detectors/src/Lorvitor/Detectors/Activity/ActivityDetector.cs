/*
 * Builds the activity detector from one ActivityPhase driven by the detector's own settings.
 */
using Lorvitor.CommonStrings;
using Lorvitor.ComponentModel;

namespace Lorvitor.Detectors.Activity
{
    public class ActivityDetector : DetectorBase<ActivitySettings>
    {
        protected override void Initialize()
        {
            AddPhase(new ActivityPhase(Settings));
        }
    }
}
