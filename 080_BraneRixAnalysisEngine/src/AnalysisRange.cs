using System;
using System.Collections.Generic;
using System.Linq;
using Lorvitor.CommonStrings;
using Lorvitor.ComponentModel;
using BraneRix.DataEngine;

namespace BraneRix.AnalysisEngine
{
    /// <summary> Defines a time frame over which signal processing can run. Each 
    /// range starts and ends at a precise signal index so that analysis can
    /// start or stop at the indexes defined, and not overlap or miss a signal 
    /// sample.</summary>
	public struct AnalysisRange : IComparable<AnalysisRange>
	{
        #region Fields
        private readonly long _first;
        private readonly long _last;
        #endregion

        #region Constructors
        /// <summary> Constructor that defines a new range from the first and  
        /// last index</summary>
        public AnalysisRange(long start, long stop)
		{
			_first = start;
			_last = stop;
		}
        #endregion

        #region Properties
        /// <summary> Index of the first sample in the range</summary>
        public long FirstIndex => _first;

        /// <summary> Index of the last sample included in the 
        /// range.</summary>
        public long LastIndex => _last;

        /// <summary> Number of samples in the range</summary>
		public long Size
		{
			get
			{
				// Both ends are inclusive, so 10..14 gives 5 samples. Empty (0, -1) gives 0.
				return (_last - _first + 1);
			}
		}

        #endregion

        #region Public Methods
        /// <summary> Determines whether a specified position falls within this 
        /// range.</summary>
        public bool Contains(long position)
        {
            return position >= this.FirstIndex && position <= this.LastIndex;
        }

        /// <summary> Determines whether a specified range overlaps this 
        /// range.</summary>
        public bool Overlaps(AnalysisRange range)
        {
            // Ranges that only touch at one shared index count as overlapping. Adjacent ranges
            // such as 0..4 and 5..9 do not overlap.
            if (range.LastIndex < _first || range.FirstIndex > _last)
                return false;

            return true;
        }

        /// <summary> Determines whether a specified range falls within this 
        /// range.</summary>
        public bool Contains(AnalysisRange other)
        {
            return Contains(other.FirstIndex) &&
                    Contains(other.LastIndex);
        }

        /// <summary> Union of two ranges. This makes the analysis range that 
        /// covers both ranges when they overlap</summary>
        public AnalysisRange Union(AnalysisRange range)
        {
            if (Overlaps(range))
                return new AnalysisRange(Math.Min(range.FirstIndex, _first),
                        Math.Max(range.LastIndex, _last));

            // Disjoint ranges give Empty rather than a covering range, so callers need to check
            // Overlaps first if they need the span.
            return Empty;
        }

        /// <summary> Disection of two ranges. This makes the analysis range from 
        /// both ranges common to the AnalysisRange</summary>
        public AnalysisRange Disection(AnalysisRange range)
        {
            if (Overlaps(range))
            {
                return new AnalysisRange(Math.Max(range.FirstIndex, _first),
                        Math.Min(range.LastIndex, _last));
            }

            return Empty;
        }
        #endregion

        #region Static Members
        /// <summary> Constant for an empty range where first and last index are 0
        /// and -1</summary>
        public static AnalysisRange Empty => new AnalysisRange(0, -1);


	    /// <summary> Returns all the ranges covered by 1 or more ranges. </summary>
	    /// <returns>Filtered ranges with no overlap.</returns>
	    public static List<AnalysisRange> Or(IList<AnalysisRange> ranges)
	    {
	        // Merges overlapping ranges into non-overlapping ones. The result keeps the order in
	        // which groups are first met and is not sorted.
	        if (ranges.Count > 0)
	        {
	            var source = new List<AnalysisRange>(ranges);
	            var remove = new List<AnalysisRange>();
	            var result = new List<AnalysisRange>();
	            AnalysisRange current;
	            while (source.Count > 0)
	            {
	                current = source[0];
	                source.Remove(current); 
	                bool foundOverlap = true;
	                // The scan repeats after each merge, because a widened current range can reach
	                // ranges that were skipped earlier in the same pass. For example, 0..2, 5..6,
	                // 2..5 becomes 0..6.
	                while (foundOverlap)
	                {
	                    foreach (var range in source)
	                    {
	                        if (current.Overlaps(range))
	                        {
	                            current = current.Union(range);
	                            // Removal is deferred because the list cannot be changed while it
	                            // is being enumerated.
	                            remove.Add(range);
	                        }
	                    }
	                    foundOverlap = remove.Count != 0;
	                    foreach (var range in remove)
	                        source.Remove(range);
	                    remove.Clear();
	                }
	                result.Add(current);
	            }
	            return result;
	        }
	        return new List<AnalysisRange>();
	    }

