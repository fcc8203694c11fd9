/*
 * Counts samples into fixed-width bins that start at the range's low end and derives statistics
 * from those counts. Raw counts live in _values. The HistogramBin array, with ranges, counts and
 * cumulative counts, is built lazily when Bins is first read and is dropped by Add and Reset, so
 * it always reflects current counts. Average, Centile and Median weight each bin by its lower
 * bound rather than by the actual samples.
 */
using System;

namespace Lorvitor.ComponentModel
{
    public class Histogram
    {
        private HistogramBin[] _bins;
        private int[] _values;
        private int _totalCount;

        public Histogram(double minValue, double maxValue, double increment)
        {
            Range = new ValueRange(minValue, maxValue);

            // The bin count rounds up: min 0, max 10 and increment 3 give ceil(3.33) = 4 bins, and
            // the last bin, 9 to 12, extends past max.
            int size = (int) System.Math.Ceiling((maxValue - minValue)/increment);

            _values = new int[size];

            Increment = increment;
        }

        public ValueRange Range { get; private set; }
        public double Increment { get; private set; }

        public HistogramBin[] Bins
        {
            get
            {
                CalculateIfNull();

                return _bins;
            }
        }

        private void CalculateIfNull()
        {
            if (_bins == null)
            {
                _bins = new HistogramBin[_values.Length];

                int cumulativeCount = 0;
                for (int i = 0; i < _values.Length; i++)
                {
                    int count = _values[i];

                    // The cumulative count includes the current bin, so counts 2, 3 give
                    // cumulative counts 2, 5.
                    cumulativeCount += _values[i];

                    // Each bin gets the total count at build time, so its percentages are relative
                    // to all counted samples.
                    _bins[i] = new HistogramBin(_totalCount, GetRange(i), count, cumulativeCount);
                }
            }
        }

        public bool IsEmpty
        {
            get { return _totalCount == 0; }
        }

        private void InternalAdd(double sample)
        {
            // The cast truncates toward zero, so with Low 0 and increment 1 a sample of -0.5 gets
            // index 0 and is counted in the first bin. Indices outside the array are dropped and
            // do not raise the total.
            var index = (int) ((sample - Range.Low)/Increment);

            if (index >= 0 && index < _values.Length)
            {
                _values[index]++;
                _totalCount++;
            }
        }

        public void Add(double sample)
        {
            // Clears the cached bins so the next read of Bins rebuilds them with the new count.
            _bins = null;

            InternalAdd(sample);
        }

        public void Add(double[] samples)
        {
            _bins = null;

            foreach (double sample in samples)
            {
                Add(sample);
            }
        }

        private double Mass
        {
            get
            {
                double value = 0;

                foreach (var bin in Bins)
                {
                    value += bin.Mass;
                }

                return value;
            }
        }

        public double Average
        {
            get
            {
                double mass = Mass;

                // Example: with Low 0 and increment 10, samples 3 and 15 give masses 0 and 10, so
                // the average is 5. With no samples this is 0/0, which is NaN.
                return mass/_totalCount;
            }
        }

        public double Entropy()
        {
            double value = 0;

            for (int i = 0; i < _values.Length; i++)
            {
                // float.Epsilon keeps empty bins from taking the log of zero. The result is the
                // plain sum of p·ln(p) and is not negated.
                double v = _values[i] + float.Epsilon;

                value += (v/TotalCount)*System.Math.Log(v/TotalCount);
            }

            return value;
        }

        public double CentileAverage(double bottomStartRatio, double topStopRatio)
        {
            // Both ratios trim from their own end of the range: range 0 to 100 with ratios 0.1 and
            // 0.1 gives bottom 10 and top 90. Bins from the index of 10 up to, but not including,
            // the index of 90 are averaged by their lower bounds. With no counts in that span the
            // result is NaN.
            double bottom = Range.Low + bottomStartRatio*(Range.High - Range.Low);
            double top = Range.High - topStopRatio*(Range.High - Range.Low);

            int start = GetIndex(bottom);
            int stop = GetIndex(top);

            double mass = 0, count = 0;

            for (int i = start; i < stop; i++)
            {
                mass += (Bins[i].Count*(Range.Low + i*Increment));
                count += Bins[i].Count;
            }

            return mass/count;
        }

