/*
 * Lets the user create or edit an ISensor. On Load it fills the power-type, signal-type and
 * sampling-rate lists, then copies the Sensor's properties into the controls. On OK it copies the
 * controls into a scratch Sensor, validates that copy and writes into the real Sensor only when no
 * errors are found. FormClosing validates again whenever DialogResult is OK and cancels the close
 * on error. The _errorInValues flag is shared: SetError raises it and ValidateValues resets it.
 */
using System;
using System.ComponentModel;
using System.Linq;
using System.Windows.Forms;
using BraneRix.ComponentModel;
using BraneRix.CommonStrings;
using BraneRix.DataEngine.DeviceSupport;

namespace BraneRix.Devices
{
    public partial class AddEditSensorDialog : Form
    {
        /// <summary>
        /// Supplies SignalTypes, which fills the main-type list and the location (subtype) list.
        /// </summary>
        private readonly IApplication _application;
        /// <summary>
        /// Existing sensors whose names a new name must not repeat; null skips the uniqueness
        /// check.
        /// </summary>
        private readonly ISensor[] _sensors;
        /// <summary>
        /// Set by SetError, reset by ValidateValues; read by the OK click and FormClosing after
        /// validation.
        /// </summary>
        private bool _errorInValues;

        public AddEditSensorDialog(IApplication application, ISensor[] sensors)
        {
            InitializeComponent();
            _application = application;
            _sensors = sensors;
            Sensor = new Sensor();
        }

        /// <summary>
        /// The name box is enabled only when the sensor has no name yet, and NameIsValid skips the
        /// uniqueness check when the box is disabled.
        /// </summary>
        public AddEditSensorDialog(IApplication application, ISensor[] sensors, ISensor sensor)
            : this(application,sensors)
        {           
            Sensor = sensor;
            _nameTextBox.Enabled = string.IsNullOrEmpty(sensor.Name);
        }

        /// <summary>
        /// Runs on name, label and signal-type changes; OK is enabled only while both the name and
        /// the signal-type text are non-empty.
        /// </summary>
        private void OnTextChanged(object sender, EventArgs e)
        {
            if (!string.IsNullOrEmpty(_nameTextBox.Text) && !string.IsNullOrEmpty(_signalTypeComboBox.Text))
            {
                _okButton.Enabled = true;
            }
            else
            {
                _okButton.Enabled = false;
            }
        }

        /// <summary>
        /// Wraps a rate so the combo boxes show readable text; NaN stands for "no limit".
        /// </summary>
        private class SamplingRateEntry
        {
            public SamplingRateEntry( double samplingRate )
            {
                SamplingRate = samplingRate;
            }

            public double SamplingRate
            {
                get; 
                set;
            }

            public override string ToString()
            {
                // A rate of 200 shows as "200 Hz"; NaN shows Strings.NoLimit.
                return double.IsNaN( SamplingRate ) ? Strings.NoLimit : string.Format( "{0} Hz", SamplingRate );
            }
        }

        /// <summary>
        /// Order matters: the power-type items must exist before UpdateControl sets their index (0
        /// to 2), and the rate lists must be filled before SelectSamplingRate can find a matching
        /// entry.
        /// </summary>
        private void AddEditSensorDialog_Load( object sender, EventArgs e )
        {
            _powerSourceTypeComboBox.Items.Add(Strings.None);
            _powerSourceTypeComboBox.Items.Add(Strings.AC);
            _powerSourceTypeComboBox.Items.Add(Strings.DC);

            UpdateMainSignalTypeAutoSource();
            UpdateSamplingRates();
            UpdateControl();
        }

