using System.Windows.Forms;
using Lorvitor.ApplicationModel;
using Lorvitor.CommonStrings;
using Lorvitor.ComponentModel;
using BraneRix.UI.Forms;

namespace BraneRix.Devices.AlsaVia.A1
{
    /// <summary>
    /// The page of a new online A1 (OnlineDeviceUIPlugin's AddNewDevice wizard shows it before the handler's
    /// name page), written from its caller: an online device is identified by its serial number, which the page asks for.
    /// </summary>
    public class LorvitorA1ConfigurationPage : WizardPage
    {
        private readonly DeviceInformation _deviceInfo;
        private readonly TextBox _serial = new TextBox();

        public LorvitorA1ConfigurationPage(DeviceInformation deviceInfo, IWorkspace workspace)
        {
            _deviceInfo = deviceInfo;
            Title = Strings.DeviceProperties;
            _serial.SetBounds(120, 20, 240, 22);
            _serial.Text = deviceInfo.Serial;
            _serial.TextChanged += (s, e) => RaiseStatusChanged();
            Controls.Add(new Label { Text = Strings.Serial, Left = 10, Top = 23, Width = 100 });
            Controls.Add(_serial);
        }

        public override bool IsValid => !string.IsNullOrWhiteSpace(_serial.Text);

        public override void OnApply()
        {
            _deviceInfo.Serial = _serial.Text.Trim();
        }
    }
}
