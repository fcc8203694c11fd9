/*
 * Keeps a list of hypnogram entries, sorted by start time, built from the sleep markers of one
 * scoring group, and rebuilds spans of it when markers change. Start either computes the whole
 * list once on the calling thread or starts a background worker and subscribes to marker added,
 * deleted and query-source events. Each event queues a time span through AddInterval, which folds
 * overlapping queued spans together and wakes the worker. The worker drains the queue, cuts each
 * span out of the list, re-reads the markers in it and joins adjacent entries of the same type.
 * The entry list and the queue share one lock, which the readers also take.
 */
using System;
using System.Collections.Generic;
using System.Threading;
using Lorvitor.ComponentModel;
using Lorvitor.ComponentModel.UI;
using Lorvitor.ScoringEngine.Core;
using log4net;
using Interval = BraneRix.ComponentModel.Interval;

namespace BraneRix.UI.Core
{
	public class HypnogramMarkers : IComparable<HypnogramMarkers>
	{
		private static ILog _logger = LogManager.GetLogger(typeof(HypnogramMarkers));

		private string _scoringGroupID;
		private IEventGroup _scoringGroup;
		private IMarkers _markerDB;
		/// <summary>
		/// Entries ordered by From after each update; every access goes through _scoringLock.
		/// </summary>
		private List<HypnoEntry> _scoring;
		/// <summary>
		/// Spans waiting to be recomputed, guarded by _scoringLock in the same way as _scoring.
		/// </summary>
		private List<Interval> _updateIntervals = new List<Interval>();
		private Thread _fetcherThread;
		private EventWaitHandle _waitHandle;
		private object _scoringLock = new object();
		/// <summary>
		/// Volatile because the worker writes it while other threads read IsWorking.
		/// </summary>
		private volatile bool _isWorking = false;
		private bool _calculateInBackground = true;
		private bool _started = false;
		/// <summary>
		/// Cleared by Dispose so the worker leaves its loop after the next wake-up.
		/// </summary>
		private bool _run = true;
		private IMarkerQuery _perspective;
		public event EventHandler Started;
		public event EventHandler Stopped;

		public HypnogramMarkers(IEventGroup group, IMarkers markers, bool calculateInBackground)
		{
			_calculateInBackground = calculateInBackground;

			_updateIntervals = new List<Interval>();
			_scoring = new List<HypnoEntry>();

			_markerDB = markers;
			_scoringGroupID = group.Name;
			_scoringGroup = group;
		}

		public void Start()
		{
			if (!_started)
			{
				_started = true;

				if (_calculateInBackground)
				{
					// Created signalled, so the worker's first WaitOne returns at once and it
					// drains the queue a second time, picking up the full-range span queued below
					// even if it was added after the first drain.
					_waitHandle = new AutoResetEvent(true);

					_logger.DebugFormat("Creating thread.");
					_fetcherThread = new Thread(ProcessHypnogram);		// create a new thread to clear/update the hypnogram
					_fetcherThread.IsBackground = true;
					_fetcherThread.Name = "HypnoThread";
					_fetcherThread.Priority = ThreadPriority.Normal;
					_isWorking = false;
					_fetcherThread.Start();

					_markerDB.MarkerAdded += OnMarkerAdded;				// so as to be notified of (re)scoring of a part of the database (equals an update)
					_markerDB.MarkerDeleted += OnMarkerDeleted;
					_markerDB.QuerySourceChanged += OnPerspectiveChanged;

					// Queuing the whole time range makes the first pass build the entire
					// hypnogram.
					AddInterval(DateTime.MinValue, DateTime.MaxValue);
				}
				else
					CalculateHypnogram();
			}
		}

		private void OnPerspectiveChanged(object sender, MarkerQuerySourceChangeEventArgs e)
		{
			// With no previous perspective this rebuilds only when the new one is non-null; once a
			// perspective has been set, every change triggers a full rebuild.
			if (e.Current != _perspective || _perspective != null)
			{
				AddInterval(DateTime.MinValue, DateTime.MaxValue);
			}

			_perspective = e.Current;
		}

