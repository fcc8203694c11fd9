/*
 * Wraps an ordered array of valued index ranges and derives totals from it: the summed count, the
 * peak-to-peak spread of the values, the outer indices, and where the last negative-valued part
 * begins.
 */
using Lorvitor.ComponentModel;

namespace BraneRix.DetectorLibrary.Components
{
    public class XpneaInput
    {
        DataIndexRange<double>[] content;

        public XpneaInput(XpneaInput src)
        {
            // Shares the source's array reference rather than copying its elements.
            content = src.content;
        }

        public XpneaInput(params DataIndexRange<double>[] parts)
        {
            content = parts;
        }

        public int Count
        {
            get
            {
                var count = 0;
                foreach (var part in content)
                {
                    count += part.Count;
                }
                return count;
            }
        }

        /// <summary>
        /// Both extremes start at 0, so 0 is always inside the spread. Values 3, -2 and 1 give 3 -
        /// (-2) = 5, while values 2 and 4 give 4. The else-if misses nothing, because any value
        /// above maxValue is also above 0 and therefore at least minValue. An empty array gives 0.
        /// </summary>
        public double PeakToPeak
        {
            get
            {
                double maxValue = 0;
                double minValue = 0;
                foreach (var part in content)
                {
                    if (part.Value > maxValue)
                    {
                        maxValue = part.Value;
                    }
                    else if (part.Value < minValue)
                    {
                        minValue = part.Value;
                    }
                }
                return maxValue - minValue;
            }
        }

        /// <summary>
        /// Searches from the last part backwards for a part with a negative value and returns its
        /// FirstIndex. If no part is negative, it returns one past LastIndex.
        /// </summary>
        public int StartOfLastExhalationIndex
        {
            get
            {
                DataIndexRange<double> lastExhalation = null;
                for (var i = content.Length - 1; i >= 0; i--)
                {
                    if (IsExhalation(content[i]))
                    {
                        lastExhalation = content[i];
                        break;
                    }
                }
                if (lastExhalation == null)
                {
                    // no exhalation before this in; last exhalation before this should be to the right of this
                    return LastIndex + 1;
                }
                return lastExhalation.FirstIndex;
            }
        }

        /// <summary>
        /// FirstIndex and LastIndex assume a non-empty array whose parts are in index order.
        /// </summary>
        public int FirstIndex
        {
            get { return content[0].FirstIndex; }
        }

        public int LastIndex
        {
            get { return content[content.Length - 1].LastIndex; }
        }

        bool IsExhalation(DataIndexRange<double> element)
        {
            return element.Value < 0;
        }
    }
}
