/*
 * Decides when PC arrival times have settled. It tracks the smallest gap between consecutive calls
 * and, from the 50th call on, returns true once the latest gap is near that minimum. The result
 * then stays true until Reset.
 */
using System;

namespace BraneRix.Devices.ResMedDevices
{
    public class TxLink2SteadyStateEstimator
    {
        private const int NumberOfPackagesNeededForEstimation = 50;

        private DateTime _lastPcTime = DateTime.MinValue;
        private TimeSpan _minTimeDiff = TimeSpan.MaxValue;
        private int _packageCounter;
        private bool _hasFoundEstimate;

        public bool Process(DateTime pcTime)
        {
            if (_hasFoundEstimate)
            {
                return true;
            }

            var diff = pcTime - _lastPcTime;
            _lastPcTime = pcTime;

            if (_minTimeDiff > diff)
            {
                _minTimeDiff = diff;
            }

            if (++_packageCounter < NumberOfPackagesNeededForEstimation)
            {
                return false;
            }

            // The tolerance widens by 2% per call beyond 50. Example: with a 40 ms minimum, call
            // 50 needs a gap of at most 40 ms and call 60 at most 48 ms.
            _hasFoundEstimate = diff.TotalMilliseconds <= (1 + 0.02 * (_packageCounter - NumberOfPackagesNeededForEstimation)) * _minTimeDiff.TotalMilliseconds;
            return _hasFoundEstimate;
        }

        public void Reset()
        {
            _packageCounter = 0;
            _lastPcTime = DateTime.MinValue;
            _minTimeDiff = TimeSpan.MaxValue;
            _hasFoundEstimate = false;
        }
    }
}
