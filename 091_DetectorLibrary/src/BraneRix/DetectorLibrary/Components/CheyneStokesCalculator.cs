/*
 * Scores how well a sequence of breaths, each a DataIndexRange whose Value is compared as a size
 * and whose indexes are sample positions, waxes toward and wanes from one central breath.
 * CalculateScore scores the whole list around its highest breath. Optimize drops zero-valued
 * breaths, then grows a window one breath at a time around the highest and the runner-up breath,
 * and keeps the best-scoring window. Every window must first pass CanEvaluate's duration,
 * breath-length and gap checks; EvaluateInDetail then judges each side through a LocalLimit.
 * Negative scores are reason codes for rejection.
 */
using System;
using System.Collections.Generic;
using Lorvitor.ComponentModel;

namespace BraneRix.DetectorLibrary.Components
{
    public partial class CheyneStokesCalculator
    {
        public const double StrictThreshold = 0.9;
        public const double Threshold = 0.8;
        public const double WeakerThreshold = 0.75;
        public const double WeakestThreshold = 0.7;

        /// <summary>
        /// The limits below are seconds converted to samples and truncated: at 25 Hz they are 3000
        /// (120 s), 375 (15 s) and 150 (6 s).
        /// </summary>
        private readonly int _cheyneMaxSamplesDuration;
        private readonly int _cheyneMinSamplesDuration;
        /// <summary>
        /// This value has two roles: the largest Count one breath may have in CanEvaluate, and the
        /// widest gap between breaths that still counts as continuous while a window grows.
        /// </summary>
        private readonly int _continuousMinSamplesBetween;
        private readonly double _samplingRate;

        public CheyneStokesCalculator(double samplingRate)
        {
            _samplingRate = samplingRate;
            _cheyneMaxSamplesDuration = (int)(120 * samplingRate);
            _cheyneMinSamplesDuration = (int)(15 * samplingRate);
            _continuousMinSamplesBetween = (int)(6 * samplingRate);
        }

        /// <summary>
        /// Scores the entire list as one window centred on its highest breath, which is the last
        /// one on ties. An empty list, or a highest breath at either end, yields -0.1 because
        /// CanEvaluate refuses a centre on the window edge.
        /// </summary>
        public double CalculateScore(IList<DataIndexRange<double>> breaths)
        {
            var indices = FindKeyIndices(breaths);
            return Evaluate(breaths, indices[0], 0, breaths.Count - 1);
        }

        private double Evaluate(IList<DataIndexRange<double>> breaths, int currentIndex, int first, int last)
        {
            return CanEvaluate(breaths, currentIndex, first, last) == false
                ? -.1
                : EvaluateInDetail(breaths, currentIndex, first, last);
        }

        /// <summary>
        /// A single pass keeps the index of the highest Value and of the runner-up. A value equal
        /// to the current highest takes over, and the old highest becomes the runner-up. Example:
        /// values 3, 5, 4, 5 end with highest at index 3 and runner-up at index 1. A list of zero
        /// or one breaths returns only index 0.
        /// </summary>
        private static int[] FindKeyIndices(IList<DataIndexRange<double>> breaths)
        {
            var indexOfH = 0;
            var indexOfL = -1;
            for (var i = 1; i <= breaths.Count - 1; i++)
            {
                if (breaths[i].Value >= breaths[indexOfH].Value)
                {
                    indexOfL = indexOfH;
                    indexOfH = i;
                }
                else if (indexOfL < 0 || breaths[i].Value >= breaths[indexOfL].Value)
                {
                    indexOfL = i;
                }
            }

            return indexOfL < 0 ? new[] {indexOfH} : new[] {indexOfH, indexOfL};
        }

        /// <summary>
        /// The centre must sit strictly inside [first, last], and this edge test runs before any
        /// element is read. The window must span at least 15 s and the whole list must hold at
        /// least six breaths. The span must stay under 120 s, no breath may exceed the 6 s Count
        /// limit, and neither side of the centre may be too discontinuous.
        /// </summary>
        private bool CanEvaluate(IList<DataIndexRange<double>> breaths, int currentIndex, int first, int last)
        {
            if (currentIndex == first
                || currentIndex == last)
            {
                return false;
            }

            if (breaths.Count == 0)
            {
                return false;
            }

            if (IsTooShort(breaths, first, last))
            {
                return false;
            }

            if (breaths[last].LastIndex - breaths[first].FirstIndex >= _cheyneMaxSamplesDuration)
            {
                return false;
            }

            for (var i = first; i <= last; i++)
            {
                if (breaths[i].Count > _continuousMinSamplesBetween)
                {
                    return false;
                }
            }

            if (IsTooDiscontinuous(breaths, currentIndex, first))
            {
                return false;
            }

            if (IsTooDiscontinuous(breaths, currentIndex, last))
            {
                return false;
            }

            return true;
        }

