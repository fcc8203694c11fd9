/*
 * Menu command that is always enabled and, when run, asks the workspace's application to open a
 * new workspace, passing false.
 */
using Strings = BraneRix.Viewer.Resources.Strings;

namespace BraneRix.Viewer
{
	public class NewWorkspaceCommand : MenuCommand
	{
		public NewWorkspaceCommand(System.Windows.Forms.ToolStripMenuItem item) : base(item)	{}

		protected override void UpdateUI(BraneRix.ComponentModel.IWorkspace workspace)
		{
			this.Enabled = true;
		}

		protected override void Execute(BraneRix.ComponentModel.IWorkspace workspace)
		{
			workspace.Application.NewWorkspace(false);
		}
	}
}
