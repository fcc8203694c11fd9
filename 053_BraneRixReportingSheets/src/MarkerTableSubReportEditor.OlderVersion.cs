/*
 * Holds the marker selection for a table sub-report in a PropertyBag that the host reads and
 * replaces through DataSource. When the control loads with a workspace set, the combo box is
 * filled with the workspace's marker groups, and the radio buttons and group are set from the bag.
 * Apply stores the chosen plot type and group name back into it. Control changes raise
 * DataSourceChanged, while the bag itself is updated only by Apply.
 */
using System;
using System.ComponentModel;
using BraneRix.ComponentModel;
using System.Windows.Forms;
using BraneRix.ReportEngine;

namespace BraneRix.ReportingSheets
{
    public class MarkerTableSubReportEditor : UserControl, ITaskControl, ITaskPaneActions
    {
        /// <summary>
        /// Must be set before the control loads; without it, Load skips both filling the groups and
        /// reading the bag.
        /// </summary>
        private IWorkspace workspace;
        /// <summary>
        /// Created empty in the constructor and replaceable through DataSource before Load.
        /// </summary>
        private PropertyBag dataBag;

        public MarkerTableSubReportEditor()
        {
            dataBag = new PropertyBag();
            InitializeComponent();           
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

        bool ITaskControl.Closing()
        {
            return true;
        }

        /// <summary>
        /// Plot type codes are 0 for selected markers (also the fallback), 1 for all markers and 2
        /// for a marker type group.
        /// </summary>
        void ITaskControl.Apply()
        {
            int plotType = 0;
            if (radioButtonAllMarkers.Checked)
            {
                plotType = 1;
            }
            else if (radioButtonMarkerTypeGroup.Checked)
            {
                plotType = 2;
            }
            dataBag[BuildInTableElmentsProperties.PlotType] = plotType;

            // Skipped when nothing is selected, so GroupName then keeps whatever value the bag
            // already had.
            if (comboBoxGroups.SelectedItem != null && comboBoxGroups.SelectedItem is IMarkerGroup)
            {
                dataBag[BuildInTableElmentsProperties.GroupName] = ((IMarkerGroup)comboBoxGroups.SelectedItem).Name;
            }
        }

        public object DataSource
        {
            get
            {
                return dataBag;
            }
            set
            {
                // A null or non-PropertyBag value leaves the current bag in place.
                if (value is PropertyBag)
                {
                    this.dataBag = value as PropertyBag;
                }
            }
        }

        public IWorkspace Workspace
        {
            set
            {
                 this.workspace = value;
            }
            get
            {
                return this.workspace;
            }
        }

        public void RaiseDataSourceChangedEvent()
        {
            // Guards against raising the event when no handler is attached.
            if (this.DataSourceChanged != null)
            {
                this.DataSourceChanged(this, EventArgs.Empty);
            }
        }

        private void MarkerGroupsEditor_Load(object sender, EventArgs e)
        {
            if(this.workspace != null)
            {
                // ReloadGroups has to run first, because LoadDataBag picks its selection from the
                // combo box items.
                this.SuspendLayout();
                ReloadGroups();
                this.ResumeLayout();
                LoadDataBag();
            }
        }

        /// <summary>
        /// Clearing first lets the method run repeatedly without duplicating entries. Each item is
        /// the IMarkerGroup object itself, and Apply reads its Name.
        /// </summary>
        private void ReloadGroups()
        {
            comboBoxGroups.Items.Clear();
            if (this.workspace != null)
            {
                foreach (IMarkerGroup group in workspace.Application.MarkerTypes.Groups)
                {
                    comboBoxGroups.Items.Add(group);
                }
            }
        }


        /// <summary>
        /// Not null-safe for workspace; it is reached only through the Load handler, which checks
        /// it.
        /// </summary>
        private void LoadDataBag()
        {
            string groupName = string.Empty;
            if (dataBag.ValueExists(BuildInTableElmentsProperties.GroupName, typeof(string)))
            {
                groupName = (string)dataBag[BuildInTableElmentsProperties.GroupName];
            }
            // If the stored name is missing or unknown and the lookup gives null, the first group
            // is chosen when the list isn't empty. Apply then stores that group's name.
            IMarkerGroup g = workspace.Application.MarkerTypes.FindGroup(groupName);
            if (g != null)
            {
                comboBoxGroups.SelectedItem = g;
            }
            else if (comboBoxGroups.Items.Count > 0)
            {
                comboBoxGroups.SelectedIndex = 0;     
            }


            // A stored PlotType of 1, for example, checks only All markers, while a missing or
            // non-int value selects Selected markers. These assignments fire the CheckedChanged
            // handlers when a button's state changes.
            int plotType = 0;
            if (dataBag.ValueExists(BuildInTableElmentsProperties.PlotType, typeof(int)))
            {
                plotType = (int)dataBag[BuildInTableElmentsProperties.PlotType];
            }
            radioButtonSelectedMarkers.Checked = plotType == 0;
            radioButtonAllMarkers.Checked = plotType == 1;
            radioButtonMarkerTypeGroup.Checked = plotType == 2;
        }


        private void radioButtonMarkerTypeGroup_CheckedChanged(object sender, EventArgs e)
        {
            // Keeps the combo box enabled only while the group option is checked.
            comboBoxGroups.Enabled = radioButtonMarkerTypeGroup.Checked;
            RaiseDataSourceChangedEvent();
        }

        private void radioButtonSelectedMarkers_CheckedChanged(object sender, EventArgs e)
        {
            RaiseDataSourceChangedEvent();
        }

        private void radioButtonAllMarkers_CheckedChanged(object sender, EventArgs e)
        {
            RaiseDataSourceChangedEvent();
        }


        private void comboBoxGroups_SelectedIndexChanged(object sender, EventArgs e)
        {
            RaiseDataSourceChangedEvent();
        }

        /// <summary>
        /// Clean up any resources being used.
        /// </summary>
        /// <param name="disposing">true if managed resources should be disposed; otherwise, false.</param>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }

            base.Dispose(disposing);

        }