        /// <summary>
        /// Walks from the centre toward limit, summing the sample gaps between neighbouring breaths
        /// and the Count of each breath passed, excluding the centre. Three breaths of Count 10
        /// with gaps of 15 give 45 &gt; (int)(1.2 × 30) = 36, which is too discontinuous. When
        /// currentIndex equals limit both sums stay 0 and the side passes.
        /// </summary>
        private static bool IsTooDiscontinuous(IList<DataIndexRange<double>> breaths, int currentIndex, int limit)
        {
            var totalGap = 0;
            var numberOfSamples = 0;

            if (currentIndex > limit)
            {
                for (var i = currentIndex - 1; i >= limit; i--)
                {
                    totalGap += breaths[i + 1].FirstIndex - breaths[i].LastIndex;
                    numberOfSamples += breaths[i].Count;
                }
            }
            else
            {
                for (var i = currentIndex + 1; i <= limit; i++)
                {
                    totalGap += breaths[i].FirstIndex - breaths[i - 1].LastIndex;
                    numberOfSamples += breaths[i].Count;
                }
            }

            if (totalGap > (int)(1.2 * numberOfSamples))
            {
                return true;
            }

            return false;
        }

        /// <summary>
        /// Returns the root-mean-square of each enumerated value's relative deviation from the
        /// mean, divided by 0.3. An empty list returns 0 before any division. For values 1, 2, 3
        /// this is sqrt(0.5/3)/0.3 ≈ 1.36.
        /// </summary>
        private double CalculateDeviationFactor(IList<DataIndexRange<double>> breaths)
        {
            SamplesInRange samples = null;

            foreach (var period in breaths)
            {
                if (samples == null)
                {
                    samples = new SamplesInRange(period.Value);
                }
                else
                {
                    samples.Add(period.Value);
                }
            }

            if (samples == null)
            {
                return 0;
            }

            var sum = 0.0;
            var count = 0;
            var total = 0.0;
            var i = 0;
            foreach (var sample in samples)
            {
                sum += sample;
                count++;
            }

            sum /= count;
            count = 0;

            foreach (var sample in samples)
            {
                total += Math.Pow(sample / sum - 1, 2);
                i++;
                count++;
            }

            return Math.Sqrt(total / i) / 0.3;
        }

        /// <summary>
        /// Averages the end values as fractions of the centre value and returns one minus that
        /// average, or 1 when the average is under 0.2. Centre 10 with ends 2 and 4 gives an
        /// average of 0.3 and a result of 0.7.
        /// </summary>
        private double CalculateVariability(IList<DataIndexRange<double>> breaths, int currentIndex, int first,
            int last)
        {
            var firstRatio = breaths[first].Value / breaths[currentIndex].Value;
            var lastRatio = breaths[last].Value / breaths[currentIndex].Value;
            var average = (firstRatio + lastRatio) / 2;
            if (average < 0.2)
            {
                return 1;
            }

            return 1 - average;
        }

        /// <summary>
        /// Returns the share of steps from the centre to last that do not rise by more than 5%, or
        /// 0 when the centre is last. Values 10, 8, 9, 9.2 give 2/3, since only 8→9 rises.
        /// </summary>
        private double CalculateBalance(IList<DataIndexRange<double>> breaths, int currentIndex, int last)
        {
            var falls = 0;
            var total = 0;

            for (var i = currentIndex + 1; i <= last; i++)
            {
                if (IsRising(breaths[i - 1].Value, breaths[i].Value))
                {
                    falls++;
                }

                total++;
            }

            if (total != 0)
            {
                return (double)(total - falls) / total;
            }

            return 0;
        }

        /// <summary>
        /// Left-side mirror: the share of steps from first to the centre that do not drop by more
        /// than 5%.
        /// </summary>
        private double CalculateReverseBalance(IList<DataIndexRange<double>> breaths, int currentIndex, int first)
        {
            var falls = 0;
            var total = 0;

            for (var i = first + 1; i <= currentIndex; i++)
            {
                if (IsFalling(breaths[i - 1].Value, breaths[i].Value))
                {
                    falls++;
                }

                total++;
            }

            if (total != 0)
            {
                return (double)(total - falls) / total;
            }

            return 0;
        }

