// Written from its callers: the rest of RangeSequence, the window of breaths around one local
// maximum (its current range) with the breaths before it (preceding) and after it (following). RangeTracker
// closes it when the next local maximum comes: MarkerRemoved is that maximum, MarkerCreated the best
// crescendo-decrescendo cycle CheyneStokesCalculator finds in the window (RangeCollection is the same
// window under the older model).
using System.Collections.Generic;
using System.Linq;
using BraneRix.DetectorLibrary.Components;
using Lorvitor.ComponentModel;

internal sealed partial class RangeSequence
{
    public DataIndexRange<double> MarkerRemoved
    {
        get { return CurrentRange(); }
    }

    /// <summary>
    /// The cycle's breaths with the calculator's score as value; -1 (or the negative rejection code) over the
    /// whole window when no cycle scores.
    /// </summary>
    public DataIndexRange<double> MarkerCreated
    {
        get
        {
            List<DataIndexRange<double>> list = this.ToList();
            DataIndexRange<double> optimum = new CheyneStokesCalculator(sampleRate).Optimize(list);
            if (optimum == null)
            {
                return new DataIndexRange<double>(-1, list.First().FirstIndex, list.Last().LastIndex);
            }
            if (optimum.Value < 0)
            {
                return new DataIndexRange<double>(optimum.Value, list.First().FirstIndex, list.Last().LastIndex);
            }
            return new DataIndexRange<double>(optimum.Value, list[optimum.FirstIndex].FirstIndex, list[optimum.LastIndex].LastIndex);
        }
    }

    public DataIndexRange<double> CurrentRange()
    {
        return currentRange;
    }

    private void AddRange(DataIndexRange<double> range)
    {
        currentRange = range;
    }

    /// <summary>
    /// Splits the breaths collected between this window's maximum and the next one (range): Start is the last
    /// of them that joins this window (before the midpoint, no gap of maximumCount or more), -1 if none; Stop
    /// the first that joins the next window, list.Count if none.
    /// </summary>
    public Range GetAffectedIndexRange(IList<DataIndexRange<double>> list, DataIndexRange<double> range)
    {
        int stop = list.Count;
        int midPosition = (CurrentRange().LastIndex + range.FirstIndex) / 2;
        int start = -1;

        if (list.Count >= 1)
        {
            if (!IsDistant(CurrentRange(), list[0]) && list[0].LastIndex < midPosition)
            {
                for (start = 0; start < list.Count - 1; start++)
                {
                    if (IsDistant(list[start], list[start + 1]) || list[start + 1].FirstIndex > midPosition)
                    {
                        break;
                    }
                }
            }

            if (start < list.Count - 1 && !IsDistant(list[list.Count - 1], range))
            {
                for (int index = list.Count - 1; index > start && index > 0; index--)
                {
                    stop = index;
                    if (IsDistant(list[index - 1], list[index]))
                    {
                        break;
                    }
                }
            }
        }

        return new Range(start, stop);
    }

    /// <summary>
    /// Takes list[startIndex..] as the breaths preceding the maximum.
    /// </summary>
    public void GetAffectedIndexRange(List<DataIndexRange<double>> list, int startIndex)
    {
        precedingRanges = new List<DataIndexRange<double>>();
        for (int index = startIndex; index < list.Count; index++)
        {
            precedingRanges.Add(list[index]);
        }
    }

    /// <summary>
    /// Takes list[0..lastIndex] as the breaths following the maximum.
    /// </summary>
    public void RemoveMarkersFrom(List<DataIndexRange<double>> list, int lastIndex)
    {
        followingRanges = new List<DataIndexRange<double>>();
        for (int index = 0; index <= lastIndex; index++)
        {
            followingRanges.Add(list[index]);
        }
    }

    private bool IsDistant(DataIndexRange<double> first, DataIndexRange<double> second)
    {
        return second.FirstIndex - first.LastIndex >= maximumCount;
    }
}
