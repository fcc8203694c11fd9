/*
 * A dialog that edits a LineChartData object. On Load, and only when Workspace has been set, it
 * fills the signal-group list from the workspace and copies the saved values into the controls. It
 * then hands a SelectPeriod built from the saved period string to the period combo. Apply copies
 * the control state back into the same LineChartData. Apply reads _selectedPeriod, which is
 * assigned only during that Load path. Changing the group, the colour, auto-scale or either axis
 * text raises DataSourceChanged. The OK button closes the dialog only when both axis texts parse
 * and high is greater than low.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.Linq;
using System.Windows.Forms;
using BraneRix.CommonStrings;
using BraneRix.ComponentModel;
using BraneRix.ComponentModel.ViewModels;

namespace BraneRix.TXReportingSheets
{
	partial class LineChartEditorForm : Form
	{
		private IWorkspace _workspace;
		private LineChartData _data;

		public LineChartEditorForm(LineChartData data)
		{
            _data = data;
            InitializeComponent();

            // The designer leaves the box unchecked, so this assignment fires
            // _autoScaleCheckBox_CheckedChanged and disables both axis text boxes.
            // FillInSavedValues later overwrites it with the saved setting.
            _autoScaleCheckBox.Checked = true;

		}

        public bool CanClose
        {
            get
            {
                return true;
            }
        }

        public bool HasInfo
        {
            get
            {
                return false;
            }
        }

        public int HelpID
        {
            get
            {
                return 0;
            }
        }

        public event EventHandler DataSourceChanged;

        public bool Closing()
        {
            return true;
        }

        /// <summary>
        /// The group name is written only when an item is selected, so an empty list keeps the
        /// previous name. The colour is stored as an HTML string: Color.Black becomes "Black", and
        /// an unnamed RGB 255,0,0 becomes "#FF0000".
        /// </summary>
        public void Apply()
        {
            if (_signalGroupBomboBox.SelectedItem != null)
            {
                _data.InputSignalGroup = ((ISignalGroup)_signalGroupBomboBox.SelectedItem).Name;
            }
            _data.SelectedPeriod = _selectedPeriod.ActiveItem != null && _selectedPeriod.ActiveItem.Named != null ? _selectedPeriod.ActiveItem.Named.ToString() : string.Empty;
            _data.SignalColor = ColorTranslator.ToHtml(_signalColorButton.SelectedColor);
            _data.AutoScale = _autoScaleCheckBox.Checked;
            _data.ShowTimeGrid = _showTimeGrid.Checked;
            _data.ShowValueGrid = _showValueGrid.Checked;
            _data.ShowXAxis = _showTimeAxis.Checked;
            _data.ShowYAxis = _showValueAxis.Checked;
            _data.ShowYLabel = _showValueTitle.Checked;
            _data.DrawBorder = _drawBorder.Checked;

            // Each bound is overwritten only when its text parses with the invariant culture;
            // otherwise the stored value stays. Both bounds are written even when AutoScale is
            // true.
            double value;
            if (Utilities.TryParseInvariant(_valueAxisHighTextBox.Text, out value))
            {
                _data.AxisHigh = value;
            }
            if (Utilities.TryParseInvariant(_valueAxisLowTextBox.Text, out value))
            {
                _data.AxisLow = value;
            }
        }

        public IWorkspace Workspace
        {
            get
            {
                return _workspace;
            }
            set
            {
                _workspace = value;
            }
        }

        /// <summary>
        /// Built from _data.SelectedPeriod in FillInSavedValues and shared with _selectPeriodCombo,
        /// whose ActiveItem Apply reads.
        /// </summary>
        private SelectPeriod _selectedPeriod;

        public void RaiseDataSourceChangedEvent()
        {
            if (DataSourceChanged != null)
            {
                DataSourceChanged(this, EventArgs.Empty);
            }
        }

        /// <summary>
        /// If no workspace is set, nothing is loaded and the controls keep their designer defaults.
        /// Groups must be populated before FillInSavedValues so the saved group can be found among
        /// the items.
        /// </summary>
        private void SignalOverviewSubReportEditor_Load(object sender, EventArgs e)
        {
            if (_workspace != null)
            {
                SuspendLayout();

                PopulateSignalGroups();

                ResumeLayout();

                FillInSavedValues();
                // Runs after FillInSavedValues because _selectedPeriod is created there.
                _selectPeriodCombo.Initialize(_selectedPeriod);

            }
        }

        private void FillInSavedValues()
        {
            string signalGroupName = _data.InputSignalGroup;
            // If no group matches the saved name, the first item is selected instead. That is the
            // alphabetically first by Label, because of the ordering in PopulateSignalGroups.
            ISignalGroup group = _workspace.Application.SignalTypes.Groups.Find(signalGroupName);
            if (group != null)
            {
                _signalGroupBomboBox.SelectedItem = group;
            }
            else if (_signalGroupBomboBox.Items.Count > 0)
            {
                _signalGroupBomboBox.SelectedIndex = 0;
            }

            string colorHtml = _data.SignalColor;
            if (!string.IsNullOrEmpty(colorHtml))
            {
                // Parses the same form Apply writes with ColorTranslator.ToHtml, so a saved value
                // round-trips.
                Color color = ColorTranslator.FromHtml(colorHtml);
                _signalColorButton.SelectedColor = color;
            }
            _selectedPeriod = new SelectPeriod(_data.SelectedPeriod);
            _autoScaleCheckBox.Checked = _data.AutoScale;
            _showValueAxis.Checked = _data.ShowYAxis;
            _showTimeAxis.Checked = _data.ShowXAxis;
            _showTimeGrid.Checked = _data.ShowTimeGrid;
            _showValueGrid.Checked = _data.ShowValueGrid;
            _showValueTitle.Checked = _data.ShowYLabel;
	        _drawBorder.Checked = _data.DrawBorder;

            _autoScaleCheckBox.Checked = _data.AutoScale;
            // Setting Text fires the TextChanged handlers, which raise DataSourceChanged.
            _valueAxisHighTextBox.Text = _data.AxisHigh.ToString();
            _valueAxisLowTextBox.Text = _data.AxisLow.ToString();
        }

        /// <summary>
        /// Adds the ISignalGroup objects themselves, sorted by Label; Apply casts SelectedItem back
        /// and stores its Name.
        /// </summary>
        private void PopulateSignalGroups()
        {
            _signalGroupBomboBox.Items.Clear();
            foreach (var group in _workspace.Application.SignalTypes.Groups.OrderBy(x => x.Label))
            {
                _signalGroupBomboBox.Items.Add(group);
            }

        }

        /// <summary>
        /// Manual bounds are editable only while auto-scale is off.
        /// </summary>
        private void _autoScaleCheckBox_CheckedChanged(object sender, EventArgs e)
        {
            _valueAxisLowTextBox.Enabled = !_autoScaleCheckBox.Checked;
            _valueAxisHighTextBox.Enabled = !_autoScaleCheckBox.Checked;
            RaiseDataSourceChangedEvent();
        }

        private void _valueAxisHighTextBox_Validating(object sender, CancelEventArgs e)
        {
            // Clear removes every error the provider shows, including one on the other axis box.
            // Setting Cancel keeps focus in the box until the text parses.
            _errorProvider.Clear();
            double val;
            if (!Utilities.TryParseInvariant(_valueAxisHighTextBox.Text, out val))
            {
                _errorProvider.SetError(_valueAxisHighTextBox, Strings.InvalidValue);
                e.Cancel = true;
            }
        }

        private void _valueAxisLowTextBox_Validating(object sender, CancelEventArgs e)
        {
            _errorProvider.Clear();
            double val;
            if (!Utilities.TryParseInvariant(_valueAxisLowTextBox.Text, out val))
            {
                _errorProvider.SetError(_valueAxisLowTextBox, Strings.InvalidValue);
                e.Cancel = true;
            }
        }

        private void _signalGroupBomboBox_SelectedIndexChanged(object sender, EventArgs e)
        {
            RaiseDataSourceChangedEvent();
        }

        private void _signalTypeComboBox_SelectedIndexChanged(object sender, EventArgs e)
        {
            RaiseDataSourceChangedEvent();
        }

        private void _graphHeightTextBox_TextChanged(object sender, EventArgs e)
        {
            RaiseDataSourceChangedEvent();
        }

        private void _valueAxisHighTextBox_TextChanged(object sender, EventArgs e)
        {
            RaiseDataSourceChangedEvent();
        }

        private void _valueAxisLowTextBox_TextChanged(object sender, EventArgs e)
        {
            RaiseDataSourceChangedEvent();
        }

        private void _signalColorButton_ColorChanged(object sender, EventArgs e)
        {
            RaiseDataSourceChangedEvent();
        }

        /// <summary>
        /// The designer sets this button's DialogResult to OK, so resetting it to None on failure
        /// keeps the dialog open. For example, high 10 and low 0 close the dialog, while high 5 and
        /// low 5 fail because the comparison is strict. The check runs even with auto-scale on.
        /// </summary>
        private void _okButton_Click(object sender, EventArgs e)
        {
            double low = double.NaN;
            double high = double.NaN;
            if (Utilities.TryParseInvariant(_valueAxisHighTextBox.Text, out high) &&
                Utilities.TryParseInvariant(_valueAxisLowTextBox.Text, out low) &&
                high > low)
            {
                this.DialogResult = DialogResult.OK;
                Close();
            }
            else
            {
                this.DialogResult = DialogResult.None;
                MessageBox.Show(this, Strings.LowHighCondition, Strings.InvalidValue, MessageBoxButtons.OK, MessageBoxIcon.Warning);
            }
        }
	}
}
