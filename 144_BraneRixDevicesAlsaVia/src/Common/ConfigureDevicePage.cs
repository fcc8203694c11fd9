/*
 * Runs device configuration when this wizard page becomes active and shows the result. OnSetActive
 * starts a one-shot UI timer whose tick calls PerformConfiguration. That method disconnects
 * auxiliary Bluetooth devices, configures the device from the shared DeviceUIContext, raises
 * ConfigurationCompleted and replaces the progress display with a success or failure view. The
 * page then reports itself valid either way, and it never allows cancelling.
 */
using System;
using System.Windows.Forms;
using log4net;
using Lorvitor.ApplicationModel;
using Lorvitor.CommonImages;
using Lorvitor.CommonStrings;
using Lorvitor.ComponentModel;
using Lorvitor.ComponentModel.Extensions;
using Lorvitor.DataManagementFW;
using BraneRix.UI.Forms;

namespace BraneRix.Devices.AlsaVia.Common
{
    public class ConfigureDevicePage : WizardPage
    {
        /// <summary>
        /// A public delegate field, not an event, so a plain assignment replaces all existing
        /// handlers. It is invoked only when configuration succeeds.
        /// </summary>
        public EventHandler ConfigurationCompleted;


        private static readonly ILog _logger =
            LogManager.GetLogger(typeof(ConfigureDevicePage));

        private readonly DeviceUIContext _context;
        private readonly IDownloadDevice _device;
        private bool _workDone = false;
        private readonly Timer _performConfigurationTimer;


        public ConfigureDevicePage(IDownloadDevice device, DeviceUIContext context)
        {
            _context = context;
            _device = device;

            InitializeComponent();
            _configureProgressBar.Height = 20;

            // A WinForms timer, so Tick and the awaited continuations run on the UI thread and may
            // update controls directly. It starts disabled until OnSetActive arms it.
            _performConfigurationTimer = new Timer() { Interval = 50, Enabled = false };
            _performConfigurationTimer.Tick += OnPerformConfigurationTimerTick;
        }

        public override bool IsValid => _workDone;
        public override bool CanCancel => false;

        public override void OnSetActive()
        {
            ShowDescriptionTitle();
            // Handing the work to a timer tick lets OnSetActive return before configuration
            // begins.
            _performConfigurationTimer.Start();
        }

        private async void OnPerformConfigurationTimerTick(object sender, EventArgs e)
        {
            // Stopped first so each activation runs the configuration once; activating the page
            // again restarts the timer and repeats the whole run.
            _performConfigurationTimer.Stop();
            await PerformConfiguration();
        }


        private async System.Threading.Tasks.Task PerformConfiguration()
        {
            try
            {
                // An empty SPP channel list skips the disconnects, and an exception from any
                // disconnect skips configuration entirely.
                foreach (var sppTemplate in _context.RecordingTemplate.SPPChannels)
                    await _device.DisconnectFromAuxiliaryDevice(sppTemplate.BluetoothID);

                await LorvitorDeviceUtilities.ConfigureDevice(_device, _context.RecordingTemplate,
                    _context.ConfigurationVersion, _context.SubjectInfo, _context.DeviceManager,
                    _context.BioCalibrationManager, null);
                // Reached only if ConfigureDevice did not throw, so the workspace subject is
                // replaced only on success.
                _context.Workspace.SubjectInfo = new DataEngine.SubjectInfo();

                // Raised before DisplaySuccess, so an exception from a handler or from
                // DisplaySuccess reaches the catch and shows the failure view instead.
                RaiseConfigurationCompleted();

                DisplaySuccess();
            }
            catch (Exception ex)
            {
                _logger.Error("Error creating configuration files for device", ex);
                DisplayFailure();
            }
            finally
            {
                // Set in finally, so IsValid becomes true even after a failure; the flag is set
                // before RaiseStatusChanged so listeners see the new value.
                _workDone = true;
                RaiseStatusChanged();
            }
        }

        private void DisplaySuccess()
        {
            _configureLabel.Visible = false;
            _configureProgressBar.Visible = false;
            _configureResultLabel.Visible = true;
            _configureResultPicture.Visible = true;
            _ejectDevice.Visible = false;
            _troubleShootButton.Visible = false;

            _configureResultLabel.Text = Strings.DeviceConfigured;
            _configureResultPicture.Image = Images.Successfull;
            // The hookup-card link stays hidden unless the ShowHookupCard property is true.
            _printHookupInstructions.Visible = _context.Properties.GetBool("ShowHookupCard", false);
            // Skipped when DataExchange is null.
            _context.DataExchange?.SubjectScheduled(_context.SubjectInfo);
        }

        private void DisplayFailure()
        {
            _configureLabel.Visible = false;
            _configureProgressBar.Visible = false;
            _configureResultLabel.Visible = true;
            _configureResultPicture.Visible = true;

            // The eject checkbox keeps whatever visibility it already had.
            _printHookupInstructions.Visible = false;
            _troubleShootButton.Visible = true;

            _configureResultLabel.Text = Strings.DeviceConfigureFailed;
            _configureResultPicture.Image = Images.Error_48;
        }

        private void RaiseConfigurationCompleted()
        {
            ConfigurationCompleted?.Invoke(this, EventArgs.Empty);
        }

        private void OnPrintHookupCard(object sender, EventArgs e)
        {
            // Wired to the hookup link's Click in InitializeComponent.
            AppUtilities.LaunchHookupDocument();
        }

