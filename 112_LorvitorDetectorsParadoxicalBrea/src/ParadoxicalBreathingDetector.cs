/*
 * Builds a detector that runs a single paradoxical breathing phase made from its settings, with
 * the fail condition set to AllPhasesFail.
 */
using System;
using Lorvitor.ComponentModel;

namespace Lorvitor.Detectors.ParadoxicalBreathingDetector
{
    public class ParadoxicalBreathingDetector : DetectorBase<ParadoxicalBreathingDetectorSettings>, IDisposable
    {
        public void Dispose()
        {
        }

        protected override void Initialize()
        {
            FailCondition = FailCondition.AllPhasesFail;
            AddPhase(new ParadoxicalBreathingDetectorPhase(Settings));
        }
    }
}
