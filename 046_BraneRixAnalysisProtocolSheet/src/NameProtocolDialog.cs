// Written from its caller (AnalysisProtocolSheet.Save): the dialog that names a new protocol before it is
// saved. Name is the protocol's name as typed (it hides the form's control name, as the caller reads and sets it).
using System.Windows.Forms;

namespace BraneRix.AnalysisProtocolSheet
{
    public class NameProtocolDialog : Form
    {
        private readonly TextBox _nameTextBox = new TextBox { Left = 12, Top = 12, Width = 260 };

        public NameProtocolDialog()
        {
            Text = nameof(NameProtocolDialog);
            FormBorderStyle = FormBorderStyle.FixedDialog;
            MinimizeBox = MaximizeBox = ShowInTaskbar = false;
            ClientSize = new System.Drawing.Size(284, 80);
            var ok = new Button { Text = "OK", DialogResult = DialogResult.OK, Left = 116, Top = 44 };
            var cancel = new Button { Text = "Cancel", DialogResult = DialogResult.Cancel, Left = 197, Top = 44 };
            Controls.AddRange(new Control[] { _nameTextBox, ok, cancel });
            AcceptButton = ok;
            CancelButton = cancel;
            _nameTextBox.TextChanged += (s, e) => ok.Enabled = _nameTextBox.Text.Trim().Length > 0;
            ok.Enabled = false;
        }

        public new string Name
        {
            get { return _nameTextBox.Text.Trim(); }
            set { _nameTextBox.Text = value ?? string.Empty; }
        }
    }
}
