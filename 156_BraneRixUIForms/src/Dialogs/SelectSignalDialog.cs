/*
 * Hosts a SelectSignal control bound to a SignalSelection view model, enabling OK from the view
 * model's OK command and running that command on click. Initialize stores the view model, passes
 * it to the control and sets the starting button state before subscribing to RequerySuggested.
 * Uninitialize removes that subscription and needs Initialize to have run first.
 */
using System;
using System.ComponentModel;
using System.Windows.Forms;
using Lorvitor.ApplicationModel.ViewModels;
using BraneRix.UI.Forms.Controls;

namespace BraneRix.UI.Forms.Dialogs
{
	public class SelectSignalDialog : Form
	{
		private SignalSelection _vm;
		private IContainer components;
		private Button _cancelButton;
		private Button _okButton;
		private SelectSignal _selectSignalControl;

		public SelectSignalDialog()
		{
			this.InitializeComponent();
		}

		internal void Initialize(SignalSelection vm)
		{
			this._vm = vm;
			this._selectSignalControl.Initialize(this._vm);
			this.SetOKButtonState();
			this._vm.OK.RequerySuggested += OnOKRequerySuggested;
		}

		internal void Uninitialize()
		{
			this._vm.OK.RequerySuggested -= OnOKRequerySuggested;
		}

		private void SetOKButtonState()
		{
			this._okButton.Enabled = this._vm.OK.CanExecute();
		}

		private void OnOKRequerySuggested(object sender, EventArgs e)
		{
			this.SetOKButtonState();
		}

		private void OnOKClick(object sender, EventArgs e)
		{
			this._vm.OK.Execute();
		}

		protected override void Dispose(bool disposing)
		{
			if (disposing && this.components != null)
			{
				this.components.Dispose();
			}
			base.Dispose(disposing);
		}

		private void InitializeComponent()
		{
			ComponentResourceManager resources = new ComponentResourceManager(typeof(SelectSignalDialog));
			this._cancelButton = new Button();
			this._okButton = new Button();
			this._selectSignalControl = new SelectSignal();
			this.SuspendLayout();
			// 
			// _cancelButton
			// 
			this._cancelButton.DialogResult = DialogResult.Cancel;
			resources.ApplyResources(this._cancelButton, "_cancelButton");
			this._cancelButton.Name = "_cancelButton";
			this._cancelButton.UseVisualStyleBackColor = true;
			// 
			// _okButton
			// 
			resources.ApplyResources(this._okButton, "_okButton");
			this._okButton.Name = "_okButton";
			this._okButton.UseVisualStyleBackColor = true;
			this._okButton.Click += new EventHandler(this.OnOKClick);
			// 
			// _selectSignalControl
			// 
			resources.ApplyResources(this._selectSignalControl, "_selectSignalControl");
			this._selectSignalControl.Name = "_selectSignalControl";
			// 
			// SelectSignalDialog
			// 
			this.AcceptButton = this._okButton;
			resources.ApplyResources(this, "$this");
			this.AutoScaleMode = AutoScaleMode.Font;
			this.CancelButton = this._cancelButton;
			this.Controls.Add(this._selectSignalControl);
			this.Controls.Add(this._okButton);
			this.Controls.Add(this._cancelButton);
			this.FormBorderStyle = FormBorderStyle.FixedDialog;
			this.MaximizeBox = false;
			this.Name = "SelectSignalDialog";
			this.ResumeLayout(false);
		}
	}
}
