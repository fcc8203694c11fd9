using System.Windows.Forms;

namespace BraneRix.UI.Core
{
    /// <summary>
    /// Base of the device-management dialogs (rooms, recording types, sensors, C1 set-up). Came with no part;
    /// written from its callers: a plain WinForms dialog with a bottom bar (panel1) that the derived dialogs fill with their buttons.
    /// </summary>
    public class DeviceManagementBaseDialog : Form
    {
        protected Panel panel1;
        private Label _subHeader;

        /// <summary>The text under the dialog's title: a label along the top, made when set.</summary>
        public string SubHeaderText
        {
            get => _subHeader?.Text;
            set { if (_subHeader == null) Controls.Add(_subHeader = new Label { Dock = DockStyle.Top, Height = 24 }); _subHeader.Text = value; }
        }

        public DeviceManagementBaseDialog()
        {
            panel1 = new Panel { Dock = DockStyle.Bottom, Height = 40 };
            Controls.Add(panel1);
        }
    }
}
