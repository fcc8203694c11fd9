/*
 * Builds the Cheyne-Stokes detector's phases, all on the "Respiration 2" input. One expert phase
 * object is created first and shared: the main phase receives it directly and the validation phase
 * receives its ValidatedPeriods. The expert itself is added last, after both of them.
 */
using System;
using BraneRix.ComponentModel;
using BraneRix.DetectorLibrary.Phases;
namespace BraneRix.PSGDetectors.CheyneStokes
{
    public class CheyneStokesDetector : DetectorBase<CheyneStokesDetectorSettings>
    {
        public CheyneStokesDetector()
        {
        }

        protected override void Initialize()
        {
            FailCondition = FailCondition.FailOnError;
            
            CheyneStokesExpertPhase expert = new CheyneStokesExpertPhase("Respiration 2");
            AddPhase(new CheyneStokesPhase("Respiration 2", TimeSpan.FromSeconds(10), expert));
            
            this.AddPhase(new CheyneStokesValidationPhase("Respiration 2", expert.ValidatedPeriods));
            
            AddPhase(expert);
        }
        
    }

}
