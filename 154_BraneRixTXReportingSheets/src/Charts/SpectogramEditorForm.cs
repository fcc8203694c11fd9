/*
 * Dialog for editing SpectrogramChartData. The constructor fills the color-scheme list from
 * ColorMap.PeriodogramMaps. The Load handler copies the stored settings into the controls and
 * creates the period selection, and Apply copies the controls back into the same data object.
 * Apply uses the period selection created during Load, so the form must have loaded before Apply
 * is called.
 */
#region using

using System;
using SelectPeriod = BraneRix.ComponentModel.ViewModels.SelectPeriod;
using System.Windows.Forms;

using Lorvitor.CommonStrings;
using Lorvitor.ApplicationModel;
using Lorvitor.ApplicationModel.ViewModels;

#endregion

namespace BraneRix.TXReportingSheets.Charts
{
    internal partial class SpectogramEditorForm : Form
    {
        #region Fields

        private readonly SpectrogramChartData _data;
        private SelectPeriod _selectedPeriod;

        #endregion

        #region Constructor

        public SpectogramEditorForm(SpectrogramChartData data)
        {
            _data = data;
            InitializeComponent();


            foreach (var map in ColorMap.PeriodogramMaps)
            {
                _coloeShemeCombo.Items.Add(map.Label);
            }
        }

        public void Apply()
        {
            // With no named item selected, the period is stored as an empty string.
            _data.SelectedPeriod = _selectedPeriod.ActiveItem?.Named != null ? _selectedPeriod.ActiveItem.Named.ToString() : string.Empty;
            _data.ShowXAxis = _showTimeAxis.Checked;
            _data.ShowYAxis = _showValueAxis.Checked;
            _data.ShowYLabel = _showYLabel.Checked;
            _data.DrawBorder = _drawBorder.Checked;
            _data.DrawContentLabel = _showContentLabelCheckBox.Checked;

            // With nothing selected, for example when the saved label is not in the list, the
            // stored color map label is kept.
            if (_coloeShemeCombo.SelectedItem != null)
            {
                _data.ColorMapLabel = _coloeShemeCombo.SelectedItem.ToString();
            }
        }
        #endregion

        private void SignalOverviewSubReportEditor_Load(object sender, EventArgs e)
        {
            FillInSavedValues();
        }

        private void FillInSavedValues()
        {
            _showTimeAxis.Checked = _data.ShowXAxis;
            _showValueAxis.Checked = _data.ShowYAxis;
            _showYLabel.Checked = _data.ShowYLabel;
            _drawBorder.Checked = _data.DrawBorder;
            _showContentLabelCheckBox.Checked = _data.DrawContentLabel;

            // Only an exact label match selects an entry; otherwise the combo stays unselected.
            foreach (var map in ColorMap.PeriodogramMaps)
            {
                if (map.Label == _data.ColorMapLabel)
                {
                    _coloeShemeCombo.SelectedItem = map.Label;
                    break;
                }
            }

            _selectedPeriod = new SelectPeriod(_data.SelectedPeriod);
            _selectPeriodCombo.Initialize(_selectedPeriod);
        }
    }
}
