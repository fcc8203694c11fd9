/*
 * Lays out device tiles for one category in a four-column table and resizes its own height to fit.
 * The designer height is kept as the height of one row. An empty control has height zero, and each
 * tile that starts a new row adds another row's height. Removing a device clears the table and
 * re-adds the remaining tiles so the rows are recomputed from scratch. It also answers task-pane
 * queries, reporting itself collapsible only when built with a category.
 */
using System;
using System.Collections.Generic;
using System.Windows.Forms;
using Lorvitor.ComponentModel;
using Lorvitor.ComponentModel.UI;

namespace BraneRix.UI.Forms.Controls.DeviceManager
{
    public partial class DevicesForTypeControl : UserControl, ITaskPaneActions
    {
        public delegate void DeviceSelectedHandler(DevicesForTypeControl sender);
        private readonly int _initialHeight;
        private const int MaxDevicesPerLine = 4;
        private readonly List<DeviceControl> _controls = new List<DeviceControl>();
        public DeviceCategory DeviceCategory { get; private set; }
        private readonly bool _canCollapse;

        #region Constructors

        public DevicesForTypeControl(List<DeviceControl> deviceControls)
        {
            InitializeComponent();
            _canCollapse = false;
            // Captured before any tile is added, so it stays the single-row height used for all
            // later resizing.
            _initialHeight = Height;
            foreach (var c in deviceControls)
            {
                AddDeviceControl(c);
            }
            if (deviceControls.Count == 0)
            {
                Height = 0;
            }
        }

        /// <summary>
        /// Chains to the list constructor, so the tiles are laid out before the category is set.
        /// </summary>
        public DevicesForTypeControl(DeviceCategory category, List<DeviceControl> deviceControls) : this(deviceControls)
        {
            DeviceCategory = category;
            _canCollapse = true;
        }

        #endregion

        #region Public Methods

        public void AddDeviceControl(DeviceControl deviceControl)
        {
            // Restores one row when a tile arrives after the control was emptied to height zero.
            if (Height == 0)
            {
                Height = _initialHeight;
            }
            _controls.Add(deviceControl);
            AddControlToTableLayout(deviceControl);
        }

        public void RemoveDevice(Guid deviceGuid)
        {
            DeviceControl deviceControl = null;
            foreach (var control in _controls)
            {
                if (control.Device.Guid == deviceGuid)
                {
                    deviceControl = control;
                    break;
                }
            }
            // If no tile matches, deviceControl is null and Remove leaves the list unchanged, but
            // the table is still rebuilt below.
            _controls.Remove(deviceControl);
            tlpDevices.Controls.Clear();
            // Resets to one row before re-adding; the re-add loop then adds further rows, for
            // example 5 remaining tiles end with 2 rows.
            Height = _controls.Count == 0 ? 0 : _initialHeight;
            foreach (var control in _controls)
            {
                AddControlToTableLayout(control);
            }
        }

        public bool ContainsDevice(string serial, string deviceId)
        {
            foreach (var device in _controls)
            {
                // A device matches only when both its serial and its id are equal.
                if (device.Device.Serial == serial && device.Device.Id == deviceId)
                {
                    return true;
                }
            }
            return false;
        }

        #endregion

        public bool AddedToControl { get; set; }
        public List<DeviceControl> AllDeviceControls
        {
            // Returns the internal list itself, so tiles added through it bypass the table layout
            // and height logic.
            get { return _controls; }
        }

        #region ITaskPaneActions

        public bool CanClose
        {
            get { return false; }
        }

        public bool HasInfo
        {
            get { return false; }
        }

        public int HelpID
        {
            get { return -1; }
        }

        public bool ShowNumber
        {
            get { return false; }
        }

        public bool CanCollapse
        {
            get { return _canCollapse; }
        }
        #endregion

        private void AddControlToTableLayout(Control device)
        {
            int count = tlpDevices.Controls.Count;
            // Count is the number of tiles already placed: adding the 5th sees 4, 4 % 4 == 0, so a
            // second row is added; the 1st sees 0 and adds nothing.
            if (count != 0 && count % MaxDevicesPerLine == 0)
            {
                Height += _initialHeight;
            }
            tlpDevices.Controls.Add(device);
        }
    }
}
