using System.Windows.Forms;
using BraneRix.UI.Forms;
using Lorvitor.ComponentModel;
using Strings = Lorvitor.CommonStrings.Strings;

namespace BraneRix.Devices
{
    // The generic device page, written from DeviceUIHandler.ManageDeviceInformation, which shows it last,
    // after a device plugin's own pages: the device's name, edited in place on the DeviceInformation when the wizard applies;
    // its serial is shown as it is. The page is valid while the name is not empty.
    internal class AddDevicePage : WizardPage
    {
        private readonly DeviceInformation _deviceInfo;
        private readonly TextBox _name = new TextBox();

        public AddDevicePage(DeviceInformation deviceInfo)
        {
            _deviceInfo = deviceInfo;
            Title = Strings.DeviceProperties;
            _name.SetBounds(120, 20, 240, 22);
            _name.Text = deviceInfo.Name;
            _name.TextChanged += (s, e) => RaiseStatusChanged();
            Controls.Add(new Label { Text = Strings.DeviceName, Left = 10, Top = 23, Width = 100 });
            Controls.Add(_name);
            Controls.Add(new Label { Text = Strings.Serial, Left = 10, Top = 55, Width = 100 });
            Controls.Add(new Label { Text = deviceInfo.Serial, Left = 120, Top = 55, Width = 240 });
        }

        public override bool IsValid => !string.IsNullOrWhiteSpace(_name.Text);

        public override void OnApply()
        {
            _deviceInfo.Name = _name.Text.Trim();
        }
    }
}
