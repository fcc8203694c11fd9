/*
 * Records markers into a store that must be both writable and readable, under its own clone of a
 * scoring key. Create returns an OverrideScoring for Override keys and a plain Scoring otherwise.
 * Add first searches the marker's period for an equal marker, comparing with CompareTo equal to
 * zero. It looks among Add-action markers first, then among Remove-action markers. The outcome of
 * that search decides whether the marker is stored, swapped in for the match, rejected, or
 * dropped. Removal by type queries the store and removes each match.
 */
using System;
using System.Collections.Generic;
using BraneRix.ComponentModel;

namespace BraneRix.ScoringEngine
{
    public class Scoring : IScoring, IAddRemoveMarkers
    {
        IWritableMarkers writableDictionary;
        ScoringKey key;
        IScorings scorings;
        bool preventConflicts;
        internal Scoring(IWritableMarkers target, ScoringKey key, IScorings scorings, bool preventConflicts) {
            // Reading is required because conflict checks and removal by type query the store
            // through IReadableMarkers.
            if ( !(target is IReadableMarkers) ) {
                throw new ArgumentException(Constants.ERROR_SCORING_INTERFACE_WRITABLE_AND_READABLE, "target");
            }
            writableDictionary = target;
            // Holds a clone of the key, not the caller's instance.
            this.key = (ScoringKey)key.Clone();
            this.scorings = scorings;
            this.preventConflicts = preventConflicts;
        }
        internal static IScoring Create(IMarkerContainer target, ScoringKey key, IScorings scorings, bool preventConflicts) {
            if ( key.Type == ScoringType.Override ) {
                return new OverrideScoring(target, key, scorings, preventConflicts);    
            }
            return new Scoring(target, key, scorings, preventConflicts);
        }

        #region private scoring methods
        private MarkerConflictResult Find(Marker marker) {
            IReadableMarkers mdr = writableDictionary as IReadableMarkers;
            // Relation 0 with Expression.All fetches every Add-action marker in the period; the
            // equality test then picks the match.
            IMarkerResults results = mdr.Find(ScoreAction.Add, marker.Period, 0, Expression.All);
            Marker conflicting = Find(marker, results);
            if ( conflicting != null ) {
                return new MarkerConflictResult(conflicting, false);
            }
            // Add-action markers are searched first, so when both kinds match, the Add-side match
            // is the one reported, with false.
            results = mdr.Find(ScoreAction.Remove, marker.Period, 0, Expression.All);
            conflicting = Find(marker, results);
            if ( conflicting != null ) {
                return new MarkerConflictResult(conflicting, true);
            }
            return null;
        }
        private static Marker Find(Marker other, IMarkerResults results) {
            Marker result = null;
            foreach ( Marker marker in results ) {
                if ( other.CompareTo(marker) == 0 ) {
                    result = marker;
                    break;
                }
            }
            return result;
        }
        #endregion
        #region IScoring implementation
        public void Add(Marker marker) {
            if ( marker == null ) {
                throw new ArgumentNullException(Constants.ERROR_NEW_MARKER);
            }
            MarkerConflictResult conflict = Find(marker);
            if ( conflict != null ) {
                // When IsInverse holds, the conflicting marker is removed (passing false) and a
                // clone of the new marker is stored.
                if ( conflict.IsInverse() ) {
                    writableDictionary.Remove(conflict, false);
                    writableDictionary.Add(marker.Clone());
                } else if ( preventConflicts ) {
                    throw new ArgumentException(Constants.CONFLICT_DOUBLE_SCORE);
                }
            } else {
                // A clone is stored rather than the caller's instance.
                writableDictionary.Add(marker.Clone());
            }
        }
        public void Remove(Marker marker) {
            writableDictionary.Remove(marker);
        }
        public void Remove(TypeName type) {
            // Only Add-action markers of this type are removed, across every period.
            IMarkerResults results = ((IReadableMarkers)writableDictionary).Find(ScoreAction.Add, Period.Any, 0, type);
            foreach (Marker marker in results) {
                Remove(marker);
            }
        }
        public void Remove(IEnumerable<TypeName> types) {
            foreach (TypeName type in types) {
                Remove(type);
            }
        }
        public void Clear() {
            writableDictionary.Clear();
        }

        public DateTime DateCreated { get { return key.DateCreated; } }

        public ScoringKey Key { get { return key; } }
        #endregion
        #region ITimeSensitive members
        public void TimeShift(TimeSpan shift) {
            writableDictionary.TimeShift(shift);
        }
        #endregion
    }
}
