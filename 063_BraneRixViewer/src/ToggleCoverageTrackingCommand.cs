/*
 * Menu command that starts or stops tracking of covered intervals, with its text switching between
 * the start and stop strings to show what the next click will do.
 */
using System.Windows.Forms;
using BraneRix.ComponentModel;

namespace BraneRix.Viewer
{
    public class ToggleCoverageTrackingCommand : MenuCommand
    {
        public ToggleCoverageTrackingCommand(ToolStripMenuItem menuItem)
            : base(menuItem)
        {
        }

        protected override void UpdateUI(IWorkspace workspace)
        {
            // Requires both a loaded workspace and an active signal sheet.
            if (workspace.IsLoaded && (workspace.ActiveSignalSheet != null))
            {
                this.Enabled = true;

                if (workspace.CoveredIntervals.IsTracking)
                {
                    this.Text = Viewer.Resources.Strings.StopTracking;
                }
                else
                {
                    this.Text = Viewer.Resources.Strings.StartTracking;
                }
            }
            else
            {
                this.Enabled = false;
            }
        }

        /// <summary>
        /// Flipping and refreshing at once updates the text: IsTracking false becomes true and the
        /// text becomes StopTracking.
        /// </summary>
        protected override void Execute(IWorkspace workspace)
        {
            workspace.CoveredIntervals.IsTracking = !workspace.CoveredIntervals.IsTracking;
            this.UpdateUI(workspace);
        }
    }
}
