/*
 * Declares two range types: an accumulator seeded with one range, and a tracker holding two
 * accumulators and a range handler.
 */
using System;
using System.Collections.Generic;
using Lorvitor.ComponentModel;
using Lorvitor.SystemUtilities;

internal sealed partial class RangeAccumulator
{
    private List<DataIndexRange<double>> ranges;
    private bool isHigh;
    private int count;
    private double limit;

    public RangeAccumulator(DataIndexRange<double> range)
    {
        // The limit starts unbounded.
        SetLimit(double.PositiveInfinity);
        ranges = new List<DataIndexRange<double>>();
        // Only a value strictly above 0.9 marks the accumulator high.
        if (range.Value > 0.9)
        {
            isHigh = true;
        }
        ranges.Add(range);
    }
}

internal sealed partial class RangePairTracker
{
    private EventHandler<EventArgs<DataIndexRange<double>>> rangeFound;
    private RangeAccumulator firstAccumulator;
    private RangeAccumulator secondAccumulator;

    public RangePairTracker()
    {
    }
}