		public bool IsWorking
		{
			get { return _isWorking; }
		}

		public void CalculateHypnogram()
		{
			UpdateScoringMarkers(DateTime.MinValue, DateTime.MaxValue);
		}

		public void Dispose()
		{
			if (_fetcherThread != null)
			{
				_markerDB.MarkerAdded -= OnMarkerAdded;
				_markerDB.MarkerDeleted -= OnMarkerDeleted;
				_markerDB.QuerySourceChanged -= OnPerspectiveChanged;

				_run = false;
				_waitHandle.Set();

				_fetcherThread.Join();

				_waitHandle.Dispose();
				_fetcherThread = null;
			}
		}

		/// <summary>
		/// True only when the type matches one of the group's event types whose class exists and is
		/// scoring; with no group it is false.
		/// </summary>
		private bool IsPartOfGroup(MarkerType type)
		{
			if (_scoringGroup != null)
			{
				foreach (IEventType eventType in _scoringGroup.Types)
				{
					if (eventType.Type.IsTheSameTypeAs(type) && eventType.Class != null && eventType.Class.IsScoring)
					{
						return true;
					}
				}
			}
			return false;
		}

		public IMarkers MarkerDB
		{
			get { return _markerDB; }
		}

		private void OnMarkerDeleted(object sender, MarkerEventArgs e)
		{
			if (IsPartOfGroup(e.Marker.Key.Type))
			{
				AddInterval(e.Marker.Period.From, e.Marker.Period.To);
			}
		}

		private void OnMarkerAdded(object sender, MarkerEventArgs e)
		{
			if (IsPartOfGroup(e.Marker.Key.Type))
			{
				AddInterval(e.Marker.Period.From, e.Marker.Period.To);
			}
		}

		public bool IsEmpty
		{
			get
			{
				lock (_scoringLock)
				{
					// A list that exists but holds no entries counts as empty.
					return _scoring != null && _scoring.Count == 0;
				}
			}
		}

		public int ItemCount
		{
			get
			{
				lock (_scoringLock)
				{
					if (_scoring == null)
					{
						return 0;
					}
					return _scoring.Count;
				}
			}
		}

		public HypnoEntry GetEntry(int idx)
		{
			lock (_scoringLock)
			{
				return _scoring[idx];
			}
		}

		public IEventGroup MarkerGroup
		{
			get { return _scoringGroup; }
		}

		public DateTime ScoringFrom
		{
			get
			{
				lock (_scoringLock)
				{
					// Reads the first entry, so an empty list makes the indexer throw.
					return _scoring[0].From;
				}
			}
		}

		public DateTime ScoringTo
		{
			get
			{
				lock (_scoringLock)
				{
					int count = _scoring.Count;
					// The end is the last entry's start plus its duration, e.g. an entry at 23:30
					// lasting 30 minutes gives 00:00.
					return _scoring[count - 1].From + _scoring[count - 1].Duration;
				}
			}
		}

		private void ProcessHypnogram()
		{
			while (_run)
			{
				_isWorking = true;

				while (_updateIntervals.Count > 0)
				{
					Interval i;
					lock (_scoringLock)
					{
						i = _updateIntervals[0];
						_updateIntervals.RemoveAt(0);
					}

					// Started is raised only for full-range spans, that is, full rebuilds.
					if (i.From == DateTime.MinValue && i.To == DateTime.MaxValue)
					{
						if (Started != null)
							Started(this, EventArgs.Empty);
					}
					UpdateScoringMarkers(i.From, i.To);
				}
				_isWorking = false;

				// Stopped is raised after every drain, even one that found the queue empty.
				if (Stopped != null)
					Stopped(this, EventArgs.Empty);

				// Blocks until AddInterval or Dispose sets the handle.
				_waitHandle.WaitOne();
			}
		}

