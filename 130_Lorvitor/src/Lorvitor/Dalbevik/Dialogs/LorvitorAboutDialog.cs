using System.Drawing;
using System.Windows.Forms;
using Lorvitor.CommonStrings;

namespace Lorvitor.Dalbevik.Dialogs
{
    /// <summary>
    /// The Help menu's About box of the main window. Written for this build from its caller (no part held it; the
    /// older viewer's BraneRix.Viewer.AboutDialog is old API): the product name and the version
    /// (System.Windows.Forms.Application.ProductVersion, as Program.GetVersion reads it), and a Close button.
    /// </summary>
    public class LorvitorAboutDialog : Form
    {
        public LorvitorAboutDialog()
        {
            Text = System.Windows.Forms.Application.ProductName;
            FormBorderStyle = FormBorderStyle.FixedDialog;
            MinimizeBox = false;
            MaximizeBox = false;
            ShowInTaskbar = false;
            StartPosition = FormStartPosition.CenterParent;
            AutoSize = true;
            AutoSizeMode = AutoSizeMode.GrowAndShrink;

            var panel = new FlowLayoutPanel { FlowDirection = FlowDirection.TopDown, AutoSize = true, Padding = new Padding(12) };
            panel.Controls.Add(new Label { Text = System.Windows.Forms.Application.ProductName, AutoSize = true, Font = new Font(Font, FontStyle.Bold) });
            panel.Controls.Add(new Label { Text = Strings.Version + " " + System.Windows.Forms.Application.ProductVersion, AutoSize = true });
            var closeButton = new Button { Text = Strings.Close, DialogResult = DialogResult.OK };
            panel.Controls.Add(closeButton);
            Controls.Add(panel);
            AcceptButton = closeButton;
            CancelButton = closeButton;
        }
    }
}
