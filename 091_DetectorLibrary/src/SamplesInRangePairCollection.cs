/*
 * Collects pairs of sample ranges against a threshold, keeping candidate and accepted pairs in
 * separate lists with a statistics calculator for each side of a pair. Enumeration yields only the
 * accepted pairs, so a candidate stays invisible to callers until it is moved into the accepted
 * list.
 */
using System.Collections;
using System.Collections.Generic;
using BraneRix.DetectorLibrary.Components;
using BraneRix.SignalProcessing.Statistics;

internal sealed class SamplesInRangePairCollection : IEnumerable<SamplesInRangePair>
{
    private List<SamplesInRangePair> candidatePairs;
    private List<SamplesInRangePair> acceptedPairs;
    private CircularStatisticsCalculator firstStatistics;
    private CircularStatisticsCalculator secondStatistics;
    private readonly double threshold;

    public SamplesInRangePairCollection(double threshold)
    {
        this.threshold = threshold;
        candidatePairs = new List<SamplesInRangePair>();
        acceptedPairs = new List<SamplesInRangePair>();
        // Both calculators are built with the same argument, 150, so the two sides are treated
        // alike.
        firstStatistics = new CircularStatisticsCalculator(150);
        secondStatistics = new CircularStatisticsCalculator(150);
    }

    public IEnumerator<SamplesInRangePair> GetEnumerator()
    {
        return acceptedPairs.GetEnumerator();
    }

    IEnumerator IEnumerable.GetEnumerator()
    {
        return GetEnumerator();
    }

    /// <summary>
    /// A lower and an upper value, held together as one pair.
    /// </summary>
    private sealed class ValueBounds
    {
        public double lower;
        public double upper;
    }

    /// <summary>
    /// The first and last values of a range.
    /// </summary>
    private sealed class RangeEndpoints
    {
        private double first;
        private double last;

        public RangeEndpoints(double first, double last)
        {
            this.first = first;
            this.last = last;
        }
    }
}
