/*
 * Modal form that asks for a sheet name: callers set SheetName to prefill the box, show the
 * dialog, and read SheetName back when it returns OK. The OK button is enabled only while the box
 * holds text, and the box takes focus on load. With no control box, the dialog closes only through
 * OK, Cancel, Enter or Escape.
 */
using System;
using System.Windows.Forms;

namespace Lorvitor.Dalbevik.Dialogs
{
	public class RenameSheetDialog : Form
	{
		private System.ComponentModel.IContainer components;
		private Button _cancelButton;
		private Button _okButton;
		private TextBox _sheetNameBox;
		private Label label1;
		private FlowLayoutPanel flowLayoutPanel1;

		public RenameSheetDialog ()
		{
			InitializeComponent ();

			// These margins replace the designer's, and the height grows by 26 pixels afterward,
			// so the change applies on top of the resource-defined size.
			label1.Margin = new Padding (0, 4, 0, 0);
			_sheetNameBox.Margin = new Padding (0, 4, 0, 0);

			this.Height += 26;
		}

		protected override void OnLoad (EventArgs e)
		{
			base.OnLoad (e);
			// Focus is set after the base load so the user can type the name at once.
			_sheetNameBox.Focus ();
		}

		public string SheetName
		{
			get { return _sheetNameBox.Text; }
			// Setting a non-empty name raises TextChanged, which enables OK.
			set { _sheetNameBox.Text = value; }
		}

		private void _sheetNameBox_TextChanged (object sender, EventArgs e)
		{
			// Only the length is checked, so a name made only of spaces still enables OK.
			if (_sheetNameBox.Text.Length > 0)
			{
				_okButton.Enabled = true;
			}
			else
			{
				_okButton.Enabled = false;
			}
		}

		protected override void Dispose (bool disposing)
		{
			if (disposing && components != null)
			{
				components.Dispose ();
			}
			base.Dispose (disposing);
		}

		private void InitializeComponent ()
		{
			System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager (typeof (RenameSheetDialog));
			this._cancelButton = new Button ();
			this._okButton = new Button ();
			this._sheetNameBox = new TextBox ();
			this.label1 = new Label ();
			this.flowLayoutPanel1 = new FlowLayoutPanel ();
			this.flowLayoutPanel1.SuspendLayout ();
			this.SuspendLayout ();
			//
			// _cancelButton
			//
			resources.ApplyResources (this._cancelButton, "_cancelButton");
			this._cancelButton.DialogResult = DialogResult.Cancel;
			this._cancelButton.Name = "_cancelButton";
			this._cancelButton.UseVisualStyleBackColor = true;
			//
			// _okButton
			//
			resources.ApplyResources (this._okButton, "_okButton");
			this._okButton.DialogResult = DialogResult.OK;
			this._okButton.FlatAppearance.BorderColor = System.Drawing.Color.FromArgb (192, 64, 0);
			this._okButton.Name = "_okButton";
			this._okButton.UseVisualStyleBackColor = true;
			//
			// _sheetNameBox
			//
			resources.ApplyResources (this._sheetNameBox, "_sheetNameBox");
			this._sheetNameBox.Name = "_sheetNameBox";
			this._sheetNameBox.TextChanged += new EventHandler (this._sheetNameBox_TextChanged);
			//
			// label1
			//
			resources.ApplyResources (this.label1, "label1");
			this.label1.Name = "label1";
			//
			// flowLayoutPanel1
			//
			this.flowLayoutPanel1.Controls.Add (this.label1);
			this.flowLayoutPanel1.Controls.Add (this._sheetNameBox);
			resources.ApplyResources (this.flowLayoutPanel1, "flowLayoutPanel1");
			this.flowLayoutPanel1.Name = "flowLayoutPanel1";
			//
			// RenameSheetDialog
			//
			this.AcceptButton = this._okButton;
			resources.ApplyResources (this, "$this");
			this.AutoScaleMode = AutoScaleMode.Font;
			this.CancelButton = this._cancelButton;
			// Without a control box there is no close button, so the form closes through its
			// buttons or their keys.
			this.ControlBox = false;
			this.Controls.Add (this.flowLayoutPanel1);
			this.Controls.Add (this._okButton);
			this.Controls.Add (this._cancelButton);
			this.FormBorderStyle = FormBorderStyle.FixedDialog;
			this.Name = "RenameSheetDialog";
			this.ShowIcon = false;
			this.ShowInTaskbar = false;
			this.flowLayoutPanel1.ResumeLayout (false);
			this.flowLayoutPanel1.PerformLayout ();
			this.ResumeLayout (false);
		}
	}
}
