/*
 * Edits a LineChartData object through a modal dialog. On Load the form copies the stored settings
 * into its controls, and Apply later writes the control states back into the same object. Most
 * change handlers raise DataSourceChanged, so a listener can redraw while the dialog is open.
 * Apply relies on _selectedPeriod, which Load creates only when a workspace was given.
 */
using System;
using SelectPeriod = BraneRix.ComponentModel.ViewModels.SelectPeriod;
using System.ComponentModel;
using System.Drawing;
using System.Linq;
using System.Windows.Forms;
using Lorvitor;
using Lorvitor.ApplicationModel;
using Lorvitor.ComponentModel;
using Lorvitor.CommonStrings;
using Lorvitor.SystemUI;
using Lorvitor.ApplicationModel.ViewModels;

namespace BraneRix.TXReportingSheets.Charts
{
    internal partial class LineChartEditorForm : Form
    {
        #region Private Fields

        private readonly IWorkspace _workspace;
        private readonly LineChartData _data;
        /// <summary>
        /// Created from the saved period text in FillInSavedValues and passed to
        /// _selectPeriodCombo.Initialize; Apply reads its ActiveItem, so it stays null until Load
        /// has run with a workspace.
        /// </summary>
        private SelectPeriod _selectedPeriod;

        #endregion

        #region Constructors

        public LineChartEditorForm(LineChartData data, IWorkspace workspace)
        {
            _data = data;
            _workspace = workspace;
            InitializeComponent();
            // The designer leaves the box unchecked, so setting it here fires
            // _autoScaleCheckBox_CheckedChanged, which disables both axis limit boxes.
            _autoScaleCheckBox.Checked = true;
        }

        #endregion

        public event EventHandler DataSourceChanged;

        /// <summary>
        /// Copies each control state into _data. The signal group is overwritten only when an item
        /// is selected, and each axis limit only when its text parses as an invariant-culture
        /// double, so unparseable text keeps the previous limit.
        /// </summary>
        public void Apply()
        {
            if (_signalGroupBomboBox.SelectedItem != null)
            {
                _data.InputSignalGroup = ((ISignalGroup)_signalGroupBomboBox.SelectedItem).Name;
            }
            // Stores the period's Named value as text, or an empty string when there is no active
            // item or name.
            _data.SelectedPeriod = _selectedPeriod.ActiveItem != null && _selectedPeriod.ActiveItem.Named != null ? _selectedPeriod.ActiveItem.Named.ToString() : string.Empty;
            // Colors are kept as HTML strings, e.g. Color.Black becomes "Black"; FillInSavedValues
            // reverses this with ColorTranslator.FromHtml.
            _data.SignalColor = ColorTranslator.ToHtml(_signalColorButton.SelectedColor);
            _data.AutoScale = _autoScaleCheckBox.Checked;
            _data.ShowTimeGrid = _showTimeGrid.Checked;
            _data.ShowValueGrid = _showValueGrid.Checked;
            _data.ShowXAxis = _showTimeAxis.Checked;
            _data.ShowYAxis = _showValueAxis.Checked;
            _data.ShowYLabel = _showValueTitle.Checked;
            _data.DrawBorder = _drawBorder.Checked;

            double highValue;
            if (Lorvitor.SystemUtilities.DoubleUtils.TryParseInvariant(_valueAxisHighTextBox.Text, out highValue))
            {
                _data.AxisHigh = highValue;
            }
            double lowValue;
            if (Lorvitor.SystemUtilities.DoubleUtils.TryParseInvariant(_valueAxisLowTextBox.Text, out lowValue))
            {
                _data.AxisLow = lowValue;
            }
        }

        public void RaiseDataSourceChangedEvent()
        {
            if (DataSourceChanged != null)
            {
                DataSourceChanged(this, EventArgs.Empty);
            }
        }

        #region Event Handlers

        /// <summary>
        /// Does nothing without a workspace. Groups must be listed before FillInSavedValues selects
        /// one, and the period combo comes last because FillInSavedValues creates _selectedPeriod.
        /// </summary>
        private void SignalOverviewSubReportEditor_Load(object sender, EventArgs e)
        {
            if (_workspace != null)
            {
                SuspendLayout();
                PopulateSignalGroups();
                ResumeLayout();
                FillInSavedValues();
                _selectPeriodCombo.Initialize(_selectedPeriod);
            }
        }

