/*
 * Imports a recording into the workspace in three steps. First a file dialog produces a scan
 * result. Then the user confirms with a yes/no box. Finally a second dialog performs the import
 * with that result. The command is enabled only while the workspace is loaded and has an active
 * sheet.
 */
using System.Windows.Forms;
using BraneRix.ComponentModel;
using BraneRix.UI.Forms.Dialogs;

namespace BraneRix.UI.Forms.Commands
{
	public class ImportRecordingCommand : BraneRix.Viewer.MenuCommand
	{
		private ToolStripStatusLabel _item;

		public ImportRecordingCommand(ToolStripMenuItem item) : base(item)
		{
		}

		protected override void UpdateUI(IWorkspace workspace)
		{
			if(!workspace.IsLoaded || workspace.ActiveSheet == null)
			{
				this.Enabled = false;
				return;
			}
			this.Enabled = true;
		}

		protected override void Execute(IWorkspace workspace)
		{
			// The owner window comes from the workspace's service lookup. The `as` cast yields
			// null if no such service is registered, and that null is passed to the dialogs and
			// the message box.
			IWin32Window window = workspace.GetService(typeof(IWin32Window)) as IWin32Window;

			IScanResult result = null;
			using(OpenRecordingDialog dlg = new OpenRecordingDialog())
			{
				dlg.Workspace = workspace;
				if(dlg.ShowDialog(window) == DialogResult.OK)
				{
					result = dlg.Result;
				}
			}

			// Cancelling the file dialog ends the command before any confirmation is asked. So
			// does an OK that leaves Result null.
			if(result == null) return;

			if(MessageBox.Show(window, "Import?", CommonStrings.Strings.ImportRecording, MessageBoxButtons.YesNo, MessageBoxIcon.Question) == DialogResult.No)
			{
				return;
			}

			using(ImportRecordingDialog dlg = new ImportRecordingDialog(workspace, result))
			{
				dlg.ShowDialog(window);
			}
		}
	}
}
