/*
 * Task-pane entry that shows a device plugin's image, name and description. Its ITaskPaneActions
 * answers are fixed: closable, no info, help ID -1, no number and not collapsible.
 */
using System.Drawing;
using System.Windows.Forms;
using Lorvitor.ComponentModel;
using Lorvitor.ComponentModel.UI;

namespace BraneRix.Devices.AlsaVia.Common
{
    public partial class DeviceEntryControl : UserControl, ITaskPaneActions
    {
        public DeviceEntryControl(IDevicePlugin plugin, Image image)
        {
            InitializeComponent();

            DevicePlugin = plugin;

            // With a null plugin the controls keep their resource defaults, and setting
            // DevicePlugin later does not refresh them.
            if (DevicePlugin != null)
            {
                _devicePictureBox.Image = image;
                _deviceNameLabel.Text = plugin.Name;
                _deviceDescriptionLabel.Text = plugin.Description;
            }
        }

        public IDevicePlugin DevicePlugin { get; set; }

        public bool CanClose => true;

        public bool HasInfo => false;

        public int HelpID => -1;

        public bool ShowNumber => false;

        public bool CanCollapse => false;

    }
}
