/*
 * Runs flow-limitation detection as one FlowLimitationPhase built from the detector's Settings,
 * with FailCondition set to SinglePhaseFails; Dispose does nothing.
 */
using System;
using Lorvitor.ComponentModel;

namespace Lorvitor.Detectors.FlowLimitation
{
    public class FlowLimitationDetector : DetectorBase<FlowLimitationDetectorSettings>, IDisposable
    {
        public FlowLimitationDetector()
        {
        }


        public void Dispose()
        {
        }

        protected override void Initialize()
        {
            FailCondition = FailCondition.SinglePhaseFails;
            AddPhase(new FlowLimitationPhase(Settings));
        }


    }
}
