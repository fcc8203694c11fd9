/*
 * Runs arousal detection by registering one CNNArousalPredictionPhase built from the detector's
 * settings; disposal only flips a flag, so a second Dispose call does nothing further.
 */
using System;
using Lorvitor.ComponentModel;

namespace Lorvitor.CNNDetectorUtilities
{
    public class CNNArousalDetector : DetectorBase<CNNArousalDetectorSettings>, IDisposable
    {
        private bool _disposed;

        protected override void Initialize()
        {
            AddPhase(new CNNArousalPredictionPhase(Settings));
        }

        public void Dispose()
        {
            Dispose(true);
            GC.SuppressFinalize(this);
        }

        public void Dispose(bool disposing)
        {
            if (!_disposed)
            {
                _disposed = true;
            }
        }
    }
}
