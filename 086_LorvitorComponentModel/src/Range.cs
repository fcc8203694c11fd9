using System;
using System.Collections.Generic;

namespace Lorvitor.ComponentModel
{
	/// <summary>
	/// This class is a stucture to store data about a range. Range is a continues streak of positions 
	/// described in upper and lower bound. There are multiple helper methods that work with Range data.
	/// </summary>
	public struct Range : IComparable<Range>
	{
		/// <summary>
		/// Create a default range
		/// </summary>
		/// <param name="start">lower bound</param>
		/// <param name="stop">upper bound</param>
		public Range(long start, long stop)
		{
			Start = start;
			Stop = stop;
		}

		/// <summary>
		/// Return an empty range.
		/// </summary>
		public static Range Empty => new Range(0, -1);

		/// <summary>
		/// Lower range bound.
		/// </summary>
		public long Start;

		/// <summary>
		/// Upper range bound.
		/// </summary>
		public long Stop;

		/// <summary>
		/// Returns true if range is Empty.
		/// </summary>
		public bool IsEmpty => Stop < Start;

		/// <summary>
		/// Return length of the range.
		/// </summary>
		public long Size => Stop - Start;

		/// <summary>
		/// Returns true if range contains a position.
		/// </summary>
		/// <param name="position">a position to check</param>
		public bool Contains(long position)
		{
			// Both bounds are inclusive.
			return position >= Start && position <= Stop;
		}

		/// <summary>
		/// Returns true if range overlaps another range.
		/// </summary>
		/// <param name="range">a range to check</param>
		public bool Overlaps(Range range)
		{
			// Ranges that only touch at one end, such as 2-4 and 4-6, count as overlapping.
			if (range.Stop < Start || range.Start > Stop)
				return false;
			return true;
		}

		/// <summary>
		/// Check whether the range contains another range.
		/// </summary>
		/// <param name="other">a range to check</param>
		public bool Contains(Range other)
		{
			return Contains(other.Start) && Contains(other.Stop);
		}

		/// <summary>
		/// Return a range that is a Union from both ranges.
		/// </summary>
		/// <param name="range">a range to use unify with current one</param>
		public Range Union(Range range)
		{
			// Ranges that do not overlap give Empty rather than a span covering the gap between
			// them.
			if (!Overlaps(range))
				return Empty;
			return new Range(Math.Min(range.Start, Start), Math.Max(range.Stop, Stop));
		}

		/// <summary>
		/// Return a range that is a Dissection from both ranges.
		/// </summary>
		/// <param name="range">a range to use to dissect current one</param>
		public Range Disection(Range range)
		{
			if (!Overlaps(range))
				return Empty;
			return new Range(Math.Max(range.Start, Start), Math.Min(range.Stop, Stop));
		}

		/// <summary>
		/// Returns true, if two ranges are equal.
		/// </summary>
		/// <param name="obj">an object to compare (returns false if it is not of type <see cref="Range"/>)</param>
		public override bool Equals(object obj)
		{
			// Exact type check, so a boxed Range matches only another Range.
			if (obj == null || obj.GetType() != typeof(Range)) return false;
			var range = (Range)obj;
			return range.Start == Start && range.Stop == Stop;
		}

		/// <inheritdoc />
		public override int GetHashCode()
		{
			// XOR makes any range with Start equal to Stop hash to 0, and 2-5 hash the same as
			// 5-2.
			return Start.GetHashCode() ^ Stop.GetHashCode();
		}

		/// <summary>
		/// Simple string description of this range.
		/// </summary>
		public override string ToString()
		{
			return string.Format("{0}-{1}", Start, Stop);
		}

		/// <summary>
		/// Returns a Union of all ranges.
		/// </summary>
		/// <param name="ranges">a list of ranges</param>
		public static List<Range> Or(IList<Range> ranges)
		{
			if (ranges.Count <= 0) return new List<Range>();
			var copiedRanges = new List<Range>(ranges);
			var matchingRanges = new List<Range>();
			var resultRanges = new List<Range>();
			while (copiedRanges.Count > 0)
			{
				var range = copiedRanges[0];
				copiedRanges.Remove(range);
				var rescan = true;
				// Repeats the scan after each merge, because a widened range can now overlap
				// ranges that were passed over earlier in the same pass.
				while (rescan)
				{
					foreach (var testRange in copiedRanges)
					{
						if (range.Overlaps(testRange))
						{
							range = range.Union(testRange);
							matchingRanges.Add(testRange);
						}
					}

					rescan = matchingRanges.Count != 0;
					foreach (var matchingRange in matchingRanges)
					{
						copiedRanges.Remove(matchingRange);
					}

					matchingRanges.Clear();
				}

				// Results keep the order in which each group's first range appeared, not sorted
				// order.
				resultRanges.Add(range);
			}

			return resultRanges;
		}

