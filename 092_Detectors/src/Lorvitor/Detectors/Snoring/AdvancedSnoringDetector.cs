/*
 * Builds the snoring pipeline from the settings: an optional movement-exclusion phase, an optional
 * breath-rate phase, then the detection phase. All of them receive the same PeriodBuffers
 * instance.
 */
namespace Lorvitor.Detectors.Snoring
{
    using Lorvitor.ComponentModel;
    using Lorvitor.CommonStrings;
    using Lorvitor.DetectorLibrary;

    public class AdvancedSnoringDetector : DetectorBase<AdvancedSnoringDetectorSettings>
    {
        protected override void Initialize()
        {
            var algorithm = new PeriodBuffers();

            if (this.Settings.ExcludeDuringMovement)
            {
                this.AddPhase(new MovementExclusionPhase(this.Settings, algorithm));
            }

            if (this.Settings.SynchronizeWithInhalation)
            {
                this.AddPhase(new BreathRateMonitorPhase(this.Settings, algorithm));
            }

            // The detection phase is always added, and added last, whichever optional phases the
            // two flags enabled.
            this.AddPhase(new SnoringDetectionPhase(this.Settings, algorithm));
        }
    }
}
