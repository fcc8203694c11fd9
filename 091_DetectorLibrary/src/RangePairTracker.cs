// Written from its callers: the rest of RangePairTracker. RangeTracker hands it each closed
// crescendo-decrescendo cycle (Initialize) and it reports, through Delayed, runs of three or more well scored
// cycles in a row (one weaker cycle inside a run is tolerated) as periodic breathing; Reset reports the run
// still open at the end.
using System;
using Lorvitor.ComponentModel;
using Lorvitor.SystemUtilities;

internal sealed partial class RangePairTracker
{
    public event EventHandler<EventArgs<DataIndexRange<double>>> Delayed
    {
        add { rangeFound += value; }
        remove { rangeFound -= value; }
    }

    public void Initialize(DataIndexRange<double> range)
    {
        double threshold = firstAccumulator == null ? 0.8 : firstAccumulator.GetThreshold();
        if (range.Value >= threshold)
        {
            if (firstAccumulator == null)
            {
                firstAccumulator = new RangeAccumulator(range);
                return;
            }
            if (secondAccumulator != null)
            {
                firstAccumulator.MergeFrom(secondAccumulator);
                secondAccumulator = null;
            }
            firstAccumulator.Add(range);
            return;
        }

        if (HasMinimumCount())
        {
            if (secondAccumulator != null)
            {
                RaiseRangeFound();
                firstAccumulator = null;
                secondAccumulator = null;
                return;
            }
            secondAccumulator = new RangeAccumulator(range);
            return;
        }

        firstAccumulator = null;
        secondAccumulator = null;
    }

    public void Reset()
    {
        RaiseRangeFound();
        firstAccumulator = null;
        secondAccumulator = null;
    }

    private void RaiseRangeFound()
    {
        if (rangeFound != null && firstAccumulator != null)
        {
            firstAccumulator.TrimTrailing();
            if (HasMinimumCount())
            {
                rangeFound(this, new EventArgs<DataIndexRange<double>>(firstAccumulator.ToRange()));
            }
        }
    }

    private bool HasMinimumCount()
    {
        return firstAccumulator != null && firstAccumulator.GetCount() >= 3;
    }
}
