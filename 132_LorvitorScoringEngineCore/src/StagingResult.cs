/*
 * Holds sleep-staging results as entries, each covering an inclusive range of epochs with an index
 * into a shared array of marker types. The result can be expanded into one marker per epoch or
 * into one period per entry, using the fixed epoch duration given at construction. Count is
 * computed once from the entries and cached. Relation tests, searching and mutation all throw
 * NotSupportedException.
 */
using Lorvitor.ComponentModel;
using System;
using System.Collections.Generic;
using System.Linq;

namespace Lorvitor.ScoringEngine.Core
{
    public class StagingResult : IFindResult, IFinder
    {
        readonly TimeSpan _epochDuration;
        MarkerType[] _types;
        IList<StagingEntry> _entries;
        /// <summary>
        /// Stays null until Count is first read, then keeps the summed total for later reads.
        /// </summary>
        int? _count;

        internal StagingResult(TimeSpan epochDuration, MarkerType[] types, IList<StagingEntry> entries)
        {
            _epochDuration = epochDuration;
            _types = types;
            _entries = entries;
        }

        public static StagingResult Empty => new StagingResult(TimeSpan.Zero, null, null);

        public bool IsEmpty => _entries == null;

        public int Count
        {
            get
            {
                if (_count != null)
                    return _count.Value;

                // For example, entries with counts 3 and 2 give 5, and a null list gives 0.
                _count = _entries == null ? 0
                    : _entries.Sum(entry => (int)entry.Count);

                return _count.Value;
            }
        }

        public Marker First { get; private set; }

        public Marker Last { get; private set; }

		public Marker[] ToMarkers()
        {
            // One slot per epoch; index advances once per epoch across all entries in order.
            var markers = new Marker[Count];
            var index = 0;

            // An empty result yields a zero-length array, because Count is 0 when entries are
            // null.
            if (_entries == null)
                return markers;

            foreach (var entry in _entries)
            {
                // The range is inclusive, so epochs 4 through 6 produce three markers.
                for (var epoch = entry.EpochFrom; epoch <= entry.EpochTo; epoch++)
                {
                    var date = StagingEntry.CalculateDate(epoch, _epochDuration);
                    var period = new Period(date, _epochDuration);
                    // TypeIndex selects the marker type from the array passed at construction.
                    markers[index] = new Marker(period, _types[entry.TypeIndex]);
                    index++;
                }
            }

			return markers;
        }

		public Periods ToPeriods()
		{
            // A null list and an empty list both give Periods.Empty.
            if (_entries == null || !_entries.Any())
                return Periods.Empty;

            // The first entry seeds the collection, and the rest are added in list order, one
            // period per entry.
            var periods = new Periods(_entries[0].ToPeriod(_epochDuration));

            for (int i = 1; i < _entries.Count; i++)
            {
                periods.Add(_entries[i].ToPeriod(_epochDuration));
            }

            return periods;
		}

        // From StagingResult: the result is a read-only snapshot, so relation tests and all
        // mutating or searching members are rejected.
        public bool RelatesTo(Marker marker, Period.Relation relation) { throw new NotSupportedException(); }
        public IFindResult Merged() { throw new NotSupportedException(); }
        public void Add(Marker marker) { throw new NotSupportedException(); }
        public bool Remove(Marker marker) { throw new NotSupportedException(); }
        public void DirtyMergeWith(IFindResult other) { throw new NotSupportedException(); }
        public void RemoveIf(Predicate<Marker> comparison) { throw new NotSupportedException(); }
        public void RemoveMatching(IFindResult comparison) { throw new NotSupportedException(); }
        public IFindResult Find(Period period, Period.Relation relation, Expression expression) { throw new NotSupportedException(); }
    }
}
