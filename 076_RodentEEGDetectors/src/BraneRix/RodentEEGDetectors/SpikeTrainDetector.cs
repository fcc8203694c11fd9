// Written from its callers: the spike-train detector, one SpikeTrainAnalysisPhase over its settings.
using System;
using Lorvitor.ComponentModel;

namespace BraneRix.RodentEEGDetectors
{
    public sealed class SpikeTrainDetector : DetectorBase<SpikeTrainDetectorSettings>, IDisposable
    {
        protected override void Initialize()
        {
            AddPhase(new SpikeTrainAnalysisPhase(Settings));
        }

        public void Dispose() { }
    }
}
