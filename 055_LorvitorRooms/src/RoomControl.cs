/*
 * Shows one room: a name that can be renamed in place, a table of device controls with single
 * selection, and add, edit and delete buttons whose real work is handed to subscribers through
 * events. Selection lives on each DeviceControl's ControlSelected flag, and RefreshUi reads it
 * back after every change to set the buttons and the empty-room label. Renaming swaps the label
 * for a text box; Enter, loss of focus or a second icon click saves, and only a valid name raises
 * EditRoomName and brings the label back.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Linq;
using System.Windows.Forms;
using Lorvitor.CommonImages;
using Lorvitor.ComponentModel;
using Lorvitor.CommonStrings;
using BraneRix.UI.Forms.Controls;
using BraneRix.UI.Forms.Controls.DeviceManager;

namespace Lorvitor.Rooms
{
	public partial class RoomControl : RoundedCornerControl
	{
		public delegate void EditRoomNameHandler(Guid roomId, string currentRoomName);

		public delegate DeviceInformation EditDeviceHandler(DeviceControl selectedDeviceControl);

		public delegate void DeleteDevicesHandler(RoomControl sender, List<DeviceControl> selectedDeviceControls,Guid roomId);

		private readonly TextBox _roomNameTextBox;
		private readonly Guid     _roomId;
		/// <summary>
		/// Applies to the trimmed text, so leading and trailing spaces don't count: 22 letters
		/// fail, 21 letters with spaces around them pass.
		/// </summary>
		private const    int      _MaxRoomNameLength = 21;

		private void HideValidationError()
		{
			_validationErrorLabel.Visible = false;
		}

		#region UI Events

		public event EditRoomNameHandler    EditRoomName;
		public event EventHandler           AddDevices;
		public event EditDeviceHandler      EditDevice;
		public event DeleteDevicesHandler   DeleteDevices;
		public event EventHandler           DeviceControlClicked;

		#endregion UI Events

		public RoomControl(List<DeviceControl> deviceControls, Guid roomId, string roomName)
		{
			_roomId = roomId;

			// This call is required by the designer
			InitializeComponent();

			
			_roomNameLabel.Text = roomName;

			// The text box goes into the name panel after the icon and label; while the label is
			// hidden the flow panel gives its spot to the text box.
			_roomNameTextBox            =  new TextBox {};
			_roomNameTextBox.LostFocus  += SaveRoomName;
			_roomNameTextBox.KeyPress += RoomNameTextBoxOnKeyPress;
			_roomNameTextBox.KeyUp += RoomNameTextBoxOnKeyUp;
			_roomNameTextBox.Visible    =  false;
			_roomNameFlp.Controls.Add(_roomNameTextBox);

			_noDevicesLabel.Visible = true;

			InitDeviceControls(deviceControls);
			HideValidationError();
		}

		public void AddDeviceControl(DeviceControl deviceControl)
		{
			deviceControl.Click += DeviceControlOnClick;
			_devicesTlp.Controls.Add(deviceControl);

			RefreshUi();
		}

		#region Properties ==================================================================================

		/// <summary>
		/// Builds a new list on each read by scanning the table, so it is empty when nothing is
		/// selected. The cast in the loop requires every child of the table to be a DeviceControl.
		/// </summary>
		public List<DeviceControl> SelectedDeviceControls
		{
			get
			{
				var deviceControls = new List<DeviceControl>();
				// ReSharper disable once LoopCanBeConvertedToQuery
				foreach (DeviceControl deviceControl in _devicesTlp.Controls)
				{
					if (deviceControl.ControlSelected)
					{
						deviceControls.Add(deviceControl);
					}
				}

				return deviceControls;
			}
		}

		public Guid RoomId { get => _roomId; }
		public string RoomName { get => _roomNameLabel.Text; }

		#endregion Properties ==================================================================================

		public void RemoveSelectedDeviceControls()
		{
			// create a new list that not's attached to the same memory reference as FlowLayoutPanel deviceControls so
			// we don't get the "object references an unset object" exception when modifying the deviceControls object while iterating over it
			var selectedDevices = new List<DeviceControl>(SelectedDeviceControls);
			// The copy is walked rather than the table's own collection, because removing a
			// control changes that collection.
			selectedDevices.
				ForEach(deviceControl => _devicesTlp.Controls.Remove(deviceControl));

			RefreshUi();
		}

		public void DeselectAllDevices()
		{
			SelectedDeviceControls.ForEach(deviceControl =>
			{
				deviceControl.ControlSelected = false;
			});

			RefreshUi();
		}

		private void InitDeviceControls(List<DeviceControl> deviceControls)
		{
			deviceControls.ForEach(AddDeviceControl);

			RefreshUi();
		}

		/// <summary>
		/// Clicking a selected device only deselects it. Clicking any other first clears the rest,
		/// so at most one is selected, and only then raises DeviceControlClicked.
		/// </summary>
		private void DeviceControlOnClick(object sender, EventArgs eventArgs)
		{
			var deviceControl = (DeviceControl)sender;
			if (deviceControl.ControlSelected)
			{
				deviceControl.ControlSelected = false;
			}
			else
			{
				DeselectAllDevices();

				deviceControl.ControlSelected = true;

				if (DeviceControlClicked != null) DeviceControlClicked(this, EventArgs.Empty);
			}

			RefreshUi();
		}

		private void RefreshUi()
		{
			var selectCount = SelectedDeviceControls.Count;
			// Both need exactly one selection: with 0 or 2 selected they are disabled.
			_editDeviceButton.Enabled = selectCount == 1;
			_deleteDeviceButton.Enabled = selectCount == 1;

			var anyDevices = _devicesTlp.Controls.Count > 0;
			_noDevicesLabel.Visible = !anyDevices;
		}

		public void StartEditingName() => _editRoomNamePictureBox_Click(this, EventArgs.Empty);

		/// <summary>
		/// The label's visibility tells the mode: visible means not editing, so start; hidden means
		/// editing, so try to save.
		/// </summary>
		private void _editRoomNamePictureBox_Click(object sender, EventArgs e)
		{
			// only process the edit if the label is already visible
			if (_roomNameLabel.Visible)
			{
				EnableRoomNameEditing();
			}
			else
			{
				SaveRoomName(sender, e);
			}
		}

		private void EnableRoomNameEditing()
		{
			_editRoomNamePictureBox.Image     =  Images.Checkmark;
			_roomNameTextBox.Text             =  _roomNameLabel.Text;
			_roomNameTextBox.Visible          =  true;
			_roomNameLabel.Visible            =  false;
			_roomNameTextBox.Select();
		}

		private void RoomNameTextBoxOnKeyPress(object sender, KeyPressEventArgs keyPressEventArgs)
		{
			// KeyPress fires before the key changes the text, so this checks the text as it was;
			// KeyUp checks again afterwards. Marking Enter as handled keeps it out of the text
			// box.
			if (ValidateRoomName() && keyPressEventArgs.KeyChar == '\r')
			{
				SaveRoomName(sender, EventArgs.Empty);
				keyPressEventArgs.Handled = true;
			}
		}

		private void RoomNameTextBoxOnKeyUp(object sender, KeyEventArgs e)
		{
			ValidateRoomName();
		}

		private bool ValidateRoomName()
		{
			if (_roomNameTextBox.Text.Trim().Length > _MaxRoomNameLength)
			{
				DisplayValidationError(Strings.RoomNameTooLong);
				return false;
			}
			else
				HideValidationError();

			return true;
		}

		private void DisplayValidationError(string v)
		{
			// The text box's Right is measured inside the name panel, so the panel's Left is added
			// to reach this control's coordinates: Right 120, Left 10 and margins 3 and 3 give
			// 136.
			_validationErrorLabel.Left = _roomNameTextBox.Right + _roomNameFlp.Left + _roomNameFlp.Margin.Right + _validationErrorLabel.Margin.Left;

			_validationErrorLabel.Text = v;
			_validationErrorLabel.BringToFront();
			_validationErrorLabel.Visible = true;
		}

		private void SaveRoomName(object sender, EventArgs eventArgs)
		{
			// On a failed check, an empty trimmed name or no subscriber, the text box stays shown
			// and editing goes on.
			if (!ValidateRoomName()) return;

			var roomName = _roomNameTextBox.Text.Trim();
			if (string.IsNullOrEmpty(roomName) || EditRoomName == null)
				return;

			// trigger the event
			EditRoomName(_roomId, roomName);
			
			_editRoomNamePictureBox.Image     =  Images.Pen16x16yellow;
			_roomNameLabel.Text               =  roomName;
			_roomNameTextBox.Visible          =  false;
			_roomNameLabel.Visible            =  true;
		}

		private void _addDeviceButton_Click(object sender, EventArgs e)
		{
			if (AddDevices != null)
			{
				AddDevices(this, EventArgs.Empty);

				RefreshUi();
			}
		}

		private void _editDeviceButton_Click(object sender, EventArgs e)
		{
			if (EditDevice != null && SelectedDeviceControls.Any())
			{
				var deviceControl = SelectedDeviceControls.First();

				// A non-null result replaces the device shown by the selected control.
				var device = EditDevice(deviceControl);
				if (device != null)
				{
					deviceControl.Device = device;
				}
				else
				{
					deviceControl.Device = SelectedDeviceControls.First().Device;
				}

				RefreshUi();
			}
		}

		private void _deleteDeviceButton_Click(object sender, EventArgs e)
		{
			if (DeleteDevices != null)
			{
				// The subscriber gets this control and the selection and does the deleting;
				// RefreshUi then shows any change it made.
				DeleteDevices(this, SelectedDeviceControls, _roomId);

				RefreshUi();
			}
		}

		/// <summary>
		/// Moving focus to the clicked panel makes the text box lose focus, which saves the name.
		/// OnClick then raises this control's own Click for outside subscribers.
		/// </summary>
		private void _controls_Click(object sender, EventArgs e)
		{
			//grab the focus to cause the _roomNameTextBox to save
			((Control)sender).Focus();

			OnClick(e);
		}
	}
}
