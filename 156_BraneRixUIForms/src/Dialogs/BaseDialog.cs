// Written from its callers: BraneRix.UI.Core.Dialogs.BaseDialog came with no part. From its callers (DeviceConnectionStatusDialog,
// LorvitorCloudDownloadSignalsDialog and their designer halves): a dialog with a title label on top and a main panel below
// that the derived dialogs fill.
using System.Drawing;
using System.Windows.Forms;

namespace BraneRix.UI.Core.Dialogs
{
    public class BaseDialog : Form
    {
        protected Label TitleLabel;
        protected Panel MainPanel;

        public BaseDialog()
        {
            MainPanel = new Panel { Dock = DockStyle.Fill, Name = "MainPanel" };
            TitleLabel = new Label { Dock = DockStyle.Top, Name = "TitleLabel", Font = new Font(SystemFonts.DefaultFont.FontFamily, 12f), Padding = new Padding(6, 4, 0, 0), Height = 28 };
            Controls.Add(MainPanel);
            Controls.Add(TitleLabel);
            StartPosition = FormStartPosition.CenterParent;
        }
    }
}
