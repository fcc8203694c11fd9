/*
 * Menu command that asks for Yes/No confirmation and, on Yes, deletes the application recording
 * indexer's index. It is always enabled and also sets whether a nearby separator is visible.
 */
using System;
using BraneRix.ComponentModel;
using Strings = BraneRix.Viewer.Resources.Strings;

namespace BraneRix.Viewer
{
	public class ResetLibraryCommand : MenuCommand
	{
		public ResetLibraryCommand(System.Windows.Forms.ToolStripMenuItem item) : base(item)	{}

		protected override void UpdateUI(IWorkspace workspace)
		{
			this.Enabled = true;

			// The separator checked is two items below this menu item in its owner's list. It is
			// shown only while workspace.IsLoaded is false.
			int index = _menuItem.Owner.Items.IndexOf(_menuItem);
			if (_menuItem.Owner.Items[index + 2] is System.Windows.Forms.ToolStripSeparator)
			{
				((System.Windows.Forms.ToolStripSeparator)_menuItem.Owner.Items[index + 2]).Visible = !workspace.IsLoaded;
			}
		}

		protected override void Execute(IWorkspace workspace)
		{
			if (System.Windows.Forms.MessageBox.Show
                (Strings.AreYouSureYouWantToResetStudyLibrary, Strings.ResetStudyLibrary,
                    System.Windows.Forms.MessageBoxButtons.YesNo,
                    System.Windows.Forms.MessageBoxIcon.Question) == System.Windows.Forms.DialogResult.Yes)
			{
					IRecordingIndexer indexer = workspace.Application.RecordingIndexer;
                    indexer.DeleteIndex();
			}
		}
	}
}
