/*
 * Buffers SelectedRange segments and, when they are flushed, groups the unselected ranges lying
 * between selected ones into RangeCollection windows, each built around a selected range. A window
 * is emitted only when the next selected range arrives. Its central range goes to the emitted
 * queue. Its FindCheyneStokesRange result goes to the closed queue and to a RangeThresholdTracker,
 * whose raised ranges land in the pending queue. Callers add segments with AddSegment, drive
 * processing with FlushFirst, FlushAll or Complete, and drain the three queues through their
 * getters.
 */
using BraneRix.ComponentModel;
using System;
using System.Collections;
using System.Collections.Generic;

internal sealed partial class ReverseItemSequence : IEnumerable<SelectedRange>, System.Collections.IEnumerable
{
    private readonly double m_samplingRate;
    /// <summary>
    /// Segments added but not yet flushed, in arrival order.
    /// </summary>
    private List<SelectedRange> m_amplitudesCollection;
    /// <summary>
    /// Window currently being built; null until the first selected range is flushed.
    /// </summary>
    private RangeCollection m_coalescedIndexRange;
    private RangeThresholdTracker m_minimumIndexTracker;
    /// <summary>
    /// Unselected ranges seen since the last selected one; cleared each time a selected range is
    /// processed.
    /// </summary>
    private List<BraneRix.ComponentModel.DataIndexRange<double>> m_rangeCollection;

    private Queue<BraneRix.ComponentModel.DataIndexRange<double>> m_coalescedIndicesStartQueue;
    private Queue<BraneRix.ComponentModel.DataIndexRange<double>> m_coalescedIndicesStopQueue;
    private Queue<BraneRix.ComponentModel.DataIndexRange<double>> m_coalescedIndicesIntermittentQueue;

    public ReverseItemSequence(double samplingRate)
    {
        this.m_samplingRate = samplingRate;
        this.m_amplitudesCollection = new List<SelectedRange>();
        this.m_rangeCollection = new List<BraneRix.ComponentModel.DataIndexRange<double>>();
        this.m_minimumIndexTracker = new RangeThresholdTracker();
        RangeThresholdTracker rm = this.m_minimumIndexTracker;
        // The handler looks up the pending queue when it fires, not now, so creating that queue a
        // few lines below is in time as long as the tracker raises nothing during construction.
        rm.AddRangeHandler((sender, a) => GetPendingEvents().Enqueue(a.Data));

        this.SetEmittedRanges(new Queue<DataIndexRange<double>>());
        this.SetClosedRanges(new Queue<DataIndexRange<double>>());
        this.SetPendingEvents(new Queue<DataIndexRange<double>>());
    }

    /// <summary>
    /// Returns the queue object itself, so callers dequeue from it directly.
    /// </summary>
    public Queue<BraneRix.ComponentModel.DataIndexRange<double>> GetEmittedRanges()
    {
        return m_coalescedIndicesStartQueue;
    }

    private void SetEmittedRanges(Queue<BraneRix.ComponentModel.DataIndexRange<double>> value)
    {
        m_coalescedIndicesStartQueue = value;
    }

    public Queue<BraneRix.ComponentModel.DataIndexRange<double>> GetClosedRanges()
    {
        return m_coalescedIndicesStopQueue;
    }

    private void SetClosedRanges(Queue<BraneRix.ComponentModel.DataIndexRange<double>> value)
    {
        m_coalescedIndicesStopQueue = value;
    }

    public Queue<BraneRix.ComponentModel.DataIndexRange<double>> GetPendingEvents()
    {
        return m_coalescedIndicesIntermittentQueue;
    }

    private void SetPendingEvents(Queue<BraneRix.ComponentModel.DataIndexRange<double>> value)
    {
        m_coalescedIndicesIntermittentQueue = value;
    }

    /// <summary>
    /// Only buffers the segment; no coalescing happens until a flush.
    /// </summary>
    public void AddSegment(SelectedRange amplitudes)
    {
        m_amplitudesCollection.Add(amplitudes);
    }

