/*
 * A wizard page for a C1 device's network settings, password, license and firmware. The device
 * address comes from the "IPAddress" property on load, or from the connection control when the
 * page becomes active and the network control has no address yet. Either way the page builds a
 * port-8080 URI, fetches the network status and, if that succeeds, the license. Each
 * C1NetworkCommunication call may report a new password, which is copied back to
 * DeviceInformation.HashedPassword so later calls use it. OnApply sends the edited settings only
 * if the page was activated, and the buttons open dialogs that use a serial looked up lazily.
 */
using System;
using System.Windows.Forms;
using log4net;
using Lorvitor.CommonStrings;
using Lorvitor.ComponentModel;
using Lorvitor.ComponentModel.Extensions;
using Lorvitor.DataManagement.Network;
using QuadeZo.QuadeZo.C1;
using Lorvitor.SystemUI;
using Lorvitor.SystemUtilities.Extensions;
using BraneRix.DataEngine.DeviceSupport;
using BraneRix.UI.Forms;
using BraneRix.UI.Forms.Controls.DeviceManager;

namespace BraneRix.Devices.AlsaVia.C1
{
    public class LorvitorC1NetworkConfigurationPage : WizardPage
    {
        private static readonly ILog _logger = LogManager.GetLogger(typeof(LorvitorC1NetworkConfigurationPage));
        /// <summary>
        /// Set in OnLoad or OnSetActive; remains null when neither found an address, and is then
        /// passed as is to the dialogs.
        /// </summary>
        private Uri _uri;
        private readonly DeviceInformation _deviceInformation;
        /// <summary>
        /// Last license read from the device; null when none was returned, and handed to the
        /// license dialog.
        /// </summary>
        private C1License _c1License;
        private C1NetworkStatus _c1NetworkStatus;
        /// <summary>
        /// Only the three-argument constructor sets this; without it, OnSetActive does not look up
        /// an address.
        /// </summary>
        private readonly LorvitorC1ConnectionControl _c1LocatorControl;
        /// <summary>
        /// OnApply does nothing until the page has been shown, so a page that was never visited
        /// never sends settings.
        /// </summary>
        private bool _activated;

        private System.ComponentModel.IContainer components;
        private NetworkConfigControl networkConfigControl1;
        private Button _passwordButton;
        private Button SetLicenseButton;
        private Button UpgradeFirmwareButton;
        private Button SoftResetButton;

        public LorvitorC1NetworkConfigurationPage()
        {
            InitializeComponent();
            // Passes edits in the network control on as a page status change, so IsValid is
            // re-checked.
            networkConfigControl1.ValuesChanged += (sender, args) =>
            {
                RaiseStatusChanged();
            };
        }

        public LorvitorC1NetworkConfigurationPage(DeviceInformation deviceInformation) : this()
        {
            _deviceInformation = deviceInformation;
            Description = _deviceInformation.TypeName;
        }

        public LorvitorC1NetworkConfigurationPage(DeviceInformation deviceInformation, LorvitorC1ConnectionControl c1LocatorControl) : this(deviceInformation)
        {
            _c1LocatorControl = c1LocatorControl;
        }

        protected override void OnLoad(EventArgs e)
        {
            base.OnLoad(e);

            if (_deviceInformation.Properties.ValueExists("IPAddress"))
            {
                _uri = new Uri($"http://{_deviceInformation.Properties["IPAddress"]}:8080");
                // When the status check fails, the network control is left uninitialized and no
                // license is loaded.
                if (!LoadNetworkStatus())
                {
                    return;
                }
                networkConfigControl1.InitializeContent(_c1NetworkStatus);
                LoadLicense();
            }
        }

        public override void OnSetActive()
        {
            _activated = true;
            if (_c1LocatorControl != null)
            {
                // Re-activating the page after content is loaded skips the query, so the user's
                // edits in the network control are not overwritten.
                if (!networkConfigControl1.IPAddressSet)
                {
                    _deviceInformation.Properties["IPAddress"] = _c1LocatorControl.IPAddress;
                    _uri = new Uri($"http://{_c1LocatorControl.IPAddress}:8080");
                    if (!LoadNetworkStatus())
                    {
                        // On failure this returns before base.OnSetActive is called.
                        return;
                    }
                    networkConfigControl1.InitializeContent(_c1NetworkStatus);
                    LoadLicense();
                }
            }
            base.OnSetActive();
        }

        private bool LoadNetworkStatus()
        {
            var communication = new C1NetworkCommunication(_uri, _deviceInformation.Serial, _deviceInformation.HashedPassword);
            _c1NetworkStatus = communication.GetC1NetworkStatus();

            if (_c1NetworkStatus != null && (_c1NetworkStatus.ReturnCode == ReturnCode.NoError) && communication.NewPasswordSet)
            {
                _deviceInformation.HashedPassword = communication.Password;
            }
            // VerifyC1NetworkStatus shows its own message where needed, so the callers only stop.
            if (!VerifyC1NetworkStatus(_c1NetworkStatus))
            {
                return false;
            }

            return true;
        }

