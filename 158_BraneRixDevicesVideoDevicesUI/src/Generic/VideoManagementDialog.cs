/*
 * Builds a fixed dialog that shows a device's details as name/value rows in a two-column list with
 * hidden headers, above a bottom-docked OK button that closes it. The general rows come from
 * IDevice. The address and status rows are added only when the device is a VideoDevice, so any
 * other device shows three rows.
 */
using System;
using System.Drawing;
using System.Windows.Forms;
using Lorvitor.ComponentModel;
using BraneRix.Devices.Common;
using BraneRix.Devices.VideoDevicesUI.Properties;

namespace BraneRix.Devices.VideoDevicesUI.Generic
{
    /// <summary>
    /// The camera UI plugins' "ManageDevice": the camera's name, type, serial number, network address and status
    /// (what the video device knows of itself).
    /// </summary>
    public class VideoManagementDialog : Form
    {
        public VideoManagementDialog(IDevice device)
        {
            Text = Resources.VideoDeviceManagement;
            FormBorderStyle = FormBorderStyle.FixedDialog;
            StartPosition = FormStartPosition.CenterParent;
            MinimizeBox = MaximizeBox = false;
            ClientSize = new Size(380, 200);

            var list = new ListView { View = View.Details, Dock = DockStyle.Fill, FullRowSelect = true, HeaderStyle = ColumnHeaderStyle.None };
            list.Columns.Add("", 120);
            list.Columns.Add("", 240);
            // Each value goes through Convert.ToString, so a null value shows as an empty cell and
            // non-string values show their own text form.
            Action<string, object> add = (name, value) => list.Items.Add(new ListViewItem(new[] { name, Convert.ToString(value) }));
            add("Name", device.Name);
            add("Type", device.TypeID);
            add("Serial", device.Serial);
            var video = device as VideoDevice;
            if (video != null)
            {
                add("IP address", video.IPAddress);
                add("Status", video.Status);
            }
            var ok = new Button { Text = "OK", DialogResult = DialogResult.OK, Dock = DockStyle.Bottom };
            // The filling list is added before the bottom-docked button so that WinForms lays out
            // the button's strip first and the list takes only the space left above it.
            Controls.Add(list);
            Controls.Add(ok);
            AcceptButton = ok;
        }
    }
}
