/*
 * Wraps a marker container for one scoring key. Each marker added through it is copied and stamped
 * with that key, and a marker already matched in the container is skipped. Removal passes through
 * to the container except for categorisation markers. Clear empties the container and then raises
 * this object's own Cleared event.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using BraneRix.ComponentModel;

namespace Lorvitor.ScoringEngine.Core {
    
    /// <summary>
    /// Represents a collection of markers associated with a scoring key.
    /// </summary>
    public class Scoring : IScoring {

        private readonly ScoringKey _key;
        private readonly IMarkerContainer _markers;

        public Scoring(IMarkerContainer markers, ScoringKey key) {
            _markers = markers;
            // Stores the result of key.Clone() instead of the caller's instance; this stored key
            // is stamped onto every added copy.
            _key = (ScoringKey)key.Clone();
        }

        private Marker FindExact(Marker marker) {
            // Narrows candidates to markers inside the marker's period with a matching key.
            // MatchMarker then returns the first candidate that compares equal, or null when there
            // is no duplicate.
            IFindResult results = _markers.Find(marker.Period, Period.Relation.Inside, marker.Key);
            return MatchMarker(marker, results.ToMarkers());
        }

        private static Marker MatchMarker(Marker marker, IEnumerable<Marker> results) {
            return results.FirstOrDefault(result => marker.CompareTo(result) == 0);
        }
        
        #region IMarkerAdder Members

        /// <summary>
        /// If there is not a matching marker already present then add a copy.
        /// </summary>
        /// <param name="marker"></param>
        public void Add(Marker marker) {
            // A null marker is rejected before any search is made.
            if (marker == null) throw new ArgumentNullException("marker");

            Marker matching = FindExact(marker);
            // Only a marker with no CompareTo-equal match is added, so adding the same marker
            // twice leaves one copy.
            if (matching == null) AddCopyOf(marker);
        }

        public void AddCopyOf(Marker marker) {

            Marker clone = marker.Copy();
            // The copy receives the scoring key; the caller's marker is left unchanged.
            clone.Properties.ScoringKey = _key;
            _markers.Add(clone);
        }
        #endregion

        #region IClearable Members

        public event EventHandler Cleared;

        #endregion

        #region IMarkerRemover Members

        /// <summary>
        /// Removes the marker from the set
        /// </summary>
        /// <param name="marker">Marker to be removed.</param>
        public void Remove(Marker marker) {

            // A marker whose scoring key is a categorisation is left in place. A marker with no
            // scoring key is removed.
            if (marker.Properties.ScoringKey != null && marker.Properties.ScoringKey.Type == ScoringType.Categorisation) {
                return;
            }

            _markers.Remove(marker);
        }

        public void Remove(TypeName type) {
            // Searches every period for markers of this type and removes each through
            // Remove(Marker), so categorisation markers survive.
            IFindResult results = _markers.Find(Period.Any, Period.Relation.Inside, type);
            foreach (Marker marker in results.ToMarkers()) {
                Remove(marker);
            }
        }

        public void Remove(IEnumerable<TypeName> types) {            
            foreach (TypeName type in types) {
                Remove(type);
            }
        }

        #endregion

        #region IClearable Members

        /// <summary>
        /// Removes all Markers from the scoring.
        /// </summary>
        public void Clear() {
            
            // The container is emptied before Cleared is raised, so handlers see it already empty.
            _markers.Clear();

            if (Cleared != null) {
                Cleared(this, new EventArgs());
            }
        }
        #endregion

        #region IScoring Members

        public DateTime DateCreated
        {
            // Taken from the stored key clone.
            get { return _key.DateCreated; }
        }

        public ScoringKey Key
        {
            get { return _key; }
        }
        #endregion
    }
}
