/*
 * Builds a detector whose setup registers one EmgSleepScoringPhase, created from the detector's
 * Settings.
 */
#region Using Directives

using Lorvitor.ComponentModel;

using Lorvitor.ApplicationModel;

#endregion

namespace BraneRix.PSGDetectors
{
    public class EMGSleepScoringDetector : DetectorBase<EMGSleepScoringSettings>
    {
        #region Methods (1) 

        // Protected Methods (1) 

        protected override void Initialize()
        {

            AddPhase(new EmgSleepScoringPhase(Settings));
        }

        #endregion Methods 
    }
}