		/// <summary>
		/// Returns a Union of two ranges.
		/// </summary>
		/// <param name="ranges1">a list of ranges</param>
		/// <param name="ranges2">another list of ranges</param>
		public static List<Range> Or(IList<Range> ranges1, IList<Range> ranges2)
		{
			var ranges = new List<Range>(ranges1);
			ranges.AddRange(ranges2);
			return Or(ranges);
		}

		/// <summary>
		/// Returns a dissection of all ranges.
		/// </summary>
		/// <param name="ranges">a list of ranges</param>
		public static List<Range> And(IList<Range> ranges)
		{
			if (ranges.Count <= 0) return new List<Range>();
			var copiedRanges = new List<Range>(ranges);
			var resultRanges = new List<Range>();
			while (copiedRanges.Count > 0)
			{
				var range = copiedRanges[0];
				copiedRanges.Remove(range);
				// Collects the intersection of every pair of input ranges, not one range common to
				// all. Pairs that meet only at one point give size 0 and are dropped.
				foreach (var testRange in copiedRanges)
				{
					if (range.Overlaps(testRange))
					{
						var almostDone = range.Disection(testRange);
						if (almostDone.Size > 0)
							resultRanges.Add(almostDone);
					}
				}
			}

			return resultRanges;
		}

		/// <summary>
		/// Returns a dissection of two ranges.
		/// </summary>
		/// <param name="ranges1">a list of ranges</param>
		/// <param name="ranges2">another list of ranges</param>
		public static List<Range> And(IList<Range> ranges1, IList<Range> ranges2)
		{
			var ranges = new List<Range>(ranges1);
			ranges.AddRange(ranges2);
			return And(ranges);
		}

		/// <summary>
		/// Invert given ranges in specified range. Returns all ranges not inside of input ranges.
		/// Example:
		/// ranges: {{2,4},{8,9}} will return {{0,2},{4,8},{9,11}} in range from 0 to 11.
		/// </summary>
		/// <param name="ranges">input list;</param>
		/// <param name="start">start of target range</param>
		/// <param name="stop">stop of target range</param>
		public static List<Range> Invert(IList<Range> ranges, long start, long stop)
		{
			if (start >= stop) throw new ArgumentException("Start index greater then stop index.");
			var notFoundRanges = new List<Range>();
			// Merged first so that overlapping inputs give one gap each, then sorted: the loop that
			// follows expects the merged ranges in ascending order.
			var merged = Or(ranges);
			merged.Sort();
			ranges = merged;
			if (ranges.Count == 0) notFoundRanges.Add(new Range(start, stop));
			else
			{
				var from = start;
				foreach (var ba in ranges)
				{
					if (ba.Stop < start) continue;
					if (ba.Start > stop) break;
					// Tests the overall start, not the current gap start, so only a range covering
					// the start avoids adding a leading gap.
					if (ba.Contains(start))
						from = ba.Stop;
					else
						notFoundRanges.Add(new Range(from, ba.Start));
					from = ba.Stop;
				}

				// A trailing gap is added only when the last range ends before stop. With ranges
				// 2-4 and 8-9 over 0-11 this gives 0-2, 4-8 and 9-11.
				if (from < stop) notFoundRanges.Add(new Range(from, stop));
			}

			return notFoundRanges;
		}

		/// <summary>
		/// Orders by Start only, so ranges that share a Start compare equal whatever their Stop.
		/// </summary>
		public int CompareTo(Range other)
		{
			if (Start > other.Start) return 1;
			if (Start < other.Start) return -1;

			return 0;
		}

		/// <summary>
		/// Combines valid ranges and requested ranges
		/// </summary>
		/// <param name="validIntervals">Ranges that contains valid request intervals</param>
		/// <param name="validRange">requested range</param>
		public static List<Range> Cut(List<Range> validIntervals, Range validRange)
		{
			var concreteRanges = new List<Range>();
			foreach (var interval in validIntervals)
			{
				// Clamps each end into validRange. With validRange 10-20 and interval 5-15 the
				// result is 10-15. An interval lying fully outside collapses to one bound and is
				// dropped because start equals stop.
				var start = Math.Max(validRange.Start, Math.Min(validRange.Stop, interval.Start));
				var stop = Math.Max(validRange.Start, Math.Min(validRange.Stop, interval.Stop));
				if (start != stop)
					concreteRanges.Add(new Range(start, stop));
			}

			return concreteRanges;
		}
	}
}
