using System;

namespace BraneRix.ComponentModel
{
    /// <summary>
    ///   A 'binning' is a set of equal width bins of consecutive value <para/>
    ///   Defines a histogram instance (binning and collecting counts of samples into equal binning
    /// </summary>
    public partial class Histogram
    {
        public Histogram(double minValue, double maxValue, double increment)
        {
            Range = new ValueRange(minValue, maxValue);
            // The bin count is rounded up so maxValue is covered. Example: range 0 to 10 with
            // increment 3 gives 4 bins, the last covering 9 to 12.
            var numberOfBins = (int)Math.Ceiling((maxValue - minValue) / increment);
            _binCounts = new int[numberOfBins];
            Increment = increment;
        }

        #region IHistogram Members

        public ValueRange Range { get; private set; }
        public double Increment { get; private set; }

        /// <summary>
        ///   Use this property to access the bins. <para/>
        ///   CAUTION: Do not change the values in this collection
        /// </summary>
        public HistogramBin[] Bins
        {
            get
            {
                UpdateBins();
                return _bins;
            }
        }

        private void UpdateBins()
        {
            // Bins are built lazily and cached; every Add clears the cache, so a later read
            // rebuilds it with fresh cumulative counts.
            if (_bins == null)
            {
                _bins = new HistogramBin[_binCounts.Length];
                var cumulative = 0;
                for (var i = 0; i < _binCounts.Length; i++)
                {
                    var count = _binCounts[i];
                    cumulative = cumulative + _binCounts[i];
                    _bins[i] = new HistogramBin(_samples, ValueRangeFor(i), count, cumulative);
                }
            }
        }

        /// <summary>
        /// Test if the histogram has any values in it or not
        /// </summary>
        public bool IsEmpty { get { return _samples == 0; } }

        private void AddSample(double sample)
        {
            // Values outside the bins are dropped silently and are not counted in the total.
            // Casting to int truncates toward zero, so values just below Low still land in bin 0.
            var index = (int)((sample - Range.Low) / Increment);
            if (index >= 0 && index < _binCounts.Length)
            {
                _binCounts[index]++;
                _samples++;
            }
        }

        /// <summary>
        ///   Adds sample to the appropriate bin
        /// </summary>
        /// <param name="sample">Sample to add</param>
        public void Add(double sample)
        {
            _bins = null;
            AddSample(sample);
        }

        /// <summary>
        /// Append a collection of values to sub sample data
        /// </summary>
        /// <param name="samples">Collection of values to sub sample</param>
        public void Add(double[] samples)
        {
            _bins = null;
            foreach (var sample in samples)
                Add(sample);
        }


        private double Sum()
        {
            var sum = 0.0;
            foreach (var bin in Bins)
                sum += bin.Magnitude();

            return sum;
        }

        /// <summary>
        /// Average of the binned samples, using the low edge of each bin
        /// </summary>
        public double Average
        {
            // NaN when empty. Each bin counts as its low edge, so the average is biased down by up
            // to one increment.
            get { return Sum() / _samples; }
        }

        public double Entropy()
        {
            double average = 0;
            for (var i = 0; i < _binCounts.Length; i++)
            {
                // The epsilon stops Log(0) for empty bins. The result is the sum of p times log p,
                // which is zero or negative.
                double f = _binCounts[i] + float.Epsilon;
                average += (f / TotalCount) * Math.Log(f / TotalCount);
            }
            return average;
        }

        public double CentileAverage(double bottomStartRatio, double topStopRatio)
        {
            var lowValue = Range.Low + bottomStartRatio * (Range.High - Range.Low);
            var highValue = Range.High - topStopRatio * (Range.High - Range.Low);
            // The ratios are fractions of the value range, not of the sample count. The bin that
            // holds highValue is left out, and the result is NaN when no samples fall in the
            // selected bins.
            var startBin = IndexAt(lowValue);
            var finishBin = IndexAt(highValue);

            double sum = 0;
            double count = 0;
            for (var i = startBin; i < finishBin; i++)
            {
                sum += Bins[i].Count * (Range.Low + i * Increment);
                count += Bins[i].Count;
            }
            return sum / count;
        }

