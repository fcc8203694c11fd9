/*
 * Builds the Cheyne-Stokes detector from three phases over the breath-rate input, with
 * FailCondition set to SinglePhaseFails.
 */
using System;
using Lorvitor.ComponentModel;
using BraneRix.DetectorLibrary.Phases;
using Lorvitor.CommonStrings;

namespace Lorvitor.Detectors.CheyneStokes
{
    public class CheyneStokesDetector : DetectorBase<CheyneStokesDetectorSettings>
    {
        public CheyneStokesDetector() { }

        protected override void Initialize()
        {
            FailCondition = FailCondition.SinglePhaseFails;
            // The expert phase is created first because the other two phases receive it or its
            // ValidatedPeriods, yet it is added as the last phase.
            CheyneStokesExpertPhase csep = new CheyneStokesExpertPhase(Constants.BreathRateInputName);
            AddPhase(new CheyneStokesPhase(Constants.BreathRateInputName,
                TimeSpan.FromSeconds(10), csep));
            AddPhase(new CheyneStokesValidationPhase(Constants.BreathRateInputName, csep.ValidatedPeriods));
            AddPhase(csep);
        }

     }
}
