/*
 * Keeps removed markers so that undoing the removal adds them back to the score through
 * ScoreActionWrapper.Add. A single marker is copied and wrapped in an EventContainer, while a find
 * result is kept as given.
 */
using Lorvitor.ApplicationModel;
using Lorvitor.ComponentModel;
using Lorvitor.ComponentModel.UI;
using Lorvitor.ScoringEngine.Core;
using BraneRix.UI.Core.Resources;
using System.Collections.Generic;

namespace BraneRix.UI.Core.Actions
{
    public class RemoveMarkerAction : HistoryAction
    {
        private readonly IFindResult _markers;

        public RemoveMarkerAction(Marker marker)
        {
            // Undo re-adds this copy, not the instance that was passed in.
            IEnumerable<Marker> markers = new List<Marker> { marker.Copy() };
            _markers = new EventContainer(markers);
        }

        public RemoveMarkerAction(IFindResult markers)
        {
            _markers = markers;
        }

        public override void Undo(IWorkspace workspace)
        {
            ScoreActionWrapper.Add(workspace, _markers.ToMarkers());
            // The selection is cleared only when exactly one marker was restored.
            if (_markers.Count == 1 && workspace.ActiveSignalSheet != null)
            {
                workspace.ActiveSignalSheet.SelectedMarker = null; // Avoid referencing an invalid marker.
            }
        }

        public override string Name
        {
            get { 
                // A count of one gives the singular label, and every other count gives the plural
                // one.
                return (_markers.Count == 1) ? Strings.RemoveMarker : Strings.RemoveMarkers;
            }
        }
    }
}
