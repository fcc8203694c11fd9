/*
 * Holds one or more index ranges, each with a value, and derives a sample count, a peak-to-peak
 * size and positions from them. FirstIndex and LastIndex read the first and last array entries, so
 * parts are expected in index order, and an empty array makes both throw.
 */
using BraneRix.ComponentModel;

namespace BraneRix.DetectorLibrary.Components
{
    public class XpneaInput
    {
        private DataIndexRange<double>[] _parts;
        
        public XpneaInput(XpneaInput src)
        {
            // Shares the source's array rather than copying it.
            _parts = src._parts;
        }

        public XpneaInput(params DataIndexRange<double>[] parts)
        {
            _parts = parts;
        }

        public int Count
        {
            get
            {
                int cnt = 0;
                foreach(var range in _parts)
                {
                    cnt += range.Count;
                }
                return cnt;
            }
        }
        public double PeakToPeak
        {
            get
            {
                // Both bounds start at 0, so parts valued 3 and 5 give 5 - 0 = 5, and parts valued
                // -2 and 4 give 6.
                double max = 0.0;
                double min = 0.0;
                foreach (DataIndexRange<double> range in _parts)
                {
                    if (range.Value > max)
                    {
                        max = range.Value;
                    }
                    else if (range.Value < min)
                    {
                        min = range.Value;
                    }
                }
                return max - min;
            }
        }
        public int StartOfLastExhalationIndex
        {
            get
            {
                // The loop runs from the last part back to the first and overwrites startOfLast at
                // each match, so it ends on the lowest-index part whose Value is below zero. If no
                // part matches, the index just after the input is returned.
                DataIndexRange<double> startOfLast = null;
                var offset = _parts.Length - 1;
                for (int i = offset; i >= 0; i--)
                {
                    DataIndexRange<double> range = _parts[i];
                    if (IsPositive(range))
                    {
                        startOfLast = range;
                    }
                }
                if (startOfLast == null)
                {
                    return LastIndex + 1;
                }
                else
                {
                    return startOfLast.FirstIndex;
                }
            }
        }
        public int FirstIndex
        {
            get
            {
                return _parts[0].FirstIndex;
            }
        }
        public int LastIndex
        {
            get
            {
                return _parts[_parts.Length - 1].LastIndex;
            }
        }

        /// <summary>
        /// True when the part's Value is below zero.
        /// </summary>
        private bool IsPositive(DataIndexRange<double> range)
        {
            return range.Value < 0.0;
        }
    }
}
