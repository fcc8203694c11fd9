using System;
using System.Collections.Generic;

namespace BraneRix.ComponentModel
{
    /// <summary>
    /// Calculates percentile values dynamically. The algorithm takes advantage of the fact that there's no
    /// reason why you have to track the top 10% in order to calculate the 90th percentile - just track
    /// everything in a neighbourhood around the 90th percentile.
    /// 
    /// Algorithm:
    ///     Maintain a buffer of samples until enough samples are gathered.
    ///     When there is enough data, an internal calculator is initialized with the sample data.
    ///     After initialization, new incoming data is added to the internal calculator as it becomes available.
    /// </summary>
    public class FuzzyPercentileCalculator
    {
        #region Public Interface

        public FuzzyPercentileCalculator()
        {
            // Samples are buffered until 2000 have arrived; the capacity matches that threshold so
            // the list never grows.
            _samples = new List<double>(2000);
        }

        public void Add(IEnumerable<double> samples)
        {
            foreach (var sample in samples)
                Add(sample);
        }

        public void Add(double sample)
        {
            // After the switch-over every sample goes straight to the internal calculator and the
            // buffer is gone.
            if (_calculator != null)
            {
                _calculator.AddValue(sample);
                return;
            }

            _samples.Add(sample);

            if (_samples.Count < 2000)
                return;

            // At the 2000th sample the buffer seeds the internal calculator; setting it to null
            // marks the switch-over that Centile checks.
            _calculator = new Histogram(_samples);
            _samples = null;
        }

        /// <summary>
        /// Returns NaN when no samples were added. Once in a while, the centile will be outside
        /// the fuzzy domain and that calculation would return NaN as well.
        /// </summary>
        public double Centile(double ratio)
        {
            if (_samples != null)
            {
                if (_samples.Count == 0)
                    return double.NaN;

                var sorted = new List<double>(_samples);
                sorted.Sort();
                // Sorted-copy centile for the buffering stage. Example: 10 samples with ratio 0.9
                // give index 8; a ratio of 0 is clamped to index 0.
                var index = Math.Max((int) (sorted.Count*ratio) - 1, 0);
                return sorted[index];
            }
            else
            {
                return _calculator.CalculatePercentile(ratio);
            }
        }

        #endregion

        #region Implementation

        private List<double> _samples;
        private Histogram _calculator;

        #endregion
    }
}
