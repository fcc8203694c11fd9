/*
 * Two-way form for a number format. On Load it fills the format combo with four entries and the
 * scale combo with every Scale value in ascending numeric order, then copies the editor's current
 * format into the controls. ApplyChanges later copies the controls back into that same format
 * object and raises its change notification. It does nothing until Load has run.
 */
using System;
using System.Collections.Generic;
using System.Windows.Forms;
using Lorvitor.ComponentModel;
using static Lorvitor.ComponentModel.SIUnit;

namespace BraneRix.MarkerGridSheet.Formats
{
    public partial class MarkerNumberFormatUI : UserControl
    {
        private readonly MarkerNumberFormatEditor _editor;
        /// <summary>
        /// False until Load has filled the lists; it guards ApplyChanges so empty, unselected
        /// controls never overwrite the format.
        /// </summary>
        private bool _hasLoaded;

        public MarkerNumberFormatUI(MarkerNumberFormatEditor editor)
        {
            InitializeComponent();
            _editor = editor;
        }

        internal void ApplyChanges()
        {
            if (!_hasLoaded)
            {
                return;
            }

            if (_numberFormatComboBox.SelectedIndex >= 0)
            {
                // The combo position is cast straight to the enum, so the order of the items added
                // in Load must match the NumberFormats order.
                _editor.NumberFormat.NumberFormatter = (MarkerNumberFormat.NumberFormats)_numberFormatComboBox.SelectedIndex;
            }

            _editor.NumberFormat.DecimalPlaces = (int)_decimalPlacesNumericUpDown.Value;

            if (_displayScaleComboBox.SelectedIndex >= 0)
            {
                _editor.NumberFormat.DisplayScale = (Scale)_displayScaleComboBox.SelectedItem;
            }

            _editor.NumberFormat.RaisePropertyChanged();
        }

        private void UpdateProperties()
        {
            _numberFormatComboBox.SelectedIndex = (int)_editor.NumberFormat.NumberFormatter;
            _decimalPlacesNumericUpDown.Value = _editor.NumberFormat.DecimalPlaces;
            // Selecting by the boxed enum works because Load added the boxed values themselves as
            // items.
            _displayScaleComboBox.SelectedItem = _editor.NumberFormat.DisplayScale;
        }

        private void MarkerIdentityFormatUI_Load(object sender, EventArgs e)
        {
            _numberFormatComboBox.SuspendLayout();
            _numberFormatComboBox.Items.Add(Resources.Strings.GeneralFormat);
            _numberFormatComboBox.Items.Add(Resources.Strings.NumberFormat);
            _numberFormatComboBox.Items.Add(Resources.Strings.FixedpointFormat);
            _numberFormatComboBox.Items.Add(Resources.Strings.ScientificFormat);
            _numberFormatComboBox.ResumeLayout();

            Array scaleIndices = Enum.GetValues(typeof (Scale));

            // Keyed by each value's integer, so the combo lists scales in ascending signed order
            // whatever order Enum.GetValues returns; two enum names sharing one value would make
            // Add throw.
            SortedList<int, object> scaleList = new SortedList<int, object>();

            _displayScaleComboBox.SuspendLayout();
            foreach (object scaleIndex in scaleIndices)
            {
                scaleList.Add((int)scaleIndex, scaleIndex);
            }
            foreach (object o in scaleList.Values)
            {
                _displayScaleComboBox.Items.Add(o);
            }
            _displayScaleComboBox.ResumeLayout();
            UpdateProperties();
            _hasLoaded = true;
        }
    }
}
