/*
 * Edits the LAN settings of a TxLink device. When a TxLink2 is being added, the user must first
 * pass a connection test before the settings count as valid. Every change in the embedded
 * connection-type control clears the status display and, for a new device, marks the test as not
 * passed. The connect button fetches the device's root certificate info, offers to install the
 * certificate if it is not found locally, and on success records the tested address and raises a
 * change. Save writes the control's properties, the IP address as serial, and the leak option back
 * into the record.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using Lorvitor;
using Lorvitor.ComponentModel;
using Lorvitor.CommonStrings;
using Lorvitor.CommonImages;
using QuadeZo.ResMedTxLink2Communication;
using Lorvitor.SystemUI;
using BraneRix.UI.Forms.Controls;
using BraneRix.UI.Forms.Controls.DeviceManager;
using log4net;
using SystemUtilitiesFW;

namespace BraneRix.Devices.ResMedDevicesUI
{
    public class ResMedTxLinkConnectionControl : DeviceConnectionControl
    {
        private const string ResMedTxLink2DeviceId = "TelmeTec.ResMedTxLink2";

        private readonly DeviceInformation _deviceInformation;
        private readonly ILog _logger = LogManager.GetLogger(typeof(ResMedTxLinkConnectionControl));
        /// <summary>
        /// Null means no test applies, so DataValid ignores it; false blocks validity until a test
        /// succeeds; true passes. Editing starts at true, adding a TxLink2 starts at false, and any
        /// other new device stays null.
        /// </summary>
        private bool? _deviceConnected;
        /// <summary>
        /// Address of the last successful test, null until one succeeds.
        /// </summary>
        private string _lastSavedIpAddress;
        private readonly bool _editingAnExistingDevice;

        private System.ComponentModel.IContainer components;
        private System.Windows.Forms.ErrorProvider errorProvider1;
        private BraneRix.UI.Forms.Controls.ConnectionTypeControl _connectionTypeCtrl;
        private System.Windows.Forms.FlowLayoutPanel flowLayoutPanel1;
        private System.Windows.Forms.CheckBox _leakOptionCheckBox;
        private System.Windows.Forms.FlowLayoutPanel _connectToDeviceFlowLayoutPanel;
        private System.Windows.Forms.Button _connectToDeviceButton;
        private System.Windows.Forms.TableLayoutPanel tableLayoutPanel1;
        private System.Windows.Forms.PictureBox _connectionStatusPictureBox;
        private System.Windows.Forms.Label _deviceConnectionLabel;

        public ResMedTxLinkConnectionControl(DeviceInformation deviceInformation, bool editingAnExistingDevice)
        {
            _deviceInformation = deviceInformation;
            _editingAnExistingDevice = editingAnExistingDevice;

            InitializeComponent();
            InitializeUi();

            _deviceConnectionLabel.Text = string.Empty;
            // The test panel appears only when adding a TxLink2; the button stays disabled until a
            // change event reports valid connection data.
            _connectToDeviceFlowLayoutPanel.Visible = !_editingAnExistingDevice && _deviceInformation.Id == ResMedTxLink2DeviceId;
            _connectToDeviceButton.Enabled = false;

            if (_editingAnExistingDevice)
            {
                _deviceConnected = true;
            }
            else if (_deviceInformation.Id == ResMedTxLink2DeviceId)
            {
                _deviceConnected = false;
            }
        }

        private void InitializeUi()
        {
            // Only Lan is offered and preselected, whatever connection type the record holds.
            _connectionTypeCtrl.Initialize(new List<ConnectionType> { ConnectionType.Lan }, ConnectionType.Lan, _deviceInformation.Properties);

            if (_deviceInformation.Properties.ValueExists("TxLink.LeakOption"))
            {
                // A stored leak option wins; without one, a TxLink2 defaults to checked and other
                // devices keep the designer default.
                _leakOptionCheckBox.Checked = (bool) _deviceInformation.Properties["TxLink.LeakOption"];
            }
            else if (_deviceInformation.Id == ResMedTxLink2DeviceId)
            {
                _leakOptionCheckBox.Checked = true;
            }
        }

        public override void Save()
        {
            // Properties are replaced by the control's set, so the leak option must be written
            // after this assignment.
            _deviceInformation.Properties = _connectionTypeCtrl.GetProperties();
            _deviceInformation.Serial = (string) _deviceInformation.Properties["IPAddress"];
            _deviceInformation.Properties["TxLink.LeakOption"] = _leakOptionCheckBox.Checked;
        }

        public override bool DataValid()
        {
            // Example: a new TxLink2 with a valid address but no successful test has the flag
            // false, so this returns false.
            return _connectionTypeCtrl.DataValid() &&
                   (!_deviceConnected.HasValue || _deviceConnected.Value == true);
        }

        private void _controls_DataChanged(object sender, EventArgs e)
        {
            _connectionStatusPictureBox.Image = null;
            _deviceConnectionLabel.Text = string.Empty;

            // An existing device never gets the button enabled, matching its hidden panel.
            _connectToDeviceButton.Enabled = !_editingAnExistingDevice && _connectionTypeCtrl.DataValid();

            var properties = _connectionTypeCtrl.GetProperties();
            var ipAddress = (string) properties["IPAddress"];

            // When adding a device, any edit resets a set test state to false, so DataValid fails
            // until another successful connect.
            if (!_editingAnExistingDevice && ((_lastSavedIpAddress != null && _lastSavedIpAddress != ipAddress)
                || _deviceConnected.HasValue))
            {
                // A saved address implies the flag is already set, so for a new TxLink2 any change
                // lands here; another new device type keeps null and never needs a test.
                _deviceConnected = false;
            }

            OnDataChanged(sender, e);
        }

        /// <summary>
        /// The status shows a spinner while the awaited call runs; exceptions from it are caught
        /// below and shown as a failure.
        /// </summary>
        private async void _connectToDeviceButton_Click(object sender, EventArgs e)
        {
            _connectionStatusPictureBox.Image = Images.spinner_20px;
            _deviceConnectionLabel.Text = Strings.ConnectingToDevice;
            var properties = _connectionTypeCtrl.GetProperties();

            try
            {
                var ipAddress = (string) properties["IPAddress"];
                var response = await ResMedTxLink2Communication.GetTxLink2RootCertificateInfoAsync(ipAddress);

                if (response == null)
                {
                    _logger.Error($"Failed to connect to device at {ipAddress}");
                    ShowError();
                    return;
                }

                // The user is asked only when the certificate is missing locally, because
                // installing it needs administrator rights.
                if (!CertificateUtilities.CertificateExists(response.Result.CertificateQueryString))
                {
                    var result = MessageBoxEx.Show(string.Format(Strings.AdministratorRequiredWouldYouLikeToContinue, _deviceInformation.Name), Strings.AdministratorRequired, MessageBoxButtons.YesNo);

                    // User canceled install, return
                    if (result == DialogResult.No)
                    {
                        // Declining returns without touching the flag, so DataValid stays false
                        // for a new TxLink2.
                        return;
                    }

                    var device = PluginUtilities.GetDevicePlugin(_deviceInformation.Id).CreateDevice() as ICertificateDevice;
                    // If the created device does not implement the certificate interface,
                    // installation is skipped and the test still counts as passed.
                    if (device != null)
                    {
                        var installResult = device.InstallCertificate(ipAddress);
                        if (installResult.IsException)
                        {
                            _logger.Error("Failed to install certificate", installResult.Exception);
                            ShowError();
                            return;
                        }

                        // This status stays on the record; Save does not overwrite it.
                        _deviceInformation.CertificateStatus = CertificateStatus.Installed;
                        _logger.Debug(installResult.Result);
                    }
                }

                _connectionStatusPictureBox.Image = (Bitmap)Images.IconCheck;
                _deviceConnectionLabel.Text = Strings.DeviceConnected;
                // The flag and address are set before raising the change, so a host that re-checks
                // DataValid sees true.
                _deviceConnected = true;
                _lastSavedIpAddress = ipAddress;
                OnDataChanged(this, EventArgs.Empty);
            }
            catch (Exception exception)
            {
                _logger.Error("Error connecting to TxLink2 device", exception);
                ShowError();
            }
        }

        private void ShowError()
        {
            // Shared failure display; it leaves the flag as it was, so no validity is granted.
            _deviceConnectionLabel.Text = Strings.CouldNotConnectToDevice;
            _connectionStatusPictureBox.Image = (Bitmap) Images.IconCross;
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
            this.components = new System.ComponentModel.Container();
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(ResMedTxLinkConnectionControl));
            this.errorProvider1 = new System.Windows.Forms.ErrorProvider(this.components);
            this._connectionTypeCtrl = new BraneRix.UI.Forms.Controls.ConnectionTypeControl();
            this._leakOptionCheckBox = new System.Windows.Forms.CheckBox();
            this.flowLayoutPanel1 = new System.Windows.Forms.FlowLayoutPanel();
            this._connectToDeviceFlowLayoutPanel = new System.Windows.Forms.FlowLayoutPanel();
            this._connectToDeviceButton = new System.Windows.Forms.Button();
            this.tableLayoutPanel1 = new System.Windows.Forms.TableLayoutPanel();
            this._connectionStatusPictureBox = new System.Windows.Forms.PictureBox();
            this._deviceConnectionLabel = new System.Windows.Forms.Label();
            ((System.ComponentModel.ISupportInitialize)(this.errorProvider1)).BeginInit();
            this.flowLayoutPanel1.SuspendLayout();
            this._connectToDeviceFlowLayoutPanel.SuspendLayout();
            this.tableLayoutPanel1.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this._connectionStatusPictureBox)).BeginInit();
            this.SuspendLayout();
            // 
            // errorProvider1
            // 
            this.errorProvider1.ContainerControl = this;
            // 
            // _connectionTypeCtrl
            // 
            resources.ApplyResources(this._connectionTypeCtrl, "_connectionTypeCtrl");
            this._connectionTypeCtrl.Name = "_connectionTypeCtrl";
            this._connectionTypeCtrl.DataChanged += new System.EventHandler(this._controls_DataChanged);
            // 
            // _leakOptionCheckBox
            // 
            resources.ApplyResources(this._leakOptionCheckBox, "_leakOptionCheckBox");
            this._leakOptionCheckBox.Name = "_leakOptionCheckBox";
            this._leakOptionCheckBox.UseVisualStyleBackColor = true;
            // 
            // flowLayoutPanel1
            // 
            resources.ApplyResources(this.flowLayoutPanel1, "flowLayoutPanel1");
            this.flowLayoutPanel1.Controls.Add(this._connectionTypeCtrl);
            this.flowLayoutPanel1.Controls.Add(this._leakOptionCheckBox);
            this.flowLayoutPanel1.Controls.Add(this._connectToDeviceFlowLayoutPanel);
            this.flowLayoutPanel1.Name = "flowLayoutPanel1";
            // 
            // _connectToDeviceFlowLayoutPanel
            // 
            resources.ApplyResources(this._connectToDeviceFlowLayoutPanel, "_connectToDeviceFlowLayoutPanel");
            this._connectToDeviceFlowLayoutPanel.Controls.Add(this._connectToDeviceButton);
            this._connectToDeviceFlowLayoutPanel.Controls.Add(this.tableLayoutPanel1);
            this._connectToDeviceFlowLayoutPanel.Name = "_connectToDeviceFlowLayoutPanel";
            // 
            // _connectToDeviceButton
            // 
            resources.ApplyResources(this._connectToDeviceButton, "_connectToDeviceButton");
            this._connectToDeviceButton.Name = "_connectToDeviceButton";
            this._connectToDeviceButton.UseVisualStyleBackColor = true;
            this._connectToDeviceButton.Click += new System.EventHandler(this._connectToDeviceButton_Click);
            // 
            // tableLayoutPanel1
            // 
            resources.ApplyResources(this.tableLayoutPanel1, "tableLayoutPanel1");
            this.tableLayoutPanel1.Controls.Add(this._connectionStatusPictureBox, 0, 0);
            this.tableLayoutPanel1.Controls.Add(this._deviceConnectionLabel, 1, 0);
            this.tableLayoutPanel1.Name = "tableLayoutPanel1";
            // 
            // _connectionStatusPictureBox
            // 
            resources.ApplyResources(this._connectionStatusPictureBox, "_connectionStatusPictureBox");
            this._connectionStatusPictureBox.Name = "_connectionStatusPictureBox";
            this._connectionStatusPictureBox.TabStop = false;
            // 
            // _deviceConnectionLabel
            // 
            resources.ApplyResources(this._deviceConnectionLabel, "_deviceConnectionLabel");
            this._deviceConnectionLabel.Name = "_deviceConnectionLabel";
            // 
            // ResMedTxLinkConnectionControl
            // 
            resources.ApplyResources(this, "$this");
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this.flowLayoutPanel1);
            this.Name = "ResMedTxLinkConnectionControl";
            ((System.ComponentModel.ISupportInitialize)(this.errorProvider1)).EndInit();
            this.flowLayoutPanel1.ResumeLayout(false);
            this.flowLayoutPanel1.PerformLayout();
            this._connectToDeviceFlowLayoutPanel.ResumeLayout(false);
            this._connectToDeviceFlowLayoutPanel.PerformLayout();
            this.tableLayoutPanel1.ResumeLayout(false);
            this.tableLayoutPanel1.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this._connectionStatusPictureBox)).EndInit();
            this.ResumeLayout(false);
        }
    }
}