        private System.ComponentModel.IContainer components = null;
        private ComboBox comboBoxGroups;
        private RadioButton radioButtonMarkerTypeGroup;
        private RadioButton radioButtonAllMarkers;
        private RadioButton radioButtonSelectedMarkers;
        private FlowLayoutPanel flowLayoutPanel1;

        /// <summary>
        /// Creates the radio buttons and group combo box, places them in a flow panel with breaks
        /// after the first two buttons, hooks up the handlers above, and applies the localized
        /// resources.
        /// </summary>
        private void InitializeComponent()
        {
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(MarkerPlotSubReportEditor));
            this.radioButtonSelectedMarkers = new System.Windows.Forms.RadioButton();
            this.radioButtonAllMarkers = new System.Windows.Forms.RadioButton();
            this.radioButtonMarkerTypeGroup = new System.Windows.Forms.RadioButton();
            this.comboBoxGroups = new System.Windows.Forms.ComboBox();
            this.flowLayoutPanel1 = new System.Windows.Forms.FlowLayoutPanel();
            this.flowLayoutPanel1.SuspendLayout();
            this.SuspendLayout();
            resources.ApplyResources(this.radioButtonSelectedMarkers, "radioButtonSelectedMarkers");
            this.flowLayoutPanel1.SetFlowBreak(this.radioButtonSelectedMarkers, true);
            this.radioButtonSelectedMarkers.Name = "radioButtonSelectedMarkers";
            this.radioButtonSelectedMarkers.TabStop = true;
            this.radioButtonSelectedMarkers.UseVisualStyleBackColor = true;
            this.radioButtonSelectedMarkers.CheckedChanged += new System.EventHandler(this.radioButtonSelectedMarkers_CheckedChanged);
            resources.ApplyResources(this.radioButtonAllMarkers, "radioButtonAllMarkers");
            this.flowLayoutPanel1.SetFlowBreak(this.radioButtonAllMarkers, true);
            this.radioButtonAllMarkers.Name = "radioButtonAllMarkers";
            this.radioButtonAllMarkers.TabStop = true;
            this.radioButtonAllMarkers.UseVisualStyleBackColor = true;
            this.radioButtonAllMarkers.CheckedChanged += new System.EventHandler(this.radioButtonAllMarkers_CheckedChanged);
            resources.ApplyResources(this.radioButtonMarkerTypeGroup, "radioButtonMarkerTypeGroup");
            this.radioButtonMarkerTypeGroup.Name = "radioButtonMarkerTypeGroup";
            this.radioButtonMarkerTypeGroup.TabStop = true;
            this.radioButtonMarkerTypeGroup.UseVisualStyleBackColor = true;
            this.radioButtonMarkerTypeGroup.CheckedChanged += new System.EventHandler(this.radioButtonMarkerTypeGroup_CheckedChanged);
            this.comboBoxGroups.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            resources.ApplyResources(this.comboBoxGroups, "comboBoxGroups");
            this.comboBoxGroups.FormattingEnabled = true;
            this.comboBoxGroups.Name = "comboBoxGroups";
            this.comboBoxGroups.SelectedIndexChanged += new System.EventHandler(this.comboBoxGroups_SelectedIndexChanged);
            this.flowLayoutPanel1.Controls.Add(this.radioButtonSelectedMarkers);
            this.flowLayoutPanel1.Controls.Add(this.radioButtonAllMarkers);
            this.flowLayoutPanel1.Controls.Add(this.radioButtonMarkerTypeGroup);
            this.flowLayoutPanel1.Controls.Add(this.comboBoxGroups);
            resources.ApplyResources(this.flowLayoutPanel1, "flowLayoutPanel1");
            this.flowLayoutPanel1.Name = "flowLayoutPanel1";
            resources.ApplyResources(this, "$this");
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this.flowLayoutPanel1);
            this.Name = "MarkerGroupsEditor";
            this.Load += new System.EventHandler(this.MarkerGroupsEditor_Load);
            this.flowLayoutPanel1.ResumeLayout(false);
            this.flowLayoutPanel1.PerformLayout();
            this.ResumeLayout(false);
        }

        public class Schema
        {
            public Schema() { }
        }
    }
}
