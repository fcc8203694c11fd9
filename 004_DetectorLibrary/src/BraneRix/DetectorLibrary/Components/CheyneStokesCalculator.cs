/*
 * Grades how well a stretch of breaths forms one waxing and waning cycle around a peak breath,
 * where each breath is a range with an amplitude Value and sample indexes. CalculateScore takes
 * the list's largest breath as the peak and scores the whole list. Optimize drops zero-valued
 * ranges, then grows a window outward with NextAction around the largest and the second-largest
 * breath, and keeps the best-scoring window. Score first runs the IsCandidate gates on span,
 * breath length and pauses. ScoreCycle then splits the window at the peak into two BreathSegment
 * objects and compares them. Negative results are rejection codes.
 */
namespace BraneRix.DetectorLibrary.Components
{
    using System;
    using System.Collections.Generic;
    using ComponentModel;
    using System.Linq;

    public partial class CheyneStokesCalculator
    {
        public const double StrictThreshold = 0.9;
        public const double Threshold = 0.8;
        public const double WeakerThreshold = 0.75;
        public const double WeakestThreshold = 0.7;
        private readonly int maximumCycleLength;
        private readonly int minimumCycleLength;
        private readonly int maximumBreathLength;
        private readonly double rate;

        /// <summary>
        /// Limits are in samples and are truncated toward zero; at 10 Hz a cycle must span 150 to
        /// 1199 samples, and no breath may exceed 60.
        /// </summary>
        public CheyneStokesCalculator(double samplingRate)
        {
            rate = samplingRate;
            maximumCycleLength = (int) (120d*samplingRate);
            minimumCycleLength = (int) (15d*samplingRate);
            maximumBreathLength = (int) (6d*samplingRate);
        }

        public double CalculateScore(IList<DataIndexRange<double>> breaths)
        {
            // On an empty list FindLargestIndexes yields {0}, and Score rejects with -0.1 because
            // peak equals first.
            var peak = FindLargestIndexes(breaths)[0];
            return Score(breaths, peak, 0, breaths.Count - 1);
        }

        private double Score(IList<DataIndexRange<double>> breaths, int peak, int first, int last)
        {
            // A peak on either window edge, a window outside the span limits, or any other failed
            // gate gives -0.1.
            if (!IsCandidate(breaths, peak, first, last))
                return -0.1;

            return ScoreCycle(breaths, peak, first, last);
        }

        /// <summary>
        /// Returns the index of the largest Value and, when the list has more than one entry, the
        /// runner-up; ties go to the later index. For values 3, 5, 4 the scan gives largest 1 and
        /// second 2, and an empty or single-entry list yields just {0}.
        /// </summary>
        private static int[] FindLargestIndexes(IList<DataIndexRange<double>> breaths)
        {
            int index, second;

            var largest = 0; // index of maximum
            second = -1; //index of second maximum
            for (index = 1; index <= breaths.Count - 1; index++)
            {
                if (breaths[index].Value >= breaths[largest].Value)
                {
                    second = largest;
                    largest = index;
                }
                else if (second < 0 || breaths[index].Value >= breaths[second].Value)
                {
                    second = index;
                }
            }
            if (second < 0)
                return new int[] {largest};
            return new int[] {largest, second};
        }

        private bool IsCandidate(IList<DataIndexRange<double>> breaths, int peak, int first, int last)
        {
            // The peak must lie strictly inside the window so that both sides hold at least one
            // breath.
            if (peak == first || peak == last)
                return false;
            if (breaths.Count == 0)
                return false;

            if (IsTooShort(breaths, first, last))
                return false;
            // The span runs from the first breath's first sample to the last breath's last sample,
            // so gaps between breaths count toward it.
            var length = breaths[last].LastIndex - breaths[first].FirstIndex;
            if (length >= maximumCycleLength)
                return false;
            for (var i = first; i <= last; i++)
            {
                if (breaths[i].Count > maximumBreathLength)
                    return false;
            }
            // Pauses are checked separately on the rising side (peak back to first) and the
            // falling side (peak on to last).
            if (HasLongPauses(breaths, peak, first))
                return false;
            if (HasLongPauses(breaths, peak, last))
                return false;
            return true;
        }

