/*
 * Provides the task-pane editor for the analysis protocol report part: a check box that turns
 * detector filtering on, a checked list of detector plugins, and a check box for showing the
 * scoring name. On Load it fills the list from the application's detectors and restores the three
 * settings from the property bag passed in through DataSource. Apply writes the settings back
 * under the Schema keys that AnalysisProtocolSubReport reads. User edits raise DataSourceChanged,
 * and Workspace must be set before Load, since Load and SetModules both reach the application
 * through it.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.Text;
using System.Windows.Forms;
using Lorvitor.ComponentModel;
using Lorvitor.ApplicationModel;
using Lorvitor.ComponentModel.UI;

namespace BraneRix.ReportingSheets
{
    public class AnalysisProtocolSubReportEditor : UserControl, ITaskControl, ITaskPaneActions
    {
        /// <summary>
        /// Settings store shared with the host. It is replaced when DataSource is set to a
        /// PropertyBag; otherwise the empty bag created in the constructor is kept.
        /// </summary>
        private PropertyBag _properties;
        private IWorkspace _workspace;
        private EventHandler _dataSourceChanged;

        /// <summary>
        /// Required designer variable.
        /// </summary>
        private System.ComponentModel.IContainer components = null;

        private System.Windows.Forms.CheckBox _displayCheckBox;
        private System.Windows.Forms.CheckedListBox _protocolSummaryList;
        private System.Windows.Forms.CheckBox _displayScoringNameCheck;

        /// <summary>
        /// Property-bag keys shared by this editor and AnalysisProtocolSubReport; both sides must
        /// use the same strings for saved settings to reach the report.
        /// </summary>
        internal static class Schema
        {
            internal const string DisplayOption = "AnalysisProtocol.DisplayOption";
            internal const string Summary = "AnalysisProtocol.Summary";
            internal const string DisplayScoring = "AnalysisProtocol.DisplayScoring";
        }
        public AnalysisProtocolSubReportEditor()
        {
            InitializeComponent();
            _protocolSummaryList.ItemCheck+=new ItemCheckEventHandler(_protocolSummaryList_ItemCheck);
            _properties = new PropertyBag();
        }

        /// <summary>
        /// ItemCheck fires before the item's new state is applied, so a listener that reads
        /// CheckedItems during this call sees the previous selection.
        /// </summary>
        void _protocolSummaryList_ItemCheck(object sender, ItemCheckEventArgs e)
        {
            RaiseDataSourceChangedEvent();
        }

        #region ITaskControl Members

        public bool CanClose
        {
            get { return true; }
        }

        public bool HasInfo
        {
            get { return false; }
        }

        public int HelpID
        {
            get { return 0; }
        }

        public bool ShowNumber
        {
            get { return true; }
        }

        public bool CanCollapse
        {
            get { return true; }
        }
        #endregion
        #region ITaskControl Members

        public event EventHandler DataSourceChanged
        {
            add { _dataSourceChanged += value; }
            remove { _dataSourceChanged -= value; }
        }

        bool ITaskControl.Closing()
        {
            return true;
        }

        /// <summary>
        /// Copies the control states into the bag. The summary holds only the IDs of the checked
        /// detectors.
        /// </summary>
        void ITaskControl.Apply()
        {
            _properties[Schema.DisplayOption] = _displayCheckBox.Checked;
            _properties[Schema.Summary] = GetSummary();
            _properties[Schema.DisplayScoring] = _displayScoringNameCheck.Checked;
        }

        /// <summary>
        /// Builds one line per checked IDetectorPlugin item and skips any other object in the list.
        /// AppendLine uses Environment.NewLine, which on Windows is the \r\n separator that
        /// SetModules and the report split on.
        /// </summary>
        private object GetSummary()
        {
            StringBuilder summary = new StringBuilder();
            foreach (object info in _protocolSummaryList.CheckedItems)
            {
                if (info is IDetectorPlugin)
                    summary.AppendLine(((IDetectorPlugin)info).ID);
            }

            return summary.ToString();
        }

        public object DataSource
        {
            get
            {
                return _properties;
            }
            set
            {
                // A value of any other type is ignored, and the current bag stays in place.
                if (value is PropertyBag)
                {
                    _properties = value as PropertyBag;
                }
            }
        }

        #endregion

        #region ITaskPaneActions Members

        public IWorkspace Workspace
        {
            get { return _workspace; }
            set { _workspace = value; }
        }

        #endregion

        public void RaiseDataSourceChangedEvent()
        {
            if (_dataSourceChanged != null)
            {
                _dataSourceChanged(this, EventArgs.Empty);
            }
        }

        /// <summary>
        /// The list is filled before the stored IDs are applied, because SetModules can only check
        /// items already present. Restoring the check boxes fires their CheckedChanged handler and
        /// checking list items fires ItemCheck, so DataSourceChanged can be raised while loading.
        /// </summary>
        private void PlaceHolderEditor_Load(object sender, EventArgs e)
        {
            foreach (IDetectorPlugin detector in Workspace.Application.AnalysisProtocolManager.Detectors)
            {
                _protocolSummaryList.Items.Add(detector);
            }

            if (_properties.ValueExists(Schema.DisplayOption, typeof(bool)))
            {
                _displayCheckBox.Checked = (bool)_properties[Schema.DisplayOption];
            }

            if (_properties.ValueExists(Schema.DisplayScoring, typeof(bool)))
            {
                _displayScoringNameCheck.Checked = (bool)_properties[Schema.DisplayScoring];
            }

            if (_properties.ValueExists(Schema.Summary, typeof(string)))
            {
                SetModules((string)_properties[Schema.Summary]);
            }
        }

        private void SetModules(string p)
        {
            string[] moduleIds = p.Split(new string[] { "\r\n" }, StringSplitOptions.RemoveEmptyEntries);

            _protocolSummaryList.BeginUpdate();

            foreach (string id in moduleIds)
            {
                // An ID that no longer resolves to a detector plugin, or whose plugin is not in
                // the list, is skipped without notice.
                IDetectorPlugin module = Workspace.Application.Plugins.Find(id) as IDetectorPlugin;
                if (module != null)
                {
                    int index = _protocolSummaryList.Items.IndexOf(module);
                    if (index >= 0)
                        _protocolSummaryList.SetItemChecked(index, true);
                }
            }

            _protocolSummaryList.EndUpdate();
        }

        private void _sectionTitleTextBox_TextChanged(object sender, EventArgs e)
        {
            RaiseDataSourceChangedEvent();
        }

        /// <summary>
        /// Shared by both check boxes. Either one resets the list's enabled state from the filter
        /// check box, so the list is usable only while filtering is on.
        /// </summary>
        private void checkBox1_CheckedChanged(object sender, EventArgs e)
        {
            _protocolSummaryList.Enabled = _displayCheckBox.Checked;
            RaiseDataSourceChangedEvent();
        }

        /// <summary> 
        /// Clean up any resources being used.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #region Component Designer generated code

        private void InitializeComponent()
        {
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(AnalysisProtocolSubReportEditor));
            this._displayCheckBox = new System.Windows.Forms.CheckBox();
            this._protocolSummaryList = new System.Windows.Forms.CheckedListBox();
            this._displayScoringNameCheck = new System.Windows.Forms.CheckBox();
            this.SuspendLayout();
            // 
            // _displayCheckBox
            // 
            resources.ApplyResources(this._displayCheckBox, "_displayCheckBox");
            this._displayCheckBox.Name = "_displayCheckBox";
            this._displayCheckBox.UseVisualStyleBackColor = true;
            this._displayCheckBox.CheckedChanged += new System.EventHandler(this.checkBox1_CheckedChanged);
            // 
            // _protocolSummaryList
            // 
            resources.ApplyResources(this._protocolSummaryList, "_protocolSummaryList");
            this._protocolSummaryList.FormattingEnabled = true;
            this._protocolSummaryList.Name = "_protocolSummaryList";
            // 
            // _displayScoringNameCheck
            // 
            resources.ApplyResources(this._displayScoringNameCheck, "_displayScoringNameCheck");
            this._displayScoringNameCheck.Checked = true;
            this._displayScoringNameCheck.CheckState = System.Windows.Forms.CheckState.Checked;
            this._displayScoringNameCheck.Name = "_displayScoringNameCheck";
            this._displayScoringNameCheck.UseVisualStyleBackColor = true;
            this._displayScoringNameCheck.CheckedChanged += new System.EventHandler(this.checkBox1_CheckedChanged);
            // 
            // AnalysisProtocolSubReportEditor
            // 
            resources.ApplyResources(this, "$this");
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this._displayScoringNameCheck);
            this.Controls.Add(this._protocolSummaryList);
            this.Controls.Add(this._displayCheckBox);
            this.Name = "AnalysisProtocolSubReportEditor";
            this.Load += new System.EventHandler(this.PlaceHolderEditor_Load);
            this.ResumeLayout(false);
            this.PerformLayout();
        }

        #endregion
    }
}
