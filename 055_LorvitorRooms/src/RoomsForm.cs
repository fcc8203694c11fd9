/*
 * Shows a dialog listing one RoomControl per room in a flow panel and passes room and device
 * actions to the owner through events. The constructor builds a control for each room it is given.
 * The Add and Delete buttons call the AddRoom and DeleteRoom handlers, and the panel only changes
 * when the handler returns a room or true. Device deletion works the same way: controls are
 * removed only after the DeleteDevices handler returns true. The field _selectedRoomControl holds
 * the current room selection, and RefreshUi uses it to enable the Delete button.
 */
using Lorvitor.ComponentModel;
using BraneRix.UI.Core;
using BraneRix.UI.Forms.Controls.DeviceManager;
using System;
using System.Linq;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;

namespace Lorvitor.Rooms
{
    internal class RoomsForm : DeviceManagementBaseDialog 
    {
        #region delegates used for events

        /// <summary>
        /// The bool result decides whether the form removes the selected device controls from the
        /// room.
        /// </summary>
        public delegate bool RemoveDevicesHandler(List<DeviceInformation> deviceToRemove, Guid roomId);
        public delegate void AddDevicesHandler(RoomControl roomControl);
        public delegate DeviceInformation EditDeviceHandler(DeviceInformation deviceToEdit);
        public delegate string EditRoomHandler(Guid roomId);
        /// <summary>
        /// A null result means no room was created, and the list stays unchanged.
        /// </summary>
        public delegate Room AddRoomHandler();
        /// <summary>
        /// Returning true lets the form remove the selected room's control.
        /// </summary>
        public delegate bool DeleteRoomHandler(Guid roomId);


        #endregion

        #region members
        /// <summary>
        /// The room currently selected, or null; RefreshUi enables the Delete button only while
        /// this is set.
        /// </summary>
        private RoomControl _selectedRoomControl;
        private IContainer components;
        private Button _deleteButton;
        private Button _addButton;
        private Button _closeButton;
        private FlowLayoutPanel flowLayoutPanel1;
        private FlowLayoutPanel _roomsFlp;
        private Label _noRoomsDetailsLabel;
        private Label _noRoomsHeaderLabel;
        #endregion

        #region events
        public event AddRoomHandler AddRoom;
        public event DeleteRoomHandler DeleteRoom;
        public event AddDevicesHandler AddDevices;
        public event RemoveDevicesHandler DeleteDevices;
        public event EditDeviceHandler EditDevice;
        public event RoomControl.EditRoomNameHandler EditRoomName;
        #endregion


        #region constructors

        /// <summary>
        /// Existing rooms are added without starting name editing. RefreshUi then shows the
        /// empty-state labels if the list is empty.
        /// </summary>
        public RoomsForm(List<Room> rooms)
        {
            InitializeComponent();

            foreach(var room in rooms)
            {
                AddRoomToList(room, false);
            }
            RefreshUi();
        }

        #endregion

        #region private methods

        /// <summary>
        /// Builds a DeviceControl for each non-null device, wraps them in a RoomControl wired to
        /// this form's handlers, and appends it to the panel. When isNewRoom is true, as after the
        /// Add button, the control starts in name-editing mode.
        /// </summary>
        private void AddRoomToList(Room room, bool isNewRoom)
        {
            // Makes the panel visible again in case RefreshUi hid it while the list was empty.
            _roomsFlp.Visible = true;

            List<DeviceControl> deviceControls = new List<DeviceControl>();

            foreach (DeviceInformation info in room.DeviceInformations)
            {
                if(info is null)
                    continue;

                deviceControls.Add(new DeviceControl(info));
            }

            var roomControl = new RoomControl(deviceControls, room.Id, room.Name);

            roomControl.Click += RoomControlOnClick;
            roomControl.EditRoomName += RoomControlOnEditRoomName;
            roomControl.AddDevices += RoomControlOnAddDevices;
            roomControl.EditDevice += RoomControlOnEditDevice;
            roomControl.DeleteDevices += RoomControlOnDeleteDevices;
            roomControl.DeviceControlClicked += RoomControlOnDeviceControlClicked;

            _roomsFlp.Controls.Add(roomControl);

            if(isNewRoom)
                roomControl.StartEditingName();
        }

