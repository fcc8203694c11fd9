/*
 * Steps forward or backward through the markers that match an expression. Each move searches
 * windows that widen as they get further from the current time, asking the source for markers that
 * start inside each window. Source change events only set a flag; the next read of Value checks
 * whether the current marker still exists. The static factories return null when the first move
 * finds nothing.
 */
using System;
using System.Linq;
using Lorvitor.ComponentModel;

namespace Lorvitor.ScoringEngine
{
    internal class AdvancedIterator : IMarkerIterator
    {
        private readonly IMarkerQuery _readable;
        private readonly Expression _expression;


        private DateTime _time;
        /// <summary>
        /// Set by any add, delete or modify on the source, and cleared once Value has rechecked the
        /// current marker.
        /// </summary>
        private bool _baseModified;
        private Marker _value;
        private readonly int MaxFindAttempts = 8;
        /// <summary>
        /// Window lengths in minutes for each attempt. After eight windows (5+10+20+40+4×80 = 395
        /// minutes from the start), one last window reaches the search boundary.
        /// </summary>
        private readonly int[] AttemptConstants = new int[] { 5, 10, 20, 40, 80, 80, 80, 80 };

        internal static IMarkerIterator NextIteratorAt(IMarkerQuery readable, Expression expression, DateTime time)
        {
            IMarkerIterator iterator = new AdvancedIterator(readable, expression, time, true);
            return iterator.Value != null
                ? iterator
                : null;
        }


        internal static IMarkerIterator PreviousIteratorAt(IMarkerQuery readable, Expression expression, DateTime time)
        {
            IMarkerIterator iterator = new AdvancedIterator(readable, expression, time, false);
            return iterator.Value != null
                ? iterator
                : null;
        }


        /// <summary>
        /// Bounds every search; StartDate and EndDate treat a null period as unbounded.
        /// </summary>
        private Period _searchPeriod = new Period(DateTime.MinValue, DateTime.MaxValue);


        public AdvancedIterator(IMarkerQuery readable, Expression expression, DateTime time, bool next)
        {
            _readable = readable;
            _expression = expression;
            _time = time;

            // The source holds the iterator only weakly, so an iterator its caller drops is freed;
            // the handlers then remove themselves at the source's next change.
            var iterator = new WeakReference<AdvancedIterator>(this);
            EventHandler<MarkerEventArgs> onChange = null;
            // Modify events go through the same handler, so one weak-reference check and one
            // removal path serve all three events. onChange is declared as null first so the
            // lambda can refer to itself when it unsubscribes.
            EventHandler<MarkerModifiedEventArgs> onModified = (sender, e) => onChange(sender, e);
            onChange = (sender, e) =>
            {
                if (iterator.TryGetTarget(out var target))
                    target.OnBaseModified(sender, e);
                else
                {
                    readable.MarkerAdded -= onChange;
                    readable.MarkerDeleted -= onChange;
                    readable.MarkerModified -= onModified;
                }
            };
            readable.MarkerAdded += onChange;
            readable.MarkerDeleted += onChange;
            readable.MarkerModified += onModified;

            if (next)
                this.MoveNext();
            else
                this.MovePrevious();
        }


        /// <summary>
        /// Returns null once the boundary is reached, which ends the loop in MoveNext. Example:
        /// from time T, the windows run [T, T+5m], [T+5m, T+15m], [T+15m, T+35m] and so on; the
        /// ninth window is [T+395m, EndDate].
        /// </summary>
        private Period NextPeriod(DateTime current, int tries)
        {
            if (current >= EndDate)
                return null;

            if (tries >= MaxFindAttempts)
                return new Period(current, EndDate);

            var duration = TimeSpan.FromMinutes(AttemptConstants[tries]);
            return new Period(current, current + duration);
        }


        /// <summary>
        /// Mirror of NextPeriod: windows extend backward from current, and after eight attempts one
        /// window reaches StartDate.
        /// </summary>
        private Period PreviousPeriod(DateTime current, int tries)
        {
            if (current <= StartDate)
                return null;

            if (tries >= MaxFindAttempts)
                return new Period(StartDate, current);

            var duration = TimeSpan.FromMinutes(AttemptConstants[tries]);
            return new Period(current - duration, current);
        }


        private void OnBaseModified(object sender, MarkerEventArgs e)
        {
            _baseModified = true;
        }


        private DateTime StartDate
        {
            get { return _searchPeriod == null ? DateTime.MinValue : _searchPeriod.From; }
        }


        private DateTime EndDate
        {
            get { return _searchPeriod == null ? DateTime.MaxValue : _searchPeriod.To; }
        }


        /// <summary>
        /// After the source changes, Value searches the current marker's period for a marker that
        /// compares equal to it. If none is found the iterator's value becomes null.
        /// </summary>
        public Marker Value
        {
            get
            {
                if (_baseModified && _value != null)
                {
                    var matches = _readable.Find(_value.Period, Period.Relation.Overlaps, _expression).ToMarkers();
                    if (!matches.Any(found => found.CompareTo(_value) == 0))
                        _value = null;
                    _baseModified = false;
                }
                return _value;
            }
        }


        public bool MoveNext()
        {
            var count = 0;
            var nextPeriod = NextPeriod(_time, count);


            while (nextPeriod != null)
            {
                foreach (Marker marker in _readable.Find(nextPeriod, Period.Relation.StartsIn, _expression)
                    .ToMarkers())
                {
                    // Takes the first marker in the window that starts no earlier than the current
                    // one and is not the current one itself; with no current marker, the first one
                    // found is taken.
                    if (_value == null ||
                        marker.Period.From >= _value.Period.From && _value.CompareTo(marker) != 0)
                    {
                        _value = marker;
                        // The next search starts from this marker's start time.
                        _time = marker.Period.From;
                        return true;
                    }
                }
                count++;
                nextPeriod = NextPeriod(nextPeriod.To, count);
            }
            return false;
        }


        public bool MovePrevious()
        {
            var count = 0;
            var previousPeriod = PreviousPeriod(_time, count);
            while (previousPeriod != null)
            {
                var markers = _readable.Find(previousPeriod, Period.Relation.StartsIn, _expression).ToMarkers();
                // Scans the window's markers from the end of the array, taking the first one that
                // starts no later than the current marker and differs from it.
                for (int i = markers.Length - 1; i >= 0; --i)
                {
                    var marker = markers[i];
                    if (_value == null ||
                        marker.Period.From <= _value.Period.From && _value.CompareTo(marker) != 0)
                    {
                        _value = marker;
                        // Unlike MoveNext, the anchor becomes the marker's end time.
                        _time = marker.Period.To;
                        return true;
                    }
                }
                count++;
                previousPeriod = PreviousPeriod(previousPeriod.From, count);
            }
            return false;
        }


        public Period SearchPeriod
        {
            get { return _searchPeriod; }
            set { _searchPeriod = value; }
        }
    }
}
