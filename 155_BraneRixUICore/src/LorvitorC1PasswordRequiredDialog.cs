using System.Linq;
using System.Windows.Forms;
using Lorvitor.ComponentModel;
using QuadeZo.QuadeZo.C1;
using Strings = Lorvitor.CommonStrings.Strings;

namespace BraneRix.UI.Core
{
    /// <summary>
    /// Asked by C1NetworkCommunication (through the callback Application gives it) when a C1 refuses a request:
    /// the user types the C1's password; Password is the typed text (C1NetworkCommunication hashes it), or null on
    /// cancel. With a room and device manager, its SHA-256 hash (the key LorvitorC1SetPasswordDialog stores) is kept
    /// as the HashedPassword of the known devices with that serial.
    /// </summary>
    public class LorvitorC1PasswordRequiredDialog : DeviceManagementBaseDialog
    {
        private readonly string _c1Serial;
        private readonly IRoomAndDeviceManager _roomAndDeviceManager;
        private readonly TextBox _passwordTextBox = new TextBox { UseSystemPasswordChar = true, Left = 12, Top = 32, Width = 260 };

        public LorvitorC1PasswordRequiredDialog(string c1Serial, IRoomAndDeviceManager roomAndDeviceManager)
        {
            _c1Serial = c1Serial;
            _roomAndDeviceManager = roomAndDeviceManager;

            Text = c1Serial;
            FormBorderStyle = FormBorderStyle.FixedDialog;
            StartPosition = FormStartPosition.CenterParent;
            MinimizeBox = MaximizeBox = false;
            ClientSize = new System.Drawing.Size(284, 110);
            var okButton = new Button { Text = "OK", DialogResult = DialogResult.OK, Left = 116, Top = 8 };
            var cancelButton = new Button { Text = "Cancel", DialogResult = DialogResult.Cancel, Left = 197, Top = 8 };
            okButton.Click += (s, e) => Accept();
            panel1.Controls.Add(okButton);
            panel1.Controls.Add(cancelButton);
            Controls.Add(new Label { Text = Strings.Password, Left = 12, Top = 12, AutoSize = true });
            Controls.Add(_passwordTextBox);
            AcceptButton = okButton;
            CancelButton = cancelButton;
        }

        public string Password { get; private set; }

        private void Accept()
        {
            Password = _passwordTextBox.Text;
            if (_roomAndDeviceManager == null) return;
            foreach (var device in _roomAndDeviceManager.GetDevices().Where(d => d.Serial == _c1Serial).ToList())
            {
                device.HashedPassword = C1Authorization.GetContentSha256(Password);
                _roomAndDeviceManager.SaveDevice(device);
            }
        }
    }
}
