/*
 * Delays a stream of doubles by a fixed number of samples. The buffer starts holding taps zeros,
 * and each call returns the entry at index 0 before adding the new value.
 */
using System;
using BraneRix.SignalProcessing.DataTypes;

namespace BraneRix.DataEngine.DeviceSupport.Common.PeakRemoval
{
    public class Delayer
    {
        private readonly int _taps;
        private CircularBuffer<double> _buffer;

        public Delayer(int taps)
        {
            if (taps < 1)
            {
                throw new ArgumentException("taps should be a positive number", nameof(taps));
            }

            _taps = taps;
            Reset();
        }

        /// <summary>
        /// Refills the buffer with zeros, so the next taps outputs are zero again.
        /// </summary>
        public void Reset()
        {
            _buffer = new CircularBuffer<double>(_taps);
            for (var i = 0; i < _taps; ++i)
            {
                _buffer.Add(0.0d);
            }
        }

        /// <summary>
        /// Taking index 0 as the oldest entry, taps 2 with inputs 5, 6 and 7 returns 0, 0 and 5.
        /// </summary>
        public double Process(double inputValue)
        {
            var retrievedValue = _buffer[0];
            _buffer.Add(inputValue);
            return retrievedValue;
        }

        public double[] Process(double[] inputArray)
        {
            double[] delayedValues = new double[inputArray.Length];

            for (var i = 0; i < inputArray.Length; ++i)
            {
                delayedValues[i] = Process(inputArray[i]);
            }

            return delayedValues;
        }
    }
}
