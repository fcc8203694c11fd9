using System.Linq;
using System.Windows.Forms;

namespace BraneRix.Devices.AlsaVia.Common
{
    /// <summary>
    /// The dialog of the subject page's "change device PIN" link, written from its caller in its plainest form:
    /// a new PIN (digits) entered; OK only once one is given. The page stores it as the template's "PinNumber".
    /// </summary>
    public class SetDevicePinNumberDialog : Form
    {
        private readonly TextBox _pin = new TextBox { Left = 10, Top = 30, Width = 120, MaxLength = 8 };
        private readonly Button _ok = new Button { Text = "OK", DialogResult = DialogResult.OK, Left = 10, Top = 60, Enabled = false };

        public SetDevicePinNumberDialog()
        {
            Text = "PIN";
            FormBorderStyle = FormBorderStyle.FixedDialog;
            StartPosition = FormStartPosition.CenterParent;
            MinimizeBox = MaximizeBox = ShowInTaskbar = false;
            ClientSize = new System.Drawing.Size(230, 95);
            var cancel = new Button { Text = "Cancel", DialogResult = DialogResult.Cancel, Left = 95, Top = 60 };
            _pin.TextChanged += (s, e) => _ok.Enabled = PinNumber.Length > 0 && PinNumber.All(char.IsDigit);
            Controls.AddRange(new Control[] { new Label { Text = "PIN", Left = 10, Top = 10, AutoSize = true }, _pin, _ok, cancel });
            AcceptButton = _ok;
            CancelButton = cancel;
        }

        public string PinNumber => _pin.Text.Trim();
    }
}
