/*
 * User control that shows a device plugin's image, name and description as a task pane entry. It
 * answers ITaskPaneActions with fixed values: it can close, never collapses, and has no info,
 * number or help (HelpID -1). DeviceEntryEventArgs carries a device ID string.
 */
using System;
using System.Windows.Forms;
using BraneRix.ComponentModel;
using BraneRix.UI.Core;
using System.Drawing;

namespace BraneRix.Devices.AlsaVia {
	public partial class DeviceEntryControl : UserControl, ITaskPaneActions {
		public DeviceEntryControl(IDevicePlugin plugin, Image image) {
			InitializeComponent();
			DevicePlugin = plugin;
			// With a null plugin, the image and labels keep their designer values.
			if (DevicePlugin != null) {
				_devicePictureBox.Image = image;
				_deviceNameLabel.Text = plugin.Name;
				_deviceDescriptionLabel.Text = plugin.Description;
			}
		}

		#region ITaskPaneActions Members

		public IDevicePlugin DevicePlugin { get; set; }

		public bool CanClose {
			get { return true; }
		}

		public bool HasInfo {
			get { return false; }
		}

		public int HelpID {
			get { return -1; }
		}

		public bool ShowNumber {
			get { return false; }
		}

		public bool CanCollapse {
			get { return false; }
		}

		#endregion
	}

	public class DeviceEntryEventArgs : EventArgs {
		public DeviceEntryEventArgs(string deviceID) {
			DeviceId = deviceID;
		}

		public string DeviceId { get; private set; }
	}
}
