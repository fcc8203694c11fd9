/*
 * Groups incoming ranges into runs of high values and reports a run when it ends. A run starts at
 * a value of 0.8 or more and then uses the threshold the run itself supplies. One low sample after
 * at least three entries is held as pending and merged back if the next sample is high again. A
 * second low sample ends the run and reports it.
 */
using System;
using BraneRix.ComponentModel;

sealed class RangeThresholdTracker
{
    EventHandler<EventArgs<DataIndexRange<double>>> rangeDetected;
    ValueRunTracker currentRun;
    ValueRunTracker pendingRun;

    public RangeThresholdTracker()
    {
    }

    internal void AddRangeHandler(EventHandler<EventArgs<DataIndexRange<double>>> handler)
    {
        EventHandler<EventArgs<DataIndexRange<double>>> temp = rangeDetected;
        EventHandler<EventArgs<DataIndexRange<double>>> undone;
        do
        {
            undone = temp;
            EventHandler<EventArgs<DataIndexRange<double>>> target = (EventHandler<EventArgs<DataIndexRange<double>>>)Delegate.Combine(undone, handler);
            temp = System.Threading.Interlocked.CompareExchange<EventHandler<EventArgs<DataIndexRange<double>>>>(ref this.rangeDetected, target, undone);
        } while (temp != undone);
    }

    internal void RemoveRangeHandler(EventHandler<EventArgs<DataIndexRange<double>>> handler)
    {
        EventHandler<EventArgs<DataIndexRange<double>>> temp = rangeDetected;
        EventHandler<EventArgs<DataIndexRange<double>>> undone;
        do
        {
            undone = temp;
            EventHandler<EventArgs<DataIndexRange<double>>> target = (EventHandler<EventArgs<DataIndexRange<double>>>)Delegate.Remove(undone, handler);
            temp = System.Threading.Interlocked.CompareExchange<EventHandler<EventArgs<DataIndexRange<double>>>>(ref this.rangeDetected, target, undone);
        } while (temp != undone);
    }

    public void ProcessSample(DataIndexRange<double> range)
    {
        // With no open run the entry threshold is 0.8: a value of 0.85 starts a run, while 0.79
        // only clears state.
        double threshold = currentRun == null ? 0.8 : currentRun.GetThreshold();
        if (range.Value >= threshold)
        {
            if (currentRun == null)
            {
                currentRun = new ValueRunTracker(range);
                return;
            }
            // A single low sample followed by a high one is absorbed into the run rather than
            // breaking it.
            if (pendingRun != null)
            {
                currentRun.MergeFrom(pendingRun);
                pendingRun = null;
            }
            currentRun.Add(range);
            return;
        }

        // A low sample that arrives while the run has fewer than three entries discards the run
        // along with any pending state.
        if (HasMinimumCount())
        {
            if (pendingRun != null)
            {
                RaiseRangeDetected();
                currentRun = null;
                pendingRun = null;
                return;
            }
            pendingRun = new ValueRunTracker(range);
            return;
        }

        currentRun = null;
        pendingRun = null;
    }

    void RaiseRangeDetected()
    {
        if (rangeDetected != null && currentRun != null)
        {
            // The count is checked again after trimming, so a run left with fewer than three
            // entries is not reported.
            currentRun.TrimTrailing();
            if (HasMinimumCount())
                rangeDetected(this, new EventArgs<DataIndexRange<double>>(currentRun.ToRange()));
        }
    }

    bool HasMinimumCount()
    {
        return currentRun != null && !(currentRun.GetCount() < 3);
    }

    /// <summary>
    /// Call this at the end of input to report an open run. It also resets the state so the tracker
    /// can be reused.
    /// </summary>
    public void Flush()
    {
        RaiseRangeDetected();
        currentRun = null;
        pendingRun = null;
    }
}