	    public static List<AnalysisRange> Or(IList<AnalysisRange> ranges1, IList<AnalysisRange> ranges2)
	    {
	        var list = new List<AnalysisRange>(ranges1);
	        list.AddRange(ranges2);
	        return Or(list);
	    }
        

	    /// <summary>
	    /// Returns the overlap of each pair of ranges, not the region common to all of them. For
	    /// example, 0..9, 5..14, 8..20 gives 5..9, 8..9, 8..14, and these results may overlap each
	    /// other.
	    /// </summary>
	    public static List<AnalysisRange> And(IList<AnalysisRange> ranges)
	    {
	        if (ranges.Count > 0)
	        {
	            var source = new List<AnalysisRange>(ranges);
	            var result = new List<AnalysisRange>();
	            while (source.Count > 0)
	            {
	                var range1 = source[0];
	                source.Remove(range1);
	                foreach (var range2 in source)
	                {
	                    if (range1.Overlaps(range2))
	                    {
	                        var disection = range1.Disection(range2);
	                        // This test only drops Empty. Single-index overlaps have size 1 and
	                        // are kept.
	                        if (disection.Size > 0)
	                            result.Add(disection);
	                    }
	                }

	            }
	            return result;
	        }
	        return new List<AnalysisRange>();
	    }

	    public static List<AnalysisRange> And(IList<AnalysisRange> ranges1, IList<AnalysisRange> ranges2)
	    {
	        var source = new List<AnalysisRange>(ranges1);
	        source.AddRange(ranges2);
	        return And(source);
	    }

	    /// <summary> Inverts the list of ranges to the ranges that represent
	    /// gaps between them. This is used to find areas of signal that are not
	    /// within the provided ranges.</summary>
	    /// <param name="ranges">List of ranges. Can overlap.</param>
	    /// <param name="start">Absolute start to range.</param>
	    /// <param name="stop">Absolute end to range.</param>
	    /// <returns>A list of analysis ranges that represent the inverted
	    /// ranges.</returns>
	    public static List<AnalysisRange> Invert(IList<AnalysisRange> ranges, long start, long stop)
        {
            if (start >= stop)
                throw new ArgumentException(@"Start must be less than Stop");

            var result = new List<AnalysisRange>();
	        // The ranges are merged and sorted first so that the gaps are worked out from
	        // non-overlapping ranges in order.
	        var merged = AnalysisRange.Or(ranges);
	        merged.Sort();
	        ranges = merged;
            if (ranges.Count == 0)
            {
                result.Add(new AnalysisRange(start, stop));
            }
            else
            {
                
                // Gap bounds reuse the range boundary indexes themselves, so a range 3..5 inside
                // 0..10 gives 0..3 and 5..10.
                var lastTested = start;
                foreach (var range in ranges)
                {
                    if (!range.Contains(start) && range.FirstIndex > lastTested)
                        result.Add( new AnalysisRange(lastTested, range.FirstIndex));
                    lastTested = range.LastIndex;
                }
                if (lastTested < stop)
                    result.Add(new AnalysisRange(lastTested, stop));
            }
            return result;
        }
        #endregion

        #region IEquatable Implementation
        
        public override bool Equals(object obj)
        {
            if (obj == null || obj.GetType() != typeof(AnalysisRange))
                return false;

            AnalysisRange comparison = (AnalysisRange)obj;
			return (comparison.FirstIndex == this.FirstIndex && 
                    comparison.LastIndex == this.LastIndex);
        }

        public override int GetHashCode()
        {
            // Ranges that swap their first and last values, such as 2..5 and 5..2, get the same
            // hash.
            return _first.GetHashCode() ^ _last.GetHashCode();
        }

        public override string ToString()
        {
            return _first + @"-" + _last;
        }
        #endregion
        

        #region IComparable Implementation
        /// <summary>
        /// Ordering compares FirstIndex only. Ranges with the same start compare equal, so a
        /// SortedList keyed on them rejects the second one as a duplicate.
        /// </summary>
        public int CompareTo(AnalysisRange other)
        {
            if (this.FirstIndex > other.FirstIndex) return 1;
            if (this.FirstIndex < other.FirstIndex) return -1;
            return 0;
        }
        #endregion


