/*
 * Runs a video import as a wizard followed by a progress dialog, and both are given the same
 * bridge object built from the workspace. The command is enabled only while the workspace is
 * loaded and has an active sheet.
 */
using System.Windows.Forms;
using BraneRix.ComponentModel;
using BraneRix.DEBUG.Controls;

namespace BraneRix.UI.Forms.Commands
{
	public class ImportVideoCommand : BraneRix.Viewer.MenuCommand
	{
		private ToolStripStatusLabel _item;

		public ImportVideoCommand(ToolStripMenuItem item) : base(item)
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
			IWin32Window window = workspace.GetService(typeof(IWin32Window)) as IWin32Window;

			VideoImportBridge bridge = new VideoImportBridge(workspace);
			using(VideoImportWizardDialog dlg = new VideoImportWizardDialog(bridge))
			{
				// Any wizard result other than OK returns here without opening the progress
				// dialog.
				if(dlg.ShowDialog(window) != DialogResult.OK) return;

				using(ImportVideoProgressDialog progressDlg = new ImportVideoProgressDialog(bridge))
				{
					progressDlg.ShowDialog(window);
				}
			}
		}
	}
}
