/*
 * Builds a stack of device entry controls for one device preference: one for the preference's main
 * device and, when that device is composite, one for each non-null child device. It then pushes
 * the preference's stored entries into the controls whose device matches. UpdateDevices runs on
 * Load and rebuilds everything from the workspace's device manager. UpdatePreference is the
 * reverse path and reads each control's current entry back into a preference object. Both rely on
 * the entry controls being direct children of this control.
 */
#region Using Directives

using System;
using System.ComponentModel;
using System.Windows.Forms;

using BraneRix.ComponentModel;

#endregion

namespace BraneRix.Devices
{
    /// <summary>
    /// Editor to display a device preference, but have capability of changing value and other settings.
    /// </summary>
    [DesignTimeVisible(false)]
    public partial class DevicePreferenceEditor : UserControl
    {
        /// <summary>
        /// When null, UpdateDevices does nothing and the control stays empty.
        /// </summary>
        private IWorkspace _workspace = null;
        private DevicePreference _preference;
        /// <summary>
        /// This flag and _allowNew are handed unchanged to every entry control the editor creates.
        /// </summary>
        private bool _allowEdit;
        private bool _allowNew;

        internal DevicePreferenceEditor(IWorkspace workspace, DevicePreference preference, bool allowEdit, bool allowNew)
        {
            InitializeComponent();
            _workspace = workspace;
            _preference = preference;
            _allowEdit = allowEdit;
            _allowNew = allowNew;
        }

        private void AddDevicePage_Load(object sender, EventArgs e)
        {
            UpdateDevices();
        }

        /// <summary>
        /// Rebuilds the controls from scratch. If the main device cannot be found, the editor is
        /// left empty and no preference values are applied.
        /// </summary>
        public void UpdateDevices()
        {
            if (_workspace != null)
            {
                // Clearing first keeps repeated calls from stacking duplicate entry controls.
                this.Controls.Clear();

                IDevice device = _workspace.Application.DeviceManager.Devices.Find(_preference.DeviceSerial, _preference.DeviceID);
                if (device == null)
                    return; // Not Found

                // Only the top-level device is flagged as the main device; children are always
                // added with false.
                this.AddDevice(device, true);
                if (device is ICompositeDevice)
                {
                    ICompositeDevice compositeDevice = device as ICompositeDevice;
                    foreach (IDevice childDevice in compositeDevice.Devices)
                    {
                        if (childDevice == null)
                            continue;

                        _preference.Find(childDevice.ID, childDevice.Serial);
                        this.AddDevice(childDevice, false);
                    }
                }

                // Applied last, because FindControl can only match entries against controls that
                // already exist.
                this.UpdateDevices(_preference);
            }
        }

        /// <summary>
        /// Looks up the device's UI plugin and registry entry. The label shown is the entry's label
        /// when the device is registered, otherwise the device's own name.
        /// </summary>
        private void AddDevice(IDevice device, bool isMainDevice)
        {
            IDeviceUIPlugin devicePlugin = _workspace.Application.DeviceManager.Devices.FindUI(device.ID);
            IDeviceEntry entry = _workspace.Application.DeviceManager.Devices.FindEntry(device);
            string label;

            if (entry == null)
                label = device.Name;
            else
                label = entry.Label;

            OnlineRecordingTemplateDeviceEntryControl deviceEntry = new OnlineRecordingTemplateDeviceEntryControl(device, devicePlugin, _workspace, label, isMainDevice, _allowEdit, _allowNew);
            // Docking to the top and then bringing the control to the front stacks each new entry
            // below the earlier ones. The main device therefore stays at the top.
            deviceEntry.Dock = DockStyle.Top;
            this.Controls.Add(deviceEntry);
            deviceEntry.BringToFront(); 
        }

        /// <summary>
        /// Empties the given preference and refills it from the entry controls in the order of the
        /// Controls collection. A control that returns a null entry contributes nothing, so its
        /// device drops out of the preference.
        /// </summary>
        public void UpdatePreference(DevicePreference preference)
        {
            preference.Clear();

            foreach (Control control in this.Controls)
            {
                if (control is OnlineRecordingTemplateDeviceEntryControl)
                {
                    DevicePreference.DevicePreferenceEntry prefEntry = ((OnlineRecordingTemplateDeviceEntryControl)control).GetPreferenceEntry();
                    if (prefEntry != null)
                        preference.Add(prefEntry);
                }
            }
        }

        /// <summary>
        /// Returns the first entry control whose device ID and serial both equal the entry's,
        /// ignoring case under the current culture. For example, device "CAM"/"s1" matches entry
        /// "cam"/"S1". Returns null when nothing matches.
        /// </summary>
        private OnlineRecordingTemplateDeviceEntryControl FindControl(DevicePreference.DevicePreferenceEntry prefEntry)
        {
            foreach (Control control in this.Controls)
            {
                if (control is OnlineRecordingTemplateDeviceEntryControl)
                {
                    IDevice device = ((OnlineRecordingTemplateDeviceEntryControl)control).Device;
                    if (String.Compare(device.ID, prefEntry.DeviceID, StringComparison.CurrentCultureIgnoreCase) == 0 &&
                        String.Compare(device.Serial, prefEntry.DeviceSerial, StringComparison.CurrentCultureIgnoreCase) == 0)
                        return control as OnlineRecordingTemplateDeviceEntryControl;
                }
            }

            return null;
        }

        /// <summary>
        /// With a preference, every entry that has a matching control is applied to it, and entries
        /// without one are skipped. With null, every entry control is reset by passing null.
        /// </summary>
        private void UpdateDevices(DevicePreference devicePreference)
        {
            if (devicePreference != null)
            {
                foreach (DevicePreference.DevicePreferenceEntry prefEntry in devicePreference.Items)
                {
                    OnlineRecordingTemplateDeviceEntryControl control = this.FindControl(prefEntry);
                    if (control != null)
                    {
                        control.SetDevicePreference(prefEntry);
                    }
                }
            }
            else
            {
                foreach (Control control in this.Controls)
                {
                    if (control is OnlineRecordingTemplateDeviceEntryControl)
                    {
                        ((OnlineRecordingTemplateDeviceEntryControl)control).SetDevicePreference(null);
                    }
                }
            }
        }
    }
}
