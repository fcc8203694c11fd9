/*
 * Returns the maximum of the last length samples, including the current one. It keeps a history of
 * index and value pairs in which later entries never exceed earlier ones, so expired or dominated
 * entries can be dropped as samples arrive.
 */
using System;
using System.Collections.Generic;
using System.Linq;

namespace BraneRix.DataEngine.DeviceSupport.Common.PeakRemoval
{
    public class RunningMaximumFinder
    {
        private readonly int _length;
        private int _index;

        private readonly List<(int index, double value)> _history;
        private (int index, double value) _firstValueInHistory;
        private (int index, double value) _lastValueInHistory;

        private double _currentMaximum = double.NegativeInfinity;

        public RunningMaximumFinder(int length)
        {
            if (length <= 0)
            {
                throw new ArgumentException("Length must be positive");
            }

            _length = length;
            _history = new List<(int, double)>();

            Reset();
        }

        public double Process(double sample)
        {
            var currentValue = (index: _index, value: sample);
 
            var lastMaxUpdated = false;
            
            // Drops the front entry once it is length or more samples old; for example, length 3
            // at index 5 drops index 2. One drop per call suffices because the window moves one
            // sample each call.
            if (_history.Count > 0 && _firstValueInHistory.index <=  _index - _length)
            {
                _history.Remove(_firstValueInHistory);
                _firstValueInHistory = _history.FirstOrDefault();
                lastMaxUpdated = true;
            }

            if (_history.Count > 0)
            {
                if (_lastValueInHistory.value < sample)
                {
                    // Entries not above the new sample can never again be the maximum while that
                    // sample stays in the window.
                    _history.RemoveAll(x => x.value <= sample);
                    _firstValueInHistory = _history.FirstOrDefault();

                    if (sample > _currentMaximum)
                        lastMaxUpdated = true;
                }
            }
            else
            {
                lastMaxUpdated = true;
                _firstValueInHistory = currentValue;
            }
          

            _history.Add(currentValue);
            _lastValueInHistory = currentValue;

            _index += 1;

            if (lastMaxUpdated)
            {
                // Recomputed only when the front entry expired, the history was empty, or the new
                // sample beat the current maximum.
                _currentMaximum = _history.Max(x => x.value);
            }

            return _currentMaximum;
        }

        public void Reset()
        {
            _index = 0;
            _currentMaximum = double.NegativeInfinity;
            _history.Clear();
        }
    }
}
