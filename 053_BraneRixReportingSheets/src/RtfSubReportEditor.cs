/*
 * Edits one RTF text kept in a PropertyBag under the key "RTF", using an embedded TechNotePanel
 * for the editing surface. On Load the bag's text is copied into the panel, and Apply copies the
 * panel's text back into the bag. Each content change in the panel is forwarded as
 * DataSourceChanged, but the bag itself changes only on Apply. A host should set DataSource before
 * the control loads, and the Workspace setter passes the application on to the panel.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using BraneRix.ComponentModel;
using BraneRix.UI.Forms;
using BraneRix.ApplicationModel;
using BraneRix.ComponentModel.Serialization;
using System.Xml.Serialization;
using BraneRix.ReportEngine;


namespace BraneRix.ReportingSheets
{
    [DesignerCategoryAttribute("User")]
    public class RtfSubReportEditor:UserControl,ITaskControl,ITaskPaneActions 
    {
        /// <summary>
        /// Bag shared with the host; the DataSource setter can replace it with the host's own
        /// instance.
        /// </summary>
        PropertyBag _dataSource;

        public RtfSubReportEditor()
        {
            InitializeComponent();

            
            // Seeding the key means a control that is never given another bag still finds a string
            // entry at Load.
            _dataSource = new PropertyBag();
            _dataSource["RTF"] = string.Empty;
            // Edits only signal a change here; the text reaches the bag when Apply runs.
            _rtfContents.ContentsChanged += new EventHandler(_rtfContents_ContentsChanged);
        }

        void _rtfContents_ContentsChanged(object sender, EventArgs e)
        {
            RaiseDataSourceChangedEvent();
        }
       
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
                components.Dispose();
            base.Dispose(disposing);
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

        public event EventHandler DataSourceChanged;

        bool ITaskControl.Closing()
        {
            return true;
        }

        void ITaskControl.Apply()
        {
            // This is the only place the panel's text is written into the bag.
            _dataSource["RTF"] = _rtfContents.RTF;
        }

        [Browsable(false), XmlIgnore]
        public object DataSource
        {
            get { return _dataSource; }
            set
            {
                // Null or non-bag values are ignored, so the previous bag stays in use.
                if (value is PropertyBag)
                {
                    _dataSource = value as PropertyBag;
                }
            }
        }

        IWorkspace _workspace;

        [Browsable(false), XmlIgnore]
        public IWorkspace Workspace
        {
            set 
            {
                _workspace = value;
                // A null workspace is stored but leaves the panel's earlier setup in place.
                if (value != null)
                {
                    _rtfContents.SetApplication(value.Application);
                    _rtfContents.CollapseFieldPane();
                    _rtfContents.Center = false;
                }
            }get { return _workspace; }
        }

        #endregion

        #region ITaskPaneActions Members

        public void RaiseDataSourceChangedEvent()
        {
            if (DataSourceChanged != null)
            { DataSourceChanged(this, EventArgs.Empty); }
        }
        #endregion

        private void RtfSubReportEditor_Load(object sender, EventArgs e)
        {
            // Runs once at Load, so a bag set later is not shown until Apply or reload; a
            // non-string value leaves the panel unchanged.
            if ((_dataSource.ValueExists("RTF", typeof(string))))
            {
                _rtfContents.RTF = (string)_dataSource["RTF"];
            }
            
        }

        private System.ComponentModel.IContainer components = null;
        private BraneRix.UI.Forms.TechNotePanel _rtfContents;

        private void InitializeComponent()
        {
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(RtfSubReportEditor));
            this._rtfContents = new BraneRix.UI.Forms.TechNotePanel(true,false);
            this.SuspendLayout();
            // 
            // _rtfContents
            // 
            resources.ApplyResources(this._rtfContents, "_rtfContents");
            this._rtfContents.Name = "_rtfContents";
            // 
            // RtfSubReportEditor
            // 
            resources.ApplyResources(this, "$this");
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this._rtfContents);
            this.Name = "RtfSubReportEditor";
            this.Load += new System.EventHandler(this.RtfSubReportEditor_Load);
            this.ResumeLayout(false);

        }
    }
}
