/*
 * Compares reference markers with comparison markers for one expression as whole periods, not
 * epochs. A reference period overlapped by an unclaimed comparison period counts as a true
 * positive, an unmatched reference period as a false negative, and an extra or unmatched
 * comparison period as a false positive. CompareAll does the matching once and stores the counts
 * in an immutable ConfusionCounts, which every public count property reads through
 * CompareExpression, so the first property read triggers the work. The rate properties and
 * MCCScore are derived from those four counts.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Lorvitor.ComponentModel;

namespace BraneRix.Statistics
{
    public class MarkerComparisonStatistics : IMarkerComparisonStatistics
    {
        private IStatistics _referenceStatistics;

        private IStatistics _comparisonStatistics;

        /// <summary>
        /// Cached result of CompareAll; null until the first count is requested, and not recomputed
        /// afterwards.
        /// </summary>
        private ConfusionCounts _comparisonResult;

        /// <summary>
        /// Selects which markers of each IStatistics are compared; the two-argument constructor
        /// uses Expression.All.
        /// </summary>
        private Expression _expression;

        public MarkerComparisonStatistics(IStatistics reference, IStatistics comparison)
            : this(reference, comparison, Expression.All)
        {
        }

        public MarkerComparisonStatistics(IStatistics reference, IStatistics comparison, Expression expression)
        {
            _referenceStatistics = reference;
            _comparisonStatistics = comparison;
            _expression = expression;
        }

        /// <summary>
        /// Immutable holder for the four counts; the setters are private and only the constructor
        /// assigns them.
        /// </summary>
        private sealed class ConfusionCounts
        {
            public ConfusionCounts(int truePositives, int falsePositives, int trueNegatives, int falseNegatives)
            {
                TruePositives = truePositives;
                FalsePositives = falsePositives;
                TrueNegatives = trueNegatives;
                FalseNegatives = falseNegatives;
            }

            public int TruePositives { get; private set; }

            public int FalsePositives { get; private set; }

            public int TrueNegatives { get; private set; }

            public int FalseNegatives { get; private set; }
        }

        private void CompareAll()
        {
            if (_comparisonResult == null)
            {
                int totalEpochs;
                int truePositives = 0;
                int falsePositives = 0;
                Lorvitor.ComponentModel.Periods referencePeriods;

                int falseNegatives = 0;
                // Reference periods drive the whole pass; when there are none, no comparison
                // periods are examined and every count is zero except TrueNegatives, which is 1.
                referencePeriods = _referenceStatistics.Markers[_expression].Items.ToPeriods();

                if (referencePeriods.Count > 0)
                {
                    var negativePeriods = new Lorvitor.ComponentModel.Periods();

                    Lorvitor.ComponentModel.Periods comparisonPeriods = _comparisonStatistics.Markers[_expression].Items.ToPeriods();
                    // Starts of comparison periods already used: the first set holds those claimed
                    // by a true-positive match, the second those counted as false positives, so a
                    // claimed period is not matched again and a false positive is not counted
                    // again.
                    var evaluatedRefPeriodStarts = new HashSet<DateTime>();
                    var evaluatedCompPeriodStarts = new HashSet<DateTime>();
                    foreach (Period referencePeriod in referencePeriods)
                    {
                        var overlappingPeriods = comparisonPeriods.FindOverlapping(referencePeriod);
                        if (overlappingPeriods.Count == 0)
                        {
                            Inc(referencePeriod, ref falseNegatives, ref negativePeriods);
                            continue;
                        }

                        // The first overlapping comparison period found in neither set becomes
                        // this reference period's match, and used periods before it are skipped.
                        // Overlapping periods after the match count as false positives unless
                        // already counted as such.
                        var matched = false;
                        for (var i = 0; i < overlappingPeriods.Count; i++)
                        {
                            if (!matched)
                            {
                                if (!evaluatedRefPeriodStarts.Contains(overlappingPeriods[i].From) &&
                                    !evaluatedCompPeriodStarts.Contains(overlappingPeriods[i].From))
                                {
                                    IncBoth(referencePeriod, overlappingPeriods[i], ref truePositives, ref negativePeriods,
                                        ref evaluatedRefPeriodStarts);
                                    matched = true;
                                }
                                continue;
                            }

                            if (!evaluatedCompPeriodStarts.Contains(overlappingPeriods[i].From))
                            {
                                IncSelf(overlappingPeriods[i], ref falsePositives, ref negativePeriods,
                                    ref evaluatedCompPeriodStarts);

                            }

                        }

                        // Every overlapping comparison period was already used, so the reference
                        // period counts as a false negative.
                        if (overlappingPeriods.Count > 0 && !matched)
                        {
                            Inc(referencePeriod, ref falseNegatives, ref negativePeriods);
                        }
                    }

                    // Comparison periods touching no reference period are false positives unless
                    // their start was already counted.
                    foreach (Period comparisonPeriod in comparisonPeriods)
                    {
                        if (!referencePeriods.Overlap(comparisonPeriod) && !evaluatedCompPeriodStarts.Contains(comparisonPeriod.From))
                        {
                            IncSelf(comparisonPeriod, ref falsePositives, ref negativePeriods,
                                ref evaluatedCompPeriodStarts);
                        }
                    }

                    // TrueNegatives is one more than the number of entries in negativePeriods,
                    // which receives every period counted in this pass.
                    totalEpochs = negativePeriods.Count + 1;

                }
                else
                {
                    totalEpochs = 1;
                }

                _comparisonResult = new ConfusionCounts(truePositives, falsePositives, totalEpochs,
                    falseNegatives);
            }
        }

        private static void Inc(Period a, ref int falseNegatives, ref Lorvitor.ComponentModel.Periods evaluated)
        {
            falseNegatives++;
            evaluated.Add(a);
        }

        /// <summary>
        /// Stores the comparison period's start in the claimed set, since only comparison starts
        /// are checked against it.
        /// </summary>
        private static void IncBoth(Period refPeriod, Period compPeriod, ref int truePositives, ref Lorvitor.ComponentModel.Periods evaluated,
            ref HashSet<DateTime> evaluatedRefPeriodStarts)
        {
            truePositives++;
            evaluated.Add(refPeriod);
            evaluatedRefPeriodStarts.Add(compPeriod.From);
        }

        private static void IncSelf(Period p, ref int falsePositives, ref Lorvitor.ComponentModel.Periods evaluated, ref HashSet<DateTime> evaluatedComparisonPeriodStarts)
        {
            evaluatedComparisonPeriodStarts.Add(p.From);
            evaluated.Add(p);
            falsePositives++;
        }

        private ConfusionCounts CompareExpression()
        {
            if (_comparisonResult == null)
            {
                CompareAll();
            }

            return _comparisonResult;
        }

        public int TruePositives
        {
            get { return CompareExpression().TruePositives; }
        }

        public int FalsePositives
        {
            get { return CompareExpression().FalsePositives; }
        }

        public int TrueNegatives
        {
            get { return CompareExpression().TrueNegatives; }
        }

        public int FalseNegatives
        {
            get { return CompareExpression().FalseNegatives; }
        }

        /// <summary>
        /// Rates use floating-point division, so a zero denominator gives NaN. For example, TP 1,
        /// FN 1, FP 1 and TN 4 give a sensitivity of 0.5 and a specificity of 0.8.
        /// </summary>
        public double Sensitivity
        {
            get { return (double)TruePositives / (double)(TruePositives + FalseNegatives); }
        }

        public double Specificity
        {
            get { return (double)TrueNegatives / (double)(TrueNegatives + FalsePositives); }
        }

        /// <summary>
        /// With those same counts, the positive predictive value is 1 / 2 = 0.5 and the negative
        /// predictive value is 4 / 5 = 0.8.
        /// </summary>
        public double PositivePredictiveValue
        {
            get { return (double)TruePositives / (double)(TruePositives + FalsePositives); }
        }

        public double NegativePredictiveValue
        {
            get { return (double)TrueNegatives / (double)(TrueNegatives + FalseNegatives); }
        }

        public double MCCScore
        {
            get
            {
                // Matthews correlation; the products are computed in double.
                double numerator = (double)TruePositives * TrueNegatives - (double)FalsePositives * FalseNegatives;
                // Any zero sum also makes the numerator zero, giving NaN. With TP 1, FP 1, FN 1
                // and TN 4 the result is (4 - 1) / sqrt(2 * 2 * 5 * 5) = 3 / 10 = 0.3.
                double denominator = Math.Sqrt((double)(TruePositives + FalsePositives) * (double)(TruePositives + FalseNegatives) * (TrueNegatives + FalsePositives) * (TrueNegatives + FalseNegatives));
                return numerator / denominator;
            }
        }
    }
}
