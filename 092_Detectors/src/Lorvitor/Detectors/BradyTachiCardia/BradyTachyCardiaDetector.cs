/*
 * Builds the detector from one CardiacRatePhase, which receives the detector's own settings.
 */
using Lorvitor.CommonStrings;
using Lorvitor.ComponentModel;

namespace Lorvitor.Detectors.BradyTachiCardia
{
    public class BradyTachyCardiaDetector : DetectorBase<BradyTachyCardiaSettings>
    {
        protected override void Initialize()
        {
            AddPhase(new CardiacRatePhase(Settings));
        }
    }
}