        /// <summary>
        /// A device click clears device selection in every other room and clears all room
        /// selection, so a room and devices are never selected together. RefreshUi then disables
        /// the Delete button.
        /// </summary>
        private void RoomControlOnDeviceControlClicked(object sender, EventArgs eventArgs)
        {
            RoomControl roomControl = (RoomControl)sender;

            DeselectAllDeviceControls(roomControl);
            DeselectedAllRoomControls();
            _selectedRoomControl = null;
            RefreshUi();
        }

        private void DeselectAllDeviceControls(RoomControl sendingRoomControl)
        {
            // Cast expects every child of the panel to be a RoomControl. ToList takes a snapshot
            // before the loop runs.
            var controls = _roomsFlp.Controls.Cast<RoomControl>().ToList();
            foreach (var control in controls)
            {
                if (control != sendingRoomControl)
                {
                    control.DeselectAllDevices();
                }
            }
        }

        private void DeselectedAllRoomControls()
        {
            _roomsFlp.Controls.Cast<RoomControl>().ToList().ForEach(roomControl => roomControl.Selected = false);
        }

        /// <summary>
        /// With no handler attached, nothing is deleted and the controls stay.
        /// </summary>
        private void RoomControlOnDeleteDevices(RoomControl sender, List<DeviceControl> selectedDeviceControls, Guid roomId)
        {
            if (DeleteDevices != null)
            {
                List<DeviceInformation> devicesToDelete = selectedDeviceControls.Select(control => control.Device).ToList();

                //When we delete devices the back end may need to wait for verification
                //that it is OK to delete the devices.  The true/false result tells us if it
                //is OK to remove the controls from the display.
                if (DeleteDevices(devicesToDelete, roomId))
                {
                    sender.RemoveSelectedDeviceControls();
                }
            }
        }

        private DeviceInformation RoomControlOnEditDevice(DeviceControl selectedDeviceControl)
        {
            // Returns null when no handler is attached; otherwise the handler's result goes back
            // to the RoomControl.
            return EditDevice?.Invoke(selectedDeviceControl.Device);
        }

        private void RoomControlOnAddDevices(object sender, EventArgs eventArgs)
        {
            RoomControl roomControl = (RoomControl)sender;

            if (AddDevices != null)
            {
                AddDevices(roomControl);
            }
        }

        private void RemoveRoomControl(RoomControl roomControl)
        {
            roomControl.Click -= RoomControlOnClick;
            roomControl.EditRoomName -= RoomControlOnEditRoomName;

            _roomsFlp.Controls.Remove(roomControl);
        }

        private void RoomControlOnEditRoomName(Guid roomId, string currentRoomName)
        {
            EditRoomName?.Invoke(roomId, currentRoomName);
        }

        /// <summary>
        /// Toggles room selection. Example: with room A selected, clicking B selects B, clears A
        /// and clears every device selection; clicking B again leaves no room selected.
        /// </summary>
        private void RoomControlOnClick(object sender, EventArgs eventArgs)
        {
            RoomControl chosenControl = (RoomControl)sender;

            chosenControl.Focus();

            if (_selectedRoomControl != chosenControl)
            {
                if (_selectedRoomControl != null)
                    _selectedRoomControl.Selected = false;
                chosenControl.Selected = true;
                // Passing null excludes no room, so the devices of every room are cleared.
                DeselectAllDeviceControls(null);
                _selectedRoomControl = chosenControl;
            }
            else
            {
                chosenControl.Selected = false;
                _selectedRoomControl = null;
            }

            RefreshUi();
        }

        private void _addButton_Click(object sender, EventArgs e)
        {
            if (AddRoom != null)
            {
                Room room = AddRoom();
                if (room != null)
                {
                    AddRoomToList(room, true);
                    RefreshUi();
                }
            }
        }

        /// <summary>
        /// Only reachable with a room selected, because RefreshUi disables the button otherwise.
        /// The control is removed only if the handler returns true.
        /// </summary>
        private void _deleteButton_Click(object sender, EventArgs e)
        {
            if (DeleteRoom != null)
            {
                if (DeleteRoom(_selectedRoomControl.RoomId))
                {
                    RemoveRoomControl(_selectedRoomControl);
                    _selectedRoomControl = null;
                }
            }

            RefreshUi();
        }

        /// <summary>
        /// When no rooms remain, hides the panel and shows the two empty-state labels.
        /// </summary>
        private void RefreshUi()
        {
            if (_roomsFlp.Controls.Count == 0)
            {
                _roomsFlp.Visible = false;
                _noRoomsHeaderLabel.Visible = true;
                _noRoomsDetailsLabel.Visible = true;
            }

            _deleteButton.Enabled = _selectedRoomControl != null;
        }

