/*
 * A menu command that is always enabled and, when run, asks the workspace's dialog service to show
 * the signal marker mapping dialog.
 */
using System.Windows.Forms;

using BraneRix.ComponentModel;

namespace BraneRix.Viewer
{
    /// <summary>
    /// Shows the signal marker mapping dialog.
    /// </summary>
    public class EditSignalMarkerMapping : MenuCommand
    {
        public EditSignalMarkerMapping(ToolStripMenuItem item)
            : base(item)
        {
        }

        protected override void UpdateUI(IWorkspace workspace)
        {
            Enabled = true;
        }
        
        protected override void Execute(IWorkspace workspace)
        {
            // The dialog is chosen by its identifier; the command keeps no state of its own.
            workspace.Dialogs.Show(DialogID.SignalMarkerMapping);
        }
    }
}
