/*
 * Always-enabled menu command that opens the band power dialog through the workspace's dialog
 * service.
 */
using System.Windows.Forms;

using BraneRix.ComponentModel;
namespace BraneRix.Viewer
{
	public class EditPowerbandsCommand : MenuCommand
	{
		public EditPowerbandsCommand(ToolStripMenuItem item) : base(item) 
		{
		}
		protected override void UpdateUI(IWorkspace workspace)
		{
			this.Enabled = true;
		}
		protected override void Execute(IWorkspace workspace)
		{
            workspace.Dialogs.Show(DialogID.BandPowerDialog);
		}
	}
}
