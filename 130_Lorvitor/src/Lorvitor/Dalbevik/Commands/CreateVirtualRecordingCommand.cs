/*
 * Opens a modal wizard for a virtual file format, owned by the window the workspace supplies as a
 * service. The command is enabled only while no workspace is loaded.
 */
using System.Threading.Tasks;
using System.Windows.Forms;
using Lorvitor.ApplicationModel;
using BraneRix.UI.Forms;

namespace Lorvitor.Dalbevik.Commands
{
	public class CreateVirtualRecordingCommand : MenuCommand
	{
		public CreateVirtualRecordingCommand(ToolStripMenuItem item)
            : base(item)
		{
			// The item starts hidden, and UpdateUI changes only Enabled, so nothing in this class
			// shows it again.
			item.Visible = false;
		}

		protected override void UpdateUI(IWorkspace workspace)
		{
			base.Enabled = !workspace.IsLoaded;
		}

		protected override Task Execute(IWorkspace workspace)
		{
			var dialog = new VirtualFileFormatWizard(workspace);

			IWin32Window owner = workspace.GetService(typeof(IWin32Window)) as IWin32Window;
			dialog.ShowDialog(owner);

			return Task.FromResult(0);
		}
	}
}
