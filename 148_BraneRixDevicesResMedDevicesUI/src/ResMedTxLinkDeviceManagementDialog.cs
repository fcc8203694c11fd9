// The dialog in which a TxLink's IP address is changed, written from its caller.
using System.Drawing;
using System.Net;
using System.Windows.Forms;
using BraneRix.CommonStrings;
using BraneRix.ComponentModel;

namespace BraneRix.Devices.ResMedDevicesUI
{
    /// <summary>
    /// Shows the device's IPAddress setting; OK (offered while the text is an address) stores the address in it.
    /// </summary>
    public class ResMedTxLinkDeviceManagementDialog : Form
    {
        /// <summary>
        /// The device whose IPAddress property is read on opening and written when the dialog
        /// closes with OK.
        /// </summary>
        private readonly IDevice _device;
        private readonly TextBox _ipAddressTextBox;
        private readonly Button _okButton;

        public ResMedTxLinkDeviceManagementDialog(IDevice device)
        {
            _device = device;
            Text = Strings.ResMedTxLinkName;
            ClientSize = new Size(300, 90);
            FormBorderStyle = FormBorderStyle.FixedDialog;
            MaximizeBox = false;
            MinimizeBox = false;
            var label = new Label { Name = "IPAddress", Text = "IP address", AutoSize = true, Location = new Point(12, 15) };
            _ipAddressTextBox = new TextBox { Name = "_ipAddressTextBox", Location = new Point(120, 12), Width = 165 };
            // Prefills only when the setting exists; otherwise the box starts empty and OK starts
            // disabled.
            if (device.Properties.ValueExists("IPAddress"))
            {
                _ipAddressTextBox.Text = device.Properties["IPAddress"].ToString();
            }
            _okButton = new Button { Text = Strings.OK, DialogResult = DialogResult.OK, Location = new Point(129, 55) };
            var cancelButton = new Button { Text = Strings.Cancel, DialogResult = DialogResult.Cancel, Location = new Point(210, 55) };
            // Re-checks the text on every keystroke, so OK is enabled only while the text parses
            // as an address.
            _ipAddressTextBox.TextChanged += (s, e) => _okButton.Enabled = IsValid;
            // The prefill above ran before the handler was attached, so the first state has to be
            // set here by hand.
            _okButton.Enabled = IsValid;
            Controls.AddRange(new Control[] { label, _ipAddressTextBox, _okButton, cancelButton });
            AcceptButton = _okButton;
            CancelButton = cancelButton;
        }

        /// <summary>
        /// IPAddress.TryParse accepts IPv4 and IPv6, including short IPv4 forms such as "10.1".
        /// </summary>
        private bool IsValid
        {
            get
            {
                IPAddress address;
                return IPAddress.TryParse(_ipAddressTextBox.Text, out address);
            }
        }

        /// <summary>
        /// The property is written only for an OK result; Cancel or the close box leaves it as it
        /// was.
        /// </summary>
        protected override void OnFormClosing(FormClosingEventArgs e)
        {
            if (DialogResult == DialogResult.OK)
            {
                _device.Properties["IPAddress"] = IPAddress.Parse(_ipAddressTextBox.Text).ToString();
            }
            base.OnFormClosing(e);
        }
    }
}
