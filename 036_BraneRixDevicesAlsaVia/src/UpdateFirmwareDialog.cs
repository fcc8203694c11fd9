/*
 * Dialog that checks for a firmware update when it is built and, on request, runs the update steps
 * on a background thread. The constructor queues the steps only when the check succeeds. Clicking
 * the update button starts a BackgroundWorker whose DoWork runs the steps in order through Run.
 * The completion handler then sets the buttons and message to show success or failure. Each step
 * is created with the workspace and the dialog itself, and ZipUpdateFile and UpdateFiles are plain
 * settable storage on the dialog.
 */
using BraneRix.ComponentModel;
using BraneRix.CommonStrings;
using ICSharpCode.SharpZipLib;
using ICSharpCode.SharpZipLib.Checksums;
using ICSharpCode.SharpZipLib.Zip;
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Linq;
using System.Windows.Forms;
using BraneRix.UI.Forms.Controls;

namespace BraneRix.Devices.AlsaVia
{
    public class UpdateFirmwareDialog : Form
    {
        /// <summary>
        /// Steps that Run executes in list order. The list stays empty when the update check fails.
        /// </summary>
        List<IState> _states = new List<IState>();
        private HeaderLabel headerLabel;
        private IWorkspace _workspace;

        private BackgroundWorker _worker;
        private string _zipUpdateFile;

        private FlowLayoutPanel flowLayoutPanel1;
        private Button _cancelButton;
        private Button _updateFirmwareButton;
        private Label _updateInfoLabel;
        private Button _okButton;
        private ProgressBar _progressBar;
        private IContainer components;

        public UpdateFirmwareDialog(IWorkspace workspace)
        {
            _workspace = workspace;
            InitializeComponent();

            // The availability check runs synchronously on the UI thread while the dialog is being
            // built.
            UpdateAvailableState updateAvailableState = new UpdateAvailableState(workspace);

            _progressBar.Visible = false;
        
            if (updateAvailableState.Run() == true)
            {
                // State 1
                _okButton.Visible = false;
                _updateFirmwareButton.Visible = true;
                _updateInfoLabel.Text = BraneRix.CommonStrings.Strings.NewFirmwareVersionAvailable;

                // Order matters: save, then extract, then the ready-to-install step. Run stops at
                // the first step that returns false.
                _states.Add(new SaveUpdateFile(workspace, this));
                _states.Add(new ExtractUpdateFile(workspace, this));
                _states.Add(new ReadyToInstallState(workspace, this));
             

            }
            else
            {
                _updateInfoLabel.Text = Strings.ThereWasAnErrorWhileCheckingForUpdates;
            }
        }
        public string ZipUpdateFile
        {
            get
            {
                return _zipUpdateFile;
            }
            set
            {
                _zipUpdateFile = value;
            }
        }
        