        private void LoadLicense()
        {
            var communication = new C1NetworkCommunication(_uri, _deviceInformation.Serial, _deviceInformation.HashedPassword);
            _c1License = communication.GetC1License();
            if (_c1License != null && communication.NewPasswordSet)
            {
                _deviceInformation.HashedPassword = communication.Password;
            }

            var licenseKey = Strings.License;

            // Example: with no license reply, the stored DcLicensed is kept; if that is also null,
            // no license line is added. A reply with true gives the DCLicensed text.
            var dclicensed = _c1License?.DcChannelsLicensed ?? _deviceInformation.DcLicensed;
            _deviceInformation.DcLicensed = dclicensed;
            // The old license line is removed first, so repeated loads after the license dialog
            // leave at most one entry.
            _deviceInformation.Descriptions.RemoveAll(d => d.Description == licenseKey);

            if (dclicensed.HasValue)
            {
                _deviceInformation.Descriptions.Add(new DeviceDescription { Description = licenseKey, Value = dclicensed.Value ? Strings.DCLicensed : Strings.Basic__license });
            }
        }

        private bool VerifyC1NetworkStatus(C1NetworkStatus c1NetworkStatus)
        {
            // No status, no answer or a null handler shows a message. NoConnection fails without one.
            // Any other return code is accepted.
            if (c1NetworkStatus == null || c1NetworkStatus.ReturnCode == ReturnCode.NoAnswerFromDevice || c1NetworkStatus.ReturnCode == ReturnCode.HandlerNull)
            {
                MessageBoxEx.Show(Strings.UnableToConnectToC1);
                return false;
            }

            if (c1NetworkStatus.ReturnCode == ReturnCode.NoConnection)
            {
                return false;
            }

            return true;
        }

        private string GetSerial()
        {
            // A known serial is reused; otherwise it is read from a device status query and
            // stored, and null is returned when no status comes back.
            if (_deviceInformation.Serial.HasContent())
            {
                return _deviceInformation.Serial;
            }

            var communication = new C1NetworkCommunication(_uri, _deviceInformation.Serial, _deviceInformation.HashedPassword);
            var c1Status = communication.GetC1Status();

            if (c1Status != null && communication.NewPasswordSet)
            {
                _deviceInformation.HashedPassword = communication.Password;
            }

            if (c1Status == null)
            {
                return null;
            }

            _deviceInformation.Serial = c1Status.Serial;
            return c1Status.Serial;
        }

        public override void OnApply()
        {
            var networkSettings = networkConfigControl1.NetworkSettingsFromUi();
            // Null or empty settings from the control mean there is nothing to send.
            if (!_activated || networkSettings == null || networkSettings.IsEmpty)
            {
                return;
            }

            // The stored address and description are changed before the device call, so they keep
            // the new address even when the update fails.
            _deviceInformation.Properties["IPAddress"] = networkSettings.IpAddress.ToString();
            _deviceInformation.Descriptions.Update("IP", networkSettings.IpAddress.ToString());

            try
            {
                // The request goes to _uri, the device's current address, not the new one being
                // set.
                var com = new C1NetworkCommunication(_uri, _deviceInformation.Serial, _deviceInformation.HashedPassword);
                var returnCode = com.UpdateC1NetworkSettings(networkSettings);
                if (returnCode == ReturnCode.NoError && com.NewPasswordSet)
                {
                    _deviceInformation.HashedPassword = com.Password;
                }
                if (returnCode != ReturnCode.NoError)
                {
                    // Looks up a text by the return code's name; when none exists, the message
                    // shows the raw code instead.
                    string errorMessage = GetErrorMessage(returnCode);
                    if (!string.IsNullOrEmpty(errorMessage))
                        MessageBoxEx.Show(this, Strings.Error_updating_Lorvitor_C1_network_settings_ + Environment.NewLine + errorMessage, Strings.Update_error);
                    else
                        MessageBoxEx.Show(this, String.Format(Strings.Error_updating_Lorvitor_C1__return_code__0_, returnCode), Strings.Update_error);

                    _logger.ErrorFormat("Error updating C1 network settings: Return code: {0}", returnCode);
                }
                else
                {
                    _logger.InfoFormat("C1 network settings updated");
                }
            }
            catch (Exception ex)
            {
                MessageBoxEx.Show(this, Strings.Error_updating_Lorvitor_C1_network_settings_ + Environment.NewLine + ex.Message, Strings.Update_error);
            }
        }

        private string GetErrorMessage(ReturnCode returnCode)
        {
            string errorMessage = "";

            try
            {
                string returnValue = returnCode.ToString();
                // ResourceManager.GetString returns null when no resource has that name; the
                // caller's IsNullOrEmpty check treats this like an empty string.
                errorMessage = Properties.Resources.ResourceManager.GetString(returnValue);
            }
            catch (Exception e)
            {
                _logger.Error("Error finding return message from error", e);
            }

            return errorMessage;
        }

