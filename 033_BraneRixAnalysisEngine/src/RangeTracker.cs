/*
 * Maps non-overlapping source ranges onto one continuous relative index space and walks that space
 * in chunks. Add appends each source range as a key range starting at the current Length, so the
 * sorted keys tile 0 to Length-1 in insertion order. Seek is called repeatedly: it raises a start
 * event at a key range's first index, returns source ranges of at most maxSamples, and raises a
 * stop event before moving to the next key range. SeekAbsolute, GetAbsolutePosition and
 * GetRelativePosition translate between relative and source indices.
 */
using System;
using System.Collections.Generic;
namespace BraneRix.AnalysisEngine
{
	public class RangeTracker
	{
		private enum LastAction
		{
			StartSession,
			StopSession,
			DataChunk
		}
		private long _position;
		private long _length;
		private int _index;
		/// <summary>
		/// Keys are relative ranges laid end to end; each value is the same-sized source range its
		/// key stands for.
		/// </summary>
		private SortedList<BraneRix.AnalysisEngine.AnalysisRange, BraneRix.AnalysisEngine.AnalysisRange> _sessions;
		/// <summary>
		/// Pair for the range currently being walked; the default holds a 0-0 key.
		/// </summary>
		private KeyValuePair<BraneRix.AnalysisEngine.AnalysisRange, BraneRix.AnalysisEngine.AnalysisRange> _activeRange;
		/// <summary>
		/// Drives Seek's cycle for each range. StopSession lets the next call raise a start event,
		/// and StartSession means chunks are being returned. DataChunk means the last chunk reached
		/// the range's end, so the next call raises a stop event.
		/// </summary>
		private RangeTracker.LastAction _lastAction;
		public event EventHandler NewRangeStarted;
		public event EventHandler NewRangeStopped;
		public long Length
		{
			get
			{
				return this._length;
			}
		}
		public long Position
		{
			get
			{
				return this._position;
			}
			set
			{
				this._position = value;
			}
		}
		public double Progress
		{
			get
			{
				// A Length of 0 gives NaN or infinity under floating-point division rather than
				// throwing.
				return (double)this._position / (double)this._length;
			}
		}
		public BraneRix.AnalysisEngine.AnalysisRange AnalysisRange
		{
			get
			{
				return this._activeRange.Key;
			}
		}
		public RangeTracker()
		{
			this._sessions = new SortedList<BraneRix.AnalysisEngine.AnalysisRange, BraneRix.AnalysisEngine.AnalysisRange>();
			this._activeRange = default(KeyValuePair<BraneRix.AnalysisEngine.AnalysisRange, BraneRix.AnalysisEngine.AnalysisRange>);
			this._position = 0L;
			this._length = 0L;
			this._index = 0;
			this._lastAction = RangeTracker.LastAction.StopSession;
		}
		public void Reset()
		{
			this._index = 0;
			this._position = 0L;
			this._activeRange = default(KeyValuePair<BraneRix.AnalysisEngine.AnalysisRange, BraneRix.AnalysisEngine.AnalysisRange>);
			this._lastAction = RangeTracker.LastAction.StopSession;
		}
		public void SeekAbsolute(long position)
		{
			// Resetting to StopSession lets the next Seek raise a start event if the position is a
			// range's first index.
			this._lastAction = RangeTracker.LastAction.StopSession;
			this._position = position;
			// Throws if the position lies in no key range.
			this._activeRange = this.FullRangeFromPosition(this._position);
			this._index = this._sessions.IndexOfKey(this._activeRange.Key);
		}
		public void SeekToEnd()
		{
			// Only the position moves; the active range and index keep their values.
			this._position = this.Length;
		}
		public BraneRix.AnalysisEngine.AnalysisRange Seek(long maxSamples)
		{
			// At position 0 the walk restarts from the first key range, so at least one range must
			// have been added.
			if (this._position == 0L)
			{
				this._index = 0;
				this._activeRange = new KeyValuePair<BraneRix.AnalysisEngine.AnalysisRange, BraneRix.AnalysisEngine.AnalysisRange>(this._sessions.Keys[0], this._sessions.Values[0]);
			}
			BraneRix.AnalysisEngine.AnalysisRange result = BraneRix.AnalysisEngine.AnalysisRange.Empty;
			// The start branch returns Empty and only changes state; the caller calls again to get
			// data.
			if (this._position == this._activeRange.Key.FirstIndex && this._lastAction == RangeTracker.LastAction.StopSession)
			{
				if (this.NewRangeStarted != null)
				{
					this.NewRangeStarted(this, EventArgs.Empty);
				}
				this._lastAction = RangeTracker.LastAction.StartSession;
			}
			else if (this._position == this._activeRange.Key.LastIndex && this._lastAction == RangeTracker.LastAction.DataChunk)
			{
				if (this.NewRangeStopped != null)
				{
					this.NewRangeStopped(this, EventArgs.Empty);
				}
				// Position steps past the last index onto the next key's first index, because keys
				// are contiguous. After the final range, index equals the count and the last range
				// stays active.
				this._index++;
				this._position += 1L;
				if (this._index < this._sessions.Count)
				{
					this._activeRange = new KeyValuePair<BraneRix.AnalysisEngine.AnalysisRange, BraneRix.AnalysisEngine.AnalysisRange>(this._sessions.Keys[this._index], this._sessions.Values[this._index]);
				}
				this._lastAction = RangeTracker.LastAction.StopSession;
			}
			else
			{
				// Example: key 100-199 maps to source 5000-5099, with position 150 and maxSamples
				// 30. The chunk length is min(50, 30) = 30, so the call returns 5050-5079 and
				// position becomes 180.
				long offset = this._position - this._activeRange.Key.FirstIndex;
				long chunkLength = Math.Min(this._activeRange.Key.LastIndex - this._position + 1L, maxSamples);
				result = new BraneRix.AnalysisEngine.AnalysisRange(this._activeRange.Value.FirstIndex + offset, this._activeRange.Value.FirstIndex + offset + chunkLength - 1L);
				this._position += chunkLength;
				// Clamping to LastIndex rather than moving past it lets the next call reach the
				// stop branch, once the chunk has included LastIndex; so no index is returned
				// twice or left out.
				this._position = Math.Min(this._activeRange.Key.LastIndex, this._position);
				// DataChunk is set only when the chunk ends at the source range's last index,
				// which the stop branch requires on the next call.
				this._lastAction = result.LastIndex == this._activeRange.Value.LastIndex ? RangeTracker.LastAction.DataChunk : RangeTracker.LastAction.StartSession;
			}
			return result;
		}
		public void Add(BraneRix.AnalysisEngine.AnalysisRange range)
		{
			// Overlap is checked against source ranges (the values), so no source index is mapped
			// twice.
			foreach (BraneRix.AnalysisEngine.AnalysisRange current in this._sessions.Values)
			{
				if (current.Overlaps(range))
				{
					throw new ArgumentException(Resources.Exceptions.RangeOverlap);
				}
			}
			// Example: with Length 100, adding source 5000-5049 stores key 100-149 and Length
			// becomes 150.
			this._sessions.Add(new BraneRix.AnalysisEngine.AnalysisRange(this._length, this._length + range.Size - 1L), range);
			this._length += range.Size;
		}
		public void AddRanges(List<BraneRix.AnalysisEngine.AnalysisRange> ranges)
		{
			foreach (BraneRix.AnalysisEngine.AnalysisRange current in ranges)
			{
				// Any range whose Add throws, such as one overlapping an earlier range, is skipped
				// without notice, and the loop continues.
				try
				{
					this.Add(current);
				}
				catch
				{
				}
			}
		}
		public BraneRix.AnalysisEngine.AnalysisRange RangeFromPosition(long position)
		{
			return this.FullRangeFromPosition(position).Key;
		}
		public long GetAbsolutePosition(long position)
		{
			// Linear scan of the keys; the offset within the matching key is applied to its source
			// range.
			foreach (KeyValuePair<BraneRix.AnalysisEngine.AnalysisRange, BraneRix.AnalysisEngine.AnalysisRange> current in this._sessions)
			{
				if (current.Key.Contains(position))
				{
					long offset = position - current.Key.FirstIndex;
					return current.Value.FirstIndex + offset;
				}
			}
			throw new ArgumentException(Resources.Exceptions.PositionOutOfRange);
		}
		public long GetRelativePosition(long position)
		{
			// Inverse of GetAbsolutePosition that searches the values; it returns -1 instead of
			// throwing when no source range contains the index.
			foreach (KeyValuePair<BraneRix.AnalysisEngine.AnalysisRange, BraneRix.AnalysisEngine.AnalysisRange> current in this._sessions)
			{
				if (current.Value.Contains(position))
				{
					long offset = position - current.Value.FirstIndex;
					return current.Key.FirstIndex + offset;
				}
			}
			return -1L;
		}
		private KeyValuePair<BraneRix.AnalysisEngine.AnalysisRange, BraneRix.AnalysisEngine.AnalysisRange> FullRangeFromPosition(long position)
		{
			// Linear scan; the keys are disjoint, so at most one matches.
			foreach (KeyValuePair<BraneRix.AnalysisEngine.AnalysisRange, BraneRix.AnalysisEngine.AnalysisRange> current in this._sessions)
			{
				if (current.Key.Contains(position))
				{
					return current;
				}
			}
			throw new ArgumentException(Resources.Exceptions.PositionOutOfRange);
		}
	}
}