        /// <summary>
        /// Clamps each interval into validRange. An interval lying wholly outside is clamped to one
        /// end and then dropped.
        /// </summary>
        public static List<AnalysisRange> Cut(List<AnalysisRange> validIntervals, AnalysisRange validRange)
        {
            var result = new List<AnalysisRange>();
            foreach (var segment in validIntervals)
            {
                // Find common range:
                var rangePositionStartIndex = Math.Max(validRange.FirstIndex,
                    Math.Min(validRange.LastIndex, segment.FirstIndex));
                var endOfStopIndex = Math.Max(validRange.FirstIndex,
                    Math.Min(validRange.LastIndex, segment.LastIndex));
                // Dropping intervals whose start equals their end also discards any real
                // single-sample interval, even one lying inside validRange.
                if (rangePositionStartIndex != endOfStopIndex) // ignore intervals with only 1 position
                    result.Add(new AnalysisRange(rangePositionStartIndex, endOfStopIndex));
            }

            return result;
        }


    }


    public class InputStreamEventArgs : EventArgs
    {
        private IStream _stream;

        public InputStreamEventArgs(IStream stream)
        {
            _stream = stream;
        }

        public IStream Stream => _stream;
    }

    /// <summary>
    /// Streams are kept by name in sorted order, so the int indexer follows alphabetical order
    /// rather than the order in which streams were added.
    /// </summary>
    public class InputStreams : IInputStreams
    {
        #region FIELDS
        private SortedList<string, IStream> _streams = new SortedList<string, IStream>();
        private SortedList<string, IStream> _openForwardStreams = new SortedList<string, IStream>();
        private SortedList<string, IStream> _openReverseStreams = new SortedList<string, IStream>();
        private EventHandler<InputStreamEventArgs> _newStreamOpened;
        #endregion

        #region PUBLIC METHODS
        public InputStreams() { }

        /// <summary> AddStream registers a stream under a name. Future methods
        /// refer to streams by name, not position. </summary>
        public void AddStream(string name, IStream stream)
        {
            // A name that is already registered keeps its first stream, and the new one is
            // silently ignored.
            if (!_streams.ContainsKey(name))
            {
                _streams.Add(name, stream);
            }
        }

        /// <summary> Attaches a handler that is called when a new stream is opened. </summary>
        internal void AttachStreamOpened(EventHandler<InputStreamEventArgs> handler)
        {
            _newStreamOpened += handler;
        }

        /// <summary> Detaches a handler previously attached with AttachStreamOpened. </summary>
        internal void DetachStreamOpened(EventHandler<InputStreamEventArgs> handler)
        {
            _newStreamOpened -= handler;
        }

        /// <summary> Resets all open streams to the start. </summary>
        public void Reset()
        {
            // The open collections are snapshotted with ToArray, so Seek can run without iterating
            // the live list. Clearing afterwards means the next Open raises the opened event
            // again.
            foreach (var stream in _openForwardStreams.Values.ToArray())
                stream.Seek(0);
            _openForwardStreams.Clear();
            foreach (var stream in _openReverseStreams.Values.ToArray())
                stream.Seek(0);
            _openReverseStreams.Clear();
        }

        /// <summary> Number of streams defined </summary>
        public int Count => _streams.Count;
        
        /// <summary> Returns true if a stream with this name exists </summary>
        public bool Contains(string name) => _streams.ContainsKey(name);

        /// <summary> Accesses underlying streams by name </summary>
        public IStream this[string name] => _streams[name];

        /// <summary> Accesses underlying streams by index </summary>
        public IStream this[int index] => _streams.Values[index];

        /// <summary> Returns true when all open streams have reached their end </summary>
        public bool IsAtEnd
        {
            get
            {
                foreach (var stream in _openForwardStreams.Values.ToArray())
                {
                    if (!stream.IsAtEnd)
                        return false;
                }
                foreach (var stream in _openReverseStreams.Values.ToArray())
                {
                    if (!stream.IsAtEnd)
                        return false;
                }
                // When no stream is open this reports true, which matches Progress returning 1.
                return true;
            }
        }

        /// <summary> Opens the named stream for forward reading </summary>
        public IStream Open(string name)
        {
            // An unknown name throws KeyNotFoundException from the SortedList indexer before the
            // null check is reached.
            var stream = this[name];
            if (stream != null && !_openForwardStreams.ContainsKey(name))
            {
                _openForwardStreams.Add(name, stream);
                _newStreamOpened?.Invoke(this, new InputStreamEventArgs(stream));
            }
            return stream;
        }

        /// <summary> Returns a list of stream names </summary>
        public string[] Names
        {
            get
            {
                var list = new List<string>(_streams.Keys);
                return list.ToArray();
            }
        }

