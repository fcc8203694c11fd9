// Written from its callers: SheetMarkerSearchNavigator overrides the jumps, CurrentLocation, MinDate and MaxDate;
// MarkerSearchModel sets Current; MarkerSearcher gives it the markers to step through.
using System;
using System.Linq;
using Lorvitor.ComponentModel;
using Lorvitor.ComponentModel.UI;

namespace BraneRix.UI.Core
{
    /// <summary>
    /// Steps through the markers of one query that match an expression, in time order, within MinDate..MaxDate.
    /// </summary>
    public class MarkerSearchNavigator : ISearchNavigator
    {
        private IMarkerQuery _query;
        private Expression _expression;

        /// <summary>The marker reached last (or selected on the sheet).</summary>
        public Marker Current { get; set; }

        /// <summary>Sets what to search: the markers of <paramref name="query"/> matching <paramref name="expression"/>.</summary>
        internal void SetSearch(IMarkerQuery query, Expression expression)
        {
            _query = query;
            _expression = expression;
            Current = null;
        }

        /// <summary>The matching markers within MinDate..MaxDate, earliest first.</summary>
        protected Marker[] Markers
        {
            get
            {
                if (_query == null || _expression == null)
                    return new Marker[0];
                return _query.Find(new Period(MinDate, MaxDate), Period.Relation.Overlaps, _expression).ToMarkers()
                    .OrderBy(m => m.Period.From).ToArray();
            }
        }

        public int Count => Markers.Length;

        public virtual DateTime CurrentLocation { get; set; } = DateTime.MinValue;

        protected virtual DateTime MinDate => DateTime.MinValue;

        protected virtual DateTime MaxDate => DateTime.MaxValue;

        public virtual void JumpToFirst()
        {
            var markers = Markers;
            if (markers.Length > 0)
                Current = markers[0];
        }

        public virtual void JumpToLast()
        {
            var markers = Markers;
            if (markers.Length > 0)
                Current = markers[markers.Length - 1];
        }

        public virtual void JumpToNext()
        {
            var next = Next();
            if (next != null)
                Current = next;
        }

        public virtual void JumpToPrevious()
        {
            var previous = Previous();
            if (previous != null)
                Current = previous;
        }

        public bool CanJumpForward => Next() != null;

        public bool CanJumpBackwards => Previous() != null;

        public SearchType SearchType => SearchType.Marker;

        public object FoundItem => Current;

        public bool MatchesItem(object item)
        {
            var marker = item as Marker;
            return marker != null && _expression != null && _expression.Matches(marker);
        }

        // From the current marker when it is one of the matches, else from CurrentLocation.
        private Marker Next()
        {
            var markers = Markers;
            int i = Current == null ? -1 : Array.IndexOf(markers, Current);
            if (i >= 0)
                return i + 1 < markers.Length ? markers[i + 1] : null;
            return markers.FirstOrDefault(m => m.Period.From > CurrentLocation);
        }

        private Marker Previous()
        {
            var markers = Markers;
            int i = Current == null ? -1 : Array.IndexOf(markers, Current);
            if (i >= 0)
                return i > 0 ? markers[i - 1] : null;
            return markers.LastOrDefault(m => m.Period.From < CurrentLocation);
        }
    }
}