        /// <summary>
        /// The default list holds ten rates, and index 6 is 200 Hz. The low and high lists get the
        /// NaN entry at index 0 followed by the same ten entries, so index 0 means no limit.
        /// </summary>
        private void UpdateSamplingRates()
        {
            _defaultSamplingRateComboBox.Items.Clear();
            _allowedSamplingRateHighComboBox.Items.Clear();
            _allowedSamplingRateLowComboBox.Items.Clear();
 
            var samplingRates = new[] { new SamplingRateEntry(1), new SamplingRateEntry(5), new SamplingRateEntry(10),
                                        new SamplingRateEntry(20),new SamplingRateEntry(50),new SamplingRateEntry(100),
                                        new SamplingRateEntry(200),new SamplingRateEntry(500),new SamplingRateEntry(1000),
                                        new SamplingRateEntry(2000)};

            _defaultSamplingRateComboBox.Items.AddRange( samplingRates.ToArray() );
            _defaultSamplingRateComboBox.SelectedIndex = 6;

            var comboBoxItems = new[] { new SamplingRateEntry( double.NaN ) }.Concat( samplingRates ).ToArray();
            _allowedSamplingRateLowComboBox.Items.AddRange( comboBoxItems );
            _allowedSamplingRateLowComboBox.SelectedIndex  = 0;

            _allowedSamplingRateHighComboBox.Items.AddRange( comboBoxItems );
            _allowedSamplingRateHighComboBox.SelectedIndex = 0;
        }

        /// <summary>
        /// Rebuilds the locations for the current signal-type text and clears the selection, so a
        /// location from the previous type is not kept.
        /// </summary>
        private void UpdateSubTypesAutoSource()
        {
            _sensorLocationComboBox.BeginUpdate();
            _sensorLocationComboBox.Items.Clear();
            _sensorLocationComboBox.Items.AddRange(_application.SignalTypes.FindSubTypes(_signalTypeComboBox.Text).ToArray());
            _sensorLocationComboBox.EndUpdate();
            _sensorLocationComboBox.SelectedIndex = -1;
        }

        private void UpdateMainSignalTypeAutoSource()
        {
            _signalTypeComboBox.Items.Clear();
            _signalTypeComboBox.Items.AddRange(_application.SignalTypes.MainTypes.ToArray() );
        }

        /// <summary>
        /// MainType is set before SubType because selecting the main type fires
        /// SelectedIndexChanged, which rebuilds the location list that SubType is then looked up
        /// in.
        /// </summary>
        private void UpdateControl()
        {
            _nameTextBox.Text = Sensor.Name;
            _labelTextBox.Text = Sensor.Label;
            _categoryTextBox.Text = Sensor.Category;
            _functionTextBox.Text = Sensor.Function;
            _signalTypeComboBox.SelectedItem = Sensor.MainType;
            _sensorLocationComboBox.SelectedItem = Sensor.SubType;
            _descriptionTExtbox.Text = Sensor.Description;
            SelectSamplingRate( Sensor.DefaultSamplingRate, _defaultSamplingRateComboBox );
            _isBipolarCheckBox.Checked = Sensor.IsBipolar;
            _isRespiratoryCheckBox.Checked = Sensor.IsRespiratory;
            _requiresDCCheckBox.Checked = Sensor.IsDC;
            SelectSamplingRate( Sensor.MaximumSamplingRate, _allowedSamplingRateHighComboBox );
            SelectSamplingRate( Sensor.MinimumSamplingRate, _allowedSamplingRateLowComboBox );
            _unitTextBox.Text = Sensor.Unit;
            _powerSourceAmplitude.Text = Sensor.ExternalPowerValue.ToString();
            _powerSourceTypeComboBox.SelectedIndex = GetExternalPowerTypeIndex();
            _patientSensorButton.Checked = !Sensor.IsAuxilary;
            _auxilarySensorButton.Checked = Sensor.IsAuxilary;
            _impedanceCheckCheckBox.Checked = Sensor.ImpedanceCheck;
        }

        /// <summary>
        /// Mirrors GetExternalPowerType and must stay in step with the item order added in Load:
        /// None 0, AC 1 for constant current, DC 2 for constant voltage.
        /// </summary>
        private int GetExternalPowerTypeIndex()
        {
            switch (Sensor.ExternalPowerType)
            {
                case( SensorPowerSourceType.ConstantCurrent):
                    return 1;
                case (SensorPowerSourceType.ConstantVoltage):
                    return 2;
                default:
                    return 0;
            }
        }

        /// <summary>
        /// Selects the first entry whose rate equals the value. If no entry matches, the current
        /// selection stays. NaN never equals NaN, so a NaN limit keeps index 0 ("no limit").
        /// </summary>
        private void SelectSamplingRate(double samplingRate, ComboBox comboBox)
        {
            foreach( var entry in comboBox.Items.OfType<SamplingRateEntry>().Where(o=>o.SamplingRate==samplingRate) )
            {
                comboBox.SelectedItem = entry;
                break;
            }
        }

