/*
 * Scores each incoming SamplesInRangePair and keeps the pairs whose score reaches an adaptive
 * threshold. The score is the absolute peak-to-peak value times a width-based weighting times the
 * pair's Weight. The threshold is the larger of the two running calculators' mean plus a tenth of
 * their SD, never below zero. Every score updates the calculator chosen by the pair's Sequence,
 * after the threshold is taken. Kept pairs have their First set transformed as is and their Second
 * negated, then are archived; enumeration yields the archive until ClearAccepted empties it.
 */
using System;
using System.Collections;
using System.Collections.Generic;

internal sealed partial class SamplePairSelector : IEnumerable<BraneRix.DetectorLibrary.Components.SamplesInRangePair>
{
    List<BraneRix.DetectorLibrary.Components.SamplesInRangePair> compliantSamplesCollection;
    List<BraneRix.DetectorLibrary.Components.SamplesInRangePair> archivedAcceptedSamplesCollection;
    BraneRix.SignalProcessing.Statistics.CircularStatisticsCalculator PosNegSeqRR95pCalculator;
    BraneRix.SignalProcessing.Statistics.CircularStatisticsCalculator NegPosSeqRR95pCalculator;
    /// <summary>
    /// Divisor for a pair's Width in DurationComponent, set from the constructor argument.
    /// </summary>
    readonly double TracheaChestRatioMin;

    public SamplePairSelector(double secondsOf100PercentCompliance)
    {
        TracheaChestRatioMin = secondsOf100PercentCompliance;
        compliantSamplesCollection = new List<BraneRix.DetectorLibrary.Components.SamplesInRangePair>();
        archivedAcceptedSamplesCollection = new List<BraneRix.DetectorLibrary.Components.SamplesInRangePair>();
        PosNegSeqRR95pCalculator = new BraneRix.SignalProcessing.Statistics.CircularStatisticsCalculator(150);
        NegPosSeqRR95pCalculator = new BraneRix.SignalProcessing.Statistics.CircularStatisticsCalculator(150);
    }

    public void ProcessPair(BraneRix.DetectorLibrary.Components.SamplesInRangePair currentCompliantSamples)
    {
        BraneRix.DetectorLibrary.Components.SamplesInRange.SampleConversionDelegate up = sample => (double)sample;
        BraneRix.DetectorLibrary.Components.SamplesInRange.SampleConversionDelegate down = sample => -(double)sample;

        // A PosNeg pair feeds NegPosSeqRR95pCalculator; any other sequence feeds
        // PosNegSeqRR95pCalculator.
        BraneRix.SignalProcessing.Statistics.CircularStatisticsCalculator currentSequenceTypePairCalculator = currentCompliantSamples.Sequence == BraneRix.DetectorLibrary.Components.SamplesInRangePair.Seq.PosNeg
            ? NegPosSeqRR95pCalculator
            : PosNegSeqRR95pCalculator;

        // Snapshot of both calculators' statistics taken before the current score is processed, so
        // a pair is judged only against earlier pairs.
        GaussianComponent[] circularStatistics = {
            new GaussianComponent(NegPosSeqRR95pCalculator.Mean, NegPosSeqRR95pCalculator.SD),
            new GaussianComponent(PosNegSeqRR95pCalculator.Mean, PosNegSeqRR95pCalculator.SD) 
        };

        double minimumWidthHeightSummationCirclularMean95pExpanded = MinimumWidthHeightSummationCircularMean(0.1, circularStatistics);

        double currentWidthHeightSummationCircularMean = WidthHeightSummation(currentCompliantSamples);

        currentSequenceTypePairCalculator.Process(currentWidthHeightSummationCircularMean);
        // A score equal to the threshold counts as accepted.
        if (currentWidthHeightSummationCircularMean >= minimumWidthHeightSummationCirclularMean95pExpanded)
        {
            // Runs only for accepted pairs: up passes each sample through as a double and down
            // negates it.
            currentCompliantSamples.First.Transform(up);
            currentCompliantSamples.Second.Transform(down);
            Archive(currentCompliantSamples);
        }
    }