        /// <summary>
        /// With AutoValidate.EnableAllowFocusChange, ValidateChildren runs the child controls'
        /// validation each time validity is asked.
        /// </summary>
        public override bool IsValid => networkConfigControl1.ValidateChildren();

        private void _passwordButton_Click(object sender, EventArgs e)
        {
            // True when a hashed password is already stored; this flag is passed to the password
            // dialog.
            var setPasswordDialog = !string.IsNullOrEmpty(_deviceInformation.HashedPassword);

            using (var dlg = new LorvitorC1SetPasswordDialog(GetSerial(), setPasswordDialog, _uri))
            {
                if (dlg.ShowDialog(this) == DialogResult.OK)
                {
                    _deviceInformation.HashedPassword = dlg.HashedPassword;
                }
            }
        }

        private void SetLicenseButton_Click(object sender, EventArgs e)
        {
            using (var licenseDialog = new LorvitorC1SetLicenseDialog(GetSerial(), _uri, _c1License, _deviceInformation.HashedPassword))
            {
                if (licenseDialog.ShowDialog(this) == DialogResult.OK)
                {
                    // Reloads the license so DcLicensed and the license description reflect what
                    // the dialog applied.
                    LoadLicense();
                }
            }
        }

        private void UpgradeFirmwareButton_Click(object sender, EventArgs e)
        {
            using (var upgradeDialog = new LorvitorC1UpgradeFirmwareDialog(GetSerial(), _uri, _deviceInformation.HashedPassword, LorvitorC1UpgradeFirmwareDialog.StartupMode.UpgradeFirmware))
            {
                if (upgradeDialog.ShowDialog(this) == DialogResult.OK)
                {
                    // After success, the firmware version is set to the version that ships with
                    // the application rather than read back from the device.
                    _deviceInformation.FirmwareVersion = LorvitorDeviceConstants.Versions.AvailableC1Firmware.ToString();
                }
            }
        }

        private void SoftResetButton_Click(object sender, EventArgs e)
        {
            using (var upgradeDialog = new LorvitorC1UpgradeFirmwareDialog(GetSerial(), _uri, _deviceInformation.HashedPassword, LorvitorC1UpgradeFirmwareDialog.StartupMode.SoftReset))
            {
                if (upgradeDialog.ShowDialog(this) == DialogResult.OK)
                {
                    // A soft reset records the same shipped firmware version as an upgrade.
                    _deviceInformation.FirmwareVersion = LorvitorDeviceConstants.Versions.AvailableC1Firmware.ToString();
                }
            }
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing && components != null)
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        private void InitializeComponent()
        {
            var resources = new System.ComponentModel.ComponentResourceManager(typeof(LorvitorC1NetworkConfigurationPage));
            _passwordButton = new Button();
            SetLicenseButton = new Button();
            UpgradeFirmwareButton = new Button();
            SoftResetButton = new Button();
            networkConfigControl1 = new NetworkConfigControl();
            SuspendLayout();
            // 
            // _passwordButton
            // 
            resources.ApplyResources(_passwordButton, "_passwordButton");
            _passwordButton.Name = "_passwordButton";
            _passwordButton.UseVisualStyleBackColor = true;
            _passwordButton.Click += _passwordButton_Click;
            // 
            // SetLicenseButton
            // 
            resources.ApplyResources(SetLicenseButton, "SetLicenseButton");
            SetLicenseButton.Name = "SetLicenseButton";
            SetLicenseButton.UseVisualStyleBackColor = true;
            SetLicenseButton.Click += SetLicenseButton_Click;
            // 
            // UpgradeFirmwareButton
            // 
            resources.ApplyResources(UpgradeFirmwareButton, "UpgradeFirmwareButton");
            UpgradeFirmwareButton.Name = "UpgradeFirmwareButton";
            UpgradeFirmwareButton.UseVisualStyleBackColor = true;
            UpgradeFirmwareButton.Click += UpgradeFirmwareButton_Click;
            // 
            // SoftResetButton
            // 
            resources.ApplyResources(SoftResetButton, "SoftResetButton");
            SoftResetButton.Name = "SoftResetButton";
            SoftResetButton.UseVisualStyleBackColor = true;
            SoftResetButton.Click += SoftResetButton_Click;
            // 
            // networkConfigControl1
            // 
            resources.ApplyResources(networkConfigControl1, "networkConfigControl1");
            networkConfigControl1.AutoValidate = AutoValidate.EnableAllowFocusChange;
            networkConfigControl1.Name = "networkConfigControl1";
            // 
            // LorvitorC1NetworkConfigurationPage
            // 
            resources.ApplyResources(this, "$this");
            AutoScaleMode = AutoScaleMode.Font;
            Controls.Add(SoftResetButton);
            Controls.Add(UpgradeFirmwareButton);
            Controls.Add(SetLicenseButton);
            Controls.Add(_passwordButton);
            Controls.Add(networkConfigControl1);
            Name = "LorvitorC1NetworkConfigurationPage";
            ResumeLayout(false);
            PerformLayout();
        }
    }
}
