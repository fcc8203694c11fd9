/*
 * A dialog for picking devices to add to a room. The constructor fills one table with a
 * DeviceControl per device: devices already in this room are shown disabled, and devices from
 * other rooms, saved devices and scanned devices are enabled. Clicking a control toggles its
 * selection, but a new selection must first pass the SelectDevice event; a refusal shows a red
 * error that blinks. The Add, Scan, Delete and add-device-type actions pass their work to
 * subscribers through events, and change only the table and the selection based on the values
 * those subscribers return. RefreshUi keeps the buttons and scanning indicators in step after each
 * change.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows.Forms;

using Lorvitor.ApplicationModel;
using Lorvitor.ComponentModel;

using BraneRix.UI.Core;
using BraneRix.UI.Forms.Controls;
using DeviceControl = BraneRix.UI.Forms.Controls.DeviceManager.DeviceControl;

namespace Lorvitor.Rooms
{
    internal class AddDevicesToRoomForm : DeviceManagementBaseDialog
    {
        public delegate Lorvitor.ComponentModel.DeviceInformation AddMoreDevicesHandler(string deviceId);
        /// <summary>
        /// The returned string decides the outcome: an empty string allows the selection, other
        /// text is shown as an error, and a click treats null as a silent refusal while the
        /// add-device-type path treats null as allowed.
        /// </summary>
        public delegate string SelectedDevicesHandler(Lorvitor.ComponentModel.DeviceInformation deviceToAdd, List<Lorvitor.ComponentModel.DeviceInformation> devicesAlreadySelected);
        public delegate bool OkToAddDevicesHandler(List<Lorvitor.ComponentModel.DeviceInformation> devicesToAdd);
        public delegate bool DeleteDeviceHandler(Lorvitor.ComponentModel.DeviceInformation deviceToDelete);

        public event SelectedDevicesHandler SelectDevice;
        public event OkToAddDevicesHandler AddDevicesToRoom;
        public event AddMoreDevicesHandler AddMoreDevices;
        public event EventHandler Scan;
        public event DeleteDeviceHandler DeleteDevice;

        public AddDevicesToRoomForm(List<DeviceInformation> savedDevices, List<DeviceInformation> scannedDevices, List<DeviceInformation> devicesInThisRoom, List<DeviceInformation> devicesInOtherRooms, List<DeviceType> addableDeviceTypes)
        {
            InitializeComponent();
            
            // The add order sets the display order in the table: this room, other rooms, saved,
            // then scanned. Devices in this room are added disabled.
            InitializeThisRoomDevicesDevices(devicesInThisRoom);
            InitializeOtherRoomDevicesDevices(devicesInOtherRooms);
            InitializeSavedDevices(savedDevices);
            InitializeScannedDevices(scannedDevices);


            // Each add hides the empty label, so it is shown only when all four lists were empty.
            if (_devicesTlp.Controls.Count == 0)
            {
                _noDevicesLabel.Visible = true;
            }
            
            _addDeviceTypeControl.SetDeviceTypes(addableDeviceTypes);

            blinkTimer = new Timer();
            blinkTimer.Tick += BlinkErrorMessage;
            // At 200 ms per tick, the two ticks the blink handler allows make the error flash for
            // about 400 ms.
            blinkTimer.Interval = 200;
        }

        public List<DeviceInformation> SelectedDevices
        {
            get { return SelectedDeviceControls.Select(deviceControl => deviceControl.Device).ToList(); }
        }

        private void InitializeSavedDevices(List<DeviceInformation> availableDevices)
        {
            foreach (var deviceInformation in availableDevices)
            {
                AddDeviceToAvailableDevices(deviceInformation, false, true);
            }
        }

        private void InitializeScannedDevices(List<DeviceInformation> availableDevices)
        {
            foreach (var deviceInformation in availableDevices)
            {
                AddDeviceToAvailableDevices(deviceInformation, false, true, true);
            }
        }

        /// <summary>
        /// A device counts as present when both Serial and Id match. A match gets its Device
        /// replaced on the existing control, keeping its selection and scanned flag. Any other
        /// device is added as a new, unselected, enabled scanned device.
        /// </summary>
        public void UpdateDevice(DeviceInformation device)
        {
            if (DeviceAlreadyAdded(device))
            {
                var deviceControl = AllDeviceControls.First(dc => dc.Device.Serial == device.Serial && dc.Device.Id == device.Id);
                deviceControl.Device = device;
            }
            else
            {
                AddDeviceToAvailableDevices(device, false, true, true);
            }
        }

        /// <summary>
        /// Tag holds the scanned flag as a boxed bool on every control created here, and
        /// GetScannedDeviceControls depends on that when it casts Tag.
        /// </summary>
        private void AddDeviceToAvailableDevices(DeviceInformation deviceInformation, bool selectDeviceControl, bool enabledDevice, bool isScannedDevice = false)
        {
            var deviceControl = new DeviceControl(deviceInformation) { ControlSelected = selectDeviceControl, ControlEnabled = enabledDevice };
            deviceControl.Click += _devicesToAddControl_DeviceSelected;
            _devicesTlp.Controls.Add(deviceControl);
            deviceControl.Tag = isScannedDevice;
            _noDevicesLabel.Visible = false;
            RefreshUi();
        }

        private void InitializeThisRoomDevicesDevices(List<DeviceInformation> availableDevices)
        {
            foreach (var deviceInformation in availableDevices)
            {
                AddDeviceToAvailableDevices(deviceInformation, false, false);
            }
        }

        private void InitializeOtherRoomDevicesDevices(List<DeviceInformation> availableDevices)
        {
            foreach (var deviceInformation in availableDevices)
            {
                AddDeviceToAvailableDevices(deviceInformation, false, true);
            }
        }

        /// <summary>
        /// The control is deselected before it leaves the table so that SelectedDeviceControls and
        /// the button states stay consistent.
        /// </summary>
        public void RemoveDeviceControl(DeviceControl deviceControl)
        {
            if (deviceControl.ControlSelected)
            {
                deviceControl.ControlSelected = false;
            }
            _devicesTlp.Controls.Remove(deviceControl);
            RefreshUi();
       }

        public List<DeviceControl> GetScannedDeviceControls()
        {
            return _devicesTlp.Controls.Cast<DeviceControl>()
                .Where(control => (bool)control.Tag == true).ToList();
        }

        public bool Scanning
        {
            get { return _isScanning; }
            set
            {
                _isScanning = value;
                RefreshUi();
            }
        }
        private readonly Timer blinkTimer;
        private int blinkTimerCount;

        /// <summary>
        /// BlinkErrorMessage stops when blinkTimerCount / 2 equals this value. With 1, integer
        /// division gives 1/2 = 0 and 2/2 = 1, so the timer stops after the second tick.
        /// </summary>
        private const int BLINK_TOTAL_COUNT = 1;

        private bool _isScanning;

        /// <summary>
        /// Add needs at least one selected device. Delete needs exactly one, because its handler
        /// acts only on the first selected device. Scan stays disabled while a scan is running.
        /// </summary>
        private void RefreshUi()
        {
            _progressPictureBox.Visible = _isScanning;
            _scanningForDevicesLabel.Visible = _isScanning;

            _scanButton.Enabled = !_isScanning;

            var selectedCount = SelectedDeviceControls.Count;

            _addButton.Enabled = selectedCount > 0;
            _deleteButton.Enabled = selectedCount == 1;
        }

        /// <summary>
        /// The count is reset so that a new error restarts a full blink cycle even if a previous
        /// one is still running.
        /// </summary>
        private void ShowErrorMessage(string errorMessage)
        {
            _errorLabel.Visible = true;
            _errorLabel.Text = errorMessage;
            _errorLabel.ForeColor = System.Drawing.Color.Red;
            blinkTimerCount = 0;
            blinkTimer.Start();
        }

        private void HideErrorMessage()
        {
            _errorLabel.Visible = false;
        }

        private void BlinkErrorMessage(object sender, EventArgs e)
        {
            // Red becomes Transparent and back again, so after an even number of ticks the label
            // ends up red and visible.
            _errorLabel.ForeColor = _errorLabel.ForeColor == System.Drawing.Color.Red ? System.Drawing.Color.Transparent : System.Drawing.Color.Red;
            blinkTimerCount++;
            if (blinkTimerCount / 2 == BLINK_TOTAL_COUNT)
            {
                blinkTimer.Stop();
            }
        }

        private void _addToRoomButton_Click(object sender, EventArgs e)
        {
            // The dialog closes with OK only when a subscriber exists and returns true. Otherwise
            // it stays open with the selection unchanged.
            if (AddDevicesToRoom != null && AddDevicesToRoom(SelectedDevices))
            {
                DialogResult = DialogResult.OK;
                Close();
            }
        }

        private void _devicesToAddControl_DeviceSelected(object sender, EventArgs e)
        {
            var deviceControl = (DeviceControl)sender;

            HideErrorMessage();
            
            // Deselecting never asks the subscriber. Only a new selection is checked against the
            // devices already selected.
            if (deviceControl.ControlSelected)
            {
                deviceControl.ControlSelected = false;
            }
            else
            {
                // With no SelectDevice subscriber, a click can never select a control.
                if (SelectDevice != null)
                {
                    var errorMessage = SelectDevice(deviceControl.Device, SelectedDevices);
                    if (errorMessage == "")
                    {
                        deviceControl.ControlSelected = true;
                    }
                    else if (errorMessage != null)
                    {
                        ShowErrorMessage(errorMessage);
                    }
                }
            }
            RefreshUi();
        }

        private bool DeviceAlreadyAdded(DeviceInformation discoveredDevice)
        {
            return AllDeviceControls.Select(deviceControl => deviceControl.Device).Any(device => device.Serial == discoveredDevice.Serial && device.Id == discoveredDevice.Id);
        }

        /// <summary>
        /// The foreach casts every child of the table to DeviceControl, so the table must hold
        /// nothing else.
        /// </summary>
        private List<DeviceControl> SelectedDeviceControls
        {
            get
            {
                var selectedDeviceControls = new List<DeviceControl>();

                foreach (DeviceControl deviceControl in _devicesTlp.Controls)
                {
                    if (deviceControl.ControlSelected)
                    {
                        selectedDeviceControls.Add(deviceControl);
                    }
                }
                return selectedDeviceControls;
            }
        }

        private List<DeviceControl> AllDeviceControls
        {
            get { return _devicesTlp.Controls.Cast<DeviceControl>().ToList(); }
        }

        private void _scanButton_Click(object sender, EventArgs e)
        {
            HideErrorMessage();
            Scan?.Invoke(this, EventArgs.Empty);
        }

        private void _deleteButton_Click(object sender, EventArgs e)
        {
            if (DeleteDevice != null)
            {
                // The Delete button is enabled only when exactly one control is selected, so First
                // finds that device. The control is removed only when the subscriber reports
                // success.
                var deleteDevice = SelectedDevices.First();
                var success = DeleteDevice(deleteDevice);
                if (success)
                {
                    _devicesTlp.Controls.Remove(SelectedDeviceControls.First());
                }
                RefreshUi();
            }
         }

        /// <summary>
        /// A device created through the add-device-type control is always added to the table while
        /// SelectDevice has a subscriber. It is added selected when the check returns null or
        /// empty, and otherwise added unselected with the error shown. If AddMoreDevices returns
        /// null, or SelectDevice has no subscriber, nothing is added.
        /// </summary>
        private void addDeviceTypeControl1_AddDevice(string deviceId)
        {
            HideErrorMessage();
            var deviceInformation = AddMoreDevices?.Invoke(deviceId);
            if (deviceInformation != null)
            {
                if (SelectDevice != null)
                {
                    var errorMessage = SelectDevice(deviceInformation, SelectedDevices);
                    if (string.IsNullOrEmpty(errorMessage))
                    {
                        AddDeviceToAvailableDevices(deviceInformation, true, true);
                    }
                    else
                    {
                        AddDeviceToAvailableDevices(deviceInformation, false, true);
                        ShowErrorMessage(errorMessage);
                    }
                }
            }
        }

        /// <summary>
        /// Designer-created controls. _devicesTlp holds only DeviceControl instances that are added
        /// at runtime.
        /// </summary>
        private System.ComponentModel.IContainer components;
        private Button _cancelButton;
        private Button _addButton;
        private FlowLayoutPanel flowLayoutPanel1;
        private Label _errorLabel;
        private Label _noDevicesLabel;
        private TableLayoutPanel _devicesTlp;
        private Label _scanningForDevicesLabel;
        private PictureBox _progressPictureBox;
        private Label label1;
        private BraneRix.UI.Forms.Controls.RoundedCornerControl roundedCornerControl1;
        private Button _scanButton;
        private FlowLayoutPanel flowLayoutPanel2;
        private Button _deleteButton;
        private AddDeviceTypeControl _addDeviceTypeControl;

        /// <summary>
        /// Disposes the designer components container. The blink timer is created in the
        /// constructor and is not added to that container.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// Designer layout code. It connects the add-device-type control, Add, Scan and Delete
        /// buttons to their handlers. The Cancel button sets DialogResult.Cancel, and setting
        /// AcceptButton makes Enter trigger Add.
        /// </summary>
        private void InitializeComponent()
        {
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(AddDevicesToRoomForm));
            this._addDeviceTypeControl = new AddDeviceTypeControl();
            this._cancelButton = new Button();
            this._addButton = new Button();
            this.flowLayoutPanel1 = new FlowLayoutPanel();
            this._errorLabel = new Label();
            this._noDevicesLabel = new Label();
            this._devicesTlp = new TableLayoutPanel();
            this._scanningForDevicesLabel = new Label();
            this._progressPictureBox = new PictureBox();
            this.label1 = new Label();
            this.roundedCornerControl1 = new BraneRix.UI.Forms.Controls.RoundedCornerControl();
            this._scanButton = new Button();
            this.flowLayoutPanel2 = new FlowLayoutPanel();
            this._deleteButton = new Button();
            this.panel1.SuspendLayout();
            this.flowLayoutPanel1.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this._progressPictureBox)).BeginInit();
            this.flowLayoutPanel2.SuspendLayout();
            this.SuspendLayout();
            // 
            // panel1
            // 
            resources.ApplyResources(this.panel1, "panel1");
            this.panel1.Controls.Add(this.flowLayoutPanel1);
            this.panel1.Controls.Add(this._errorLabel);
            this.panel1.Controls.SetChildIndex(this._errorLabel, 0);
            this.panel1.Controls.SetChildIndex(this.flowLayoutPanel1, 0);
            // 
            // _addDeviceTypeControl
            // 
            this._addDeviceTypeControl.BorderColor = System.Drawing.Color.DarkGray;
            this._addDeviceTypeControl.BorderThickness = 1;
            this._addDeviceTypeControl.CornerRadius = 10;
            this._addDeviceTypeControl.FillColor = System.Drawing.Color.LightGray;
            this._addDeviceTypeControl.FillRectangle = false;
            resources.ApplyResources(this._addDeviceTypeControl, "_addDeviceTypeControl");
            this._addDeviceTypeControl.Name = "_addDeviceTypeControl";
            this._addDeviceTypeControl.Selected = false;
            this._addDeviceTypeControl.SelectionBorderThickness = 3;
            this._addDeviceTypeControl.SelectionColor = System.Drawing.Color.DeepSkyBlue;
            this._addDeviceTypeControl.ShowBorder = true;
            this._addDeviceTypeControl.AddDevice += new AddDeviceTypeControl.AddDeviceHandler(this.addDeviceTypeControl1_AddDevice);
            // 
            // _cancelButton
            // 
            resources.ApplyResources(this._cancelButton, "_cancelButton");
            this._cancelButton.DialogResult = DialogResult.Cancel;
            this._cancelButton.Name = "_cancelButton";
            this._cancelButton.UseVisualStyleBackColor = true;
            // 
            // _addButton
            // 
            resources.ApplyResources(this._addButton, "_addButton");
            this._addButton.Name = "_addButton";
            this._addButton.UseVisualStyleBackColor = true;
            this._addButton.Click += new EventHandler(this._addToRoomButton_Click);
            // 
            // flowLayoutPanel1
            // 
            resources.ApplyResources(this.flowLayoutPanel1, "flowLayoutPanel1");
            this.flowLayoutPanel1.Controls.Add(this._cancelButton);
            this.flowLayoutPanel1.Controls.Add(this._addButton);
            this.flowLayoutPanel1.Name = "flowLayoutPanel1";
            // 
            // _errorLabel
            // 
            resources.ApplyResources(this._errorLabel, "_errorLabel");
            this._errorLabel.ForeColor = System.Drawing.Color.Red;
            this._errorLabel.Name = "_errorLabel";
            // 
            // _noDevicesLabel
            // 
            resources.ApplyResources(this._noDevicesLabel, "_noDevicesLabel");
            this._noDevicesLabel.ForeColor = System.Drawing.SystemColors.ControlDark;
            this._noDevicesLabel.Name = "_noDevicesLabel";
            // 
            // _devicesTlp
            // 
            resources.ApplyResources(this._devicesTlp, "_devicesTlp");
            this._devicesTlp.Name = "_devicesTlp";
            // 
            // _scanningForDevicesLabel
            // 
            resources.ApplyResources(this._scanningForDevicesLabel, "_scanningForDevicesLabel");
            this._scanningForDevicesLabel.ForeColor = System.Drawing.SystemColors.ControlDark;
            this._scanningForDevicesLabel.Name = "_scanningForDevicesLabel";
            // 
            // _progressPictureBox
            // 
            resources.ApplyResources(this._progressPictureBox, "_progressPictureBox");
            this._progressPictureBox.BackColor = System.Drawing.Color.Transparent;
            this._progressPictureBox.Name = "_progressPictureBox";
            this._progressPictureBox.TabStop = false;
            // 
            // label1
            // 
            resources.ApplyResources(this.label1, "label1");
            this.label1.Name = "label1";
            // 
            // roundedCornerControl1
            // 
            resources.ApplyResources(this.roundedCornerControl1, "roundedCornerControl1");
            this.roundedCornerControl1.BorderColor = System.Drawing.Color.DarkGray;
            this.roundedCornerControl1.BorderThickness = 1;
            this.roundedCornerControl1.CornerRadius = 10;
            this.roundedCornerControl1.FillColor = System.Drawing.Color.LightGray;
            this.roundedCornerControl1.FillRectangle = false;
            this.roundedCornerControl1.Name = "roundedCornerControl1";
            this.roundedCornerControl1.Selected = false;
            this.roundedCornerControl1.SelectionBorderThickness = 3;
            this.roundedCornerControl1.SelectionColor = System.Drawing.Color.DeepSkyBlue;
            this.roundedCornerControl1.ShowBorder = true;
            // 
            // _scanButton
            // 
            resources.ApplyResources(this._scanButton, "_scanButton");
            this._scanButton.Name = "_scanButton";
            this._scanButton.UseVisualStyleBackColor = true;
            this._scanButton.Click += new EventHandler(this._scanButton_Click);
            // 
            // flowLayoutPanel2
            // 
            resources.ApplyResources(this.flowLayoutPanel2, "flowLayoutPanel2");
            this.flowLayoutPanel2.Controls.Add(this._deleteButton);
            this.flowLayoutPanel2.Controls.Add(this._scanButton);
            this.flowLayoutPanel2.Controls.Add(this._progressPictureBox);
            this.flowLayoutPanel2.Controls.Add(this._scanningForDevicesLabel);
            this.flowLayoutPanel2.Name = "flowLayoutPanel2";
            // 
            // _deleteButton
            // 
            resources.ApplyResources(this._deleteButton, "_deleteButton");
            this._deleteButton.Name = "_deleteButton";
            this._deleteButton.UseVisualStyleBackColor = true;
            this._deleteButton.Click += new EventHandler(this._deleteButton_Click);
            // 
            // AddDevicesToRoomForm
            // 
            this.AcceptButton = this._addButton;
            resources.ApplyResources(this, "$this");
            this.AutoScaleMode = AutoScaleMode.Font;
            this.CancelButton = this._cancelButton;
            this.Controls.Add(this._addDeviceTypeControl);
            this.Controls.Add(this.flowLayoutPanel2);
            this.Controls.Add(this.label1);
            this.Controls.Add(this._noDevicesLabel);
            this.Controls.Add(this._devicesTlp);
            this.Controls.Add(this.roundedCornerControl1);
            this.Name = "AddDevicesToRoomForm";
            this.Controls.SetChildIndex(this.roundedCornerControl1, 0);
            this.Controls.SetChildIndex(this._devicesTlp, 0);
            this.Controls.SetChildIndex(this._noDevicesLabel, 0);
            this.Controls.SetChildIndex(this.label1, 0);
            this.Controls.SetChildIndex(this.flowLayoutPanel2, 0);
            this.Controls.SetChildIndex(this.panel1, 0);
            this.Controls.SetChildIndex(this._addDeviceTypeControl, 0);
            this.panel1.ResumeLayout(false);
            this.flowLayoutPanel1.ResumeLayout(false);
            this.flowLayoutPanel1.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this._progressPictureBox)).EndInit();
            this.flowLayoutPanel2.ResumeLayout(false);
            this.flowLayoutPanel2.PerformLayout();
            this.ResumeLayout(false);
        }
    }
}
