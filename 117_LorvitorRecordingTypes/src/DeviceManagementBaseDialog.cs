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

        public DeviceManagementBaseDialog()
        {
            panel1 = new Panel { Dock = DockStyle.Bottom, Height = 40 };
            Controls.Add(panel1);
        }
    }
}