        /// <summary>
        /// Copies every control back into whatever Sensor currently refers to, which during the OK
        /// click is the scratch copy.
        /// </summary>
        private void UpdateSensor()
        {
            if( Sensor == null )
            {
                return;
            }
            Sensor.Name = _nameTextBox.Text;
            Sensor.Label = _labelTextBox.Text;
            Sensor.Category = _categoryTextBox.Text;
            Sensor.Function = _functionTextBox.Text;
            Sensor.MainType = _signalTypeComboBox.Text;
            // Taken from Text, so this is empty when no location is selected.
            Sensor.SubType = _sensorLocationComboBox.Text;
            Sensor.Description = _descriptionTExtbox.Text;
            Sensor.DefaultSamplingRate = GetSamplingRate( _defaultSamplingRateComboBox.SelectedItem);
            Sensor.IsBipolar = _isBipolarCheckBox.Checked;
            Sensor.IsRespiratory = _isRespiratoryCheckBox.Checked;
            Sensor.IsDC = _requiresDCCheckBox.Checked;
            Sensor.MaximumSamplingRate = GetSamplingRate( _allowedSamplingRateHighComboBox.SelectedItem);
            Sensor.MinimumSamplingRate = GetSamplingRate( _allowedSamplingRateLowComboBox.SelectedItem);
            Sensor.Unit = _unitTextBox.Text;
            Sensor.ExternalPowerType = GetExternalPowerType();
            // Amplitude text that does not parse is stored as NaN.
            Sensor.ExternalPowerValue = GetDoubleValue( _powerSourceAmplitude.Text );
            // IsAuxilary is derived only from the patient radio button.
            Sensor.IsAuxilary = !_patientSensorButton.Checked;
            Sensor.ImpedanceCheck = _impedanceCheckCheckBox.Checked;
        }

        private SensorPowerSourceType GetExternalPowerType()
        {
            switch (_powerSourceTypeComboBox.SelectedIndex)
            {
                case(1):
                    return SensorPowerSourceType.ConstantCurrent;
                case(2):
                    return SensorPowerSourceType.ConstantVoltage;
                default:
                    return SensorPowerSourceType.None;
            }
        }

        /// <summary>
        /// Both null and non-entry selections give NaN, the same value the "no limit" entry
        /// carries.
        /// </summary>
        private static double GetSamplingRate( object samplingRateEntry )
        {
            if( samplingRateEntry == null )
            {
                return double.NaN;
            }
            var entry = samplingRateEntry as SamplingRateEntry;
            if( entry == null )
            {
                return double.NaN;
            }

            return entry.SamplingRate;
        }

        private double GetDoubleValue(string text)
        {
            double result;
            if( double.TryParse( text,out result) )
            {
                return result;
            }
            return double.NaN;
        }

        /// <summary>
        /// Validation runs against a scratch Sensor so the caller's sensor is unchanged when it
        /// fails. Sensor must be restored before returning. DialogResult.None stops the OK button
        /// from closing the dialog. On success the real sensor receives the values, and FormClosing
        /// then validates that sensor again.
        /// </summary>
        private void _okButton_Click(object sender, EventArgs e)
        {
            var sensor = Sensor;
            Sensor = new Sensor();
            UpdateSensor();
            ValidateValues();
            Sensor = sensor;
            if( _errorInValues )
            {
                DialogResult = DialogResult.None;
                return;
            }
            UpdateSensor();
        }

        /// <summary>
        /// Cancel or the close box skips validation. For OK, the close is cancelled when validation
        /// reports an error.
        /// </summary>
        private void AddEditSensorDialog_FormClosing( object sender, FormClosingEventArgs e )
        {
            if( DialogResult != DialogResult.OK )
            {
                return;
            }

            ValidateValues();

            e.Cancel = _errorInValues;
        }

