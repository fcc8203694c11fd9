/*
 * Edits a HypnogramChartData in place. The Load handler fills a marker group list and the period
 * and display controls from the data. Apply copies the control states back into the same object
 * once the caller's dialog returns OK. Load does nothing without a workspace, and Apply then
 * leaves the marker group and period as saved.
 */
using System;
using SelectPeriod = BraneRix.ComponentModel.ViewModels.SelectPeriod;
using System.Windows.Forms;
using Lorvitor.ApplicationModel;
using Lorvitor.ApplicationModel.ViewModels;

namespace BraneRix.TXReportingSheets.Charts
{
    internal partial class HypnogramEditorForm : Form
    {
        private readonly IWorkspace _workspace;
        /// <summary>
        /// The caller's object, not a copy; Apply writes into it directly and the caller reads it
        /// afterwards.
        /// </summary>
        private readonly HypnogramChartData _data;
        /// <summary>
        /// Set only in FillInSavedValues. Apply reads it only when it has been set, so the saved
        /// period is kept when Load ran without a workspace.
        /// </summary>
        private SelectPeriod _selectedPeriod;

        public HypnogramEditorForm( HypnogramChartData data, IWorkspace workspace )
        {
            _data = data;
            _workspace = workspace;
            InitializeComponent();
        }


        public void Apply()
        {
            if ( _markerGroupListBox.SelectedItem != null )
            {
                _data.MarkerGroup = ((Lorvitor.ComponentModel.IEventGroup)_markerGroupListBox.SelectedItem).Name;
            }

            if ( _selectedPeriod != null )
            {
                // With no active item, or one without a name, the period is saved as an empty
                // string.
                _data.SelectedPeriod = _selectedPeriod.ActiveItem?.Named?.ToString() ?? string.Empty;
            }

            // The check boxes are copied every time, so when Load skipped filling them they pass
            // on their designer-set state.
            _data.ShowXAxis = _showTimeAxis.Checked;
            _data.ShowYAxis = _showValueAxis.Checked;
            _data.ShowYLabel = _showYLabel.Checked;
            _data.ShowTimeGrid = _showTimeGrid.Checked;
            _data.ShowValueGrid = _showValueGrid.Checked;
            _data.DrawBorder = _drawBorder.Checked;
        }

        private void SignalOverviewSubReportEditor_Load( object sender, EventArgs e )
        {
            if ( _workspace != null )
            {
                // PopulateMarkerGroup must run first, since FillInSavedValues selects among the
                // items it adds.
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

            if ( _workspace != null )
            {
                // Only groups with scoring events are listed; with none, the list stays empty and
                // no group gets selected later.
                foreach ( var group in _workspace.Application.Events.Groups )
                {
                    if ( group.HasScoringEvents )
                    {
                        _markerGroupListBox.Items.Add( group );
                    }
                }
            }
            _markerGroupListBox.ResumeLayout();
        }

        private void FillInSavedValues()
        {
            var groupName = _data.MarkerGroup;
            // A group found under the saved name becomes the selection; otherwise the first listed
            // group is chosen when there is one.
            var group = _workspace.Application.Events.Groups[groupName];

            if ( group != null )
            {
                _markerGroupListBox.SelectedItem = group;
            }
            else
            {
                group = _workspace.Application.Events.Groups[ groupName ];
                if ( group != null )
                {
                    _markerGroupListBox.SelectedItem = group;
                }
                else if ( _markerGroupListBox.Items.Count > 0 )
                {
                    _markerGroupListBox.SelectedIndex = 0;
                }
            }

            // A new SelectPeriod is built from the saved period text and handed to the combo;
            // Apply later reads its active item.
            _selectedPeriod = new SelectPeriod( _data.SelectedPeriod );
            _selectPeriodCombo.Initialize( _selectedPeriod );

            _showTimeGrid.Checked = _data.ShowTimeGrid;
            _showValueGrid.Checked = _data.ShowValueGrid;
            _showTimeAxis.Checked = _data.ShowXAxis;
            _showValueAxis.Checked = _data.ShowYAxis;
            _showYLabel.Checked = _data.ShowYLabel;
            _drawBorder.Checked = _data.DrawBorder;
        }
    }
}
