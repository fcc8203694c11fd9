/*
 * Represents an inclusive span of long positions and provides set operations over lists of such
 * spans. The single-range methods Contains, Overlaps, Union and Disection compare two ranges. The
 * static Or, And, Invert and Cut build list results on top of them: Or merges overlapping spans,
 * and Invert reuses Or plus Sort, which orders by Start through CompareTo. A range is empty when
 * its Stop is below its Start, and Union and Disection return Empty when their inputs do not
 * overlap.
 */
using System;
using System.Collections.Generic;

namespace BraneRix.ComponentModel
{
    /// <summary>
    /// Defines a range between start and stop point, both inclusive
    /// </summary>
    public struct Range : IComparable<Range>
    {
        /// <summary>
        /// The constructor does not check the order of its arguments, so Range(5, 2) is accepted
        /// and is empty.
        /// </summary>
        public Range(long start, long stop)
        {
            this.Start = start;
            this.Stop = stop;
        }

        public long Start;
        public long Stop;

        public bool IsEmpty
        {
            get
            {
                // A range with Start equal to Stop, such as (3,3), is a one-point range and is not
                // empty.
                return this.Stop < this.Start;
            }
        }

        /// <summary>
        /// Gives the size of the range. 0 if start and stop are the same. -1 if this range is empty
        /// </summary>
        public long Size
        {
            get
            {
                // This is a plain difference even though both bounds are inclusive: (3,7) gives 4
                // although it covers five positions.
                return Stop - Start;
            }
        }

        /// <summary>
        /// Determines if this range contains the given point
        /// </summary>
        /// <param name="position"></param>
        /// <returns></returns>
        public bool Contains(long position)
        {
            // Both ends are inclusive: (2,5) contains both 2 and 5.
            if (position >= this.Start && position <= this.Stop)
                return true;
            return false;
        }

        /// <summary>
        /// Determines if this range overlaps with another range
        /// </summary>
        /// <param name="range"></param>
        /// <returns></returns>
        public bool Overlaps(Range range)
        {
            // Touching ranges count as overlapping: (1,5) and (5,9) share position 5. Ranges that
            // are only adjacent, such as (1,4) and (5,9), do not overlap.
            if (range.Stop < this.Start || range.Start > this.Stop)
                return false;
            return true;
        }

        /// <summary>
        /// Determines if this range contains the other range entirely
        /// </summary>
        /// <param name="other"></param>
        /// <returns></returns>
        public bool Contains(Range other)
        {
            if (this.Contains(other.Start) && this.Contains(other.Stop))
                return true;
            else
                return false;
        }

        /// <summary>
        /// Calculates union (logical OR) of this range and another range
        /// </summary>
        /// <param name="range"></param>
        /// <returns></returns>
        public Range Union(Range range)
        {
            // Disjoint inputs give Empty rather than two pieces, so (1,4) with (5,9) yields
            // (0,-1). Overlapping (1,5) with (3,9) yields (1,9).
            if (!this.Overlaps(range))
                return Range.Empty;
            else
                return new Range((long)Math.Min(range.Start, this.Start), (long)Math.Max(range.Stop, this.Stop));
        }

        /// <summary>
        /// Calcualtes intersection (logical AND) of this range and another range
        /// </summary>
        /// <param name="range"></param>
        /// <returns></returns>
        public Range Disection(Range range)
        {
            if (!this.Overlaps(range))
                return Range.Empty;

            // (1,5) with (3,9) gives (3,5). Touching (1,5) with (5,9) gives the one-point range
            // (5,5), whose Size is 0.
            return new Range((long)Math.Max(range.Start, this.Start), (long)Math.Min(range.Stop, this.Stop));
        }

        public override bool Equals(object obj)
        {
            // Only a boxed Range can be equal; null and every other type compare as unequal.
            if (obj == null || obj.GetType() != typeof(Range))
                return false;
            Range other = (Range)obj;
            return (other.Start == this.Start && other.Stop == this.Stop);
        }

        public override int GetHashCode()
        {
            // The hash is the XOR of the two values, so swapped pairs such as (2,7) and (7,2) hash
            // alike, and any (x,x) hashes to 0.
            return this.Start.GetHashCode() ^ this.Stop.GetHashCode();
        }

        public override string ToString()
        {
            return string.Format("{0}-{1}", this.Start, this.Stop);
        }

        public static Range Empty
        {
            get
            {
                // Each access returns a fresh (0,-1). Any range with Stop below Start is also
                // empty, so test with IsEmpty rather than Equals(Empty).
                return new Range(0, -1);
            }
        }