        /// <summary>
        /// Walks from the breath next to from out to to, summing the gaps between consecutive
        /// breaths and the sample counts of the breaths passed; the from breath itself is not
        /// counted, and from equal to to gives 0 &gt; 0, so false. Example: gaps of 30 and 20
        /// samples around two 20-sample breaths give 50 &gt; 1.2 × 40, which is a long pause.
        /// </summary>
        private static bool HasLongPauses(IList<DataIndexRange<double>> breaths, int from, int to)
        {
            var pauses = 0;
            var duration = 0;
            if (from > to)
            {
                for (var i = from - 1; i >= to; i--)
                {
                    pauses += breaths[i + 1].FirstIndex - breaths[i].LastIndex;
                    duration += breaths[i].Count;
                }
            }
            else
            {
                for (var i = from + 1; i <= to; i++)
                {
                    pauses += breaths[i].FirstIndex - breaths[i - 1].LastIndex;
                    duration += breaths[i].Count;
                }
            }
            if (pauses > 1.2*duration)
                return true;

            return false;
        }

        /// <summary>
        /// Returns the coefficient of variation of the breath values divided by 0.3, computed over
        /// a SamplesInRange built from them. Values 8 and 12 have mean 10 and relative deviations
        /// of ±0.2, so the result is 0.2 / 0.3 ≈ 0.67. An empty list returns 0.
        /// </summary>
        private double CalculateVariation(IList<DataIndexRange<double>> breaths)
        {
            SamplesInRange values = null;
            foreach (var range in breaths)
            {
                if (values == null)
                {
                    values = new SamplesInRange(range.Value);
                }
                else
                {
                    values.Add(range.Value);
                }
            }
            if (values == null)
                return 0;
            var mean = 0d;
            var count = 0;
            foreach (double value in values)
            {
                mean += value;
                count++;
            }
            mean /= count;
            double sum = 0;
            var terms = 0;
            foreach (double value in values)
            {
                sum += Math.Pow(value/mean - 1, 2);
                terms++;
            }
            var deviation = Math.Sqrt(sum/terms);
            return deviation/0.3;
        }

        /// <summary>
        /// Averages the two edge breaths' Values relative to the peak and returns how far below the
        /// peak they sit. Edges at 2 and 4 under a peak of 10 give a ratio of 0.3 and a score of
        /// 0.7, and any ratio under 0.2 scores a full 1.
        /// </summary>
        private double DepthScore(IList<DataIndexRange<double>> breaths, int peak, int first, int last)
        {
            var startRatio = breaths[first].Value/breaths[peak].Value;
            var endRatio = breaths[last].Value/breaths[peak].Value;
            var ratio = (startRatio + endRatio)/2;
            if (ratio < 0.2)
                return 1;
            return (1 - ratio);
        }

        /// <summary>
        /// Gives the fraction of steps from from to to where the next Value is not more than 5%
        /// above the previous one; a single-breath range returns 0.
        /// </summary>
        private double NonRisingRatio(IList<DataIndexRange<double>> breaths, int from, int to)
        {
            var rises = 0;
            var steps = 0;
            for (var i = from + 1; i <= to; i++)
            {
                if (IsRise(breaths[i - 1].Value, breaths[i].Value))
                    rises++;
                steps++;
            }
            if (steps != 0)
                return (double) (steps - rises)/steps;
            return 0;
        }

        /// <summary>
        /// Gives the fraction of steps from start up to peak where the Value does not drop below
        /// 95% of the previous one; start equal to peak returns 0.
        /// </summary>
        private double NonFallingRatio(IList<DataIndexRange<double>> breaths, int peak, int start)
        {
            var falls = 0;
            var steps = 0;
            for (var i = start + 1; i <= peak; i++)
            {
                if (IsFall(breaths[i - 1].Value, breaths[i].Value))
                    falls++;
                steps++;
            }
            if (steps != 0)
                return (double) (steps - falls)/steps;
            return 0;
        }

