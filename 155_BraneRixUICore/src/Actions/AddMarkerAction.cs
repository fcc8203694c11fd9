/*
 * Records the insertion of one or more markers so that it can be undone. Undo removes the stored
 * markers through ScoreActionWrapper and then clears the marker selection on the active signal
 * sheet, if there is one.
 */
using System.Collections.Generic;
using Lorvitor.ApplicationModel;
using Lorvitor.ComponentModel;
using SECore = BraneRix.UI.Core.Resources.Strings;

namespace BraneRix.UI.Core.Actions {
    public class AddMarkerAction : HistoryAction {

        private readonly IEnumerable<Marker> _markers;

        /// <summary>Constructor.</summary>
        /// <param name="marker">The inserted marker.</param>
        public AddMarkerAction(Marker marker) {
            // Stores the result of marker.Copy() rather than the marker itself, while the
            // collection constructor below keeps the caller's sequence as given.
            _markers = new[] { marker.Copy() };
        }

        public AddMarkerAction(IEnumerable<Marker> markers) {
            _markers = markers;
        }

        public override void Undo(IWorkspace workspace) {
            ScoreActionWrapper.Remove(workspace, _markers);

            // With no active signal sheet there is no selection to clear, so only the removal
            // happens.
            if (workspace.ActiveSignalSheet != null) {
                workspace.ActiveSignalSheet.SelectedMarker = null;
            }
        }

        public override string Name {
            get {
                // The plural name is returned only when no collection is stored at all.
                if (_markers == null) {
                    return SECore.AddMarkers;
                }
                return SECore.AddMarker;
            }
        }
    }
}
