/*
 * Wraps a copy of one histogram bin's samples and derives count, sum, mean and maximum, computing
 * sum and maximum on first read and caching them.
 */
using System.Collections.Generic;

namespace BraneRix.SignalProcessing.Statistics
{
    public class HistogramResults
    {
        public static HistogramResults Empty
        {
            // Each read builds a new empty instance, so callers never share one.
            get { return new HistogramResults(); }
        }

        private HistogramResults()
        {
            _samples = new List<double>();
        }

        public HistogramResults(ICollection<double> samples)
        {
            // Copies the samples, so later changes to the source collection are not seen.
            _samples = new List<double>(samples);
        }

        private List<double> _samples;

        public int Count { get { return _samples.Count; } }

        private double _sum;
        public double Sum
        {
            get
            {
                // Zero marks "not yet summed", so samples that sum to zero are re-summed on every
                // read, still giving 0.
                if (_sum == 0)
                    foreach (var s in _samples)
                    {
                        var sample = (double) s;
                        _sum += sample;
                    }
                return _sum;
            }
        }

        public double Mean
        {
            // With no samples this is 0 / 0, which gives NaN.
            get { return Sum / Count; }
        }

        private double _maximum = double.MinValue;
        public double Maximum
        {
            get
            {
                // MinValue marks "not yet found"; with no samples the result stays MinValue.
                if (_maximum == double.MinValue)
                {
                    foreach (var s in _samples)
                    {
                        var sample = (double) s;
                        if (sample > _maximum) _maximum = sample;
                    }
                }

                return _maximum;
            }
        }
    }
}