        #endregion

        /// <summary>
        /// Disposes the designer components, then lets the base dialog dispose its own.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (disposing && components != null)
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// Texts, sizes and positions come from the form's resources, and panel1 comes from the
        /// base dialog. Setting _closeButton as CancelButton lets Escape close the dialog.
        /// </summary>
        private void InitializeComponent()
        {
            ComponentResourceManager resources = new ComponentResourceManager(typeof(RoomsForm));
            this._addButton = new Button();
            this._deleteButton = new Button();
            this._closeButton = new Button();
            this.flowLayoutPanel1 = new FlowLayoutPanel();
            this._roomsFlp = new FlowLayoutPanel();
            this._noRoomsDetailsLabel = new Label();
            this._noRoomsHeaderLabel = new Label();
            this.panel1.SuspendLayout();
            this.flowLayoutPanel1.SuspendLayout();
            this.SuspendLayout();
            // 
            // panel1
            // 
            this.panel1.Controls.Add(this.flowLayoutPanel1);
            this.panel1.Controls.Add(this._closeButton);
            resources.ApplyResources(this.panel1, "panel1");
            this.panel1.Controls.SetChildIndex(this._closeButton, 0);
            this.panel1.Controls.SetChildIndex(this.flowLayoutPanel1, 0);
            // 
            // _addButton
            // 
            resources.ApplyResources(this._addButton, "_addButton");
            this._addButton.Name = "_addButton";
            this._addButton.UseVisualStyleBackColor = true;
            this._addButton.Click += new EventHandler(this._addButton_Click);
            // 
            // _deleteButton
            // 
            resources.ApplyResources(this._deleteButton, "_deleteButton");
            this._deleteButton.Name = "_deleteButton";
            this._deleteButton.UseVisualStyleBackColor = true;
            this._deleteButton.Click += new EventHandler(this._deleteButton_Click);
            // 
            // _closeButton
            // 
            resources.ApplyResources(this._closeButton, "_closeButton");
            this._closeButton.DialogResult = DialogResult.Cancel;
            this._closeButton.Name = "_closeButton";
            this._closeButton.UseVisualStyleBackColor = true;
            // 
            // flowLayoutPanel1
            // 
            resources.ApplyResources(this.flowLayoutPanel1, "flowLayoutPanel1");
            this.flowLayoutPanel1.Controls.Add(this._addButton);
            this.flowLayoutPanel1.Controls.Add(this._deleteButton);
            this.flowLayoutPanel1.Name = "flowLayoutPanel1";
            // 
            // _roomsFlp
            // 
            resources.ApplyResources(this._roomsFlp, "_roomsFlp");
            this._roomsFlp.Name = "_roomsFlp";
            // 
            // _noRoomsDetailsLabel
            // 
            resources.ApplyResources(this._noRoomsDetailsLabel, "_noRoomsDetailsLabel");
            this._noRoomsDetailsLabel.ForeColor = SystemColors.ControlDark;
            this._noRoomsDetailsLabel.Name = "_noRoomsDetailsLabel";
            // 
            // _noRoomsHeaderLabel
            // 
            resources.ApplyResources(this._noRoomsHeaderLabel, "_noRoomsHeaderLabel");
            this._noRoomsHeaderLabel.ForeColor = SystemColors.ControlDark;
            this._noRoomsHeaderLabel.Name = "_noRoomsHeaderLabel";
            // 
            // RoomsForm
            // 
            resources.ApplyResources(this, "$this");
            this.AutoScaleMode = AutoScaleMode.Font;
            this.CancelButton = this._closeButton;
            this.Controls.Add(this._roomsFlp);
            this.Controls.Add(this._noRoomsDetailsLabel);
            this.Controls.Add(this._noRoomsHeaderLabel);
            this.Name = "RoomsForm";
            this.Controls.SetChildIndex(this._noRoomsHeaderLabel, 0);
            this.Controls.SetChildIndex(this._noRoomsDetailsLabel, 0);
            this.Controls.SetChildIndex(this.panel1, 0);
            this.Controls.SetChildIndex(this._roomsFlp, 0);
            this.panel1.ResumeLayout(false);
            this.panel1.PerformLayout();
            this.flowLayoutPanel1.ResumeLayout(false);
            this.flowLayoutPanel1.PerformLayout();
            this.ResumeLayout(false);
        }
    }
}
