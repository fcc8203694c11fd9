/*
 * Dialog that edits a PositionChartData. On Load the check boxes and period combo are filled from
 * the data object, and Apply copies their states back, including the chosen period's name.
 */
using System;
using SelectPeriod = BraneRix.ComponentModel.ViewModels.SelectPeriod;
using System.Windows.Forms;
using Lorvitor.ApplicationModel.ViewModels;

namespace BraneRix.TXReportingSheets.Charts
{
    internal partial class PositionGraphEditorForm : Form
    {
        private readonly PositionChartData _data;
        private SelectPeriod _selectedPeriod;

        public PositionGraphEditorForm(PositionChartData data)
        {
            _data = data;
            InitializeComponent();
        }

        /// <summary>
        /// Must run after Load, because _selectedPeriod is created in FillInSavedValues.
        /// </summary>
        public void Apply()
        {
            _data.HighlightSupine = _highlightSupinePositionCheckBox.Checked;
            _data.ShowXAxis = _showTimeAxis.Checked;
            _data.ShowYAxis = _showValueAxis.Checked;
            _data.ShowYLabel = _showYLabel.Checked;
            _data.ShowTimeAxisGrid = _showTimeGrid.Checked;
            _data.ShowValueAxisGrid = _showValueAxisGrid.Checked;
            _data.DrawBorder = _drawBorder.Checked;
            // Stores an empty string when there is no active period or it has no name.
            _data.SelectedPeriod = _selectedPeriod.ActiveItem?.Named != null
                ? _selectedPeriod.ActiveItem.Named.ToString()
                : string.Empty;
        }

        private void SignalOverviewSubReportEditor_Load(object sender, EventArgs e)
        {
            FillInSavedValues();
        }

        private void FillInSavedValues()
        {
            _highlightSupinePositionCheckBox.Checked = _data.HighlightSupine;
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
