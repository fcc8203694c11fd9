/*
 * Lets the user create or edit a signal template stored in a SettingsProperties object. On Load
 * each named setting is pushed into its control through SetControlValue with a default, and
 * SetMagnitudeValue handles the magnitude list. The OK click validates the numeric boxes and, for
 * a new template, checks that the type name is unused. Only when every check passes does
 * StoreSettings copy control values back under the same keys. Properties exposes the same object
 * that was passed in, and the unit labels beside the axis boxes follow the unit text box.
 */
using System;
using System.Linq;
using System.Windows.Forms;

using Lorvitor.ApplicationModel;
using Lorvitor.CommonStrings;
using Lorvitor.ComponentModel;
using Lorvitor.SystemUtilities;
using BraneRix.UI.Forms.Settings;

namespace BraneRix.UI.Forms.Dialogs
{
    public partial class SignalTemplateDialog : Form
    {
        /// <summary>
        /// Settings object edited in place; Properties returns this same instance.
        /// </summary>
        private readonly SettingsProperties _signalTemplateProperties;
        private readonly bool _isNew;
        /// <summary>
        /// Suggestions for the type box's autocomplete, used only for a new template.
        /// </summary>
        private readonly string[] _mainTypes;
        /// <summary>
        /// Existing template names, checked by SignalTypeIsValid to reject duplicates.
        /// </summary>
        private readonly string[] _templateNames;
        /// <summary>
        /// Passed as the default for both Type and Label on load.
        /// </summary>
        private readonly string _mainType;

        public SignalTemplateDialog(SettingsProperties signalTemplateProperties, 
                                    string mainType, bool isNew, string[] mainTypes, string[] templateNames)
        {
            InitializeComponent();
            _signalTemplateProperties = signalTemplateProperties;
            _isNew = isNew;
            _mainTypes = mainTypes;
            _templateNames = templateNames;
            _mainType = mainType;
        }

        public SettingsProperties Properties
        {
            get { return _signalTemplateProperties; }
        }

        void SignalTemplateDialog_Load(object sender, EventArgs e)
        {
            // Autocomplete from the known main types is set up only when creating a template.
            if (_isNew)
            {
                _signalTypeTextBox.AutoCompleteCustomSource.AddRange(_mainTypes);
                _signalTypeTextBox.AutoCompleteMode = AutoCompleteMode.SuggestAppend;
                _signalTypeTextBox.AutoCompleteSource = AutoCompleteSource.CustomSource;
            }

            // Set controls for setting things
            _signalTemplateProperties.SetControlValue("Type", _mainType, _signalTypeTextBox);
            _signalTemplateProperties.SetControlValue("Label", _mainType, _labelTextyBox);
            _signalTemplateProperties.SetControlValue("Unit", string.Empty, _unitTextBox);

            // NaN is passed as the default for the four axis limits.
            _signalTemplateProperties.SetControlValue("AxisLow", double.NaN, _axisLowTextBox);
            _signalTemplateProperties.SetControlValue("AxisHigh", double.NaN, _axisHighTextBox);
            _signalTemplateProperties.SetControlValue("AxisMin", double.NaN, _axisMinTextBox);
            _signalTemplateProperties.SetControlValue("AxisMax", double.NaN, _axisMaxTextBox);
            _signalTemplateProperties.SetControlValue("AutoMagnitude", true, _autoMagnitudeCheckBox);
            // The magnitude combo box gets SetMagnitudeValue as its setter, with the name of
            // Magnitude.None as the default.
            _signalTemplateProperties.SetControlValue("Magnitude", Magnitude.None.ToString(), _magnitudeComboBox, SetMagnitudeValue);
            _signalTemplateProperties.SetControlValue("AutoDecimals", true, _autoDecimalsCheckBox);
            _signalTemplateProperties.SetControlValue("DecimalsPlaces", 2, _decimalsTextBox);

            // The type can be typed only for a new template; an existing template's type box is
            // disabled.
            _signalTypeTextBox.Enabled = _isNew;

            // Called directly so the four unit labels match the loaded unit even if the unit box
            // raised no TextChanged.
            UpdateUnit();
        }

        /// <summary>
        /// A Magnitude value selects the item at its integer value, and a string selects the first
        /// equal item. Any other type returns false. A string with no matching item still returns
        /// true after selecting index 3.
        /// </summary>
        private bool SetMagnitudeValue(object value, ComboBox comboBox)
        {
            if (value is Magnitude)
            {
                var id = (int)((Magnitude)value);
                comboBox.SelectedIndex = id;

                return true;
            }

            if (!(value is string))
                return false;

            foreach (var t in comboBox.Items)
            {
                if (!t.Equals(value))
                    continue;

                comboBox.SelectedItem = t;
                return true;
            }

            // Ok, some error - set to Strings.Normal
            comboBox.SelectedIndex = 3;

            return true;
        }

        /// <summary>
        /// The selected index is cast straight to Magnitude, so the combo items must follow the
        /// enum's order. With no selection (index -1), it returns Magnitude.None.
        /// </summary>
        private object GetMagnitudeValue(ComboBox comboBox)
        {
            if (comboBox.SelectedIndex < 0)
                return Magnitude.None;