        /// <summary>
        /// Selects the saved group, or the first listed group when Find returns null and the list
        /// is not empty. Setting the check boxes also runs their change handlers, so the auto scale
        /// box re-enables or disables the limit boxes.
        /// </summary>
        private void FillInSavedValues()
        {
            string signalGroupName = _data.InputSignalGroup;

            ISignalGroup signalGroup = _workspace.Application.SignalTypes.Groups.Find(signalGroupName);
            if (signalGroup != null)
            {
                _signalGroupBomboBox.SelectedItem = signalGroup;
            } 
            else if (_signalGroupBomboBox.Items.Count > 0)
            {
                _signalGroupBomboBox.SelectedIndex = 0;
            }

            // An empty saved color leaves the designer default of black.
            string colorName = _data.SignalColor;
            if (!string.IsNullOrEmpty(colorName))
            {
                Color color = ColorTranslator.FromHtml(colorName);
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
            _valueAxisHighTextBox.Text = _data.AxisHigh.ToString();
            _valueAxisLowTextBox.Text = _data.AxisLow.ToString();
        }

        /// <summary>
        /// Lists the application's signal groups sorted by Label; FillInSavedValues then selects
        /// among these same objects.
        /// </summary>
        private void PopulateSignalGroups()
        {
            _signalGroupBomboBox.Items.Clear();
            foreach (ISignalGroup signalGroup in _workspace.Application.SignalTypes.Groups.OrderBy(x => x.Label))
            {
                _signalGroupBomboBox.Items.Add(signalGroup);
            }
        }

        /// <summary>
        /// Limits can be typed only while auto scaling is off.
        /// </summary>
        private void _autoScaleCheckBox_CheckedChanged(object sender, EventArgs e)
        {
            _valueAxisLowTextBox.Enabled = !_autoScaleCheckBox.Checked;
            _valueAxisHighTextBox.Enabled = !_autoScaleCheckBox.Checked;
            RaiseDataSourceChangedEvent();
        }

        /// <summary>
        /// Keeps focus in the box while its text is not an invariant-culture double. Clear removes
        /// every error the provider shows, including one set by the other limit box.
        /// </summary>
        private void _valueAxisHighTextBox_Validating(object sender, CancelEventArgs e)
        {
            _errorProvider.Clear();
            double value;
            if (!Lorvitor.SystemUtilities.DoubleUtils.TryParseInvariant(_valueAxisHighTextBox.Text, out value))
            {
                _errorProvider.SetError(_valueAxisHighTextBox, Strings.InvalidValue);
                e.Cancel = true;
            }
        }

        private void _valueAxisLowTextBox_Validating(object sender, CancelEventArgs e)
        {
            _errorProvider.Clear();
            double value;
            if (!Lorvitor.SystemUtilities.DoubleUtils.TryParseInvariant(_valueAxisLowTextBox.Text, out value))
            {
                _errorProvider.SetError(_valueAxisLowTextBox, Strings.InvalidValue);
                e.Cancel = true;
            }
        }

        private void _signalGroupBomboBox_SelectedIndexChanged(object sender, EventArgs e)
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
        /// The OK button already carries DialogResult.OK. This handler accepts only when both
        /// limits parse and high is strictly greater than low; otherwise it sets DialogResult.None
        /// so the dialog stays open. High 10 with low 10 is rejected. The check runs even when auto
        /// scale has disabled the limit boxes.
        /// </summary>
        private void _okButton_Click(object sender, EventArgs e)
        {
            double lowValue;
            double highValue;
            if (Lorvitor.SystemUtilities.DoubleUtils.TryParseInvariant(_valueAxisHighTextBox.Text, out highValue) && Lorvitor.SystemUtilities.DoubleUtils.TryParseInvariant(_valueAxisLowTextBox.Text, out lowValue))
            {
                if (highValue > lowValue)
                {
                    DialogResult = DialogResult.OK;
                    Close();
                    return;
                }
            }
            DialogResult = DialogResult.None;
            MessageBoxEx.Show(this, Strings.LowHighCondition, Strings.InvalidValue, MessageBoxButtons.OK, MessageBoxIcon.Exclamation);

        }

        #endregion

    }
}