        /// <summary>
        /// Merges overlapping ranges into single spans. Each pass takes the first remaining range
        /// as a seed and sweeps the rest, absorbing every range that overlaps it. Sweeps repeat
        /// until one absorbs nothing, because a grown seed may now reach ranges it skipped earlier.
        /// Output order follows the seeds, not Start. Example: for [(0,2),(5,7),(2,5)], the first
        /// sweep skips (5,7) and absorbs (2,5), giving (0,5). The second sweep absorbs (5,7),
        /// giving (0,7). The third absorbs nothing, so the result is [(0,7)].
        /// </summary>
        public static List<Range> Or(IList<Range> ranges)
        {
            if (ranges.Count > 0)
            {
                // Works on a copy so that the caller's list is left untouched.
                List<Range> rangesLeft = new List<Range>(ranges);
                List<Range> rangesToRemove = new List<Range>();
                List<Range> output = new List<Range>();

                while (rangesLeft.Count > 0)
                {
                    Range currentRange = rangesLeft[0];
                    rangesLeft.Remove(currentRange);
                    bool addedOut = true;
                    while (addedOut)
                    {
                        foreach (Range range in rangesLeft)
                        {
                            if (currentRange.Overlaps(range))
                            {
                                currentRange = currentRange.Union(range);
                                // Removal is deferred until after the foreach, because a List
                                // cannot be changed while it is being enumerated.
                                rangesToRemove.Add(range);
                            }
                        }

                        addedOut = (rangesToRemove.Count != 0);
                        foreach (Range range in rangesToRemove)
                            rangesLeft.Remove(range);
                        rangesToRemove.Clear();
                    }

                    output.Add(currentRange);
                }

                return output;
            }
            else
                return new List<Range>();
        }

        /// <summary>
        /// Concatenates both lists and merges them as one list.
        /// </summary>
        public static List<Range> Or(IList<Range> ranges1, IList<Range> ranges2)
        {
            List<Range> list = new List<Range>(ranges1);
            list.AddRange(ranges2);
            return Or(list);
        }

        /// <summary>
        /// Intersects each range with every later range in the list and collects the results. The
        /// result is not a single intersection common to all ranges. Point-sized results (Size 0)
        /// are dropped, and the output can hold duplicate or overlapping pieces. Example:
        /// [(0,10),(5,15),(8,20)] gives (5,10), (8,10) and (8,15).
        /// </summary>
        public static List<Range> And(IList<Range> ranges)
        {
            if (ranges.Count == 0)
                return new List<Range>();

            List<Range> left = new List<Range>(ranges);
            List<Range> output = new List<Range>();

            while (left.Count > 0)
            {
                Range currentRange = left[0];
                left.Remove(currentRange);

                foreach (Range range in left)
                {
                    if (currentRange.Overlaps(range))
                    {
                        Range intersection = currentRange.Disection(range);
                        if (intersection.Size > 0)
                            output.Add(intersection);
                    }
                }
            }

            return output;
        }

        /// <summary>
        /// The two lists are concatenated before And runs, so pairs drawn from the same list are
        /// intersected as well.
        /// </summary>
        public static List<Range> And(IList<Range> ranges1, IList<Range> ranges2)
        {
            List<Range> list = new List<Range>(ranges1);
            list.AddRange(ranges2);
            return And(list);
        }

        /// <summary>
        /// Returns the gaps between the ranges inside the window start..stop. Each gap's ends reuse
        /// the bounds of the neighbouring ranges. Example: ranges [(2,4),(6,8)] with start 0 and
        /// stop 10 give (0,2), (4,6) and (8,10).
        /// </summary>
        public static List<Range> Invert(IList<Range> ranges, long start, long stop)
        {
            // A one-point or reversed window is rejected.
            if (start >= stop)
                throw new ArgumentException("Start position must be lower than stop position");

            List<Range> output = new List<Range>();
            List<Range> merged = Or(ranges);
            // Sort orders by Start through CompareTo, and the gap walk below depends on that
            // order.
            merged.Sort();
            ranges = merged;
            if (ranges.Count == 0)
                output.Add(new Range(start, stop));
            else
            {
                long next = start;
                foreach (Range range in ranges)
                {
                    // Ranges lying wholly before the window are skipped, and the walk stops at the
                    // first range that starts beyond it.
                    if (range.Stop < start)
                        continue;
                    if (range.Start > stop)
                        break;
                    // A range that covers start leaves no leading gap.
                    if (range.Contains(start))
                        next = range.Stop;
                    else
                        output.Add(new Range(next, range.Start));
                    next = range.Stop;
                }
                // A range running past stop leaves next at or beyond stop, so no trailing gap is
                // added.
                if (next < stop)
                    output.Add(new Range(next, stop));
            }
            return output;
        }

        /// <summary>
        /// Orders by Start alone: (1,3) and (1,9) compare as 0 even though Equals says they differ.
        /// </summary>
        public int CompareTo(Range other)
        {
            if (this.Start > other.Start)
                return 1;
            else if (this.Start < other.Start)
                return -1;
            else
                return 0;
        }

        /// <summary>
        /// Clamps each interval into validRange and drops any that collapse to a single point;
        /// input order is kept. With validRange (10,20): (5,15) becomes (10,15), (12,18) stays as
        /// it is, and (25,30) clamps to (20,20) and is dropped.
        /// </summary>
        public static List<Range> Cut(List<Range> validIntervals, Range validRange)
        {
            List<Range> output = new List<Range>();
            foreach (Range p in validIntervals)
            {
                long start = (long)Math.Max(validRange.Start, Math.Min(validRange.Stop, p.Start));
                long stop = (long)Math.Max(validRange.Start, Math.Min(validRange.Stop, p.Stop));
                if(start != stop)
                    output.Add(new Range(start, stop));

            }
            return output;
        }
    }
}