            try
            {
                return (Magnitude)comboBox.SelectedIndex;
            }
            catch {}

            return Magnitude.None;
        }

        /// <summary>
        /// Every field is checked before deciding, so one click marks all invalid boxes at once.
        /// </summary>
        private void _okButton_Click(object sender, EventArgs e)
        {
            var error = false;

            // Empty axis boxes skip parsing entirely and count as valid.
            var emptyAxisLow = string.IsNullOrEmpty(_axisLowTextBox.Text);
            var emptyAxisHigh = string.IsNullOrEmpty(_axisHighTextBox.Text);
            var emptyAxisMin = string.IsNullOrEmpty(_axisMinTextBox.Text);
            var emptyAxisMax = string.IsNullOrEmpty(_axisMaxTextBox.Text);

            // Checking the axis values
            var axisLow = 0.0;
            if (!emptyAxisLow && !_axisLowTextBox.Text.TryParseInvariant(out axisLow))
            {
                _errorProvider.SetError(_axisLowTextBox, Strings.InvalidNumber);
                error = true;
            }

            var axisHigh = 0.0;
            if (!emptyAxisHigh && !_axisHighTextBox.Text.TryParseInvariant(out axisHigh))
            {
                _errorProvider.SetError(_axisHighTextBox, Strings.InvalidNumber);
                error = true;
            }

            double axisMin;
            if (!emptyAxisMin && !_axisMinTextBox.Text.TryParseInvariant(out axisMin))
            {
                _errorProvider.SetError(_axisMinTextBox, Strings.InvalidNumber);
                error = true;
            }

            double axisMax;
            if (!emptyAxisMax && !_axisMaxTextBox.Text.TryParseInvariant(out axisMax))
            {
                _errorProvider.SetError(_axisMaxTextBox, Strings.InvalidNumber);
                error = true;
            }

            int decimalsPlaces;
            // Decimal places must parse with int.TryParse, so unlike the axis boxes an empty box
            // is an error here.
            if (!int.TryParse(_decimalsTextBox.Text, out decimalsPlaces))
            {
                _errorProvider.SetError(_decimalsTextBox, Strings.InvalidNumber);
                error = true;
            }

            // Check signal type is new and valid check
            if (_isNew)
            {
                // A new template's name is assigned only if it doesn't clash with an existing one.
                if (!SignalTypeIsValid())
                {
                    _errorProvider.SetError(_signalTypeTextBox, Strings.SignalTemplateExists);
                    error = true;
                }
                else
                {
                    // Set name!
                    _signalTemplateProperties.Name = _signalTypeTextBox.Text;
                }
            }

            if (error)
            {
                // The OK button's DialogResult is OK, so resetting it to None keeps the form open
                // for corrections, and nothing is stored.
                DialogResult = DialogResult.None;
                return;
            }

            StoreSettings();
        }

        private bool SignalTypeIsValid()
        {
            // Returns true when no existing name equals the typed text, ignoring case under the
            // current culture, so "EEG" clashes with "eeg". An empty name list always passes.
            return _templateNames.All(
                templateName => 
                string.Compare(templateName, _signalTypeTextBox.Text, StringComparison.CurrentCultureIgnoreCase) != 0);
        }

        private void StoreSettings()
        {
            // Writes each control back under the keys used in Load. The three text settings go
            // through GetTextControlValue. The check boxes pass false here where Load passed true.
            _signalTemplateProperties.GetTextControlValue("Type", _signalTypeTextBox);
            _signalTemplateProperties.GetTextControlValue("Label", _labelTextyBox);
            _signalTemplateProperties.GetTextControlValue("Unit", _unitTextBox);

            _signalTemplateProperties.GetControlValue("AxisLow", double.NaN, _axisLowTextBox);
            _signalTemplateProperties.GetControlValue("AxisHigh", double.NaN, _axisHighTextBox);
            _signalTemplateProperties.GetControlValue("AxisMin", double.NaN, _axisMinTextBox);
            _signalTemplateProperties.GetControlValue("AxisMax", double.NaN, _axisMaxTextBox);
            _signalTemplateProperties.GetControlValue("AutoMagnitude", _autoMagnitudeCheckBox, false);
            _signalTemplateProperties.GetControlValue("Magnitude", _magnitudeComboBox, GetMagnitudeValue);
            _signalTemplateProperties.GetControlValue("AutoDecimals", _autoDecimalsCheckBox, false);
            _signalTemplateProperties.GetControlValue("DecimalsPlaces", 2, _decimalsTextBox);
        }

        private void _unitTextBox_TextChanged(object sender, EventArgs e)
        {
            UpdateUnit();
        }

        /// <summary>
        /// Copies the unit text into the four labels in the third column beside the axis boxes.
        /// </summary>
        private void UpdateUnit()
        {
            _unit1Label.Text = _unitTextBox.Text;
            _unit2Label.Text = _unitTextBox.Text;
            _unit3Label.Text = _unitTextBox.Text;
            _unit4Label.Text = _unitTextBox.Text;
        }
    }
}
