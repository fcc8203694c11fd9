/*
 * Menu command that is always enabled and, when run with a workspace, shows that workspace's
 * Plugins dialog. With a null workspace it does nothing.
 */
using System.Windows.Forms;
using BraneRix.ComponentModel;
using BraneRix.DataEngine;
using Strings = BraneRix.Viewer.Resources.Strings;

namespace BraneRix.Viewer
{
	public class ToolsPluginsCommand : BraneRix.Viewer.MenuCommand
	{
		public ToolsPluginsCommand(System.Windows.Forms.ToolStripMenuItem menuItem) : base(menuItem) {	}

		protected override void UpdateUI(BraneRix.ComponentModel.IWorkspace workspace)
		{
            this.Enabled = true;
		}

		protected override void Execute(BraneRix.ComponentModel.IWorkspace workspace)
		{
            if (workspace != null)
                workspace.Dialogs.Show(DialogID.Plugins);
		}
	}
}
