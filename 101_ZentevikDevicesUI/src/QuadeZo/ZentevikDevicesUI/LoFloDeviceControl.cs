/*
 * Lets a user edit a LoFlo device's barometric pressure on a device connection page. The
 * constructor loads the stored value into the child settings control, then forwards its edits to
 * OnDataChanged. DataValid uses the child's range check, and Save writes the value back to the
 * device information.
 */
using Lorvitor.ApplicationModel;
using Lorvitor.ComponentModel;
using BraneRix.UI.Forms.Controls.DeviceManager;
using Lorvitor.ApplicationModel.ExtensionMethods;

namespace QuadeZo.ZentevikDevicesUI
{
    ///<summary>
    /// LoFloDeviceControl class.
    /// Contains the Barometric Pressure setting
    ///</summary>
    public partial class LoFloDeviceControl : DeviceConnectionControl
    {
        private readonly DeviceInformation deviceInformation;

        /// <summary>
        /// A class constructor.
        /// </summary>
        /// <param name="deviceInformation">The device information.</param>
        public LoFloDeviceControl(DeviceInformation deviceInformation)
        {
            this.deviceInformation = deviceInformation;
            InitializeComponent();

            // Runs before the subscription below, so filling in the stored value does not report a
            // change.
            loFloDeviceSettingsControl.PopulateFromDeviceInformation(deviceInformation);
            loFloDeviceSettingsControl.PressureInputChanged += OnDataChanged;
        }

        /// <inheritdoc />
        public override bool DataValid()
        {
            // True only for 400 to 850 inclusive; text that fails to parse reads as 0 and fails.
            return loFloDeviceSettingsControl.IsBarometricPressureValid;
        }

        /// <inheritdoc />
        public override void Save()
        {
            // Edits a clone, then assigns the whole property set back.
            var p = deviceInformation.Properties.Clone();
            p["BarometricPressure"] = loFloDeviceSettingsControl.BarometricPressure;
            deviceInformation.Properties = p;
        }
    }
}
