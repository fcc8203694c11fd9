// Written from its callers: the rest of RangeAccumulator, a run of Cheyne-Stokes cycle
// scores that RangePairTracker grows while the scores stay above the run's threshold (ValueRunTracker
// is the same run under the older model).
using System.Linq;
using Lorvitor.ComponentModel;

internal sealed partial class RangeAccumulator
{
    private void SetLimit(double value)
    {
        limit = value;
    }

    /// <summary>
    /// 0.9 until a score above 0.9 has joined the run, then 0.8, 0.75 and 0.7 as the run grows.
    /// </summary>
    public double GetThreshold()
    {
        if (!isHigh)
        {
            return 0.9;
        }
        if (count < 4)
        {
            return 0.8;
        }
        if (count < 6)
        {
            return 0.75;
        }
        return 0.7;
    }

    public int GetCount()
    {
        return ranges.Count;
    }

    public void Add(DataIndexRange<double> range)
    {
        if (range.Value < limit)
        {
            SetLimit(range.Value);
        }
        if (range.Value > 0.9)
        {
            isHigh = true;
        }
        count += 1;
        ranges.Add(range);
    }

    /// <summary>
    /// Drops trailing scores below 0.8, so the run ends on a good cycle.
    /// </summary>
    public void TrimTrailing()
    {
        while (ranges.Count > 0 && ranges.Last().Value < 0.8)
        {
            ranges.RemoveAt(ranges.Count - 1);
        }
    }

    public DataIndexRange<double> ToRange()
    {
        return new DataIndexRange<double>(1, ranges.First().FirstIndex, ranges.Last().LastIndex);
    }

    public void MergeFrom(RangeAccumulator other)
    {
        foreach (DataIndexRange<double> range in other.ranges)
        {
            Add(range);
        }
    }
}
