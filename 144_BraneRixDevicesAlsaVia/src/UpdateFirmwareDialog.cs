/*
 * Dialog that drives the firmware update. The constructor checks for a newer embedded version and,
 * if one is found, queues the states in order: save the archive, extract it, then the install
 * state for the device id. For second-generation devices a finish state is kept aside for the OK
 * button. The update button runs the queue on a BackgroundWorker, and the completion handler sets
 * the text and buttons from the result. ZipUpdateFile and UpdateFiles are how the states pass data
 * to one another.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Windows.Forms;
using Lorvitor.ApplicationModel;
using Lorvitor.CommonStrings;
using BraneRix.Devices.AlsaVia.FirmwareUpdate;

namespace BraneRix.Devices.AlsaVia
{
	public class UpdateFirmwareDialog : Form
	{
		#region Designer code
		private UI.Forms.Controls.HeaderLabel headerLabel;
		private FlowLayoutPanel flowLayoutPanel1;
		private Button _cancelButton;
		private Button _updateFirmwareButton;
		private Label _updateInfoLabel;
		private Button _okButton;
		private ProgressBar _progressBar;
		private IContainer components;
		#endregion

		private IWorkspace _workspace;
		/// <summary>
		/// The states run in list order, and each one reads what the one before it wrote to this
		/// dialog.
		/// </summary>
		private List<IState> _states = new List<IState>();
		/// <summary>
		/// Null for first-generation ids. It runs only when OK is clicked after a successful
		/// update.
		/// </summary>
		private IState _finishUpdateState;
		private BackgroundWorker _worker;

		public UpdateFirmwareDialog(IWorkspace workspace)
		{
			_workspace = workspace;
			InitializeComponent();

			var updateAvailableState = new UpdateAvailableState(workspace);
			_progressBar.Visible = false;
			if (updateAvailableState.Run())
			{
				_okButton.Visible = false;
				_updateFirmwareButton.Visible = true;
				_updateInfoLabel.Text = Strings.NewFirmwareVersionAvailable;
				_states.Add(new SaveUpdateFile(workspace, this));
				_states.Add(new ExtractUpdateFile(workspace, this));

				// An id not listed gets no install state, so the queue ends after extraction.
				switch (workspace.SelectedDownloadDeviceInfo.Id)
				{
					case "TelmeTec.T3Device":
						_states.Add(new InstallFirmwareStateT3(workspace, this));
						break;
					case "TelmeTec.A1Device":
						_states.Add(new InstallFirmwareStateA1(workspace, this));
						break;
					case "TelmeTec.T3SDevice":
						_states.Add(new InstallFirmwareStateT3s(workspace, this));
						_finishUpdateState = new FinishUpdateStateSecondGen(workspace);
						break;
					case "TelmeTec.A1SDevice":
						_states.Add(new InstallFirmwareStateA1s(workspace, this));
						_finishUpdateState = new FinishUpdateStateSecondGen(workspace);
						break;
				}
			}
			else
			{
				// Shown whenever Run finds no newer version, including when the device is already
				// up to date.
				_updateInfoLabel.Text = Strings.ThereWasAnErrorWhileCheckingForUpdates;
			}
		}

		public string ZipUpdateFile { get; set; }

		public List<string> UpdateFiles { get; set; }

		private bool Run()
		{
			foreach (var state in _states)
			{
				// Once a state fails, the later states are not run.
				if (!state.Run())
				{
					return false;
				}
			}
			return true;
		}

		#region Windows Form Designer generated code

		protected override void Dispose(bool disposing)
		{
			if (disposing)
			{
				if(components != null)
					components.Dispose();
			}
			base.Dispose(disposing);
		}

		private void InitializeComponent()
		{
			var componentResourceManager = new System.ComponentModel.ComponentResourceManager(typeof(UpdateFirmwareDialog));
			this.headerLabel = new BraneRix.UI.Forms.Controls.HeaderLabel();
			this.flowLayoutPanel1 = new System.Windows.Forms.FlowLayoutPanel();
			this._cancelButton = new System.Windows.Forms.Button();
			this._updateFirmwareButton = new System.Windows.Forms.Button();
			this._okButton = new System.Windows.Forms.Button();
			this._updateInfoLabel = new System.Windows.Forms.Label();
			this._progressBar = new System.Windows.Forms.ProgressBar();
			this.flowLayoutPanel1.SuspendLayout();
			this.SuspendLayout();
			//
			// headerLabel
			//
			componentResourceManager.ApplyResources(this.headerLabel, "headerLabel");
			this.headerLabel.Name = "headerLabel";
			this.headerLabel.RightMargin = 0;
			this.headerLabel.TabStop = false;
			//
			// flowLayoutPanel1
			//
			componentResourceManager.ApplyResources(this.flowLayoutPanel1, "flowLayoutPanel1");
			this.flowLayoutPanel1.Controls.Add(this._cancelButton);
			this.flowLayoutPanel1.Controls.Add(this._updateFirmwareButton);
			this.flowLayoutPanel1.Controls.Add(this._okButton);
			this.flowLayoutPanel1.Name = "flowLayoutPanel1";
			//
			// _cancelButton
			//
			componentResourceManager.ApplyResources(this._cancelButton, "_cancelButton");
			this._cancelButton.DialogResult = System.Windows.Forms.DialogResult.Cancel;
			this._cancelButton.Name = "_cancelButton";
			this._cancelButton.UseVisualStyleBackColor = true;
			//
			// _updateFirmwareButton
			//
			componentResourceManager.ApplyResources(this._updateFirmwareButton, "_updateFirmwareButton");
			this._updateFirmwareButton.Name = "_updateFirmwareButton";
			this._updateFirmwareButton.UseVisualStyleBackColor = true;
			this._updateFirmwareButton.Click += new System.EventHandler(this._updateFirmwareButton_Click);
			//
			// _okButton
			//
			componentResourceManager.ApplyResources(this._okButton, "_okButton");
			this._okButton.DialogResult = System.Windows.Forms.DialogResult.OK;
			this._okButton.Name = "_okButton";
			this._okButton.UseVisualStyleBackColor = true;
			this._okButton.Click += new System.EventHandler(this._okButton_Click);
			//
			// _updateInfoLabel
			//
			componentResourceManager.ApplyResources(this._updateInfoLabel, "_updateInfoLabel");
			this._updateInfoLabel.Name = "_updateInfoLabel";
			//
			// _progressBar
			//
			componentResourceManager.ApplyResources(this._progressBar, "_progressBar");
			this._progressBar.Name = "_progressBar";
			this._progressBar.Style = System.Windows.Forms.ProgressBarStyle.Marquee;
			//
			// UpdateFirmwareDialog
			//
			this.AcceptButton = this._okButton;
			componentResourceManager.ApplyResources(this, "$this");
			this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Dpi;
			this.CancelButton = this._cancelButton;
			this.ControlBox = false;
			this.Controls.Add(this._progressBar);
			this.Controls.Add(this._updateInfoLabel);
			this.Controls.Add(this.flowLayoutPanel1);
			this.Controls.Add(this.headerLabel);
			this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
			this.MaximizeBox = false;
			this.MinimizeBox = false;
			this.Name = "UpdateFirmwareDialog";
			this.ShowInTaskbar = false;
			this.flowLayoutPanel1.ResumeLayout(false);
			this.flowLayoutPanel1.PerformLayout();
			this.ResumeLayout(false);
		}
		#endregion

		private void _updateFirmwareButton_Click(object sender, EventArgs e)
		{
			try
			{
				_progressBar.Visible = false;
				_okButton.Visible = false;
				_updateFirmwareButton.Visible = true;
				// The update and cancel buttons are disabled while the worker runs, so the queue
				// cannot be started twice or the dialog cancelled in the middle of a write.
				_updateFirmwareButton.Enabled = false;
				_cancelButton.Visible = true;
				_cancelButton.Enabled = false;

				_worker = new BackgroundWorker();
				_worker.DoWork += RunStates;
				_worker.RunWorkerCompleted += OnStatesRunComplete;

				_updateInfoLabel.Text = Strings.PleaseWaitWritingUpdateFileToDevice;

				_progressBar.Visible = true;
				_progressBar.BringToFront();

				_worker.RunWorkerAsync();
			}
			catch
			{
				//Failed to run states. Ignore.
			}
		}

		private void RunStates(object sender, DoWorkEventArgs e)
		{
			var success = this.Run();
			// The Cancel flag carries the success result to the completion handler as e.Cancelled.
			// An exception thrown by a state leaves it false, so the failure branch is taken.
			e.Cancel = success;
		}

		private void OnStatesRunComplete(object sender, RunWorkerCompletedEventArgs e)
		{
			// Handlers are detached and the worker is released after its single run.
			_worker.DoWork -= RunStates;
			_worker.RunWorkerCompleted -= OnStatesRunComplete;
			_worker.Dispose();
			_worker = null;
			var success = e.Cancelled;
			_progressBar.Visible = false;
			if (success)
			{
				switch (_workspace.SelectedDownloadDeviceInfo.Id)
				{
					case "TelmeTec.T3Device":
						_updateInfoLabel.Text = Strings.UpdateDisconnectReconnectDevice;
						break;
					case "TelmeTec.A1Device":
						// A1 closes at once with OK; it has no finish state.
						DialogResult = DialogResult.OK;
						Close();
						return;
					case "TelmeTec.T3SDevice":
						_updateInfoLabel.Text = Strings.DeviceFirmwareWillBeUpgraded;
						break;
					case "TelmeTec.A1SDevice":
						_updateInfoLabel.Text = Strings.DeviceFirmwareWillBeUpgraded;
						break;
				}

				_okButton.Visible = true;
				_okButton.Enabled = true;

				_updateFirmwareButton.Visible = false;
				_cancelButton.Visible = false;
			}
			else
			{
				_okButton.Visible = false;
				_updateFirmwareButton.Visible = false;

				_cancelButton.Visible = true;
				_cancelButton.Enabled = true;

				_updateInfoLabel.Text = Strings.ThereWasAnErrorWhileCheckingForUpdates;
			}
		}

		private void _okButton_Click(object sender, EventArgs e)
		{
			if (_finishUpdateState != null)
			{
				// Its result is ignored, and the dialog closes with OK either way.
				_finishUpdateState.Run();
			}

			DialogResult = DialogResult.OK;
			Close();
		}
	}
}
