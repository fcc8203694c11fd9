/*
 * Holds a queue of RangeHolder items and, as they are released in order, groups the plain ranges
 * that fall between successive min-max marker items. Each min-max item after the first closes the
 * current RangeSequence, may remove collected ranges from its affected start, and puts its results
 * on the finished and closed queues. The closed range also starts a RangePairTracker, whose
 * Delayed event fills the received queue. Callers add items, release them with RemoveFirst,
 * FlushAll or Finish, and drain the three queues themselves.
 */
using System;
using System.Collections.Generic;
using System.Collections;
using System.Linq;

using Lorvitor.ComponentModel;
using Lorvitor.SystemUtilities;


internal sealed class RangeTracker : IEnumerable<RangeHolder>
{
    /// <summary>
    /// Taken from maximumDistanceFactor and passed unchanged to every RangeSequence.
    /// </summary>
    private readonly double windowSize;
    private readonly List<RangeHolder> items;
    /// <summary>
    /// Null until the first min-max item is processed.
    /// </summary>
    private RangeSequence currentRange;
    /// <summary>
    /// Plain ranges released since the last min-max item; cleared whenever a min-max item is
    /// processed.
    /// </summary>
    private readonly List<DataIndexRange<double>> completedRanges;
    private readonly RangePairTracker rangeNotifier;
    private Queue<DataIndexRange<double>> finishedRanges;
    private Queue<DataIndexRange<double>> closedRanges;
    private Queue<DataIndexRange<double>> receivedRanges;

    public RangeTracker(double maximumDistanceFactor)
    {
        this.windowSize = maximumDistanceFactor;
        this.items = new List<RangeHolder>();
        this.completedRanges = new List<DataIndexRange<double>>();
        this.rangeNotifier = new RangePairTracker();
        this.rangeNotifier.Delayed += new EventHandler<EventArgs<DataIndexRange<double>>>(this.OnRangeFound);

        this.SetReceivedRanges(new Queue<DataIndexRange<double>>());
        this.SetClosedRanges(new Queue<DataIndexRange<double>>());
        this.SetFinishedRanges(new Queue<DataIndexRange<double>>());
    }

    public Queue<DataIndexRange<double>> GetFinishedRanges()
    {
        return this.finishedRanges;
    }

    private void SetFinishedRanges(Queue<DataIndexRange<double>> value)
    {
        this.finishedRanges = value;
    }

    public Queue<DataIndexRange<double>> GetClosedRanges()
    {
        return this.closedRanges;
    }

    private void SetClosedRanges(Queue<DataIndexRange<double>> value)
    {
        this.closedRanges = value;
    }

    public Queue<DataIndexRange<double>> GetReceivedRanges()
    {
        return this.receivedRanges;
    }

    private void SetReceivedRanges(Queue<DataIndexRange<double>> value)
    {
        this.receivedRanges = value;
    }

    public void AddItem(RangeHolder item)
    {
        this.items.Add(item);
    }

    /// <summary>
    /// Processes the item before removing it; the list must not be empty, because items[0] throws
    /// otherwise.
    /// </summary>
    public void RemoveFirst()
    {
        this.ProcessItem(this.items[0]);
        this.items.RemoveAt(0);
    }

    public void FlushAll()
    {
        foreach (RangeHolder item in this.items)
        {
            this.ProcessItem(item);
        }

        this.items.Clear();
    }

    /// <summary>
    /// Processes every held item in order, then resets the notifier.
    /// </summary>
    public void Finish(int index)
    {
        this.FlushAll();
        if (this.rangeNotifier != null)
        {
            this.rangeNotifier.Reset();
        }
    }

    public RangeHolder First()
    {
        if (this.items.Count == 0)
        {
            return null;
        }

        return this.items[0];
    }

    public RangeHolder Last()
    {
        if (this.items.Count == 0)
        {
            return null;
        }

        return this.items[this.items.Count - 1];
    }

    public bool HasItems()
    {
        return this.items.Count > 0;
    }

    /// <summary>
    /// Yields items from newest to oldest lazily, reading them by index at each step.
    /// </summary>
    public IEnumerable<RangeHolder> Reversed()
    {
        for (int index = this.items.Count - 1; index >= 0; index--)
        {
            yield return this.items[index];
        }
    }

    /// <summary>
    /// Closes currentRange: its removed marker, if any, goes to the finished queue, and its created
    /// range goes to the closed queue and to the notifier.
    /// </summary>
    private void RollRange()
    {
        if (this.currentRange.MarkerRemoved != null)
        {
            this.GetFinishedRanges().Enqueue(this.currentRange.MarkerRemoved);
        }
        DataIndexRange<double> alarmCountRange = this.currentRange.MarkerCreated;
        this.GetClosedRanges().Enqueue(alarmCountRange);
        this.rangeNotifier.Initialize(alarmCountRange);
    }

    public IEnumerator<RangeHolder> GetEnumerator()
    {
        return GetItemEnumerator();
    }

    IEnumerator IEnumerable.GetEnumerator()
    {
        return GetItemEnumerator();
    }

    /// <summary>
    /// The first min-max item only opens a sequence, so ranges gathered before it are discarded and
    /// nothing is queued. Every later min-max item closes the previous sequence through RollRange
    /// before opening a new one from its own range.
    /// </summary>
    private void ProcessItem(RangeHolder item)
    {
        if (item.IsMinMaxMarker())
        {
            if (this.currentRange == null)
            {
                this.currentRange = new RangeSequence(this.windowSize, item.Range);
            }
            else
            {
                Range affectedNewMarkerRange = this.currentRange.GetAffectedIndexRange(this.completedRanges, item.Range);
                // A negative Start means no collected range is affected, so none are removed.
                if (affectedNewMarkerRange.Start >= 0)
                {
                    this.currentRange.RemoveMarkersFrom(this.completedRanges, (int)affectedNewMarkerRange.Start);
                }
                this.RollRange();

                this.currentRange = new RangeSequence(this.windowSize, item.Range);
                if (affectedNewMarkerRange.Stop < this.completedRanges.Count)
                {
                    this.currentRange.GetAffectedIndexRange(this.completedRanges, (int)affectedNewMarkerRange.Stop);
                }
            }

            // Clearing here makes the next sequence's collection start empty.
            this.completedRanges.Clear();
        }
        else
        {
            this.completedRanges.Add(item.Range);
        }
    }

    /// <summary>
    /// Stores each range the notifier delays so that callers can dequeue it.
    /// </summary>
    private void OnRangeFound(object sender, EventArgs<DataIndexRange<double>> arguments)
    {
        this.GetReceivedRanges().Enqueue(arguments.Data);
    }

    private IEnumerator<RangeHolder> GetItemEnumerator()
    {
        return this.items.GetEnumerator();
    }
}
