/*
 * Opens the installation options dialog and is always enabled. A null workspace makes Execute do
 * nothing.
 */
using System.Windows.Forms;
using BraneRix.ComponentModel;
using BraneRix.UI.Core;
using BraneRix.Viewer.Resources;

namespace BraneRix.Viewer
{
    public class ToolsOptionsCommand : MenuCommand
    {
        public ToolsOptionsCommand(ToolStripMenuItem menuItem) : base (menuItem)
        {
        }

        protected override void UpdateUI(IWorkspace workspace)
        {
            Enabled = true;
        }

        protected override void Execute(IWorkspace workspace)
        {
            if(workspace != null)
                workspace.Dialogs.Show(DialogID.InstallationOptions);
        }
    }
}
