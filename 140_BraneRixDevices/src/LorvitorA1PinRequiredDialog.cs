using System.Windows.Forms;
using Strings = Lorvitor.CommonStrings.Strings;

namespace BraneRix.Devices
{
    // The A1 recorder's PIN prompt, written from OnlineRecordingConnector.OnPinNeeded: the recorder asks
    // for its PIN; OK hands the typed PIN to the device (PinNeededEventArgs.SetPin), Cancel cancels the recording.
    internal class LorvitorA1PinRequiredDialog : Form
    {
        private readonly TextBox _pin = new TextBox { UseSystemPasswordChar = true, Left = 15, Top = 35, Width = 250 };

        public LorvitorA1PinRequiredDialog()
        {
            Text = "PIN";
            FormBorderStyle = FormBorderStyle.FixedDialog;
            StartPosition = FormStartPosition.CenterParent;
            MinimizeBox = MaximizeBox = false;
            ClientSize = new System.Drawing.Size(280, 110);
            var ok = new Button { Text = Strings.OK, DialogResult = DialogResult.OK, Left = 100, Top = 70 };
            var cancel = new Button { Text = Strings.Cancel, DialogResult = DialogResult.Cancel, Left = 185, Top = 70 };
            _pin.TextChanged += (s, e) => ok.Enabled = _pin.Text.Length > 0;
            ok.Enabled = false;
            Controls.Add(new Label { Text = "The recorder requires its PIN:", Left = 15, Top = 12, Width = 250 });
            Controls.AddRange(new Control[] { _pin, ok, cancel });
            AcceptButton = ok;
            CancelButton = cancel;
        }

        public string Pin => _pin.Text.Trim();
    }
}
