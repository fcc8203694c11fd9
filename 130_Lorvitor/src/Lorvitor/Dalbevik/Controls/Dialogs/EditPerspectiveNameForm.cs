using System;
using System.Windows.Forms;
using Lorvitor.ComponentModel;
using Lorvitor.Dalbevik.Resources;

namespace Lorvitor.Dalbevik.Controls.Dialogs
{
	/// <summary>
	/// Asks for a workspace layout's name (written from its callers, WorkspaceLayoutCommand: no copy came
	/// with the parts). Given a layout it renames it (the box starts with its label); given null it names a new one, and its
	/// check box says whether the new layout starts empty (the signal sheets are closed) or copies the current one.
	/// OK is enabled only while the name is not blank.
	/// </summary>
	public class EditPerspectiveNameForm : Form
	{
		private readonly TextBox _nameBox = new TextBox { Dock = DockStyle.Top };
		private readonly CheckBox _clearCheckBox = new CheckBox { Dock = DockStyle.Top, Text = Strings.StartWithEmptyLayout };
		private readonly Button _okButton = new Button { Text = CommonStrings.Strings.OK, DialogResult = DialogResult.OK, Dock = DockStyle.Right };
		private readonly Button _cancelButton = new Button { Text = CommonStrings.Strings.Cancel, DialogResult = DialogResult.Cancel, Dock = DockStyle.Right };

		public EditPerspectiveNameForm(WorkspacePerspective perspective)
		{
			Text = perspective == null ? Strings.NewWorkspaceLayout : Strings.RenameWorkspaceLayout;
			FormBorderStyle = FormBorderStyle.FixedDialog;
			StartPosition = FormStartPosition.CenterParent;
			MinimizeBox = MaximizeBox = ShowInTaskbar = false;
			ClientSize = new System.Drawing.Size(320, 100);
			AcceptButton = _okButton;
			CancelButton = _cancelButton;

			var buttons = new Panel { Dock = DockStyle.Bottom, Height = 28 };
			buttons.Controls.Add(_okButton);
			buttons.Controls.Add(_cancelButton);
			Controls.Add(_clearCheckBox);
			Controls.Add(_nameBox);
			Controls.Add(new Label { Dock = DockStyle.Top, Text = Strings.LayoutName });
			Controls.Add(buttons);

			_nameBox.TextChanged += (s, e) => _okButton.Enabled = _nameBox.Text.Trim().Length > 0;
			_nameBox.Text = perspective?.Label ?? string.Empty;
			_okButton.Enabled = _nameBox.Text.Trim().Length > 0;
		}

		/// <summary>The name typed, trimmed.</summary>
		public string Label => _nameBox.Text.Trim();

		/// <summary>False when the user chose to start the new layout empty.</summary>
		public bool CopyCurrentLayout => !_clearCheckBox.Checked;

		public bool ShowClearCheckBox
		{
			get { return _clearCheckBox.Visible; }
			set { _clearCheckBox.Visible = value; }
		}
	}
}
