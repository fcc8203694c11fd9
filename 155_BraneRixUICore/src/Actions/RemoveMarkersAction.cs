/*
 * Undoes a bulk marker removal by adding each marker in the stored find result back to the active
 * scoring, with action recording paused while it does so.
 */
using Lorvitor.ApplicationModel;
using Lorvitor.ComponentModel;
using Lorvitor.ComponentModel.UI;
using Lorvitor.ScoringEngine.Core;
using BraneRix.UI.Core.Resources;

namespace BraneRix.UI.Core.Actions
{
    public class RemoveMarkersAction : HistoryAction
    {
        private IFindResult _results;

        public RemoveMarkersAction(IFindResult results)
        {
            _results = results;
        }

        public override void Undo(IWorkspace workspace)
        {
            // Registers an AddMarkersAction for the same results before the markers are re-added
            // by hand below.
            workspace.ActionManager.Add(new AddMarkersAction(_results));
            workspace.ActionManager.SuspendRecording();
            try
            {
                foreach (var marker in _results.ToMarkers())
                {
                    ((IAddMarkers)workspace.Recording.Scorings.Active).Add(marker);
                }
            }
            finally
            {
                // Sits in finally so recording resumes even if adding a marker throws.
                workspace.ActionManager.ResumeRecording();
            }

        }

        public override string Name
        {
            get { return Strings.RemoveMarkers; }
        }
    }
}