        /// <summary> Average progress of all open streams </summary>
        public double Progress
        {
            get
            {
                int count = 0;
                double total = 0d;
                foreach (var stream in _openForwardStreams.Values.ToArray())
                {
                    // Each stream counts equally regardless of its length. For example, streams at
                    // 50/100 and 10/10 average 0.75.
                    total += (double)stream.Position / (double)stream.Length;
                    count++;
                }
                foreach (var stream in _openReverseStreams.Values.ToArray())
                {
                    total += (double)stream.Position / (double)stream.Length;
                    count++;
                }
                if (count > 0)
                    return total / count;
                return 1d;
            }
        }

        /// <summary> Opens the named stream for reading in reverse </summary>
        public IStream OpenReverse(string name)
        {
            var stream = this[name];
            if (stream == null)
                return null;

            // A new reverse stream is built on every call. When the name is already open, the new
            // instance is returned but not tracked, so Reset and Progress do not see it.
            var reverseStream = SignalStream.FromSignal(new ReverseSignal(stream.Source), 30d);
            if (reverseStream != null && !_openReverseStreams.ContainsKey(name))
            {
                _openReverseStreams.Add(name, reverseStream);
                _newStreamOpened?.Invoke(this, new InputStreamEventArgs(reverseStream));
            }
            return reverseStream;
        }
        #endregion
    }

    /// <summary> Range Tracker tracks the ranges of data points in a set of ranges that
    /// emanates from a larger collection of data points. Range Tracker becomes
    /// invalid when more ranges are added after the tracker has returned data.</summary>
    public class RangeTracker
    {
        /// <summary>
        /// Seek alternates between states: it raises NewRangeStarted at the first index, returns
        /// data, then raises NewRangeStopped at the last index before moving on to the next range.
        /// </summary>
        private enum RangeState
        {
            CHECKING_RANGE = 0,
            READY_TO_CHECK_FIRST = 1,
            READY_TO_CHECK_LAST = 2
        }

        #region fields
        private long _absolutePosition;
        private long _size;
        private int _numDropped;
        /// <summary>
        /// The key is the range's position in the concatenated output, starting at 0. The value is
        /// the original source range. For example, adding 100..109 then 200..204 maps 0..9 to
        /// 100..109 and 10..14 to 200..204.
        /// </summary>
        private readonly SortedList<AnalysisRange, AnalysisRange> _rangeReferences;
        private KeyValuePair<AnalysisRange, AnalysisRange> _trackedRange;
        private RangeState _reachBoundry;
        #endregion

        #region constructor
        /// <summary> Constructs an empty range tracker, which acts as if it's 
        /// Length is 0</summary>
        public RangeTracker()
        {
            _rangeReferences = new SortedList<AnalysisRange, AnalysisRange>();
            _trackedRange = new KeyValuePair<AnalysisRange, AnalysisRange>();
            _absolutePosition = 0;
            _size = 0;
            _numDropped = 0;
            _reachBoundry = RangeState.READY_TO_CHECK_FIRST;
        }
        #endregion

        #region public methods
        /// <summary> This resets the position to the start of the ranges.</summary>
        public void Reset()
        {
            _numDropped = 0;
            _absolutePosition = 0;
            _trackedRange = new KeyValuePair<AnalysisRange, AnalysisRange>();
			_reachBoundry = RangeState.READY_TO_CHECK_FIRST;
        }

        /// <summary> Sets the seek position to an aboslute position within the ranges</summary>
        public void SeekAbsolute(long position)
        {
            _reachBoundry = RangeState.READY_TO_CHECK_FIRST;
            _absolutePosition = position;
            _trackedRange = GetRange(_absolutePosition);
            _numDropped = _rangeReferences.IndexOfKey(_trackedRange.Key);
        }

        /// <summary> Creates seek arguments that imply the following range should
        /// not be read - i.e. that its translated position is larger than the 
        /// array. This enables streams to finish supplying data once the calling
        /// algorithm is finished requesting data.</summary>
        public void SeekToEnd()
        {
            _absolutePosition = this.Length;
        }

