/*
 * Runs PTT-drop detection as one phase that takes the minimum drop, moving average duration and
 * minimum arousal duration from Settings when Initialize runs; Dispose does nothing.
 */
using System;
using Lorvitor.ComponentModel;
using BraneRix.DetectorLibrary.Phases;

namespace Lorvitor.Detectors.PTT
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
