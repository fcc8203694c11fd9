/*
 * Dialog that edits a HypnogramChartData object in place. On Load, when a workspace has been
 * assigned, it lists the event groups that have scoring events and copies the saved settings into
 * the controls. Apply later writes the controls back into the same object, which the caller then
 * reads.
 */
using System;
using System.Windows.Forms;
using BraneRix.CommonStrings;
using BraneRix.ComponentModel;
using BraneRix.ComponentModel.ViewModels;
using BraneRix.UI.Forms;

namespace BraneRix.TXReportingSheets
{
    internal partial class HypnogramEditorForm : Form
    {
        private IWorkspace _workspace;
        private HypnogramChartData _data;
        private SelectPeriod _selectedPeriod;

        public HypnogramEditorForm(HypnogramChartData data)
        {
            _data = data;
            InitializeComponent();
        }

        /// <summary>
        /// Apply relies on the Load handler having run with a workspace, since _selectedPeriod is
        /// created only in FillInSavedValues. MarkerGroup is overwritten only when a group is
        /// selected; otherwise the previous name is kept.
        /// </summary>
        public void Apply()
        {
            if (_markerGroupListBox.SelectedItem != null)
            {
                _data.MarkerGroup = ((IEventGroup) _markerGroupListBox.SelectedItem).Name;
            }

            // A named period is stored as its string form; anything else stores an empty value,
            // which the chart code reads as the workspace's active period.
            _data.SelectedPeriod = _selectedPeriod.ActiveItem != null && _selectedPeriod.ActiveItem.Named != null
                                       ? _selectedPeriod.ActiveItem.Named.ToString()
                                       : String.Empty;

            // The time-axis and value-axis boxes map to the x-axis and y-axis flags.
            _data.ShowXAxis = _showTimeAxis.Checked;
            _data.ShowYAxis = _showValueAxis.Checked;
            _data.ShowYLabel = _showYLabel.Checked;
            _data.ShowTimeGrid = _showTimeGrid.Checked;
            _data.ShowValueGrid = _showValueGrid.Checked;
            _data.DrawBorder = _drawBorder.Checked;
        }

        public IWorkspace Workspace
        {
            get { return _workspace; }
            set { _workspace = value; }
        }

        private void SignalOverviewSubReportEditor_Load(object sender, EventArgs e)
        {
            if (_workspace != null)
            {
                // Groups are listed before the saved values are applied, because the saved group
                // can only be selected once it is among the combo items.
                SuspendLayout();
                PopulateMarkerGroup();
                FillInSavedValues();
                ResumeLayout();
            }
        }

        private void PopulateMarkerGroup()
        {
            _markerGroupListBox.SuspendLayout();
            _markerGroupListBox.Items.Clear();
            if (_workspace != null)
            {
                foreach (IEventGroup eventGroup in _workspace.Application.Events.Groups)
                {
                    if (eventGroup.HasScoringEvents)
                    {
                        _markerGroupListBox.Items.Add(eventGroup);
                    }
                }
            }

            _markerGroupListBox.ResumeLayout();
        }

        private void FillInSavedValues()
        {
            string markerGroup = _data.MarkerGroup;
            // Groups are looked up by the saved name. If none matches, the first listed group is
            // selected when the list is not empty, so a saved name that no longer exists falls
            // back to the first scoring group.
            IEventGroup group = _workspace.Application.Events.Groups[markerGroup];
            if (group != null)
            {
                _markerGroupListBox.SelectedItem = group;
            }
            else
            {
                group = _workspace.Application.Events.Groups[markerGroup];
                if (group != null)
                {
                    _markerGroupListBox.SelectedItem = group;
                }
                else if (_markerGroupListBox.Items.Count > 0)
                {
                    _markerGroupListBox.SelectedIndex = 0;
                }
            }
            
            // The period selection model is built from the saved string and handed to the combo;
            // Apply later reads its ActiveItem.
            _selectedPeriod = new SelectPeriod(_data.SelectedPeriod);
            _selectPeriodCombo.Initialize(_selectedPeriod);

            _showTimeGrid.Checked = _data.ShowTimeGrid;
            _showValueGrid.Checked = _data.ShowValueGrid;
            _showTimeAxis.Checked = _data.ShowXAxis;
            _showValueAxis.Checked = _data.ShowYAxis;
            _showYLabel.Checked = _data.ShowYLabel;
            _drawBorder.Checked = _data.DrawBorder;
        }
    }
}