        private double EvaluateInDetail(IList<DataIndexRange<double>> breaths, int currentIndex, int first, int last)
        {
            if (currentIndex == 0)
            {
                return -0.2;
            }

            if (currentIndex == breaths.Count - 1) // Cannot be fully Evaluated since the end is missing!
            {
                return -0.3;
            }

            // Each side is a LocalLimit seeded with the centre value and expanded toward its
            // window edge. Any side score other than 1 is returned unchanged, and the left side is
            // checked first.
            var leftLimit = new LocalLimit(breaths[currentIndex].Value);
            leftLimit.ExpandTo(breaths, currentIndex - 1, first);
            var intermediateScore = Evaluate(leftLimit);
            if (intermediateScore != 1)
            {
                return intermediateScore;
            }

            var rightLimit = new LocalLimit(breaths[currentIndex].Value);
            rightLimit.ExpandTo(breaths, currentIndex + 1, last);
            intermediateScore = Evaluate(rightLimit);
            if (intermediateScore != 1)
            {
                return intermediateScore;
            }

            var leftVariability = leftLimit.GetTotalVariability();
            var rightVariability = rightLimit.GetTotalVariability();
            var combinedVariability = leftVariability + rightVariability;
            // Dividing by the ascending entry count makes sides with different breath counts
            // comparable.
            var leftNormalizedVariability = leftVariability / (leftLimit.Ascending.Count);
            var rightNormalizedVariability = rightVariability / (rightLimit.Ascending.Count);
            var combinedNormalizedVariability = leftLimit.GetTotalReverseVariability() + rightLimit.GetTotalReverseVariability();
            // Test symmetry of sides
            var variabilitySymmetry = Math.Min(leftNormalizedVariability, rightNormalizedVariability) /
                                      Math.Max(leftNormalizedVariability, rightNormalizedVariability);
            // A symmetry under 0.5 becomes the score itself. Example: per-entry variabilities of
            // 1.0 and 0.4 end the evaluation with 0.4.
            if (variabilitySymmetry < .5)
            {
                return variabilitySymmetry;
            }

            // The final score is the larger of two shares: combined variability within combined
            // plus reverse variability, and ascending entries among all entries. With 4 + 3
            // ascending and 1 + 2 descending entries the second share is 7/10 = 0.7.
            var hifiscore = combinedVariability / (combinedVariability + combinedNormalizedVariability);
            var loScore = (double)(leftLimit.Ascending.Count + rightLimit.Ascending.Count) /
                          (leftLimit.Ascending.Count + rightLimit.Ascending.Count + leftLimit.Descending.Count +
                           rightLimit.Descending.Count);
            return Math.Max(hifiscore, loScore);
        }

        /// <summary>
        /// Returns the code of the first failed check in this fixed order, or 1 when all pass. An
        /// ascending count still at one, as right after construction, gives -0.2.
        /// </summary>
        private double Evaluate(LocalLimit limit)
        {
            if (limit.Ascending.Count == 1)
            {
                return -0.2;
            }

            if (limit.ContainsAnAlmostFlatSectionTooLong())
            {
                return -0.6;
            }

            if (limit.ContainsTooLowDrop())
            {
                return -0.7;
            }

            if (limit.LocalMinimum >= limit.Ascending.Count - 1)
            {
                return -0.8;
            }

            if (limit.ContainsDescendingSectionLongerThanAscendingSection())
            {
                return -0.9;
            }

            return 1;
        }

        /// <summary>
        /// The 15 s span is measured from the first breath's start to the last breath's end. The
        /// six-breath minimum counts the whole list, not just the window.
        /// </summary>
        private bool IsTooShort(IList<DataIndexRange<double>> breaths, int first, int last)
        {
            var tooShort = false;

            if (breaths[last].LastIndex - breaths[first].FirstIndex < _cheyneMinSamplesDuration)
            {
                tooShort = true;
            }
            else if (breaths.Count < 6)
            {
                tooShort = true;
            }

            return tooShort;
        }

        /// <summary>
        /// From a previous value of 10, only values above 10.5 count as rising and only values
        /// below 9.5 as falling.
        /// </summary>
        private bool IsRising(double previous, double current)
        {
            return current > 1.05 * previous;
        }

        private bool IsFalling(double previous, double current)
        {
            return current < 0.95 * previous;
        }

        /// <summary>
        /// Math.Round's default rounds halves to even, so 0.5 × 5 = 2.5 gives 2 and 0.5 × 7 = 3.5
        /// gives 4.
        /// </summary>
        private static int Offset(int correspondingSamples, double ratio)
        {
            return (int)Math.Round(ratio * correspondingSamples, 0);
        }

