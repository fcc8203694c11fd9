/*
 * Builds the bruxism pipeline from an optional movement baseline phase followed by the detection
 * phase, and hands both the same PeriodStore instance.
 */
using Lorvitor.ComponentModel;


namespace Lorvitor.Detectors.Bruxism
{
    public class BruxismDetector : DetectorBase<BruxismSettings>
    {
        public BruxismDetector()
        {

        }
        protected override void Initialize()
        {
            PeriodStore context = new PeriodStore();


            FailCondition = FailCondition.AllPhasesFail;
            
            if (Settings.ExcludeMovement)
                AddPhase(new ThresholdBaselinePhase(context));

            AddPhase(new BruxismDetectionPhase(Settings, context));
        }
    }
}
