/*
 * Lets a user edit a number format through a format list, a decimal-places spinner and a
 * display-scale list. On load it fills both lists, copies the editor's current NumberFormat into
 * the controls and marks itself loaded. ApplyChanges then writes the controls back and raises the
 * format's property change.
 */
using Lorvitor.ComponentModel;
using System;
using System.Collections.Generic;
using System.Windows.Forms;

namespace BraneRix.DataSpreadSheet
{
    [System.ComponentModel.DesignTimeVisible(false)]
    public partial class SignalGridNumberEditorUI : UserControl
    {
        SignalGridNumberEditor _editor;
        /// <summary>
        /// Set at the end of loading; until then ApplyChanges writes nothing, so default control
        /// values never overwrite the format.
        /// </summary>
        bool _hasLoaded = false;

        public SignalGridNumberEditorUI(SignalGridNumberEditor editor)
        {
            InitializeComponent();
            _editor = editor;
        }

        private void UpdateProperties()
        {
            // The list index is the integer value of the format enum, so the item order added on
            // load must follow that enum.
            _numberFormatComboBox.SelectedIndex = (int)_editor.NumberFormat.NumberFormatter;
            _decimalPlacesNumericUpDown.Value = _editor.NumberFormat.DecimalPlaces;
            _displayScaleComboBox.SelectedItem = _editor.NumberFormat.DisplayScale;
        }

        private void SignalGridColumnEditorUI_Load(object sender, EventArgs e)
        {
            _numberFormatComboBox.SuspendLayout();
            // Populate the list with the NumberFormat names.
            _numberFormatComboBox.Items.Add(Resources.Strings.GeneralFormat);
            _numberFormatComboBox.Items.Add(Resources.Strings.NumberFormat);
            _numberFormatComboBox.Items.Add(Resources.Strings.FixedpointFormat);
            _numberFormatComboBox.Items.Add(Resources.Strings.ScientificFormat);
            _numberFormatComboBox.ResumeLayout();

            // Scales are added in ascending numeric order through the sorted list; two enum names
            // with the same value would make Add throw.
            Array scales = Enum.GetValues(typeof(SIUnit.Scale));
            SortedList<int, object> sortedList = new SortedList<int, object>();
            _displayScaleComboBox.SuspendLayout();
            foreach (object o in scales)
            {
                sortedList.Add((int)o, o);
            }
            foreach (object o in sortedList.Values)
            {
                _displayScaleComboBox.Items.Add(o);
            }
            _displayScaleComboBox.ResumeLayout();

            // Runs only after both lists are filled, since setting the selected index on an empty
            // list throws.
            UpdateProperties();
            _hasLoaded = true;
        }

        internal void ApplyChanges()
        {
            if (_hasLoaded)
            {
                if (_numberFormatComboBox.SelectedIndex >= 0)
                    _editor.NumberFormat.NumberFormatter = (NumberFormat.NumberFormats)_numberFormatComboBox.SelectedIndex;
                _editor.NumberFormat.DecimalPlaces = (int)_decimalPlacesNumericUpDown.Value;
                if (_displayScaleComboBox.SelectedIndex >= 0)
                    _editor.NumberFormat.DisplayScale = (SIUnit.Scale)_displayScaleComboBox.SelectedItem;

                // make sure to notify any listeners
                _editor.NumberFormat.RaisePropertyChanged();
            }
        }

        private void _numberFormatComboBox_SelectedIndexChanged(object sender, EventArgs e)
        {
            // Index 0 is the general format, where the count means significant digits rather than
            // decimal places.
            if (_numberFormatComboBox.SelectedIndex == 0)
            {
                _decimalPlacesLabel.Text = Resources.Strings.SignificantDigits;
            }
            else
            {
                _decimalPlacesLabel.Text = Resources.Strings.DecimalPlaces;
            }
        }
    }
}