		private void CutOutScoringPart(DateTime from, DateTime to)
		{
			// Trim the intervals in the existing data to remove anything that overlaps with the part that is going to be updated
			int fromIdx = RangeFrom(from);
			// Starts one entry before the first entry at or after from, because that earlier entry
			// may reach into the span.
			int idx = Math.Max(0, fromIdx - 1);

			while (idx < _scoring.Count)
			{
				// Each entry is examined as a Period built from its start and duration.
				var period = new Period(_scoring[idx].From, _scoring[idx].Duration);
				var type = _scoring[idx].Type;
				try
				{
					// An entry lying within the span, edges included, is removed; one reaching
					// past an edge is trimmed.
					if (period.From >= from && period.To <= to)
					{
						// Completely inside
						_scoring.RemoveAt(idx);
						// No increment: removing the entry shifts the next one into idx.
						continue;
					}
					else if (period.From < from && period.To > from)
					{
						// Starting outside
						_scoring[idx] = new HypnoEntry { From = period.From, Duration = from - period.From, Type = type };
						// An entry spanning the whole cut is split, e.g. 10:00–11:00 cut by
						// 10:20–10:40 leaves 10:00–10:20 plus a new 10:40–11:00 piece.
						if (period.To > to)
							_scoring.Insert(idx + 1, new HypnoEntry { From = to, Duration = period.To - to, Type = type });
					}
					else if (period.From < to && period.To > to)
					{
						// Ending outside
						_scoring[idx] = new HypnoEntry { From = to, Duration = period.To - to, Type = type };
					}
					else if (period.From < from && period.To > to)
					{
						// Completely outside
						_scoring[idx] = new HypnoEntry { From = from, Duration = to - from, Type = type };
					}
					idx++;
				}
				catch { }
			}
		}

		/// <summary>
		/// A full-range request clears the list. Any other span is cut out and the list re-sorted
		/// before the markers inside that span are re-read.
		/// </summary>
		private void UpdateScoringMarkers(DateTime from, DateTime to)
		{
			lock (_scoringLock)
			{
				if (from == DateTime.MinValue && to == DateTime.MaxValue)
				{
					_scoring.Clear();
				}
				else
				{
					CutOutScoringPart(from, to);
					_scoring.Sort((x, y) => x.From.CompareTo(y.From));
				}
			}
			// Only sleep markers inside the span are fetched, and each one is then filtered by
			// group.
			Marker[] finderResultItems = _markerDB.Find(new Period(from, to), Types.Sleep).ToMarkers();
			for(int i=0;i<finderResultItems.Length;i++)
			{
				var item = finderResultItems[i];
				if (IsPartOfGroup(item.Key.Type))
				{
					lock (_scoringLock)
					{
						try
						{
							// let's remove all hypnogram records that are at the same time as the current scoring
							_scoring.RemoveAll(a => a.From == item.Period.From);

							_scoring.Add(new HypnoEntry(item.Period.From, item.Period.Duration, item.Key.Type));
							// fromIdx is the binary-search position for the new start time, and
							// MergeMarkers tries to join the entry there with each of its
							// neighbours.
							var fromIdx = RangeFrom(item.Period.From);

							//merge markers to fromIdx below
							MergeMarkers(fromIdx, Direction.Right);
							//merge markers to fromIdx above
							MergeMarkers(fromIdx, Direction.Left);
						}
						catch { }
					}
				}
			}

			lock (_scoringLock)
			{
				// Merged entries are appended at the end, so a final sort restores start-time
				// order.
				_scoring.Sort((x, y) => x.From.CompareTo(y.From));
			}
		}

		private enum Direction
		{
			Left,
			Right
		}