    /// <summary>
    /// Starts from zero, so negative expanded means never lower the result. Example: mean 2 with SD
    /// 5 and margin 0.1 gives 2.5; if the other component is mean 3 with SD 0, the result is 3.
    /// </summary>
    private double MinimumWidthHeightSummationCircularMean(double marginFactor, GaussianComponent[] circStats)
    {
        double minimumWidthHeightSummationCircularMean = 0;
        foreach (GaussianComponent circStat in circStats)
        {
            double expandedMean = circStat.GetMean() + marginFactor * circStat.GetSD();
            if (expandedMean > minimumWidthHeightSummationCircularMean)
            {
                minimumWidthHeightSummationCircularMean = expandedMean;
            }
        }
        return minimumWidthHeightSummationCircularMean;
    }
    /// <summary>
    /// The pair passes through compliantSamplesCollection and is moved straight into the archive,
    /// leaving that list empty after each call.
    /// </summary>
    private void Archive(BraneRix.DetectorLibrary.Components.SamplesInRangePair pairOfRelatedSampleSets)
    {
        this.compliantSamplesCollection.Add(pairOfRelatedSampleSets);
        ArchiveAcceptedRanges();
    }

    private void ArchiveAcceptedRanges()
    {
        foreach(BraneRix.DetectorLibrary.Components.SamplesInRangePair compliantSamples in this.compliantSamplesCollection)
        {
            this.archivedAcceptedSamplesCollection.Add(compliantSamples);
        }
        this.compliantSamplesCollection.Clear();
    }

    /// <summary>
    /// Example: peak-to-peak −4, duration component 0.5 and Weight 2 give 4 × 0.5 × 2 = 4; a zero
    /// duration component makes the score zero whatever the amplitude.
    /// </summary>
    private double WidthHeightSummation(BraneRix.DetectorLibrary.Components.SamplesInRangePair pairOfRelatedSampleSets)
    {
        double durationComponent = DurationComponent(pairOfRelatedSampleSets);
        return System.Math.Abs(pairOfRelatedSampleSets.PeakToPeak()) * durationComponent * pairOfRelatedSampleSets.Weight;
    }
    
    /// <summary>
    /// Trapezoid over Width divided by TracheaChestRatioMin: 0 below 0.02, rising linearly to 1 at
    /// 0.06, flat through 0.1, falling to 0 at 0.15, and 0 beyond. Example: a ratio of 0.04 gives
    /// 25 × 0.04 − 0.5 = 0.5, and a ratio of 0.12 gives −2.4 + 3 = 0.6.
    /// </summary>
    private double DurationComponent(BraneRix.DetectorLibrary.Components.SamplesInRangePair pairOfRelatedSampleSets)
    {
        double Trac2RecoilRatio = pairOfRelatedSampleSets.Width() / TracheaChestRatioMin;

        if (Trac2RecoilRatio < 0.02)
        {
            return 0;
        }
        if (Trac2RecoilRatio < 0.06)
        {
            return (25d * Trac2RecoilRatio) - 0.5;
        }
        if (Trac2RecoilRatio >= 0.06 && Trac2RecoilRatio <= 0.1)
        {
            return 1;
        }
        if (Trac2RecoilRatio <= 0.15)
        {
            return (-20d * Trac2RecoilRatio) + 3d;
        }

        return 0;
    }

    private double ComplianceComponent(double min, double max)
    {
        double rangeDeviationFactor = Math.Abs(min / max);

        if (rangeDeviationFactor <= 1.0)
        {
            return (rangeDeviationFactor + 3) / 4;
        }

        if (rangeDeviationFactor > 1.0 && rangeDeviationFactor <= 4.0)
        {
            return (-1.0 * rangeDeviationFactor + 4) / 3;
        }

        return 0.0;
    }

    /// <summary>
    /// Empties only the archive; the running statistics keep their history.
    /// </summary>
    internal void ClearAccepted()
    {
        this.archivedAcceptedSamplesCollection.Clear();
    }

    #region Enumerator support.

    /// <summary>
    /// Yields accepted pairs in the order they were accepted.
    /// </summary>
    public IEnumerator<BraneRix.DetectorLibrary.Components.SamplesInRangePair> GetEnumerator()
    {
        return this.archivedAcceptedSamplesCollection.GetEnumerator();
    }

    #region nongenerics

    IEnumerator IEnumerable.GetEnumerator()
    {
        return this.archivedAcceptedSamplesCollection.GetEnumerator();
    }

    #endregion

    #endregion

    private sealed partial class GaussianComponent
    {
        private double mean;
        private double sd;

        public GaussianComponent(double mean, double sd)
        {
            this.mean = mean;
            this.sd = sd;
        }
    }
}
