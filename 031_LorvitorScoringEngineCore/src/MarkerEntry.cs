/*
 * Pairs a marker with a deleted flag, comparing and ordering entries by the marker first and the
 * flag second.
 */
using System;
using BraneRix.ComponentModel;

namespace Lorvitor.ScoringEngine.Core
{
    internal class MarkerEntry : IComparable<MarkerEntry>
    {
        private readonly Marker _marker;

        internal MarkerEntry(Marker marker, bool isDeleted)
        {
            IsDeleted = isDeleted;
            _marker = marker.FullCopy();
        }

        internal bool IsDeleted { get; private set; }

        public Marker Marker
        {
            get { return _marker; }
        }

        public override bool Equals(object obj)
        {
            MarkerEntry entry = obj as MarkerEntry;
            if (entry == null) return false;
            // Equality follows CompareTo, so two entries are equal only when their markers compare
            // as equal and their deleted flags match.
            return CompareTo(entry) == 0;
        }

        public override int GetHashCode()
        {
            return _marker.GetHashCode() ^ IsDeleted.GetHashCode();
        }

        internal bool MatchesAction(ScoreAction action)
        {
            // A deleted entry matches only Delete and a live entry only Add, so any other action
            // returns false.
            return ((action == ScoreAction.Delete && IsDeleted) || (action == ScoreAction.Add && !IsDeleted));
        }

        public int CompareTo(MarkerEntry other)
        {
            int localCompare = Marker.CompareTo(other.Marker);
            if (localCompare != 0) return localCompare;

            // False sorts before true, so for equal markers the live entry comes before the
            // deleted one.
            return IsDeleted.CompareTo(other.IsDeleted);
        }
    }
}