        public HistogramBin Median
        {
            get { return Centile(0.5); }
        }

        public HistogramBin FirstNonEmpty
        {
            get
            {
                foreach (var bin in Bins)
                {
                    if (bin.Count > 0)
                        return bin;
                }

                // Null when every bin is empty; LastNonEmpty behaves the same way.
                return null;
            }
        }

        public HistogramBin LastNonEmpty
        {
            get
            {
                for (int i = Bins.Length-1; i>= 0; i--)
                {
                    if (Bins[i].Count > 0)
                        return Bins[i];
                }

                return null;
            }
        }

        public int TotalCount
        {
            get { return _totalCount; }
        }

        public HistogramBin Centile(double centile)
        {
            // The method returns the first bin whose running mass strictly exceeds this target, or
            // null if none does. For example, when the total mass is zero, the target is 0 and is
            // never exceeded.
            double mass = Mass*centile;
            double total = 0;

            foreach (var bin in Bins)
            {
                total += bin.Mass;
                
                if (total > mass)
                    return bin;
            }

            return null;
        }

        private int GetIndex(double value)
        {
            return (int) ((value - Range.Low)/Increment);
        }

        private ValueRange GetRange(int index)
        {
            return new ValueRange(Range.Low + index*Increment, Range.Low + (index + 1)*Increment);
        }

        public int CountAbove(double value)
        {
            // A value below Range.Low starts the count at the first bin.
            var index = System.Math.Max(0, (int) System.Math.Floor((value - Range.Low)/Increment));

            int count = 0;

            // Floor puts the start at the bin that holds value, so samples in that bin below value
            // are still counted.
            for (int i = index; i < _values.Length; i++)
            {
                count += _values[i];
            }

            return count;
        }

        public int CountBelow(int value)
        {
            // Only bins wholly below the bin that holds value are counted. A negative index makes
            // the loop run zero times and return 0.
            var index = System.Math.Min(_values.Length, (int) System.Math.Floor((value - Range.Low)/Increment));

            int count = 0;

            for (int i = 0; i < index; i++)
            {
                count += _values[i];
            }

            return count;
        }

        public double MaxBinValue()
        {
            // The comparison is strict, so ties keep the lowest index. Any count beats
            // int.MinValue, so maxIndex stays negative only when there are no bins.
            int maxValue = int.MinValue;
            int maxIndex = int.MinValue;

            for (int i = 0; i < _values.Length; i++)
            {
                if (_values[i] > maxValue)
                {
                    maxValue = _values[i];
                    maxIndex = i;
                }
            }

            if (maxIndex < 0)
                return 0;
            else
                return Range.Low + maxIndex*Increment;
        }

        public void Reset()
        {
            _bins = null;

            // Keeps the bin layout and range and zeroes only the counts.
            _values = new int[_values.Length];
            _totalCount = 0;
        }
    }

    /// <summary>
    /// A read-only snapshot of one bin, taken when Histogram builds its bins.
    /// </summary>
    public class HistogramBin
    {
        private int _totalCount;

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
            get { return ToPercentage(Count); }
        }

        public double CumulativePercentage
        {
            get { return ToPercentage(CumulativeCount); }
        }

        private double ToPercentage(int value)
        {
            // Returns a fraction, not a value scaled by 100: 5 of 20 gives 0.25. With a total of
            // zero the result is NaN.
            return (((double) value)/((double) _totalCount));
        }

        internal double Mass
        {
            // Uses the bin's lower bound as the value that stands for every sample in it.
            get { return Range.Low*Count; }
        }
    }
}