        /// <summary>
        /// Both limits are compared with the default rate, and NaN limits are skipped. For example,
        /// a minimum of 500 with a default of 200 flags the low combo. Any comparison with a NaN
        /// default is false, so it flags nothing.
        /// </summary>
        private void ValidateSamplingRateRange()
        {
            if( !double.IsNaN( Sensor.MinimumSamplingRate ) && Sensor.MinimumSamplingRate > Sensor.DefaultSamplingRate )
            {
                SetError(_allowedSamplingRateLowComboBox, Strings.MinimumAllowedSamplingRateIsInvalid );
            }

            if( !double.IsNaN( Sensor.MaximumSamplingRate ) && Sensor.MaximumSamplingRate < Sensor.DefaultSamplingRate )
            {
                SetError( _allowedSamplingRateHighComboBox, Strings.MaximumAllowedSamplingRateIsInvalid );
            }
        }

        /// <summary>
        /// A disabled name box (an existing named sensor) always passes. Otherwise the match
        /// ignores case, so "EEG1" clashes with an existing "eeg1".
        /// </summary>
        private bool NameIsValid()
        {
            if( !_nameTextBox.Enabled )
            {
                return true;
            }

            return _sensors == null || 
                _sensors.All( sensor => !string.Equals( sensor.Name, Sensor.Name, StringComparison.OrdinalIgnoreCase ) );
        }

        /// <summary>
        /// Clearing all provider errors and the flag first means each run reports only the current
        /// problems.
        /// </summary>
        private void ValidateValues()
        {
            _errorProvider.Clear();
            _errorInValues = false;
            if( !NameIsValid() )
            {
                SetError(_nameTextBox,Strings.NameIsNoUnique );
            }

            ValidateSamplingRateRange();
        }

        /// <summary>
        /// Every validation error goes through here so the flag and the shown error icons stay in
        /// step.
        /// </summary>
        private void SetError( Control control, string errorText )
        {
            _errorProvider.SetError( control, errorText );
            _errorInValues = true;
        }

        /// <summary>
        /// During the OK click this briefly refers to the scratch sensor built for validation.
        /// </summary>
        public ISensor Sensor { get; private set; }

        /// <summary>
        /// Rebuilds the location list for the new type, then re-evaluates whether OK is enabled.
        /// </summary>
        private void _signalTypeComboBox_SelectedIndexChanged(object sender, EventArgs e)
        {
            UpdateSubTypesAutoSource();
            OnTextChanged(sender,e);
        }

        private void _sensorLocationComboBox_SelectedIndexChanged(object sender, EventArgs e)
        {

        }

        /// <summary>
        /// Focus stays in the box until the text parses to a value from 0 to 5 inclusive. For
        /// example, "5.5" gives the range error and "abc" gives InvalidNumber. A valid value clears
        /// every provider error, not just this one.
        /// </summary>
        private void _powerSourceAmplitude_Validating(object sender, CancelEventArgs e)
        {
            e.Cancel = true;
            double result;
            if( double.TryParse( _powerSourceAmplitude.Text,out result ) )
            {
                if( result >= 0 && result <= 5 )
                {
                    e.Cancel = false;
                    _errorProvider.Clear();
                    return;    
                }
                _errorProvider.SetError(_powerSourceAmplitude, Strings.AddEditSensorDialog__powerSourceAmplitude_Validating_Power_source_has_to_within_0_5_µA );
                return;
            }
            _errorProvider.SetError(_powerSourceAmplitude, Strings.InvalidNumber );
        }

        /// <summary>
        /// Auxiliary sensors disable bipolar, DC, power type and amplitude. For a patient sensor,
        /// amplitude also needs a power type other than None.
        /// </summary>
        private void _patientSensorButton_CheckedChanged(object sender, EventArgs e)
        {
            var enabled = _patientSensorButton.Checked;
            _isBipolarCheckBox.Enabled = enabled;
            _requiresDCCheckBox.Enabled = enabled;
            _powerSourceAmplitude.Enabled = enabled && _powerSourceTypeComboBox.SelectedIndex > 0;
            _powerSourceTypeComboBox.Enabled = enabled;
        }

        /// <summary>
        /// Amplitude is enabled for AC or DC and disabled for None; the patient button is not
        /// consulted here.
        /// </summary>
        private void _powerSourceTypeComboBox_SelectedIndexChanged(object sender, EventArgs e)
        {
            _powerSourceAmplitude.Enabled = _powerSourceTypeComboBox.SelectedIndex > 0;
        }
    }
}
