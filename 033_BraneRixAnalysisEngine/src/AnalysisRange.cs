/*
 * Represents an inclusive span of long indices and provides set-like operations over lists of such
 * spans. Single-range methods test containment and overlap and build merged or intersected spans.
 * They return Empty (0 to -1, size 0) when the inputs do not overlap. The static Or merges
 * overlapping ranges into disjoint ones, And collects pairwise intersections, Invert builds the
 * gaps between merged ranges inside a bound, and Cut clamps each range into a bound. Comparison by
 * first index lets merged lists be sorted before their gaps are walked.
 */
using System;
using System.Collections.Generic;
namespace BraneRix.AnalysisEngine
{
	public struct AnalysisRange : IComparable<BraneRix.AnalysisEngine.AnalysisRange>
	{
		/// <summary>
		/// Both bounds are inclusive; a range whose stop is one below its start has Size 0.
		/// </summary>
		private long _start;
		private long _stop;
		public long FirstIndex
		{
			get
			{
				return this._start;
			}
		}
		public long LastIndex
		{
			get
			{
				return this._stop;
			}
		}
		public long Size
		{
			get
			{
				// Inclusive bounds, so 3 to 5 gives 3 elements, and Empty gives -1 - 0 + 1 = 0.
				return this._stop - this._start + 1L;
			}
		}
		public static AnalysisRange Empty
		{
			get
			{
				return new AnalysisRange(0L, -1L);
			}
		}
		public AnalysisRange(long start, long stop)
		{
			this._start = start;
			this._stop = stop;
		}
		public bool Contains(long position)
		{
			return position >= this.FirstIndex && position <= this.LastIndex;
		}
		public bool Overlaps(BraneRix.AnalysisEngine.AnalysisRange range)
		{
			// Inclusive test: 0-5 and 5-9 overlap because they share index 5, while adjacent 0-4
			// and 5-9 do not.
			return range.LastIndex >= this._start && range.FirstIndex <= this._stop;
		}
		public bool Contains(BraneRix.AnalysisEngine.AnalysisRange other)
		{
			return this.Contains(other.FirstIndex) && this.Contains(other.LastIndex);
		}
		public BraneRix.AnalysisEngine.AnalysisRange Union(BraneRix.AnalysisEngine.AnalysisRange range)
		{
			// Only overlapping inputs produce a span; disjoint or merely adjacent inputs yield
			// Empty rather than a span covering the gap.
			if (this.Overlaps(range))
			{
				return new BraneRix.AnalysisEngine.AnalysisRange(Math.Min(range.FirstIndex, this.FirstIndex), Math.Max(range.LastIndex, this.LastIndex));
			}
			return BraneRix.AnalysisEngine.AnalysisRange.Empty;
		}
		public BraneRix.AnalysisEngine.AnalysisRange Disection(BraneRix.AnalysisEngine.AnalysisRange range)
		{
			if (this.Overlaps(range))
			{
				// Example: 2-8 and 5-12 give 5-8.
				return new BraneRix.AnalysisEngine.AnalysisRange(Math.Max(range.FirstIndex, this.FirstIndex), Math.Min(range.LastIndex, this.LastIndex));
			}
			return BraneRix.AnalysisEngine.AnalysisRange.Empty;
		}
		public override bool Equals(object obj)
		{
			// Requires an exact boxed AnalysisRange; any other type compares unequal.
			if (obj == null || obj.GetType() != typeof(BraneRix.AnalysisEngine.AnalysisRange))
			{
				return false;
			}
			BraneRix.AnalysisEngine.AnalysisRange range = (BraneRix.AnalysisEngine.AnalysisRange)obj;
			return obj != null && range.FirstIndex == this.FirstIndex && range.LastIndex == this.LastIndex;
		}
		public override int GetHashCode()
		{
			// Ranges with swapped bounds, such as 3-7 and 7-3, hash alike, but Equals still tells
			// them apart.
			return this._start.GetHashCode() ^ this._stop.GetHashCode();
		}
		public override string ToString()
		{
			return this._start + " - " + this._stop;
		}
		public static List<BraneRix.AnalysisEngine.AnalysisRange> Or(IList<BraneRix.AnalysisEngine.AnalysisRange> ranges)
		{
			if (ranges.Count > 0)
			{
				List<BraneRix.AnalysisEngine.AnalysisRange> remaining = new List<BraneRix.AnalysisEngine.AnalysisRange>(ranges);
				List<BraneRix.AnalysisEngine.AnalysisRange> absorbed = new List<BraneRix.AnalysisEngine.AnalysisRange>();
				List<BraneRix.AnalysisEngine.AnalysisRange> merged = new List<BraneRix.AnalysisEngine.AnalysisRange>();
				// Each pass takes the first remaining range and grows it by absorbing every
				// remaining range that overlaps it. The grown range can reach ranges it missed
				// earlier, so passes repeat until one absorbs nothing. Example: 0-2, 10-12, 2-10
				// gives 0-10 on the first pass and 0-12 on the second.
				while (remaining.Count > 0)
				{
					BraneRix.AnalysisEngine.AnalysisRange item = remaining[0];
					remaining.Remove(item);
					bool absorbedAny = true;
					while (absorbedAny)
					{
						foreach (BraneRix.AnalysisEngine.AnalysisRange current in remaining)
						{
							if (item.Overlaps(current))
							{
								item = item.Union(current);
								// Absorbed ranges are removed after the foreach, because removing
								// from remaining while enumerating it would throw.
								absorbed.Add(current);
							}
						}
						absorbedAny = (absorbed.Count != 0);
						foreach (BraneRix.AnalysisEngine.AnalysisRange absorbedRange in absorbed)
						{
							remaining.Remove(absorbedRange);
						}
						absorbed.Clear();
					}
					// Results keep the order in which their seed ranges appeared; they are not
					// sorted.
					merged.Add(item);
				}
				return merged;
			}
			return new List<BraneRix.AnalysisEngine.AnalysisRange>();
		}
		public static List<BraneRix.AnalysisEngine.AnalysisRange> Or(IList<BraneRix.AnalysisEngine.AnalysisRange> ranges1, IList<BraneRix.AnalysisEngine.AnalysisRange> ranges2)
		{
			List<BraneRix.AnalysisEngine.AnalysisRange> list = new List<BraneRix.AnalysisEngine.AnalysisRange>(ranges1);
			list.AddRange(ranges2);
			return BraneRix.AnalysisEngine.AnalysisRange.Or(list);
		}
		/// <summary>
		/// Returns every pairwise intersection, not the region common to all inputs. For example,
		/// 0-10, 5-15 and 8-20 give 5-10, 8-10 and 8-15. Results may overlap each other, and a
		/// range that overlaps nothing contributes nothing.
		/// </summary>
		public static List<BraneRix.AnalysisEngine.AnalysisRange> And(IList<BraneRix.AnalysisEngine.AnalysisRange> ranges)
		{
			if (ranges.Count > 0)
			{
				List<BraneRix.AnalysisEngine.AnalysisRange> remaining = new List<BraneRix.AnalysisEngine.AnalysisRange>(ranges);
				List<BraneRix.AnalysisEngine.AnalysisRange> intersections = new List<BraneRix.AnalysisEngine.AnalysisRange>();
				while (remaining.Count > 0)
				{
					BraneRix.AnalysisEngine.AnalysisRange item = remaining[0];
					remaining.Remove(item);
					foreach (BraneRix.AnalysisEngine.AnalysisRange current in remaining)
					{
						if (item.Overlaps(current))
						{
							BraneRix.AnalysisEngine.AnalysisRange range = item.Disection(current);
							if (range.Size > 0L)
							{
								intersections.Add(range);
							}
						}
					}
				}
				return intersections;
			}
			return new List<BraneRix.AnalysisEngine.AnalysisRange>();
		}
		/// <summary>
		/// Concatenating both lists means pairs from the same list also contribute intersections.
		/// </summary>
		public static List<BraneRix.AnalysisEngine.AnalysisRange> And(IList<BraneRix.AnalysisEngine.AnalysisRange> ranges1, IList<BraneRix.AnalysisEngine.AnalysisRange> ranges2)
		{
			List<BraneRix.AnalysisEngine.AnalysisRange> list = new List<BraneRix.AnalysisEngine.AnalysisRange>(ranges1);
			list.AddRange(ranges2);
			return BraneRix.AnalysisEngine.AnalysisRange.And(list);
		}
		/// <summary>
		/// Merges and sorts the ranges, then emits the spans between them, starting at start. Each
		/// gap reuses the end indices of its neighbouring ranges as bounds. Example: 3-5 and 8-9
		/// inside 0-20 give 0-3, 5-8 and 9-20.
		/// </summary>
		public static List<BraneRix.AnalysisEngine.AnalysisRange> Invert(IList<BraneRix.AnalysisEngine.AnalysisRange> ranges, long start, long stop)
		{
			// Equal start and stop are rejected as well.
			if (start >= stop)
			{
				throw new ArgumentException("Start index greater then stop index.");
			}
			List<BraneRix.AnalysisEngine.AnalysisRange> list = new List<BraneRix.AnalysisEngine.AnalysisRange>();
			List<BraneRix.AnalysisEngine.AnalysisRange> merged = BraneRix.AnalysisEngine.AnalysisRange.Or(ranges);
			merged.Sort();
			ranges = merged;
			if (ranges.Count == 0)
			{
				list.Add(new BraneRix.AnalysisEngine.AnalysisRange(start, stop));
			}
			else
			{
				long gapStart = start;
				foreach (BraneRix.AnalysisEngine.AnalysisRange current in ranges)
				{
					// When a range covers start, no gap is emitted before it; the gap start
					// becomes its end.
					if (current.Contains(start))
					{
						gapStart = current.LastIndex;
					}
					else if (current.FirstIndex > gapStart)
					{
						list.Add(new BraneRix.AnalysisEngine.AnalysisRange(gapStart, current.FirstIndex));
					}
					gapStart = current.LastIndex;
				}
				// A trailing gap is added only when the last merged range ends before stop.
				if (gapStart < stop)
				{
					list.Add(new BraneRix.AnalysisEngine.AnalysisRange(gapStart, stop));
				}
			}
			return list;
		}
		public int CompareTo(BraneRix.AnalysisEngine.AnalysisRange other)
		{
			// Orders by first index only, so ranges with the same start compare equal whatever
			// their ends; RangeTracker's SortedList keys use this ordering.
			if (this.FirstIndex > other.FirstIndex)
			{
				return 1;
			}
			if (this.FirstIndex < other.FirstIndex)
			{
				return -1;
			}
			return 0;
		}
		public static List<BraneRix.AnalysisEngine.AnalysisRange> Cut(List<BraneRix.AnalysisEngine.AnalysisRange> validIntervals, BraneRix.AnalysisEngine.AnalysisRange validRange)
		{
			List<BraneRix.AnalysisEngine.AnalysisRange> list = new List<BraneRix.AnalysisEngine.AnalysisRange>();
			foreach (BraneRix.AnalysisEngine.AnalysisRange current in validIntervals)
			{
				// Each bound is clamped into validRange. With validRange 10-20, 5-15 becomes 10-15
				// and 25-30 becomes 20-20.
				long first = Math.Max(validRange.FirstIndex, Math.Min(validRange.LastIndex, current.FirstIndex));
				long last = Math.Max(validRange.FirstIndex, Math.Min(validRange.LastIndex, current.LastIndex));
				// Ranges that collapse to a single index are dropped. This removes ranges lying
				// wholly outside validRange, and also any one-index range inside it.
				if (first != last)
				{
					list.Add(new BraneRix.AnalysisEngine.AnalysisRange(first, last));
				}
			}
			return list;
		}
	}
}