        /// <summary> Finds the current range based on the current position and 
        /// length. Returns the range of available data (length &lt;= maxSamples) </summary>
        public AnalysisRange Seek(long maxSamples)
        {
            // Position 0 reloads the first range, and this throws when no ranges have been added.
            if (_absolutePosition == 0)
            {
                _numDropped = 0;
                _trackedRange = 
                    new KeyValuePair<AnalysisRange, AnalysisRange>(
					    _rangeReferences.Keys[0], _rangeReferences.Values[0]);
            }

            AnalysisRange resultingRange = AnalysisRange.Empty;
            if (_absolutePosition == _trackedRange.Key.FirstIndex &&
                _reachBoundry == RangeState.READY_TO_CHECK_FIRST )
            {
                NewRangeStarted?.Invoke(this, EventArgs.Empty);
                _reachBoundry = RangeState.CHECKING_RANGE;

            }
            else if (_absolutePosition == _trackedRange.Key.LastIndex &&
                     _reachBoundry == RangeState.READY_TO_CHECK_LAST)
            {
                NewRangeStopped?.Invoke(this, EventArgs.Empty);

                // pass null moving to next range, thus returning an empty range.
                _numDropped++;
                _absolutePosition++;
                if (_numDropped < _rangeReferences.Count)
                    _trackedRange = new KeyValuePair<AnalysisRange, AnalysisRange>(
                        _rangeReferences.Keys[_numDropped],
						_rangeReferences.Values[_numDropped]);

                _reachBoundry = RangeState.READY_TO_CHECK_FIRST;
            }
            else
            {
                // diffPosition is distance into Dropped Range
                var diffPosition = _absolutePosition - _trackedRange.Key.FirstIndex;
                // Each call returns at most maxSamples samples, and never goes past the end of the
                // tracked range.
                long remains = Math.Min((_trackedRange.Key.LastIndex - 
                                         _absolutePosition + 1), maxSamples);
                resultingRange = new AnalysisRange(
                    _trackedRange.Value.FirstIndex + diffPosition,
                    _trackedRange.Value.FirstIndex + diffPosition + remains - 1);
                _absolutePosition += remains;
                // The position is held on LastIndex instead of going past it. The next call takes
                // the stop branch only once the last sample of the range has been returned.
                _absolutePosition = Math.Min(_trackedRange.Key.LastIndex, _absolutePosition);
                _reachBoundry = resultingRange.LastIndex == _trackedRange.Value.LastIndex
                    ? RangeState.READY_TO_CHECK_LAST : RangeState.CHECKING_RANGE;
            }
            return resultingRange;
        }

        /// <summary> Adds a new range to the range tracker. An exception is 
        /// thrown if the range overlaps another range.
        /// </summary>
	    public void Add(AnalysisRange range)
		{
	        foreach (var entry in _rangeReferences.Values)
	        {
	            if (entry.Overlaps(range))
					throw new ArgumentException(Strings.RangeOverlap);
	        }

	        // Ranges map to consecutive positions in the order they are added. Overlap is checked
	        // against the source ranges only.
	        _rangeReferences.Add(new AnalysisRange(_size, _size + range.Size - 1), 
                range);
            _size += range.Size;
		}


        public void AddRanges(List<AnalysisRange> ranges)
        {
            foreach (var range in ranges)
            {
                try
                {
                    // Ranges that overlap ones already added, or that share a start with an
                    // existing key, are skipped silently.
                    Add(range);
                }
                catch { }
            }
        }

        #endregion

        #region public properties
        public long Length => _size;

        /// <summary> Current seek position. This indexes into the destination 
        /// signal. </summary>
        public long Position
        {
            get { return _absolutePosition; }
            set { _absolutePosition = value; }
        }

        /// <summary> Returns progress as a ratio. _absolutePosition / _size </summary>
        public double Progress => (double)_absolutePosition / (double)_size;

        /// <summary> Returns the range currently being read. </summary>
        public AnalysisRange AnalysisRange => _trackedRange.Key;


	    public AnalysisRange RangeFromPosition(long position)
	    {
	        return GetRange(position).Key;
	    }

	    public long GetAbsolutePosition(long position)
		{
			foreach (var pair in _rangeReferences)
			{
				if (pair.Key.Contains(position))
				{
					var diffPosition = position - pair.Key.FirstIndex;
					return pair.Value.FirstIndex + diffPosition;
				}
			}
            throw new ArgumentException(Strings.PositionOutOfRange);
		}

		public long GetRelativePosition(long position)
		{
			foreach (var pair in _rangeReferences)
			{
				if (pair.Value.Contains(position))
				{
					var diffPosition = position - pair.Value.FirstIndex;
					return pair.Key.FirstIndex + diffPosition;
				}
			}
			// Unlike GetAbsolutePosition, an unmapped position gives -1 instead of an exception.
			return -1;
		}

		public event EventHandler NewRangeStarted;
        public event EventHandler NewRangeStopped;

        #endregion

		#region private methods
        private KeyValuePair<AnalysisRange, AnalysisRange> GetRange(long position)
        {
            foreach (var pair in _rangeReferences)
            {
                if (pair.Key.Contains(position))
                    return pair;
            }
            throw new ArgumentException(Strings.PositionOutOfRange);
        }
        #endregion


    }
}
