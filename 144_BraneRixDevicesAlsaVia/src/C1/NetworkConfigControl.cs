/*
 * Shows a device's network settings in a Windows Forms control and builds a new C1NetworkStatus
 * from what the user edits. InitializeContent fills the controls first. After that, the radio
 * buttons and the DHCP server checkbox enable or disable their sections and clear error marks on
 * controls that become disabled. The Validating handlers mark bad fields through errorProvider1,
 * and DataValid runs all of them through ValidateChildren. Every edit and mode switch raises
 * ValuesChanged, so a host can react before calling NetworkSettingsFromUi.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Linq;
using System.Net;
using System.Windows.Forms;
using Lorvitor.CommonStrings;
using Lorvitor.DataManagement.Network;
using QuadeZo.QuadeZo.C1;
using IPControl = IPAddressControlLib.IPAddressControl;
using BraneRix.UI.Forms.Controls;
using BraneRix.UI.Forms.Controls.DeviceManager;

namespace BraneRix.Devices.AlsaVia.C1
{
    public partial class NetworkConfigControl : DeviceConnectionControl
    {
        public event EventHandler ValuesChanged;

        /// <summary>
        /// Equals 86400, and ValidateNumeric requires lease time to be strictly greater than it.
        /// </summary>
        private const int MINIMUM_LEASE_TIME = 24 * 60 * 60;

        // returns false when "OBTAIN AN IP ADDRESS AUTOMATICALLY"  is selected but the
        // IPAddress is blank.  This is valid: unit goes to default.
        public bool IPAddressSet
        {
            // True only when the static button is checked and the address box holds some text.
            get { return _staticIpAddressRadioButton.Checked && !_ipAddressBox.Blank; }
        }

        public NetworkConfigControl()
        {
            InitializeComponent();
        }

        internal void InitializeContent(C1NetworkStatus c1Status)
        {
            // A null status leaves every control as the designer set it.
            if (c1Status != null)
            {
                // Static Ip
                InitializeIpAddress(c1Status);

                // DHCP
                InitializeServerSettings(c1Status);
            }
        }

        public override bool DataValid()
        {
            return ValidateChildren();
        }

        private void InitializeIpAddress(C1NetworkStatus networkStatus)
        {
            if (networkStatus.DhcpClient)
            {
                // Setting Checked fires _ipAddressRadioButtons_CheckedChanged, which may uncheck
                // the DHCP server checkbox. InitializeServerSettings then runs afterwards and
                // restores that checkbox from the status.
                _optainIpAddressRadioButton.Checked = true;
            }
            else
            {
                _staticIpAddressRadioButton.Checked = true;
            }

            _ipAddressBox.Text = networkStatus.IpAddress.ToString();
            _subnetMaskBox.Text = networkStatus.SubnetMask.ToString();
            _defaultGatewayBox.Text = networkStatus.DefaultGateway == null ? "" : networkStatus.DefaultGateway.ToString();

            // Only the first DNS server is shown; any further entries are dropped when settings
            // are read back.
            _dnsBox.Text = networkStatus.DNSServers.Any() ? networkStatus.DNSServers.First().ToString() : "";

            _macAddressLabel.Text = networkStatus.MacAddress;
        }

        private void InitializeServerSettings(C1NetworkStatus networkStatus)
        {
            _dhcpServerCheckBox.Checked = networkStatus.DHCPServerEnabled;
            _poolOffsetTxt.Text = networkStatus.PoolOffset.ToString();
            _poolSizeTxt.Text = networkStatus.PoolSize.ToString();
            _leasetimeTxt.Text = networkStatus.LeaseTime.ToString();

            // This is called explicitly because setting Checked to its current value raises no
            // CheckedChanged, so the table's enabled state would otherwise stay stale.
            EnableDHCPControls();
        }

        private void _ipAddressRadioButtons_CheckedChanged (object sender, EventArgs e)
        {
            // Both radio buttons share this handler, so one switch can run it once per button. It
            // reads only the static button, so every run reaches the same state.
            var enabled = _staticIpAddressRadioButton.Checked;
            if (!enabled)
            {
                // Validation is skipped for disabled controls, so stale error icons must be
                // removed here.
                _ipAddressTableLayout.Controls.OfType<IPControl>().ToList().ForEach(a => errorProvider1.SetError(a, ""));
                // set DHCP SERVER checkBox to false when entering Obtained an IP Address Automatycally mode
                _dhcpServerCheckBox.Checked = false;
            }

            _ipAddressTableLayout.Enabled = enabled;
            _dhcpServerCheckBox.Enabled   = enabled;
            _valuesChanged(this, EventArgs.Empty);
        }

        private void _dhcpServerCheckBox_CheckedChanged(object sender, EventArgs e)
        {
            EnableDHCPControls();
            _valuesChanged(sender, e);
        }

        private void EnableDHCPControls()
        {
            var enabled = _dhcpServerCheckBox.Checked;
            if (!enabled)
            {
                // Remove validation when disabled
                _dhcpServerTableLayout.Controls.OfType<IPControl>().ToList().ForEach(a => errorProvider1.SetError(a, ""));
                // ValidateNumeric does nothing while the server is off and would never clear these
                // errors itself.
                _dhcpServerTableLayout.Controls.OfType<NumericTextBox>().ToList().ForEach(a => errorProvider1.SetError(a, ""));
            }

            _dhcpServerTableLayout.Enabled = enabled;
        }

        public C1NetworkStatus NetworkSettingsFromUi()
        {
            // This holds true when the "obtain automatically" button is checked, and that value is
            // passed as the first constructor argument.
            var staticIpMode = _optainIpAddressRadioButton.Checked;
            var ipAddress = _ipAddressBox.IPAddress;
            var subnetMask = _subnetMaskBox.IPAddress;

            var defaultGateway = _defaultGatewayBox.Blank ? (IPAddress)null : _defaultGatewayBox.IPAddress;
            var macAddress = _macAddressLabel.Text;

            // These values stay at -1 unless the DHCP server section is enabled and read below. If
            // int.TryParse fails on any field, that field becomes 0 instead.
            var poolOffset = -1; // setting to -1 so that check on serial number confirms full DHCP server config sent
            var poolSize = -1;
            var leaseTime = -1;
            var enabled   = false;

            var dnsList = new List<IPAddress>();
            if (!_dnsBox.Blank)
            {
                dnsList.Add(_dnsBox.IPAddress);
            }

            // if obtain structure manually box set to reutrn values for DHCP server config only
            if (!staticIpMode)
            {
                // Requiring Enabled too means a checkbox that is checked but disabled counts as
                // off. That case can arise after initialization in obtain mode.
                enabled = _dhcpServerCheckBox.Checked && _dhcpServerCheckBox.Enabled;

                if (enabled)
                {
                    int.TryParse(_poolOffsetTxt.Text, out poolOffset);
                    int.TryParse(_poolSizeTxt.Text, out poolSize);
                    int.TryParse(_leasetimeTxt.Text, out leaseTime);
                }
            }

            var c1Status = new C1NetworkStatus(
                staticIpMode, 
                ipAddress, 
                subnetMask, 
                defaultGateway,
                enabled, 
                dnsList, 
                poolOffset, 
                poolSize, 
                leaseTime, 
                macAddress);
            return c1Status;
        }

        #region Validation

        private void OnValidatingIPAddressCanBeEmpty(object sender, CancelEventArgs e)
        {
            var ipControl = sender as IPControl;
            if (ipControl != null)
            {
                // The error is cleared first, so a field that becomes blank loses any earlier
                // error mark.
                errorProvider1.SetError(ipControl, "");
                if (!ipControl.Blank)
                {
                    ValidateIPControl(ipControl, e);
                }
            }
        }

        private void OnValidatingIPAddress (object sender, CancelEventArgs e)
        {
            var ipControl = sender as IPControl;
            if (ipControl != null)
            {
                errorProvider1.SetError(ipControl, "");
                ValidateIPControl(ipControl, e);
            }
        }
        private void ValidateIPControl(IPControl addressCtrl, CancelEventArgs e)
        {
            var validIpAddress = NetworkUtilities.ValidIpAddress(addressCtrl.Text);
            // A disabled control never fails. Even when Cancel is set,
            // AutoValidate.EnableAllowFocusChange still lets focus leave the field.
            if (addressCtrl.Enabled && !validIpAddress)
            {
                errorProvider1.SetError(addressCtrl, Strings.InvalidIpAddress);
                e.Cancel = true;
            }
            else
            {
                errorProvider1.SetError(addressCtrl, "");
            }
        }

        private void OnValidatingNumber(object sender, CancelEventArgs e)
        {
            // Pool offset and size must exceed 1, so 1 is rejected and 2 is accepted.
            ValidateNumeric(sender as NumericTextBox, 1, e);
        }
        private void OnValidatingLeaseTime(object sender, CancelEventArgs e)
        {
            ValidateNumeric(sender as NumericTextBox, MINIMUM_LEASE_TIME, e);
        }

        private void ValidateNumeric(NumericTextBox textBox, int minNumber, CancelEventArgs e)
        {
            // When the server section is off, this check is skipped entirely and errors are left
            // untouched; EnableDHCPControls clears them instead.
            if (textBox != null  && _dhcpServerCheckBox.Enabled && _dhcpServerCheckBox.Checked)
            {
                if (string.IsNullOrEmpty(textBox.Text))
                {
                    errorProvider1.SetError(textBox, Strings.FieldCanNotBeEmpty);
                    e.Cancel = true;
                }
                else
                {
                    int value;
                    if (int.TryParse(textBox.Text, out value))
                    {
                        // The comparison is strict. For lease time, 86400 fails and 86401 passes.
                        if (value <= minNumber)
                        {
                            errorProvider1.SetError(textBox, string.Format(Strings.FieldValueMustBeGreaterThan, minNumber));
                            e.Cancel = true;
                        }
                        else
                        {
                            errorProvider1.SetError(textBox, "");
                        }
                    }
                    else
                    {
                        errorProvider1.SetError(textBox, Strings.FieldMustBeNumeric);
                        e.Cancel = true;
                    }
                }
            }
        }

        #endregion

        private void _valuesChanged(object sender, EventArgs e)
        {
            // The original sender is always replaced with this control, so subscribers never see
            // which child control changed.
            if(ValuesChanged != null)
                ValuesChanged(this, EventArgs.Empty);
        }
    }
}