        /// <summary>
        /// Equal scores keep the result for the highest breath. The returned Value is the score and
        /// its indexes are breath positions in the filtered list, which shift whenever a
        /// zero-valued breath was removed. Returns null when no breath is non-zero or when no
        /// window reached five breaths.
        /// </summary>
        public DataIndexRange<double> Optimize(IList<DataIndexRange<double>> content)
        {
            var contentWithoutNullPeriods = RemoveAllNullPeriods(content);
            if (contentWithoutNullPeriods.Count == 0)
            {
                return null;
            }

            var indices = FindKeyIndices(contentWithoutNullPeriods);
            DataIndexRange<double> bestCheyne = null;

            foreach (var index in indices)
            {
                var chotin = GetOptimizedCheyneForIndex(contentWithoutNullPeriods, index);
                if (chotin != null)
                {
                    if (bestCheyne == null || chotin.Value > bestCheyne.Value)
                    {
                        bestCheyne = chotin;
                    }
                }
            }

            return bestCheyne;
        }

        private static List<DataIndexRange<double>> RemoveAllNullPeriods(IList<DataIndexRange<double>> data)
        {
            var result = new List<DataIndexRange<double>>(data.Count);

            foreach (var entry in data)
            {
                if (entry.Value != 0)
                {
                    result.Add(entry);
                }
            }

            return result;
        }

        /// <summary>
        /// A score equal to the best so far replaces it, so the widest of equally scored windows is
        /// kept. The loop ends because Decrease is issued only while first &gt; 0 and Increase only
        /// while last is before the list end.
        /// </summary>
        private DataIndexRange<double> GetOptimizedCheyneForIndex(List<DataIndexRange<double>> breaths, int index)
        {
            DataIndexRange<double> bestCheyne = null;
            var first = index;
            var last = index;

            while (true)
            {
                SearchStep action = GetNextAction(breaths, index, first, last);
                if (action == SearchStep.None)
                {
                    break;
                }

                if (action == SearchStep.Decrease)
                {
                    first--;
                    if (breaths[first].Value == 0)
                    {
                        continue;
                    }
                }
                else
                {
                    last++;
                    if (breaths[last].Value == 0) // Not a whole part of the Cheyne
                    {
                        continue;
                    }
                }

                if (last - first + 1 < 5) // Should be at least 5 breaths in the calculation!
                {
                    continue;
                }

                var score = Evaluate(breaths, index, first, last);

                if (bestCheyne != null && bestCheyne.Value > score)
                {
                    continue;
                }

                bestCheyne = new DataIndexRange<double>(score, first, last);
            }

            return bestCheyne;
        }

        /// <summary>
        /// The side whose sample distance from the centre is shorter grows first, with the left
        /// winning ties, provided its next gap is under 6 s. Otherwise the right grows; once the
        /// right has reached the list end, the left is retried. If the right's next gap is too wide
        /// before the end, the search stops even when the left could still continue.
        /// </summary>
        private SearchStep GetNextAction(IList<DataIndexRange<double>> breaths, int index, int first, int last)
        {
            var toLeft = breaths[index].FirstIndex - breaths[first].FirstIndex;
            var toRight = breaths[last].LastIndex - breaths[index].LastIndex;

            if (toLeft <= toRight && IsContinuousWithPrevious(breaths, first))
            {
                return SearchStep.Decrease;
            }

            if (last >= breaths.Count - 1)
            {
                if (IsContinuousWithPrevious(breaths, first))
                {
                    return SearchStep.Decrease;
                }
            }
            else if (breaths[last + 1].FirstIndex - breaths[last].LastIndex < _continuousMinSamplesBetween)
            {
                return SearchStep.Increase;
            }

            return SearchStep.None;
        }

        /// <summary>
        /// Continuous requires an earlier breath and a gap to it smaller than the 6 s limit.
        /// </summary>
        private bool IsContinuousWithPrevious(IList<DataIndexRange<double>> breaths, int first)
        {
            if (first > 0 && breaths[first].FirstIndex - breaths[first - 1].LastIndex < _continuousMinSamplesBetween)
            {
                return true;
            }

            return false;
        }

        private enum SearchStep
        {
            None,
            Decrease,
            Increase
        }

        private sealed partial class LocalLimit
        {
            private double _highest; // Amplitude H
            private double _lowest; // Amplitude L
            private Stack<double> _ascending;
            private Stack<double> _descending;
            private int _numberOfIncreases;
            private int _numberOfNeutrals;
            private int _numberOfDecreases;
            private bool _ambiguos;
            private double _totalVariability = double.NaN;

            /// <summary>
            /// Both extremes start at the centre value, and the centre is the only ascending entry.
            /// </summary>
            public LocalLimit(double currentValue)
            {
                _highest = currentValue;
                _lowest = currentValue;
                Ascending = new Stack<double>(new[] {currentValue});
                Descending = new Stack<double>();
            }
        }
    }
}
