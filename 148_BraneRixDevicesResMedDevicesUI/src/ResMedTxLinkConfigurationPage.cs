// The page on which a TxLink is entered by its IP address, written from its caller.
using System.Drawing;
using System.Net;
using System.Windows.Forms;
using BraneRix.CommonStrings;
using BraneRix.UI.Forms;

namespace BraneRix.Devices.ResMedDevicesUI
{
    /// <summary>
    /// Asks for the TxLink's IP address; the page is valid once the text is an address.
    /// </summary>
    public class ResMedTxLinkConfigurationPage : WizardPage
    {
        private readonly TextBox _ipAddressTextBox;

        public ResMedTxLinkConfigurationPage()
        {
            Title = Strings.ResMedTxLinkName;
            BackColor = Color.White;
            var label = new Label { Name = "IPAddress", Text = "IP address", AutoSize = true, Location = new Point(12, 15) };
            _ipAddressTextBox = new TextBox { Name = "_ipAddressTextBox", Location = new Point(120, 12), Width = 150 };
            _ipAddressTextBox.TextChanged += (s, e) => RaiseStatusChanged();
            Controls.Add(label);
            Controls.Add(_ipAddressTextBox);
        }

        public override bool IsValid
        {
            get
            {
                IPAddress address;
                return IPAddress.TryParse(_ipAddressTextBox.Text, out address);
            }
        }
    }
}