        private void OnProgressTimerTick(object sender, EventArgs e)
        {
            _configureProgressBar.PerformStep();
        }


        protected override void Dispose(bool disposing)
        {
            if (disposing && components != null)
                components.Dispose();

            base.Dispose(disposing);
        }


        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(ConfigureDevicePage));
            this._configureProgressBar = new System.Windows.Forms.ProgressBar();
            this._configureLabel = new System.Windows.Forms.Label();
            this._progressTimer = new System.Windows.Forms.Timer(this.components);
            this._configureResultLabel = new System.Windows.Forms.Label();
            this._configureResultPicture = new System.Windows.Forms.PictureBox();
            this._ejectDevice = new System.Windows.Forms.CheckBox();
            this._troubleShootButton = new System.Windows.Forms.Button();
            this._printHookupInstructions = new BraneRix.UI.Forms.Controls.CommandLink();
            this.tableLayoutPanel1 = new System.Windows.Forms.TableLayoutPanel();
            ((System.ComponentModel.ISupportInitialize)(this._configureResultPicture)).BeginInit();
            this.tableLayoutPanel1.SuspendLayout();
            this.SuspendLayout();
            // 
            // _configureProgressBar
            // 
            resources.ApplyResources(this._configureProgressBar, "_configureProgressBar");
            this._configureProgressBar.Name = "_configureProgressBar";
            this._configureProgressBar.Style = System.Windows.Forms.ProgressBarStyle.Marquee;
            // 
            // _configureLabel
            // 
            resources.ApplyResources(this._configureLabel, "_configureLabel");
            this._configureLabel.Name = "_configureLabel";
            // 
            // _progressTimer
            // 
            this._progressTimer.Interval = 25;
            this._progressTimer.Tick += new System.EventHandler(this.OnProgressTimerTick);
            // 
            // _configureResultLabel
            // 
            resources.ApplyResources(this._configureResultLabel, "_configureResultLabel");
            this._configureResultLabel.ForeColor = System.Drawing.SystemColors.ControlDark;
            this._configureResultLabel.Name = "_configureResultLabel";
            // 
            // _configureResultPicture
            // 
            resources.ApplyResources(this._configureResultPicture, "_configureResultPicture");
            this._configureResultPicture.Name = "_configureResultPicture";
            this._configureResultPicture.TabStop = false;
            // 
            // _ejectDevice
            // 
            resources.ApplyResources(this._ejectDevice, "_ejectDevice");
            this._ejectDevice.Checked = true;
            this._ejectDevice.CheckState = System.Windows.Forms.CheckState.Checked;
            this._ejectDevice.Name = "_ejectDevice";
            this._ejectDevice.UseVisualStyleBackColor = true;
            // 
            // _troubleShootButton
            // 
            resources.ApplyResources(this._troubleShootButton, "_troubleShootButton");
            this._troubleShootButton.Name = "_troubleShootButton";
            this._troubleShootButton.UseVisualStyleBackColor = true;
            // 
            // _printHookupInstructions
            // 
            resources.ApplyResources(this._printHookupInstructions, "_printHookupInstructions");
            this._printHookupInstructions.BackColor = System.Drawing.Color.Transparent;
            this._printHookupInstructions.Cursor = System.Windows.Forms.Cursors.Hand;
            this._printHookupInstructions.Image = global::BraneRix.Devices.AlsaVia.Properties.Resources.Cable_Guy;
            this._printHookupInstructions.IsDefault = false;
            this._printHookupInstructions.Name = "_printHookupInstructions";
            this._printHookupInstructions.Click += new System.EventHandler(this.OnPrintHookupCard);
            // 
            // tableLayoutPanel1
            // 
            resources.ApplyResources(this.tableLayoutPanel1, "tableLayoutPanel1");
            this.tableLayoutPanel1.Controls.Add(this._ejectDevice, 1, 0);
            this.tableLayoutPanel1.Controls.Add(this._printHookupInstructions, 0, 0);
            this.tableLayoutPanel1.Name = "tableLayoutPanel1";
            // 
            // ConfigureDevicePage
            // 
            resources.ApplyResources(this, "$this");
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.BackColor = System.Drawing.Color.White;
            this.Controls.Add(this.tableLayoutPanel1);
            this.Controls.Add(this._configureResultLabel);
            this.Controls.Add(this._troubleShootButton);
            this.Controls.Add(this._configureResultPicture);
            this.Controls.Add(this._configureLabel);
            this.Controls.Add(this._configureProgressBar);
            this.Name = "ConfigureDevicePage";
            ((System.ComponentModel.ISupportInitialize)(this._configureResultPicture)).EndInit();
            this.tableLayoutPanel1.ResumeLayout(false);
            this.tableLayoutPanel1.PerformLayout();
            this.ResumeLayout(false);
            this.PerformLayout();
        }
        private System.ComponentModel.IContainer components;
        private System.Windows.Forms.ProgressBar _configureProgressBar;
        private System.Windows.Forms.Label _configureLabel;
        private System.Windows.Forms.Timer _progressTimer;
        private System.Windows.Forms.Label _configureResultLabel;
        private System.Windows.Forms.PictureBox _configureResultPicture;
        private System.Windows.Forms.CheckBox _ejectDevice;
        private System.Windows.Forms.Button _troubleShootButton;
        private UI.Forms.Controls.CommandLink _printHookupInstructions;
        private System.Windows.Forms.TableLayoutPanel tableLayoutPanel1;
    }
}