        private double ScoreCycle(IList<DataIndexRange<double>> breaths, int peak, int first, int last)
        {
            // A peak on the list's own first or last breath gets its own code, -0.2 or -0.3.
            if (peak == 0)
                return -0.2;

            if (peak == breaths.Count - 1)
                return -0.3;

            // Each side starts from the peak's Value. The before side is collected with peak - 1
            // and first, and the after side with peak + 1 and last. ValidateSegment returns 1 when
            // a side passes; otherwise its negative code is returned at once.
            var before = new BreathSegment(breaths[peak].Value);
            before.Collect(breaths, peak - 1, first);
            var result = ValidateSegment(before);
            if (result != 1)
                return result;
            var after = new BreathSegment(breaths[peak].Value);
            after.Collect(breaths, peak + 1, last);
            result = ValidateSegment(after);
            if (result != 1)
                return result;
            var beforeTotal = before.AcceptedTotal();
            var afterTotal = after.AcceptedTotal();
            var total = beforeTotal + afterTotal;
            var beforeMean = beforeTotal/before.Accepted().Count;
            var afterMean = afterTotal/after.Accepted().Count;
            var beforeRejected = before.RejectedTotal();
            var afterRejected = after.RejectedTotal();
            var rejected = beforeRejected + afterRejected;
            // Balance compares the mean accepted Value of the two sides. Means of 6 and 4 give
            // 0.67 and the check continues, while any ratio under 0.5 is itself returned as the
            // score.
            var balance = Math.Min(beforeMean, afterMean)/Math.Max(beforeMean, afterMean);
            if (balance < 0.5)
                return balance;
            // The score is the larger of two accepted shares, one by Value and one by count. An
            // accepted total of 40 with 10 rejected gives 0.8, and so do 8 accepted breaths
            // against 2 rejected.
            var valueRatio = total/(total + rejected);
            var countRatio = (double) (before.Accepted().Count + after.Accepted().Count)/(before.Accepted().Count + after.Accepted().Count + before.Rejected().Count + after.Rejected().Count);
            return Math.Max(valueRatio, countRatio);
        }

        /// <summary>
        /// The tests run in this order and the first failure decides the code. A side fails if it
        /// holds only one accepted value, is unbalanced, is irregular, has reversals numbering at
        /// least its accepted count minus one, or is disrupted.
        /// </summary>
        private double ValidateSegment(BreathSegment segment)
        {
            if (segment.Accepted().Count == 1)
                return -0.2;

            if (segment.IsUnbalanced())
                return -0.6;

            if (segment.IsIrregular())
                return -0.7;

            if (segment.ReversalCount() >= segment.Accepted().Count - 1)
                return -0.8;

            if (segment.IsDisrupted())
                return -0.9;

            return 1;
        }

        /// <summary>
        /// The breath count check uses the whole list, not only first to last, so a list of fewer
        /// than 6 breaths is always too short.
        /// </summary>
        private bool IsTooShort(IList<DataIndexRange<double>> breaths, int first, int last)
        {
            var tooShort = false;
            var length = breaths[last].LastIndex - breaths[first].FirstIndex;
            if (length < minimumCycleLength)
                tooShort = true;
            else if (breaths.Count < 6)
                tooShort = true;
            return tooShort;
        }

        /// <summary>
        /// A rise needs strictly more than 5% gain: 10 to 11 is a rise, and 10 to 10.4 is not.
        /// </summary>
        private bool IsRise(double previous, double next)
        {
            return next > 1.05*previous;
        }

        /// <summary>
        /// A fall needs a value strictly below 95% of the previous one: 10 to 9 is a fall, and 10
        /// to 9.6 is not.
        /// </summary>
        private bool IsFall(double previous, double next)
        {
            return next < 0.95*previous;
        }

        /// <summary>
        /// Rounds with the default to-even rule: factor 0.5 gives 4 for a count of 7 (3.5) and 2
        /// for a count of 5 (2.5).
        /// </summary>
        private static int Scale(int count, double factor)
        {
            return (int) Math.Round(factor*count, 0);
        }

        private sealed partial class BreathSegment
        {
            private double peakValue;
            private double lastValue;
            private double referenceValue = double.NaN;
            private Stack<double> accepted;
            private Stack<double> rejected;
            private int stepCount;
            private int turnCount;
            private int skipCount;
            private bool isClosed;

            /// <summary>
            /// The segment starts with the peak as its only accepted value, no rejected values, and
            /// peakValue and lastValue both at the peak.
            /// </summary>
            public BreathSegment(double peak)
            {
                peakValue = peak;
                lastValue = peak;
                SetAccepted(new Stack<double>(new double[] {peak}));
                SetRejected(new Stack<double>());
            }
        }

