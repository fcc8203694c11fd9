/*
 * Sorts samples into a fixed number of equal-width bins starting at a minimum value and keeps each
 * bin's raw samples. A bin is created only when a sample first lands in it. Indices lists the bins
 * in use, and the indexer wraps a bin's samples in a new HistogramResults, or an empty one for an
 * unused bin.
 */
using System;
using System.Collections.Generic;

namespace BraneRix.SignalProcessing.Statistics
{
    public class StaticHistogram
    {
        private Dictionary<int, List<double>> _container;
        private readonly double MinimumValue;
        private readonly double BucketAmplitudeRange;
        private readonly int NumberOfBins;

        public StaticHistogram(int numberOfBins, double minimunValue, double amplitudeRange)
        {
            _container = new Dictionary<int, List<double>>();
            MinimumValue = minimunValue;
            // Bin width is range divided by bin count; a count of zero divides by zero here.
            BucketAmplitudeRange = amplitudeRange / numberOfBins;
            NumberOfBins = numberOfBins;
        }

        public HistogramResults this[int index]
        {
            get { return _container.ContainsKey(index) ? new HistogramResults(_container[index]) : HistogramResults.Empty; }
        }

        public ICollection<int> Indices
        {
            get { return _container.Keys; }
        }

        public void Add(params double[] samples)
        {
            foreach (var s in samples)
            {
                var sample = (double)s;
                InternalAdd(sample);
            }
        }

        private void InternalAdd(double sample)
        {
            var index = GetIndexOf(sample);
            if (!_container.ContainsKey(index))
            {
                _container[index] = new List<double>(new[] { sample });
            }
            else
            {
                _container[index].Add(sample);
            }
        }

        private int GetIndexOf(double sample)
        {
            // Example: minimum 0, range 10, 5 bins gives width 2. A sample of 3 gives ceil(0.5) =
            // 1 and a sample of 4 gives ceil(1) = 1, so each upper edge belongs to the lower bin.
            // A sample of 0 gives -1.
            int index = (int)Math.Ceiling((sample - MinimumValue) / BucketAmplitudeRange - 1);
            // Clamps values below the range into bin 0 and values above it into the last bin.
            return Math.Min(Math.Max(index, 0), NumberOfBins - 1);
        }

    }
}
