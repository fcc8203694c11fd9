using BraneRix.ComponentModel;
using BraneRix.UI.Core;
using System.Windows.Forms;

namespace BraneRix.UI.Forms.Commands
{
	/// <summary>
	/// Command to enter some text into a notes field
	/// </summary>
	public class EditTagsCommand : Command
	{
		private ToolStripStatusLabel _item;

		/// <summary>
		/// Constructor.
		/// </summary>
		/// <param name="item">Control that requested the command.</param>
		public EditTagsCommand(ToolStripStatusLabel item)
		{
			_item = item;
			_item.Click += new System.EventHandler(OnLabelClick);
		}

		/// <summary>
		/// Closes the command releasing the current workspace linked in to it.
		/// </summary>
		public override void Close()
		{
			// Unlike the other commands, Close does not call the base Close.
			_item.Click -= new System.EventHandler(OnLabelClick);
		}

		private void OnLabelClick(object sender, System.EventArgs e)
		{
			Invoke();
		}

		/// <summary>
		/// Updates the UI according to current application workspace state.
		/// </summary>
		protected override void UpdateUI(IWorkspace workspace)
		{
			// The label is hidden unless a recording is loaded and a sheet is active.
			if (!workspace.IsLoaded || workspace.ActiveSheet == null)
				Visible = false;
			else
				Visible = true;
		}

		/// <summary>
		/// Executes the command.
		/// </summary>
		protected override void Execute(IWorkspace workspace)
		{
			using (EditTagsDialog dlg = new EditTagsDialog())
			{
				dlg.Keywords = workspace.Recording.Info.RecordingTags;
				IRecordingIndexer indexer = workspace.Application.RecordingIndexer;
				// Offers tags already used by other indexed recordings as choices.
				dlg.AvailableKeywords = indexer.UsedTags;
				if (dlg.ShowDialog() == System.Windows.Forms.DialogResult.OK)
				{
					// On OK the tags are stored, re-indexed and then saved to the workspace data,
					// in that order.
					workspace.Recording.Info.RecordingTags = dlg.Keywords;
					indexer.Index(workspace.Recording.Info, null);
					workspace.Recording.Info.Save(workspace.Data);
				}
			}
		}

		/// <summary>
		/// Gets or sets whether the command is visible.
		/// </summary>
		public override bool Visible
		{
			get
			{
				return _item.Visible;
			}
			set
			{
				SetToolStripItemVisible(_item, value);
			}
		}

		/// <summary>
		/// Unused for this command.
		/// </summary>
		public override string Text
		{
			get
			{
				throw new System.NotImplementedException();
			}
			set
			{
				throw new System.NotImplementedException();
			}
		}

		/// <summary>
		/// Gets or sets whether the command is enabled.
		/// </summary>
		public override bool Enabled
		{
			get
			{
				return _item.Enabled;
			}
			set
			{
				// Enabled is applied as visibility, so disabling the label hides it together with
				// its separator.
				SetToolStripItemVisible(_item, value);
			}
		}

		/// <summary>
		/// Unused for this command.
		/// </summary>
		public override bool Checked
		{
			get
			{
				throw new System.NotImplementedException();
			}
			set
			{
				throw new System.NotImplementedException();
			}
		}

		private void SetToolStripItemVisible(ToolStripItem item, bool visible)
		{
			item.Visible = visible;

			// A separator directly before the label is shown or hidden with it so no stray divider
			// remains; a label at index 0 has no separator to update.
			int idx = item.GetCurrentParent().Items.IndexOf(item);
			if ((idx - 1) >= 0 &&
				item.GetCurrentParent().Items[idx - 1] is ToolStripSeparator)
				((ToolStripSeparator)item.GetCurrentParent().Items[idx - 1]).
					Visible = visible;
		}
	}
}
