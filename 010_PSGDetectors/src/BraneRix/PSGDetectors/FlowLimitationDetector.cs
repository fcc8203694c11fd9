/*
 * Sets up the flow limitation detector: it records MissingInput as the fail condition, then adds
 * one FlowLimitationPhase built from its settings.
 */
#region Using Directives

using System;
using BraneRix.ComponentModel;

#endregion

namespace BraneRix.PSGDetectors
{
    public class FlowLimitationDetector : DetectorBase<FlowLimitationDetectorSettings>, IDisposable
    {
        #region Methods (2) 

        // Public Methods (1) 

        public void Dispose()
        {

        }

        // Protected Methods (1) 

        protected override void Initialize()
        {
           
            FailCondition = FailCondition.MissingInput;
            AddPhase(new FlowLimitationPhase(Settings));
        }

        #endregion Methods 
    }
}
