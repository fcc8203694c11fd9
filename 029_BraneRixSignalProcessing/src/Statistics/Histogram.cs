using System;
using System.Linq;

namespace BraneRix.SignalProcessing.Statistics
{
    /// <summary>
    /// Class for calculating and creating histograms
    /// </summary>
    public class Histogram 
    {
        private double[] _values;
        private double _min;
        private double _max;
        private double _bin;
        private double _unit;
        private double _sum;

        /// <summary>
        /// Constructor
        /// </summary>
        public Histogram(int size, double minValue, double binSize, double unit)
        {
            _values = new double[size];
            _min = minValue;
            _bin = binSize;
            // _max is derived from the bin count, so the range always covers whole bins.
            _max = _min + _bin * size;
            _unit = unit;
        }

        /// <summary>
        /// Constructor
        /// </summary>
        public Histogram(double minValue, double maxValue, double binSize, double unit)
        {
            // The bin count is rounded up, so a range of 10 with binSize 3 gives 4 bins while _max
            // stays at maxValue rather than _min + 4 * binSize.
            int size = (int)Math.Ceiling((maxValue - minValue) / binSize);
            _values = new double[size];
            _min = minValue;
            _max = maxValue;
            _bin = binSize;
            _unit = unit;
        }

        #region PROPERTIES

        /// <summary>
        /// Returns minimum value of a specified histogram
        /// </summary>
        public double MinValue
        {
            get { return _min; }
        }

        /// <summary>
        /// Returns maximum value of a specified histogram
        /// </summary>
        public double MaxValue
        {
            get { return _max; }
        }

        /// <summary>
        /// Returns size of bin (histogram tick interval between two bin-edges) in a specified histogram
        /// </summary>
        public double BinSize
        {
            get { return _bin; }
        }

        /// <summary>
        /// Returns unit in a specified histogram
        /// </summary>
        public double Unit
        {
            get { return _unit; }
        }

        /// <summary>
        /// Returns vector containing values of a specified histogram
        /// </summary>
        public double[] Values
        {
            get { return _values; }
        }

        /// <summary>
        /// Returns the percentage values of a specfied histogram
        /// </summary>
        public double[] PercentageValues
        {
            get 
            {
                double[] lPercentages = new double[_values.Length];
                for (int i = 0; i < _values.Length; i++)
                {
                    // Shares are fractions of the total, not multiplied by 100; with no samples
                    // _sum is 0 and every entry becomes NaN.
                    lPercentages[i] = _values[i] / _sum;
                }
                return lPercentages;
            }
        }

        /// <summary>
        /// Returns the cumulative percentage values of a specfied histogram
        /// </summary>
        public double[] CumulativePercentageValues
        {
            get
            {
                double[] lPercentages = new double[_values.Length];
                double lSum = 0;
                for (int i = 0; i < _values.Length; i++)
                {
                    lSum += _values[i];
                    // The last entry is 1 once samples exist, since the running sum reaches _sum.
                    lPercentages[i] = lSum / _sum;
                }
                return lPercentages;
            }
        }

        /// <summary>
        /// Indicates wether sufficient data are added to this Histogram to extract a value
        /// </summary>
        public bool HasSamples
        {
            // Every accepted sample adds _unit to _sum, so a zero unit leaves this false even
            // after samples are added.
            get { return _sum != 0; }
        }

        /// <summary>
        /// Adds sample to histogram
        /// </summary>
        public void Add(double sample)
        {
            int index = GetIndex(sample);
            // Samples outside the bin range are dropped and do not count toward _sum; GetIndex
            // floors, so a value slightly below _min gives a negative index and is dropped.
            if (index >= 0 && index < _values.Length)
            {
                _values[index] += _unit;
                _sum += _unit;
            }
        }

        public void AddRange(double[] samples)
        {
            double dbl;
            foreach (double value in samples)
            {
                dbl = (double)value;
                this.Add(dbl);
            }
        }

        /// <summary>
        /// Calculates the mass of a given histogram
        /// </summary>
        public double Mass
        {
            get
            {
                double m = 0;
                for (int i = 0; i < _values.Length; i++)
                {
                    // Each bin is weighted by its left edge, so the mass and Average are biased
                    // low by up to one bin width.
                    m = m + (_min + i * _bin) * _values[i];
                }
                return m;
            }
        }

        /// <summary>
        /// Returns average of the specified histogram 
        /// </summary>
        public double Average
        {
            // NaN when no samples were added, because _sum is 0.
            get { return Mass / _sum; }
        }

        /// <summary>
        /// Returns median of the specified histogram
        /// </summary>
        public double Median
        {
            get { return GetCentileValue(0.5); }
        }

