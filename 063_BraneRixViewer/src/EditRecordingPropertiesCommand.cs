using System;
using System.Windows.Forms;
using BraneRix.ComponentModel;

namespace BraneRix.Viewer
{
	/// <summary>
	/// Edit basic information about the recording of this study.
	/// </summary>
	public class EditRecordingPropertiesCommand : MenuCommand
	{
		private ToolStripButton _button;

		/// <summary>
		/// Constructor.
		/// </summary>
		public EditRecordingPropertiesCommand(ToolStripMenuItem menuItem, ToolStripButton editButton)
			: base(menuItem)
		{
			_button = editButton;
			// The button starts hidden and this command never shows it; only its enabled state is
			// updated.
			_button.Visible = false;
			_button.Click += new EventHandler(OnButtonClick);
		}

		/// <summary>
		/// Closes the command releasing the current workspace linked in to it.
		/// </summary>
		public override void Close()
		{
			base.Close();

			_button.Click -= new EventHandler(OnButtonClick);
		}

		private void OnButtonClick(object sender, EventArgs e)
		{
			Invoke();
		}

		/// <summary>
		/// Updates the UI according to current application workspace state.
		/// </summary>
		protected override void UpdateUI(IWorkspace workspace)
		{
			// The button is enabled when the active sheet can edit the subject or the workspace is
			// loaded; a null workspace disables it.
			if (workspace != null && (workspace.ActiveSheet != null && workspace.ActiveSheet.CanEditSubject || workspace.IsLoaded))
				_button.Enabled = true;
			else
				_button.Enabled = false;

			// The menu item itself depends only on a loaded workspace.
			if (workspace != null && workspace.IsLoaded)
				base.Enabled = true;
			else
				base.Enabled = false;
		}

		/// <summary>
		/// Execute the command
		/// </summary>
		/// <param name="workspace">Workspace to execute the command within.</param>
		protected override void Execute(IWorkspace workspace)
		{
			if (workspace != null)
				workspace.Dialogs.Show(DialogID.RecordingProps);
		}//Execute()
	}//Class
}
