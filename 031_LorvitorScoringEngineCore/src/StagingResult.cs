/*
 * Holds the runs of epochs that a container query returned, along with marker types and the epoch
 * duration, and expands them on demand into one marker per epoch or one period per run. Adding,
 * removing, merging and searching are not allowed here, and those interface members throw
 * NotSupportedException. A result built with null entries counts as empty.
 */
using System;
using System.Linq;
using System.Collections.Generic;
using BraneRix.ComponentModel;

namespace Lorvitor.ScoringEngine.Core
{
	public class StagingResult : IFindResult, IFinder
	{
		private readonly TimeSpan _epochDuration;
		private MarkerType[] _types;
		private IList<StagingEntry> _entries;
		/// <summary>
		/// Cache for Count, null until it is first read.
		/// </summary>
		private int? _count;

		/// <summary>
		/// Types allowed in Types property are mandatory, but are set to read only, due to
		/// internal logic
		/// </summary>
		internal StagingResult(TimeSpan epochDuration, MarkerType[] types, IList<StagingEntry> entries)
		{
			_epochDuration = epochDuration;
			_types = types;
			_entries = entries;
		}

		/// <summary>
		/// The shared empty payload
		/// </summary>
		public static StagingResult Empty { get { return new StagingResult(TimeSpan.Zero, null, null); } }

		/// <summary>
		/// True when empty.
		/// </summary>
		public bool IsEmpty { get { return _entries == null; } }

		/// <summary>
		/// The count of all markers in this result
		/// </summary>
		public int Count
		{
			get
			{
				if (_count != null) return (int)_count;
				// Sums the inclusive epoch counts of the runs, so runs 3 to 5 and 8 to 8 give 4;
				// null entries give 0.
				_count = (_entries == null) ? 0 : _entries.Sum(entry => (int)entry.Count);
				return (int)_count;
			}
		}

		public Marker[] ToMarkers()
		{
			// The array is sized to Count and filled in run order, so adder finishes at exactly
			// Count; with null entries the empty array is returned.
			Marker[] markers = new Marker[Count];
			if (_entries == null) return markers;
			int adder = 0;
			foreach (StagingEntry entry in _entries)
			{
				for (long epoch = entry.EpochFrom; epoch <= entry.EpochTo; ++epoch)
				{
					// Each marker spans exactly one epoch, starting at that epoch's date.
					Period period = new Period(StagingEntry.CalculateDate(epoch, _epochDuration), _epochDuration);
					markers[adder] = new Marker(period, _types[entry.TypeIndex]);
					++adder;
				}
			}
			return markers;
		}
		
		public Periods ToPeriods()
		{
			if (_entries == null || _entries.Any() == false) return Periods.Empty;
			// Seeds the collection with the first run's period, then adds the rest in order.
			Periods periods = new Periods(_entries[0].ToPeriod(_epochDuration));
			for (int i = 1; i < _entries.Count; ++i)
			{
				periods.Add(_entries[i].ToPeriod(_epochDuration));
			}
			return periods;
		}

		public bool RelatesTo(Marker marker, Period.Relation relation)
		{
			throw new NotSupportedException();
		}

		public Marker First { get; private set; }
		public Marker Last { get; private set; }
		public void MergeAdjacent() { throw new NotSupportedException(); }
		public void Add(Marker marker) { throw new NotSupportedException(); }
		public bool Remove(Marker marker) { throw new NotSupportedException(); }
		public void DirtyMergeWith(IFindResult other) { throw new NotSupportedException(); }
		public void RemoveIf(Predicate<Marker> comparison) { throw new NotSupportedException(); }
		public void RemoveMatching(IFindResult comparison) { throw new NotSupportedException(); }
		public IFindResult Find(Period period, Period.Relation relation, Expression expression) { throw new NotSupportedException(); }
	}
}
