/*
 * Menu command that starts or stops tracking of covered intervals in the workspace; it is usable
 * only while a workspace is loaded and a signal sheet is active.
 */
using System.Windows.Forms;
using BraneRix.ComponentModel;
using BraneRix.DataProcessing;

namespace BraneRix.Viewer
{
    using Resources;

    public class ToggleCoverageTrackingCommand : MenuCommand
    {
        public ToggleCoverageTrackingCommand (ToolStripMenuItem menuItem)
            : base (menuItem)
        {
        }

        protected override void UpdateUI (IWorkspace workspace)
        {
            if (workspace.IsLoaded && workspace.ActiveSignalSheet != null)
            {
                Enabled = true;

                if (workspace.CoveredIntervals.IsTracking)
                {
                    // The item's text names the action a click will perform, which is the opposite
                    // of the current tracking state.
                    Text = Strings.StopTracking;
                }
                else
                {
                    Text = Strings.StartTracking;
                }
            }
            else Enabled = false;
        }

        protected override void Execute (IWorkspace workspace)
        {
            workspace.CoveredIntervals.IsTracking = !workspace.CoveredIntervals.IsTracking;
            // Refreshes right after the flip so the text matches the new state.
            UpdateUI (workspace);
        }
    }
}