        /// <summary>
        ///   Returns a histogram bin representing the data-value that is med-ably close to 50% in the collection
        ///   shaped probability-density curve <para/>
        ///   Will return Null if Histogram contains no data (Empty)
        /// </summary>
        public HistogramBin Median
        {
            get { return Centile(0.5); }
        }

        public HistogramBin FirstNonEmpty
        {
            get
            {
                foreach (var bin in Bins)
                    if (bin.Count > 0)
                        return bin;
                return null;
            }
        }

        public HistogramBin LastNonEmpty
        {
            get
            {
                for (var i = Bins.Length - 1; i >= 0; i--)
                    if (Bins[i].Count > 0)
                        return Bins[i];
                return null;
            }
        }

        public int TotalCount { get { return _samples; } }

        public HistogramBin Centile(double centile)
        {
            // The centile is taken over magnitude (low edge times count), not over sample count.
            // Bins whose low edge is zero add nothing, so a histogram starting at 0 can skew or
            // null the result.
            var fraction = Sum() * centile;
            double current = 0;
            foreach (var bin in Bins)
            {
                current = current + bin.Magnitude();
                if (current > fraction)
                    return bin;
            }
            return null;
        }

        #endregion

        #region Implementation

        private HistogramBin[] _bins;
        private int[] _binCounts;
        private int _samples;

        private int IndexAt(double value)
        {
            return (int)((value - Range.Low) / Increment);
        }

        private ValueRange ValueRangeFor(int bin)
        {
            return new ValueRange(Range.Low + bin * Increment, Range.Low + (bin + 1) * Increment);
        }

        public int CountAbove(double value)
        {
            // A value below Low starts the count at the first bin.
            var index = Math.Max(0, (int) Math.Floor((value - Range.Low) / this.Increment));
            var count = 0;
            for (var i = index; i < _binCounts.Length; i++)
                count = count + _binCounts[i];
            return count;
        }

        public int CountBelow(int value)
        {
            // An index past the last bin stops the count at the last bin.
            var index = Math.Min(_binCounts.Length, (int)Math.Floor((value - Range.Low) / this.Increment));
            var count = 0;
            for (var i = 0; i < index; i++)
                count += _binCounts[i];
            return count;
        }

        public double MaxBinValue()
        {
            var max = int.MinValue;
            var maxbin = (int)int.MinValue;
            for (var i = 0; i < _binCounts.Length; i++)
            {
                if (_binCounts[i] > max)
                {
                    max = _binCounts[i];
                    maxbin = i;
                }
            }
            // Reached only when there are no bins; with all counts zero the first bin wins,
            // because 0 is greater than int.MinValue.
            if (maxbin < 0)
                return 0;

            return Range.Low + maxbin*Increment;
        }

        public void Reset()
        {
            _bins = null;
            // The bin count and range are kept; only the counts and the total are cleared.
            this._binCounts = new int[_binCounts.Length];
            _samples = 0;
        }

        #endregion
    }

    public class HistogramBin
    {
        /// <summary>
        /// totalCount is the histogram's sample total and is used as the denominator for the
        /// percentages.
        /// </summary>
        public HistogramBin(int totalCount, ValueRange range, int count, int cumulativeCount)
        {
            _totalCount = totalCount;
            Range = range;
            Count = count;
            CumulativeCount = cumulativeCount;
        }

        public ValueRange Range { get; private set; }
        public int Count { get; private set; }
        public int CumulativeCount { get; private set; }

        public double Percentage
        {
            get { return Ratio(Count); }
        }

        public double CumulativePercentage
        {
            get { return Ratio(CumulativeCount); }
        }

        private double Ratio(int x)
        {
            // Gives NaN or infinity when the total is zero.
            return (double)x / _totalCount;
        }

        private readonly int _totalCount;

        internal double Magnitude()
        {
            // The bin's low edge times its count, used as its weight in the histogram's Sum and
            // Centile.
            return Range.Low * Count;
        }
    }
}
