/*
 * XpneaDetector is the single-threshold counterpart of the dual detector, with an added minimum on
 * the candidate's period. RangeCollection holds ordered leading ranges, one central range and
 * trailing ranges, and enumerates them in that order. That enumeration order defines the list
 * positions used when locating a Cheyne-Stokes span and when choosing split points by index gaps.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using Lorvitor.ComponentModel;
using BraneRix.DetectorLibrary.Components;

#region Xpnea Reference Algorithms

sealed class XpneaDetector
{
    readonly double ratio;
    TimeSpan optimalDisplay;
    TimeSpan optimalPeriod;
    TimeSpan maximumDisplay;
    readonly PositionToTimeDelegate positionToTime;
    XpneaCandidate xpneaCandidate;
    EventHandler<XpneaEventArgs> xpneaDetected;

    public XpneaDetector(
        double xpneaMinimalRatio, 
        TimeSpan optimalDisplay, 
        TimeSpan maximumDisplay, 
        XpneaReferenceProcessor processor, 
        PositionToTimeDelegate positionToTime)
    {
        this.ratio = 1 - xpneaMinimalRatio;
        this.optimalDisplay = optimalDisplay;
        // The period minimum is 60% of the display minimum: a 10 s optimal display gives 6 s.
        this.optimalPeriod = TimeSpan.FromSeconds(0.6 * this.optimalDisplay.TotalSeconds);
        this.maximumDisplay = maximumDisplay;
        processor.XpneaInputFound += InputFound;
        processor.Finalized += Finalized;
        this.positionToTime = positionToTime;
    }

    public void AddXpneaHandler(EventHandler<XpneaEventArgs> handler)
    {
        EventHandler<XpneaEventArgs> temp = xpneaDetected;
        EventHandler<XpneaEventArgs> undone;
        do
        {
            undone = temp;
            EventHandler<XpneaEventArgs> target = (EventHandler<XpneaEventArgs>)Delegate.Combine(undone, handler);
            temp = System.Threading.Interlocked.CompareExchange<EventHandler<XpneaEventArgs>>(ref this.xpneaDetected, target, undone);
        } while (temp != undone);
    }

    public void RemoveXpneaHandler(EventHandler<XpneaEventArgs> handler)
    {
        EventHandler<XpneaEventArgs> temp = xpneaDetected;
        EventHandler<XpneaEventArgs> undone;
        do
        {
            undone = temp;
            EventHandler<XpneaEventArgs> target = (EventHandler<XpneaEventArgs>)Delegate.Remove(undone, handler);
            temp = System.Threading.Interlocked.CompareExchange<EventHandler<XpneaEventArgs>>(ref this.xpneaDetected, target, undone);
        } while (temp != undone);
    }

    void Finalized(object sender, EventArgs e)
    {
        Calculate();
    }

    void InputFound(object sender, XpneaReferenceInputEventArgs e)
    {
        if (xpneaCandidate == null || e.Input.Ratio > ratio)
        {
            Calculate();
            xpneaCandidate = new XpneaCandidate(e.Input);
        }
        else
        {
            xpneaCandidate.AddContent(e.Input);
        }
    }

    void Calculate()
    {
        // Report the candidate as an xpnea when it qualifies, then drop it.
        if (xpneaCandidate != null && xpneaCandidate.HasContent && xpneaDetected != null)
        {
            Apnea2 xpnea = xpneaCandidate.ToXpnea(positionToTime);
            // All three checks must pass. With a 10 s optimum and a 120 s maximum, a 12 s display
            // with a 5 s period is rejected because 5 s is below the 6 s minimum.
            if (xpnea.Display.Duration >= optimalDisplay && 
                xpnea.Period.Duration >= optimalPeriod &&
                xpnea.Display.Duration <= maximumDisplay)
                xpneaDetected(this, new XpneaEventArgs(xpnea));
        }

        xpneaCandidate = null;
    }
}

/// <summary>
/// The central range is always set at construction. The leading and trailing sets stay null until
/// they are assigned.
/// </summary>
sealed class RangeCollection : IEnumerable<DataIndexRange<double>>
{
    List<DataIndexRange<double>> hyperpneaSet;
    List<DataIndexRange<double>> apneSet;
    readonly int reduction;
    readonly double optimalRatio;
    DataIndexRange<double> centralRange;

    public RangeCollection(double optimalRatio, DataIndexRange<double> firstRespirationEntry)
    {
        this.optimalRatio = optimalRatio;
        // The gap limit is 10 × optimalRatio, truncated: 0.5 gives 5. IsDistant compares index
        // gaps against it.
        this.reduction = (int)(10 * optimalRatio);
        SetCentralRange(firstRespirationEntry);
    }

    public DataIndexRange<double> GetCentralRange()
    {
        return centralRange;
    }

    void SetCentralRange(DataIndexRange<double> range)
    {
        centralRange = range;
    }

    /// <summary>
    /// The calculator's result indexes positions in the enumerated list, and these are mapped back
    /// to data indexes. A null result spans the whole list with value -1. A negative value also
    /// spans the whole list but keeps that value.
    /// </summary>
    internal DataIndexRange<double> FindCheyneStokesRange()
    {
        IList<DataIndexRange<double>> list = ToList();
        DataIndexRange<double> optimum = new CheyneStokesCalculator(optimalRatio).Optimize(list);
        if (optimum == null)
            return new DataIndexRange<double>(-1, list.First().FirstIndex, list.Last().LastIndex);

        if (optimum.Value < 0)
            return new DataIndexRange<double>(optimum.Value, list.First().FirstIndex, list.Last().LastIndex);

        return new DataIndexRange<double>(optimum.Value, list[optimum.FirstIndex].FirstIndex, list[optimum.LastIndex].LastIndex);
    }

    /// <summary>
    /// Splits at the midpoint between the central range's end and the input's start. For example,
    /// 100 and 140 give 120. tempMin is the last index of the chain of close ranges that starts
    /// near the central range and lies before the midpoint, or -1. maxIndex is the first index of
    /// the close chain ending near the input, kept above tempMin and 0, or list.Count.
    /// </summary>
    internal Range FindSplitRange(IList<DataIndexRange<double>> list, DataIndexRange<double> input)
    {
        int maxIndex = list.Count;

        int position = GetCentralRange().LastIndex;
        int desired = input.FirstIndex;
        int midPosition = (position + desired)/2;

        int tempMin = -1;

        if (list.Count >= 1)
        {
            if (!IsDistant(GetCentralRange(), list[0]) && list[0].LastIndex < midPosition)
            {
                for (tempMin = 0; tempMin < list.Count - 1; tempMin++)
                {
                    if (IsDistant(list[tempMin], list[tempMin + 1]) || list[tempMin + 1].FirstIndex > midPosition)
                        break;
                }
            }

            if (tempMin < list.Count - 1 && !IsDistant(list[list.Count - 1], input))
            {
                for (int tempMax = list.Count - 1; tempMax > tempMin && tempMax > 0; tempMax--)
                {
                    maxIndex = tempMax;
                    if (IsDistant(list[tempMax - 1], list[tempMax]))
                        break;
                }
            }

        }

        return new Range(tempMin, maxIndex);
    }

    /// <summary>
    /// Measures the gap from i1's last index to i2's first index. With a limit of 5, ranges ending
    /// at 20 and starting at 24 have a gap of 4 and are not distant.
    /// </summary>
    bool IsDistant(DataIndexRange<double> i1, DataIndexRange<double> i2)
    {
        return i2.FirstIndex - i1.LastIndex >= reduction;
    }

    /// <summary>
    /// Lookup order is leading set first, then the central range, then the trailing set;
    /// GetLastRange checks them in reverse.
    /// </summary>
    internal DataIndexRange<double> GetFirstRange()
    {
        if (hyperpneaSet != null)
            return hyperpneaSet[0];
        if (GetCentralRange() != null)
            return GetCentralRange();
        if (apneSet != null)
            return apneSet[0];
        return null;
    }

    internal DataIndexRange<double> GetLastRange()
    {
        if (apneSet != null)
            return apneSet[apneSet.Count - 1];
        if (GetCentralRange() != null)
            return GetCentralRange();
        if (hyperpneaSet != null)
            return hyperpneaSet[hyperpneaSet.Count - 1];
        return null;
    }

    /// <summary>
    /// Spans from the first range's start to the last range's end, and takes its value from the
    /// central range, or -1 if there is none.
    /// </summary>
    internal DataIndexRange<double> GetOverallRange()
    {
        DataIndexRange<double> first = GetFirstRange();
        if (first == null)
            return null;
        DataIndexRange<double> last = GetLastRange();
        double value = GetCentralRange() != null ? GetCentralRange().Value : -1;
        return new DataIndexRange<double>(value, first.FirstIndex, last.LastIndex);
    }

    /// <summary>
    /// Replaces any earlier leading set with the entries of list from startIndex to the end.
    /// </summary>
    internal void SetLeadingRanges(List<DataIndexRange<double>> list, int startIndex)
    {
        hyperpneaSet = new List<DataIndexRange<double>>();
        for (int i = startIndex; i < list.Count; i++)
        {
            hyperpneaSet.Add(list[i]);
        }
    }

    /// <summary>
    /// Replaces any earlier trailing set with the entries from 0 up to and including lastIndex.
    /// </summary>
    internal void SetTrailingRanges(List<DataIndexRange<double>> list, int lastIndex)
    {
        apneSet = new List<DataIndexRange<double>>();
        for (int i = 0; i <= lastIndex; i++)
        {
            apneSet.Add(list[i]);
        }
    }

    IList<DataIndexRange<double>> ToList()
    {
        return new List<DataIndexRange<double>>(this);
    }

    /// <summary>
    /// Yields the leading set, then the central range, then the trailing set. FindCheyneStokesRange
    /// relies on this order for its list positions.
    /// </summary>
    public IEnumerator<DataIndexRange<double>> GetEnumerator()
    {
        if (hyperpneaSet != null)
            foreach (var item in hyperpneaSet)
                yield return item;

        if (GetCentralRange() != null)
            yield return GetCentralRange();

        if (apneSet != null)
            foreach (var item in apneSet)
                yield return item;
    }

    IEnumerator IEnumerable.GetEnumerator()
    {
        return GetEnumerator();
    }
}
#endregion