        private List<string> _updateFiles;
        public List<string> UpdateFiles
        {
          get
          {
            return _updateFiles;
          }
          set
          {
            _updateFiles = value;
          }
        }
      /// <summary>
      /// Runs each queued step in order and returns false at the first failure, skipping the rest.
      /// With no steps it returns true.
      /// </summary>
      private bool Run()
        {

            foreach (IState state in _states)
            {
                if (!state.Run())
                    return false;

            }
            return true;
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        private void InitializeComponent()
        {
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(UpdateFirmwareDialog));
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
            resources.ApplyResources(this.headerLabel, "headerLabel");
            this.headerLabel.Name = "headerLabel";
            this.headerLabel.RightMargin = 0;
            this.headerLabel.TabStop = false;
            // 
            // flowLayoutPanel1
            // 
            resources.ApplyResources(this.flowLayoutPanel1, "flowLayoutPanel1");
            this.flowLayoutPanel1.Controls.Add(this._cancelButton);
            this.flowLayoutPanel1.Controls.Add(this._updateFirmwareButton);
            this.flowLayoutPanel1.Controls.Add(this._okButton);
            this.flowLayoutPanel1.Name = "flowLayoutPanel1";
            // 
            // _cancelButton
            // 
            resources.ApplyResources(this._cancelButton, "_cancelButton");
            this._cancelButton.DialogResult = System.Windows.Forms.DialogResult.Cancel;
            this._cancelButton.Name = "_cancelButton";
            this._cancelButton.UseVisualStyleBackColor = true;
            this._cancelButton.Click += new System.EventHandler(this._cancelButton_Click);
            // 
            // _updateFirmwareButton
            // 
            resources.ApplyResources(this._updateFirmwareButton, "_updateFirmwareButton");
            this._updateFirmwareButton.Name = "_updateFirmwareButton";
            this._updateFirmwareButton.UseVisualStyleBackColor = true;
            this._updateFirmwareButton.Click += new System.EventHandler(this._updateFirmwareButton_Click);
            // 
            // _okButton
            // 
            resources.ApplyResources(this._okButton, "_okButton");
            this._okButton.DialogResult = System.Windows.Forms.DialogResult.OK;
            this._okButton.Name = "_okButton";
            this._okButton.UseVisualStyleBackColor = true;
            // 
            // _updateInfoLabel
            // 
            resources.ApplyResources(this._updateInfoLabel, "_updateInfoLabel");
            this._updateInfoLabel.Name = "_updateInfoLabel";
            // 
            // _progressBar
            // 
            resources.ApplyResources(this._progressBar, "_progressBar");
            this._progressBar.Name = "_progressBar";
            this._progressBar.Style = System.Windows.Forms.ProgressBarStyle.Marquee;
            // 
            // UpdateFirmwareDialog
            // 
            this.AcceptButton = this._okButton;
            resources.ApplyResources(this, "$this");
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

        private void _updateFirmwareButton_Click(object sender, EventArgs e)
        {
            try
            {
                _progressBar.Visible = false;
                _okButton.Visible = false;
                _updateFirmwareButton.Visible = true;
                // The update and cancel buttons are disabled while the worker runs. This stops the
                // steps being started twice and stops the dialog being dismissed through the
                // cancel button mid-run.
                _updateFirmwareButton.Enabled = false;
                _cancelButton.Visible = true;
                _cancelButton.Enabled = false;

                // Each click creates a new worker, and OnStatesRunComplete clears the field when
                // the worker finishes.
                _worker = new BackgroundWorker();
                _worker.DoWork += new DoWorkEventHandler(RunStates);
                _worker.RunWorkerCompleted += new RunWorkerCompletedEventHandler(OnStatesRunComplete);

                _updateInfoLabel.Text = Strings.PleaseWaitWritingUpdateFileToDevice;
                _progressBar.Visible = true;
                _progressBar.BringToFront();
                _worker.RunWorkerAsync();

            }
            catch
            {
            }

        }
        /// <summary>
        /// Runs on the worker thread and passes the step result through e.Cancel, where true means
        /// every step succeeded. BackgroundWorker hands that flag on as
        /// RunWorkerCompletedEventArgs.Cancelled.
        /// </summary>
        private void RunStates(object sender, DoWorkEventArgs e)
        {
            bool OK = Run();
            e.Cancel = OK;
        }
        /// <summary>
        /// Runs on the UI thread and reads Cancelled as the success flag set in RunStates. If
        /// DoWork throws, Cancelled is false, so an exception also shows the error text.
        /// </summary>
        private void OnStatesRunComplete(object sender, RunWorkerCompletedEventArgs e)
        {
            _worker = null;
            bool complete = e.Cancelled;

            _progressBar.Visible = false;
            //states ran without error
            if (complete == true)
            {
                // When the device name contains "A1", success closes the dialog with OK at once.
                // For other devices the user is asked to reconnect and must press OK.
                if (_workspace.CurrentDevice.Name.Contains("A1"))
                {
                    this.DialogResult = DialogResult.OK;
                    this.Close();
                    return;
                }

                _updateInfoLabel.Text = Strings.UpdateDisconnectReconnectDevice;
                _okButton.Visible = true;
                _okButton.Enabled = true;


                _updateFirmwareButton.Visible = false;
                _cancelButton.Visible = false;
            }
            else
            {
                // On failure the cancel button is the only visible button, so it is re-enabled as
                // the way to close the dialog.
                _okButton.Visible = false;
                _updateFirmwareButton.Visible = false;
                _cancelButton.Visible = true;
                _cancelButton.Enabled = true;
                _updateInfoLabel.Text = Strings.ThereWasAnErrorWhileCheckingForUpdates;
            }
        }

        private void _cancelButton_Click(object sender, EventArgs e)
        {
        }

    }
}