		/// <summary>
		/// Left compares fromIdx-1 with fromIdx, and Right compares fromIdx with fromIdx+1. The two
		/// are joined only when their types match and the lower one ends exactly where the higher
		/// one starts.
		/// </summary>
		private void MergeMarkers(int fromIdx, Direction direction)
		{
			var toIdx = fromIdx;
			if (direction == Direction.Left)
				fromIdx--;
			else
				toIdx++;
			if (fromIdx >= 0 && toIdx < _scoring.Count)
			{
				var lowerType = _scoring[fromIdx].Type;
				var lowerFrom = _scoring[fromIdx].From;
				var lowerDuration = _scoring[fromIdx].Duration;
				var lowerTo = lowerFrom + lowerDuration;
				var higherType = _scoring[toIdx].Type;
				var higherFrom = _scoring[toIdx].From;
				var higherDuration = _scoring[toIdx].Duration;
				var higherTo = higherFrom + higherDuration;
				if (lowerType.IsTheSameTypeAs(higherType) && lowerTo == higherFrom)
				{
					// Remove the two intervals we want to merge
					_scoring.RemoveAt(fromIdx);
					// After the first removal the higher entry has shifted down to toIdx-1.
					_scoring.RemoveAt(toIdx - 1);
					// Add the join interval
					_scoring.Add(new HypnoEntry(lowerFrom, higherTo - lowerFrom, lowerType));
				}
			}
		}

		/// <summary>
		/// Every queued interval whose Covers returns true is removed and joined into the new one
		/// through Union, so one combined span is queued in their place.
		/// </summary>
		private void AddInterval(DateTime from, DateTime to)
		{
			lock (_scoringLock)
			{
				_updateIntervals.Sort((x, y) => x.From.CompareTo(y.From));

				Interval newInterval = new Interval(from, to);

				int i = 0;
				while (i < _updateIntervals.Count)
				{
					Interval interval = _updateIntervals[i];
					if (interval.Covers(newInterval))
					{
						_updateIntervals.RemoveAt(i);
						// An open end of a queued full-range request is kept in the new bounds
						// before the union.
						if (interval.From == DateTime.MinValue)
							newInterval = new Interval(interval.From, newInterval.To);
						if (interval.To == DateTime.MaxValue)
							newInterval = new Interval(newInterval.From, interval.To);
						newInterval = newInterval.Union(interval);
					}
					else
						i++;
				}
				_updateIntervals.Add(newInterval);
			}
			// Wakes the worker outside the lock.
			_waitHandle.Set();
		}

		public int RangeFrom(DateTime bottom)
		{
			return binarySearch(bottom);
		}

		public BraneRix.ComponentModel.Pair<int, int> RangeFromTo(DateTime from, DateTime to)
		{
			int bottom = binarySearch(from);
			int upper = binarySearch(to);

			return new BraneRix.ComponentModel.Pair<int, int>(bottom, upper);
		}

		/// <summary>
		/// Returns the index of an entry starting exactly at item, or else the position where it
		/// would be inserted. E.g. starts 10:00, 10:30, 11:00 and item 10:45: mid 1 gives lo 2, mid
		/// 2 gives hi 2, result 2. An empty list gives 0.
		/// </summary>
		private int binarySearch(DateTime item)
		{
			int lo = 0;
			int hi = _scoring.Count;
			int mid = -1;

			while (lo < hi)
			{
				mid = (lo + hi) / 2;

				int res = item.CompareTo(_scoring[mid].From);
				if (res < 0)
					hi = mid;
				else if (res > 0)
					lo = mid + 1;
				else
					return mid;
			}

			return lo;
		}

		/// <summary>
		/// Returns 0 for the same marker store instance and the same group name, and -1 otherwise,
		/// so it tells equality only, not order.
		/// </summary>
		public int CompareTo(HypnogramMarkers other)
		{
			if (_markerDB == other._markerDB && _scoringGroup.Name == other._scoringGroup.Name)
				return 0;
			return -1;
		}
	}
}
