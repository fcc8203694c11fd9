/*
 * Opens the virtual file format wizard modally over the main window; the command is enabled only
 * while no recording is loaded.
 */
using System.Windows.Forms;
using BraneRix.ComponentModel;

namespace BraneRix.Viewer
{
	public class CreateVirtualRecordingCommand : MenuCommand
	{
		public CreateVirtualRecordingCommand(ToolStripMenuItem item) : base(item) 
		{
		}

		protected override void UpdateUI(IWorkspace workspace)
		{
			this.Enabled = !workspace.IsLoaded;
		}

		protected override void Execute(IWorkspace workspace)
		{
			UI.Forms.VirtualFileFormatWizard box = new UI.Forms.VirtualFileFormatWizard(workspace);
			// The owner comes from the workspace's service lookup and is null when no IWin32Window
			// is registered.
			IWin32Window owner = workspace.GetService(typeof(IWin32Window)) as IWin32Window;
			box.ShowDialog(owner);
		}
	}
}
