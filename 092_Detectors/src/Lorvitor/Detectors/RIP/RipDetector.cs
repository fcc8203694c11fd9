/*
 * Adds two RipSignalPhase instances, one per breathing stream name, with the thorax stream's phase
 * added first.
 */
namespace Lorvitor.Detectors.RIP
{
    using Lorvitor.ComponentModel;
    using Lorvitor.CommonStrings;
    using Lorvitor.DetectorLibrary;

    public class RipDetector : DetectorBase<RipDetectorSettings>
    {
        protected override void Initialize()
        {
            this.AddPhase(new RipSignalPhase("RipBreathingCorrectedThorax"));
            this.AddPhase(new RipSignalPhase("RipBreathingCorrected"));
        }
    }
}
