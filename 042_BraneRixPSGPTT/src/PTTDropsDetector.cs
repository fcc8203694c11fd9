/*
 * Detector whose Initialize adds a single PTTDropsDetectorPhase built from the settings' minimum
 * PTT drop, moving-average duration and minimum arousal duration; Dispose does nothing.
 */
using System;
using BraneRix.ComponentModel;
using BraneRix.DetectorLibrary.Phases;

namespace BraneRix.PSGPTT
{
    public class PTTDropsDetector : DetectorBase<PTTDropsSettings>, IDisposable
    {
        public PTTDropsDetector()
        {
        }

        protected override void Initialize()
        {
            AddPhase(new PTTDropsDetectorPhase(Settings.MinimumPTTDrop, Settings.MovingAverageDuration, Settings.MinimumArousalDuration));
        }

        public void Dispose()
        {
        }
    }
}