        /// <summary>
        /// Tries the largest and second-largest breaths as peaks and keeps the window with the
        /// higher score. A window's start and end are positions in the list after zero-valued
        /// ranges are removed, not sample indexes. Returns null when every range is zero or no
        /// window of five breaths forms.
        /// </summary>
        public DataIndexRange<double> Optimize(IList<DataIndexRange<double>> content)
        {
            var ranges = RemoveEmpty(content);
            if (ranges.Count == 0)
                return null;
            var indexes = FindLargestIndexes(ranges);
            DataIndexRange<double> ret = null;
            foreach (var i in indexes)
            {
                DataIndexRange<double> t = OptimizeAround(ranges, i);
                if (t == null)
                    continue;
                if (ret == null || t.Value > ret.Value)
                    ret = t;
            }
            return ret;
        }
        /// <summary>
        /// Keeps the ranges with a nonzero Value, in their original order.
        /// </summary>
        private static List<DataIndexRange<double>> RemoveEmpty(IList<DataIndexRange<double>> content)
        {
            var list = new List<DataIndexRange<double>>(content.Count);
            foreach (var item in content)
                if (item.Value != 0)
                    list.Add(item);
            return list;
        }

        /// <summary>
        /// Grows the window one breath at a time from the peak and scores every window of at least
        /// five breaths; a later window replaces the best on an equal or higher score. The loop
        /// ends because NextAction extends start only while start &gt; 0, and extends end only
        /// while end is before the list's last entry.
        /// </summary>
        private DataIndexRange<double> OptimizeAround(List<DataIndexRange<double>> ranges, int peak)
        {
            // iterate with both pointers until rise time is longer than fall time
            DataIndexRange<double> best = null;
            var start = peak;
            var end = peak;
            SegmentAction status = SegmentAction.Inconclusive;            
            while (true)
            {
                status = NextAction(ranges, peak, start, end);
                if (status == SegmentAction.Inconclusive)
                    break;
                if (status == SegmentAction.IterateStart)
                {
                    start--;
                    if (ranges[start].Value == 0)
                        continue;
                }
                else
                {
                    end++;
                    if (ranges[end].Value == 0)
                        continue;
                }
                // Duration counts breaths, so start 3 and end 7 make 5 and are scored.
                var duration = end - start + 1;
                if (duration < 5)
                    continue;
                var score = Score(ranges, peak, start, end);
                if (best!=null)
                    if (!(best.Value <= score))
                        continue;
                best = new DataIndexRange<double>(score, start, end);
            }
            return best;
        }

        /// <summary>
        /// Extends the side that is behind: rise is the samples from the window start to the peak
        /// start, and fall is the samples from the peak end to the window end. With rise 100 and
        /// fall 90, the end grows if the next gap is under maximumBreathLength. When the end is
        /// already the last entry, the start is tried instead. If the end is not last and its next
        /// gap is too large, the search stops even when the start could still grow.
        /// </summary>
        private SegmentAction NextAction(IList<DataIndexRange<double>> ranges, int peak, int start, int end)
        {
            var rise = ranges[peak].FirstIndex - ranges[start].FirstIndex;
            var fall = ranges[end].LastIndex - ranges[peak].LastIndex;

            if (rise <= fall && IsCloseToPrevious(ranges, start))
                return SegmentAction.IterateStart;
            if (end < ranges.Count - 1)
            {
                var gap = ranges[end + 1].FirstIndex - ranges[end].LastIndex;
                if (gap < maximumBreathLength)
                    return SegmentAction.IterateEnd;
            }
            else if (IsCloseToPrevious(ranges, start))
                return SegmentAction.IterateStart;
            return SegmentAction.Inconclusive;
        }

        /// <summary>
        /// True when the gap from the previous breath's end to this breath's start is under
        /// maximumBreathLength; index 0 has no previous breath and returns false.
        /// </summary>
        private bool IsCloseToPrevious(IList<DataIndexRange<double>> ranges, int index)
        {
            if (index > 0)
            {
                var gap = ranges[index].FirstIndex - ranges[index - 1].LastIndex;
                if (gap < maximumBreathLength)
                    return true;
            }
            return false;
        }
    }
}
