using System.Collections.Generic;

using Lorvitor.ApplicationModel;
using Lorvitor.ComponentModel;
using SECore = BraneRix.UI.Core.Resources.Strings;

namespace BraneRix.UI.Core.Actions {
    /// <summary>
    /// Action for adding markers.
    /// </summary>
    public class AddMarkersAction : HistoryAction {
        private IFindResult _results;

        /// <summary>
        /// Constructor method.
        /// <param name="results">The added markers</param>
        /// </summary>
        public AddMarkersAction(IFindResult results) {
            _results = results;
        }

        /// <summary>
        /// Undo the AddMarkersAction.
        /// <param name="workspace">The workspace.</param>
        /// </summary>
        public override void Undo(IWorkspace workspace) {
            // The inverse action is recorded first. Recording is then suspended so that each
            // Remove below adds no history entry of its own.
            workspace.ActionManager.Add(new RemoveMarkersAction(_results));
            workspace.ActionManager.SuspendRecording();
            try {
                foreach (Marker marker in _results.ToMarkers())
                    ((IAddRemoveMarkers)workspace.Recording.Scorings.Active).Remove(marker);
            } finally {
                workspace.ActionManager.ResumeRecording();
            }
        }



        /// <summary>
        /// Gets the name of the action.
        /// </summary>
        public override string Name {
            get {
                return SECore.AddMarkers;
            }
        }
    }
}