        /// <summary>
        /// Returns the sum of the histogram, i.e. the total of the units of all added samples.
        /// </summary>
        public double Sum
        {
            get { return _sum; }
        }

        /// <summary>
        /// Returns the min value of the histogram, i.e. the left boundary of the lowest non-zero occupied bin
        /// </summary>
        public double Min
        {
            get
            {
                if (!HasSamples)
                {
                    return Double.NaN;
                }
                for (int i = 0; i < _values.Length; i++)
                {
                    if (_values[i] > 0)
                    {
                        return GetBin(i);
                    }
                }
                return Double.NaN;
            }
        }

        /// <summary>
        /// Returns the max value of the histogram, i.e. the left boundary of the highest non-zero occupied bin
        /// </summary>
        public double Max
        {
            get
            {
                if (!HasSamples)
                {
                    return Double.NaN;
                }
                for (int i = _values.Length - 1; i >= 0; i--)
                {
                    if (_values[i] > 0)
                    {
                        return GetBin(i);
                    }
                }
                return Double.NaN;

            }
        }
        #endregion

        /// <summary>
        /// Calculates the centile value of the specified histogram 
        /// </summary>
        /// <param name="centile">the centile desired</param>
        public double GetCentileValue(double centile)
        {
            double tmpVal = 0;
            double mass = Mass;
            // The cut-off is taken on the accumulated sample units, so each sample counts
            // once whatever its bin edge.
            double cutOffMass = _sum * centile;
            for (int n = 0; n < _values.Length; n++)
            {
                tmpVal = tmpVal + _values[n];
                // Returns the left edge of the first occupied bin whose running total reaches the cut-off.
                if (tmpVal >= cutOffMass && _values[n] > 0)
                {
                    return _min + (n) * _bin;
                }
            }
            // -1 is returned when the cut-off is never reached, for example with an empty
            // histogram or a centile above 1.
            return -1;
        }

        /// <summary>
        /// Calculates the mean value between the bottomStartRatio and topStopRatio
        ///  bottomStartRatio = 0.1; topStopRatio = 0.1
        /// </summary>
        /// <param name="bottomStartRatio">  bottomStartRatio = 0 (take all from bottom), bottomStartRatio = 0.9 (take the top 10%) </param>
        /// <param name="topStopRatio">  topStopRatio = 0 (take all from top), topStopRatio = 0.9 (take the bottom 10%)</param>
        public double GetMean(double bottomStartRatio, double topStopRatio)
        {
            int topStop;
            int bottomStart;
            double m;
            double h;

            // The ratios are fractions of the full range; with range 0 to 100, a bottomStartRatio
            // of 0.1 and a topStopRatio of 0.1 average only bins 10 through 89 when the bin size
            // is 1.
            double startVal = _min + bottomStartRatio * (_max - _min);
            double stopVal = _max - topStopRatio * (_max - _min);
            bottomStart = GetIndex(startVal);
            topStop = GetIndex(stopVal);

            m = 0;
            h = 0;
            // The bin holding stopVal is excluded, and indices are not clamped, so ratios outside
            // 0 to 1 step past the array.
            for (int i = bottomStart; i < topStop; i++)
            {
                m = m + _values[i] * (_min + i * _bin);
                h = h + _values[i];
            }
            // NaN when the selected bins are empty.
            return m / h;
        }

        /// <summary>
        /// Returns the left bin edge of bin with number i
        /// </summary>
        public double GetBin(int i)
        {
            return _min + i * _bin;
        }

        public int GetIndex(double value)
        {
            // Floor maps values below _min to negative indices;
            // callers must range-check the result.
            return (int)Math.Floor((value - _min) / _bin);
        }

        /// <summary>
        /// Returns the sum of all histogram entries above a specified x-value
        /// </summary>
        public double SumAbove(double value)
        {
            // Floor is used here, so values below _min clamp to the first bin; the bin containing
            // value is included.
            int firstindex = Math.Max(0, (int)Math.Floor((value - _min) / _bin));
            double sum = 0;
            for (int i = firstindex; i < _values.Length; i++)
            {
                sum = sum + _values[i];
            }
            return sum;
        }

        /// <summary>
        /// Returns the sum of all histogram entries below a specified x-value
        /// </summary>
        public double SumBelow(int value)
        {
            // The bin containing value is excluded, so SumBelow(v) + SumAbove(v) covers every bin
            // once for v inside the range.
            int lastindex = Math.Min(_values.Length, (int)Math.Floor((value - _min) / _bin));
            double sum = 0;
            for (int i = 0; i < lastindex; i++)
            {
                sum = sum + _values[i];
            }
            return sum;
        }
    }
}
