/*
 * Lets the user edit a PositionChartData: supine highlighting, axis, label, grid and border flags,
 * and the reporting period. FillInSavedValues runs on Load, copies the data into the controls and
 * creates _selectedPeriod, so Apply depends on Load having run first. Apply writes the control
 * states back into the same instance the caller passed in.
 */
using System;
using System.Windows.Forms;
using BraneRix.ComponentModel;
using BraneRix.ComponentModel.ViewModels;

namespace BraneRix.TXReportingSheets
{
    /// <summary>
    ///     This is the editor form to configure how the Position Chart Report is displayed.
    /// </summary>
    internal partial class PositionGraphEditorForm : Form
    {
        private IWorkspace _workspace;
        /// <summary>
        /// Edited in place by Apply.
        /// </summary>
        private readonly PositionChartData _data;
        /// <summary>
        /// Created on Load from the saved period string and shared with the combo, which updates
        /// its ActiveItem.
        /// </summary>
        private SelectPeriod _selectedPeriod;

        public PositionGraphEditorForm(PositionChartData data)
        {
            _data = data;
            InitializeComponent();
        }

        public void Apply()
        {
            _data.AccentSupine = _highlightSupinePositionCheckBox.Checked;
            _data.ShowXAxis = _showTimeAxis.Checked;
            _data.ShowYAxis = _showValueAxis.Checked;
            _data.ShowYLabel = _showYLabel.Checked;

            _data.ShowTimeAxisGrid = _showTimeGrid.Checked;
            _data.ShowValueAxisGrid = this._showValueAxisGrid.Checked;

            _data.DrawBorder = _drawBorder.Checked;
            // When no period is active or it has no Named value, an empty string is stored.
            _data.SelectedPeriod = _selectedPeriod.ActiveItem != null && _selectedPeriod.ActiveItem.Named != null
                                           ? _selectedPeriod.ActiveItem.Named.ToString()
                                           : String.Empty;
        }

        /// <summary>
        /// Only stored and returned; no code in this form reads it.
        /// </summary>
        public IWorkspace Workspace
        {
            get { return _workspace; }
            set { _workspace = value; }
        }

        private void SignalOverviewSubReportEditor_Load(object sender, EventArgs e)
        {
            FillInSavedValues();
        }

        private void FillInSavedValues()
        {
            _highlightSupinePositionCheckBox.Checked = _data.AccentSupine;

            _showTimeGrid.Checked = _data.ShowTimeAxisGrid;
            _showValueAxisGrid.Checked = _data.ShowValueAxisGrid;
            _showTimeAxis.Checked = _data.ShowXAxis;
            _showValueAxis.Checked = _data.ShowYAxis;
            _showYLabel.Checked = _data.ShowYLabel;

            _drawBorder.Checked = _data.DrawBorder;
            _selectedPeriod = new SelectPeriod(_data.SelectedPeriod);
            _selectPeriodCombo.Initialize(_selectedPeriod);
        }
    }
}
