/*
 * Wraps a Core.Scoring so that manually placed markers never overlap. Before a marker is added or
 * modified, every marker the active query reports as overlapping it is removed from the wrapped
 * scoring. The active query starts as the marker container itself and can be swapped through
 * SetActiveQuery. All other calls forward to the wrapped scoring, and Clear raises Cleared once
 * the wrapped scoring has been cleared.
 */
using System;
using Lorvitor.ComponentModel;
using Lorvitor.ComponentModel.Cloud;
using Lorvitor.ScoringEngine.Core;

namespace Lorvitor.ScoringEngine
{
    internal class ManualScoring : IScoring, IAddRemoveMarkers, IAddMarkers, IClearable
    {
        private readonly IScoring _scoring;
        /// <summary>
        /// Decides which existing markers count as overlaps; it can differ from the container the
        /// wrapped scoring writes to.
        /// </summary>
        private IMarkerQuery _activeQuery;

        public ManualScoring(IMarkerContainer markers, ScoringKey key)
        {
            _scoring = new Core.Scoring(markers, key);
            _activeQuery = markers;
        }

        internal void SetActiveQuery(IMarkerQuery query)
        {
            _activeQuery = query;
        }
        
        public DateTime DateCreated => _scoring.DateCreated;

        public ScoringKey Key => _scoring.Key;

        public void Close()
        {
            _scoring?.Close();
        }

        public void PrepareForAnalysis(AnalysisProtocolMetadata analysisInfo, Expression expression)
        {
            _scoring?.PrepareForAnalysis(analysisInfo, expression);
        }

        public void CleanupAfterAnalysis()
        {
            _scoring?.CleanupAfterAnalysis();
        }

        public bool Add(Marker marker)
        {
            if (marker == null)
                throw new ArgumentNullException();
            // Overlapping markers are found through the active query but removed from the wrapped
            // scoring, so the new marker replaces them.
            foreach (Marker existingMarker in _activeQuery.FindOverlappingMarkers(marker))
            {
                // ReSharper disable once SuspiciousTypeConversion.Global
                ((IAddRemoveMarkers)_scoring).Remove(existingMarker);
            }
            return ((IAddMarkers)_scoring).Add(marker);
        }

        public event EventHandler Cleared;

        public event EventHandler FailedToClear;

        public bool Remove(Marker marker)
        {
            return ((IAddRemoveMarkers)_scoring).Remove(marker);
        }

        public void Clear()
        {
            ((IAddRemoveMarkers)_scoring).Clear();
            Cleared?.Invoke(this, new EventArgs());
        }

        public bool Modify(Marker markerBeforeModification, Marker markerAfterModification)
        {
            // Overlaps are looked up with the marker's new extent, not its original one.
            foreach (Marker existingMarker in _activeQuery.FindOverlappingMarkers(markerAfterModification))
            {
                ((IAddRemoveMarkers)_scoring).Remove(existingMarker);
            }
            return ((IAddRemoveMarkers)_scoring).Modify(markerBeforeModification, markerAfterModification);
        }
    }
}
