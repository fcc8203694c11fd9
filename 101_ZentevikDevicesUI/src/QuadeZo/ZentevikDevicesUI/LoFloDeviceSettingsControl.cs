using System;
using System.Linq;
using System.Windows;
using System.Windows.Forms;
using Lorvitor.ApplicationModel.Enumerations;
using Lorvitor.ApplicationModel.ExtensionMethods;
using Lorvitor.ApplicationModel.ViewModels;
using Lorvitor.ComponentModel;
using Lorvitor.CommonStrings;
using BraneRix.UI.Forms.Controls;

namespace QuadeZo.ZentevikDevicesUI
{
    /// <summary>
    /// LoFloDeviceSettingsControl class.
    /// </summary>
    public partial class LoFloDeviceSettingsControl : UserControl
    {
        /// <summary>
        /// The PressureInputChanged event.
        /// </summary>
        public event EventHandler PressureInputChanged;

        /// <summary>
        /// A class constructor.
        /// </summary>
        public LoFloDeviceSettingsControl()
        {
            // The designer sets the text to "0" before it subscribes to TextChanged, so that
            // assignment raises no change event.
            InitializeComponent();
            // Shows the range error at once, because the initial "0" is outside 400–850.
            UpdatePressureLimitErrorDisplay(IsBarometricPressureValid);
        }

        /// <summary>
        /// Sets the values in the view to reflect those specified in the supplied
        /// device information.
        /// </summary>
        /// <param name="deviceInformation">The device information.</param>
        public void PopulateFromDeviceInformation(DeviceInformation deviceInformation)
        {
            // With no properties the field keeps "0", and the error shown by the constructor stays
            // visible.
            if (deviceInformation?.Properties == null || !deviceInformation.Properties.Keys.Any()) return;

            var pressure = deviceInformation?.Properties["BarometricPressure"];
            if (pressure != null)
            {
                // Parsing the ToString form accepts a stored int or a numeric string; any other
                // stored value leaves the field unchanged.
                if (int.TryParse(pressure.ToString(), out var value))
                {
                    pressureInput.Text = value.ToString();
                }
            }

            // Setting Text to its current value raises no TextChanged, so the error display is
            // refreshed here as well.
            UpdatePressureLimitErrorDisplay(IsBarometricPressureValid);
        }

        /// <summary>
        /// Retrieves the specified Barometric Pressure.
        /// </summary>
        /// <value>
        /// The Barometric Pressure.
        /// </value>
        public int BarometricPressure
        {
            // Empty, non-numeric or out-of-int-range text reads as 0, which always fails the
            // 400–850 check.
            get => int.TryParse(pressureInput.Text, out var pressure) ? pressure : 0;
        }

        /// <summary>
        /// Gets a value indicating whether the Barometric Pressure is valid.
        /// </summary>
        /// <value>
        ///   <c>true</c> if the Barometric Pressure is valid; otherwise, <c>false</c>.
        /// </value>
        public bool IsBarometricPressureValid => BarometricPressure >= 400 && BarometricPressure <= 850;

        private void PressureInputTextChanged(object sender, EventArgs e)
        {
            PressureInputChanged?.Invoke(this, EventArgs.Empty);
            UpdatePressureLimitErrorDisplay(IsBarometricPressureValid);
        }

        private void UpdatePressureLimitErrorDisplay(bool limitValid)
        {
            if (limitValid)
            {
                errorProvider.Clear();
            }
            else
            {
                // The error icon is placed beside the units label, not the input box.
                errorProvider.SetError(pressureLabel, Strings.LoFloPressureLimits);
            }
        }
    }
}
