/*
 * Settings panel that chooses which markers a table report part lists: valid markers, available
 * markers, or only those in one chosen marker group. The choices live in a PropertyBag that the
 * host reads and replaces through DataSource. Load fills the group list from the workspace and
 * then restores the saved values, and Apply writes the current choices back under the Schema keys.
 * Each radio button change or group selection raises DataSourceChanged.
 */
using System;
using System.ComponentModel;
using System.Windows.Forms;

using Lorvitor.ComponentModel;
using Lorvitor.ApplicationModel;
using Lorvitor.ComponentModel.UI;

namespace BraneRix.ReportingSheets
{
    /// <summary>
    /// Editor for selecting markers and events per condition.
    /// </summary>
    public partial class MarkerTableSubReportEditor : UserControl, ITaskControl, ITaskPaneActions
    {
        /// <summary>
        /// Keys for the settings in the property bag. Apply writes and FillInSavedValues reads
        /// these same keys, so renaming one stops saved settings from being restored.
        /// </summary>
        public class Schema
        {
            public const string MarkerGroup = "MarkerGroup";

            public const string MarkerFilterType = "MarkerFilterType";
        }
        
        /// <summary>
        /// Starts as an empty bag, so Apply and FillInSavedValues still work if the host never
        /// assigns DataSource.
        /// </summary>
        PropertyBag _properties = new PropertyBag();
        IWorkspace _workspace;

        public MarkerTableSubReportEditor()
        {
            InitializeComponent();
        }

        #region ITaskControl Members

        /// <inheritdoc/>
        public bool CanClose
        {
            get { return true; }
        }

        /// <inheritdoc/>
        public bool HasInfo
        {
            get { return false; }
        }

        /// <inheritdoc/>
        public int HelpID
        {
            get { return 0; }
        }

        /// <inheritdoc/>
        public bool ShowNumber
        {
            get { return true; }
        }

        /// <inheritdoc/>
        public bool CanCollapse
        {
            get { return true; }
        }
        
        /// <inheritdoc/>
        public event EventHandler DataSourceChanged;

        #endregion ITaskControl Members


        #region ITaskPaneControl Members

        bool ITaskControl.Closing()
        {
            return true;
        }

        void ITaskControl.Apply()
        {
            // Filter codes are 0 for valid markers, 1 for available markers and 2 for markers in
            // the selected group. The result is also 0 when neither of the other two buttons is
            // checked.
            int markerFilter = 0;

            if (this._viewAvailableMarkersButton.Checked)
            {
                markerFilter = 1;
            }
            else if (this._viewMarkersInGroupButton.Checked)
            {
                markerFilter = 2;
            }

            this._properties[Schema.MarkerFilterType] = markerFilter;

            // The group's name is stored, not the group object. When nothing is selected, the name
            // saved earlier stays in the bag.
            if(this._markerGroups.SelectedItem != null && this._markerGroups.SelectedItem is IEventGroup)
            {
                this._properties[Schema.MarkerGroup] = ((IEventGroup)this._markerGroups.SelectedItem).Name;
            }
        }
        #endregion ITaskPaneControl Members

        #region ITaskControl Members

        /// <inheritdoc/>
        public object DataSource
        {
            get { return this._properties; }
            set
            {
                // Any value that is not a PropertyBag, null included, is ignored and the current
                // bag is kept.
                if (value is PropertyBag)
                {
                    _properties = value as PropertyBag;
                }
            }
        }

        /// <inheritdoc/>
        public IWorkspace Workspace
        {
            get { return this._workspace; }
            set
            {
                _workspace = value;
            }
        }
        #endregion ITaskControl Members
        
        public void RaiseDataSourceChangedEvent()
        {
            if (DataSourceChanged != null)
                DataSourceChanged(this, EventArgs.Empty);
        }

        private void SignalOverviewSubReportEditor_Load(object sender, EventArgs e)
        {
            if (_workspace != null)
            {
                SuspendLayout();

                // The groups must be in the list before FillInSavedValues runs, because it selects
                // the saved group from these items.
                PopulateMarkerGroups();

                ResumeLayout();

                FillInSavedValues();
            }
        }

        private void PopulateMarkerGroups()
        {
            this._markerGroups.Items.Clear();

            if (this._workspace != null)
            {
                foreach (IEventGroup group in this._workspace.Application.Events.Groups)
                {
                    // The items are the group objects themselves, so Apply can cast SelectedItem
                    // back to IEventGroup.
                    this._markerGroups.Items.Add(group);
                }
            }
        }

        private void FillInSavedValues()
        {
            string savedGroupName = string.Empty;

            if(this._properties.ValueExists(Schema.MarkerGroup, typeof(string)))
            {
                savedGroupName = (string)this._properties[Schema.MarkerGroup];
            }
            // If no group is found for the saved name, the first listed group is selected instead,
            // or none if the list is empty.
            IEventGroup group = this._workspace.Application.Events.Groups[savedGroupName];

            if(group != null)
            {
                this._markerGroups.SelectedItem = group;
            }
            else if(this._markerGroups.Items.Count > 0)
            {
                this._markerGroups.SelectedIndex = 0;
            }

            int savedFilter = 0;

            if (this._properties.ValueExists(Schema.MarkerFilterType, typeof(int)))
            {
                savedFilter = (int)this._properties[Schema.MarkerFilterType];
            }
            // A saved code of 0, 1 or 2 checks exactly one button; a saved 2, for example, checks
            // only the group button. Setting Checked fires the CheckedChanged handlers, which
            // raise DataSourceChanged.
            this._viewValidMarkersButton.Checked = savedFilter == 0;
            this._viewAvailableMarkersButton.Checked = savedFilter == 1;
            this._viewMarkersInGroupButton.Checked = savedFilter == 2;
        }

        private void _viewMarkersInGroupButton_CheckedChanged(object sender, EventArgs e)
        {
            // The group list can be used only while the group filter is chosen.
            this._markerGroups.Enabled = this._viewMarkersInGroupButton.Checked;

            this.RaiseDataSourceChangedEvent();
        }

        private void _viewValidMarkersButton_CheckedChanged(object sender, EventArgs e)
        {
            RaiseDataSourceChangedEvent();
        }

        private void _viewAvailableMarkersButton_CheckedChanged(object sender, EventArgs e)
        {
            RaiseDataSourceChangedEvent();
        }

        private void _markerGroups_SelectedIndexChanged(object sender, EventArgs e)
        {
            this.RaiseDataSourceChangedEvent();
        }
    }
}
