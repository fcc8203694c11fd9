/*
 * Running median filter: each input is added to a circular buffer of taps values, and the median
 * of the buffered values is returned.
 */
using System;
using BraneRix.SignalProcessing.DataTypes;

namespace BraneRix.DataEngine.DeviceSupport.Common.PeakRemoval
{
    public class MedianFilter
    {
        private readonly int _taps;
        private CircularBuffer<double> _buffer;

        public MedianFilter(int taps)
        {
            if (taps < 1)
            {
                throw new ArgumentException("Taps must be a positive integer", nameof(taps));
            }

            _taps = taps;
            Reset();
        }

        public double Filter(double inputValue)
        {
            _buffer.Add(inputValue);
            // CalculateMedian sorts the array it is given in place.
            return CalculateMedian(_buffer.ToLinearArray());
        }

        public void Reset()
        {
            _buffer = new CircularBuffer<double>(_taps);
        }

        public static double CalculateMedian(double[] inputArray)
        {
            if (inputArray == null)
            {
                throw new ArgumentNullException(nameof(inputArray));
            }

            // Sorts in place, so the caller's array is reordered.
            Array.Sort(inputArray);

            var length = inputArray.Length;

            // For even lengths, the two middle values are averaged; for example, sorted 1, 2, 3, 4
            // uses indices 2 and 1 for a median of 2.5. An empty array indexes past its end and
            // throws IndexOutOfRangeException.
            if (length % 2 == 0)
            {
                var left =  (int)Math.Floor(length / 2.0d);
                var right = left - 1;
                return 0.5 * (inputArray[left] + inputArray[right]);
            }
            else
            {
                var index = (int)Math.Floor(length / 2.0d);
                return inputArray[index];
            }
        }
    }
}
