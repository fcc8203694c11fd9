/*
 * Wraps its own copy of a marker together with a deleted flag. Entries are ordered and compared
 * for equality by marker first and flag second, and MatchesAction lets a search pick entries by
 * Added or Removed.
 */
using System;
using Lorvitor.ComponentModel;

namespace Lorvitor.ScoringEngine.Core 
{
    internal class MarkerEntry : IComparable<MarkerEntry>
    {
        private readonly Marker _marker;

        internal MarkerEntry(Marker marker, Boolean isDeleted) 
        {
            IsDeleted = isDeleted;
            // Keeps the result of FullCopy rather than the caller's instance.
            _marker = marker.FullCopy();
        }

        internal Boolean IsDeleted { get; private set; }

        public Marker Marker
        {
            get { return _marker; }
        }

        public override Boolean Equals(Object obj)
        {
            MarkerEntry other = obj as MarkerEntry;
            if (other == null)
            {
                return false;
            }

            return CompareTo(other) == 0;
        }

        public override Int32 GetHashCode()
        {
            return _marker.GetHashCode() ^ IsDeleted.GetHashCode();
        }

        internal Boolean MatchesAction(ScoreAction action)
        {
            // Unknown, AnyMatching and any other action match no entry.
            return (action == ScoreAction.Removed && IsDeleted) || (action == ScoreAction.Added && !IsDeleted);
        }

        public Int32 CompareTo(MarkerEntry other)
        {
            Int32 prop = Marker.CompareTo(other.Marker);
            // Ties on the marker are broken by the flag, with false before true, so a live entry
            // and a deleted entry of the same marker stay distinct.
            return prop != 0 ? prop : IsDeleted.CompareTo(other.IsDeleted);
        }
    }
}
