/*
 * A modal form that fills in one ISensor from three controls. The constructor loads the sensor's
 * values into the controls, and UpdateOk keeps the OK button in step with the name and the type.
 * OnOk checks a new name against the other sensors, then writes the values back onto the same
 * Sensor object and closes with OK. Cancel leaves the sensor untouched.
 */
using System.Collections.Generic;
using System.Linq;
using System.Windows.Forms;
using Lorvitor.ComponentModel;
using Strings = Lorvitor.CommonStrings.Strings;

namespace BraneRix.Devices
{
    // The sensor editor over the new API, written from SensorsDialog, which hands it the application's signal types and
    // sensors. A sensor's name (fixed once given; unique among the sensors), label and signal type; OK only while the
    // name and the type are given. Sensor is the new sensor, or the edited one given.
    internal class AddEditSensorDialog : Form
    {
        private readonly IEnumerable<ISensor> _sensors;
        private readonly TextBox _name = new TextBox { Left = 110, Top = 12, Width = 200 };
        private readonly TextBox _label = new TextBox { Left = 110, Top = 42, Width = 200 };
        private readonly ComboBox _type = new ComboBox { DropDownStyle = ComboBoxStyle.DropDownList, Left = 110, Top = 72, Width = 200 };
        private readonly Button _ok = new Button { Text = Strings.OK, Left = 150, Top = 110 };

        /// <summary>
        /// Hands a new Sensor to the full constructor, so the dialog creates a sensor instead of
        /// editing one.
        /// </summary>
        public AddEditSensorDialog(List<SignalType> signalTypes, IEnumerable<ISensor> sensors) : this(signalTypes, sensors, new Sensor())
        {
        }

        public AddEditSensorDialog(List<SignalType> signalTypes, IEnumerable<ISensor> sensors, ISensor sensor)
        {
            // A null list becomes an empty sequence, so OnOk's duplicate check can always
            // enumerate it.
            _sensors = sensors ?? Enumerable.Empty<ISensor>();
            Sensor = sensor;
            Text = Strings.Name;
            FormBorderStyle = FormBorderStyle.FixedDialog;
            StartPosition = FormStartPosition.CenterParent;
            MinimizeBox = MaximizeBox = false;
            ClientSize = new System.Drawing.Size(320, 145);
            _type.Items.AddRange(signalTypes.Cast<object>().ToArray());
            _name.Text = sensor.Name;
            // The name box is editable only while the sensor has no name, which is what fixes a
            // name once given. OnOk uses this same Enabled state to decide whether to check for
            // duplicates.
            _name.Enabled = string.IsNullOrEmpty(sensor.Name);
            _label.Text = sensor.Label;
            // The type is matched on both MainType and SubType. With no match nothing is selected,
            // and OK stays disabled until the user picks a type.
            _type.SelectedItem = signalTypes.FirstOrDefault(t => t.MainType == sensor.MainType && t.SubType == sensor.SubType);
            var cancel = new Button { Text = Strings.Cancel, DialogResult = DialogResult.Cancel, Left = 235, Top = 110 };
            _ok.Click += OnOk;
            _name.TextChanged += (s, e) => UpdateOk();
            _type.SelectedIndexChanged += (s, e) => UpdateOk();
            Controls.Add(new Label { Text = Strings.Name, Left = 10, Top = 15, Width = 95 });
            Controls.Add(new Label { Text = Strings.Label, Left = 10, Top = 45, Width = 95 });
            Controls.Add(new Label { Text = "Signal type", Left = 10, Top = 75, Width = 95 });
            Controls.AddRange(new Control[] { _name, _label, _type, _ok, cancel });
            CancelButton = cancel;
            // Called once here so OK starts in the right state before any change event fires.
            UpdateOk();
        }

        public ISensor Sensor { get; private set; }

        private void UpdateOk() => _ok.Enabled = !string.IsNullOrWhiteSpace(_name.Text) && _type.SelectedItem != null;

        private void OnOk(object sender, System.EventArgs e)
        {
            var name = _name.Text.Trim();
            // The comparison ignores case, so with an existing "EEG1" a new "eeg1" is refused. An
            // edited sensor skips the check because its name box is disabled, so it never matches
            // itself in the list.
            if (_name.Enabled && _sensors.Any(s => string.Equals(s.Name, name, System.StringComparison.OrdinalIgnoreCase)))
            {
                // Returning without setting DialogResult keeps the dialog open for a different
                // name.
                MessageBox.Show(this, name, Strings.Name, MessageBoxButtons.OK, MessageBoxIcon.Warning);
                return;
            }
            // OK is enabled only while a type is selected, so SelectedItem is not null here.
            var type = (SignalType)_type.SelectedItem;
            Sensor.Name = name;
            Sensor.Label = _label.Text.Trim();
            Sensor.MainType = type.MainType;
            Sensor.SubType = type.SubType;
            // Setting DialogResult closes the modal dialog with OK.
            DialogResult = DialogResult.OK;
        }
    }
}
