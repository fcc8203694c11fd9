/*
 * User control for entering the PIN and Bluetooth address of a virtual device, seeded from an
 * SPPTemplate; each field is shown only when the device requires it. IsValid checks just the
 * required fields. PinChanged fires when the text of either box changes, since both boxes are
 * wired to the same handler.
 */
using System;
using System.Drawing;
using System.Windows.Forms;
using BraneRix.ComponentModel;

namespace BraneRix.Devices.AlsaVia {
	public partial class SelectAndEditAdditionalDevice : UserControl {
		private IVirtualDevice _device;

		public SelectAndEditAdditionalDevice(IVirtualDevice device, SPPTemplate template, string deviceName, Image deviceImage) {
			InitializeComponent();
			_device = device;
			Template = template;
			_devicePictureBox.Image = deviceImage;
			_deviveNameLabel.Text = deviceName;
			// A mask of PinSize zeros requires exactly that many digits, e.g. PinSize 4 gives
			// "0000".
			_pinNumberTextBox.Mask = new string('0', Template.PinSize);
			_pinNumberTextBox.Text = Template.PinNumber;
			_bdaTextBox.Text = Template.BluetoothID;
			_pinNumberTextBox.Visible = device.RequiresPinNumber;
			_pinLabel.Visible = device.RequiresPinNumber;
			_bdaLabel.Visible = device.RequiresBluetoothID;
			_bdaTextBox.Visible = device.RequiresBluetoothID;
		}

		public bool IsValid() {
			// The PIN is valid only at exactly PinSize characters, while a field the device does
			// not require always passes.
			var pinValid = !_device.RequiresPinNumber || _pinNumberTextBox.Text.Length == Template.PinSize;
			var bdaValid = !_device.RequiresBluetoothID || BluetoothAddress.IsValid(_bdaTextBox.Text);

			return pinValid && bdaValid;
		}

		public event EventHandler PinChanged;

		private void _pinNumberTextBox_TextChanged(object sender, EventArgs e) {
			if (PinChanged != null)
				PinChanged(this, EventArgs.Empty);
		}

		public string PinNumber {
			get { return _pinNumberTextBox.Text; }
		}

		public string BluetoothID {
			get {
				// An invalid address is reported as empty, never as partial text.
				return BluetoothAddress.IsValid(_bdaTextBox.Text)
					? _bdaTextBox.Text
					: string.Empty;
			}
		}

		private void _bdaTextBox_KeyPress(object sender, KeyPressEventArgs e) {
		}

		private void _bdaTextBox_KeyDown(object sender, KeyEventArgs e) {
			// Letters G to Z are swallowed unless Ctrl or Alt is held, so A to F are the only
			// letters that can be typed.
			if (e.KeyCode >= Keys.G && e.KeyCode <= Keys.Z && !e.Control && !e.Alt) {
				e.SuppressKeyPress = true;
			}
		}

		public SPPTemplate Template { get; private set; }
	}
}