    /// <summary>
    /// An unselected range only joins the buffer. For a selected range, the first one opens a
    /// window. A later one is split against the buffer with FindSplitRange, and the old window
    /// receives the buffer and the split Start through SetTrailingRanges. The old window is then
    /// emitted, and a new window opens on the selected range and receives the buffer and Stop
    /// through SetLeadingRanges.
    /// </summary>
    private void CoalesceIndices(SelectedRange quarterSineWave)
    {
        if (quarterSineWave.IsSelected())
        {
            if (m_coalescedIndexRange == null)
            {
                m_coalescedIndexRange = new RangeCollection(m_samplingRate, quarterSineWave.GetRange());
            }
            else // Cleanup.
            {
                BraneRix.ComponentModel.Range overlapIndicesToCoalescedWindow = m_coalescedIndexRange.FindSplitRange(m_rangeCollection, quarterSineWave.GetRange());

                // A negative Start skips the trailing hand-off; the value is truncated to an int
                // index.
                if (overlapIndicesToCoalescedWindow.Start >= 0)
                {
                    m_coalescedIndexRange.SetTrailingRanges(m_rangeCollection, (int)overlapIndicesToCoalescedWindow.Start);
                }

                // Must run before the window is replaced below, or the old window would never be
                // emitted.
                CoalesceCurrentIndex();

                // Second cleanup.
                m_coalescedIndexRange = new RangeCollection(m_samplingRate, quarterSineWave.GetRange());

                // A Stop equal to or past the buffer count gives the new window no leading ranges.
                if (overlapIndicesToCoalescedWindow.Stop < m_rangeCollection.Count)
                {
                    m_coalescedIndexRange.SetLeadingRanges(m_rangeCollection, (int)overlapIndicesToCoalescedWindow.Stop);
                }

            }
            // Runs for the first selected range too, so unselected ranges buffered before it are
            // discarded.
            m_rangeCollection.Clear();
        }
        else
        {
            m_rangeCollection.Add(quarterSineWave.GetRange());
        }
    }

    public void FlushFirst()
    {
        // Throws ArgumentOutOfRangeException when nothing is buffered; check HasSegments first.
        CoalesceIndices(m_amplitudesCollection[0]); // Read.
        m_amplitudesCollection.RemoveAt(0); // Remove
    }

    public void FlushAll()
    {
        // Segments are coalesced in arrival order; the list is cleared only afterwards so it is
        // not modified while being enumerated.
        foreach (SelectedRange amplitudes in m_amplitudesCollection)
        {
            CoalesceIndices(amplitudes); // Read.
        }
        m_amplitudesCollection.Clear(); // Remove
    }

    public void Complete()
    {
        // Flushing first lets windows closed by the remaining segments reach the tracker before
        // its Flush, which may push more ranges into the pending queue.
        this.FlushAll(); ;
        if (m_minimumIndexTracker != null)
        {
            m_minimumIndexTracker.Flush();
        }
    }

    public SelectedRange FirstSegment()
    {
        if (m_amplitudesCollection.Count != 0)
        {
            return m_amplitudesCollection[0];
        }
        return null;
    }

    public SelectedRange LastSegment()
    {
        if (m_amplitudesCollection.Count != 0)
        {
            return m_amplitudesCollection[m_amplitudesCollection.Count - 1];
        }
        return null;
    }

    public bool HasSegments()
    {
        return m_amplitudesCollection.Count > 0;
    }

    /// <summary>
    /// Reads Count on each step, unlike GetEnumerator, so segments added during iteration are also
    /// yielded instead of causing an InvalidOperationException.
    /// </summary>
    public IEnumerable<SelectedRange> AsEnumerable()
    {
        for (int i = 0; i < m_amplitudesCollection.Count; ++i)
        {
            yield return m_amplitudesCollection[i];
        }
    }

    private void CoalesceCurrentIndex()
    {
        // A null central range adds nothing to the emitted queue.
        if (m_coalescedIndexRange.GetCentralRange() != null)
        {
            // Start.
            this.m_coalescedIndicesStartQueue.Enqueue(m_coalescedIndexRange.GetCentralRange());
        }
        // Stop.
        BraneRix.ComponentModel.DataIndexRange<double> currentRange = m_coalescedIndexRange.FindCheyneStokesRange();
        // The closed queue receives a range on every call, and the same range is then fed to the
        // tracker, whose handler may enqueue into the pending queue.
        this.m_coalescedIndicesStopQueue.Enqueue(currentRange);
        m_minimumIndexTracker.ProcessSample(currentRange);
    }

    #region Enumerator support.

    public IEnumerator<SelectedRange> GetEnumerator()
    {
        return m_amplitudesCollection.GetEnumerator();
    }

    #region nongenerics

    System.Collections.IEnumerator System.Collections.IEnumerable.GetEnumerator()
    {
        return this.GetEnumerator();
    }

    #endregion

    #endregion
}
