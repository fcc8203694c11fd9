namespace BraneRix.UI.Forms.Controls
{
    partial class SelectRecordingControl
    {
        #region Component Designer generated code

        private void InitializeComponent()
        {
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(SelectRecordingControl));
            this._leftPanel = new System.Windows.Forms.Panel();
            this._recordingGroupPanel = new RecordingSetControl();
            this._topLeftPanel = new System.Windows.Forms.Panel();
            this._libraryControl = new RecordingLibraryControl();
            this._leftPanel.SuspendLayout();
            this.SuspendLayout();
            // 
            // _leftPanel
            // 
            this._leftPanel.BackColor = System.Drawing.SystemColors.Control;
            this._leftPanel.Controls.Add(this._recordingGroupPanel);
            this._leftPanel.Controls.Add(this._topLeftPanel);
            resources.ApplyResources(this._leftPanel, "_leftPanel");
            this._leftPanel.Name = "_leftPanel";
            // 
            // _recordingGroupPanel
            // 
            this._recordingGroupPanel.AllowDrop = true;
            this._recordingGroupPanel.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(252)))), ((int)(((byte)(254)))), ((int)(((byte)(252)))));
            this._recordingGroupPanel.Cursor = System.Windows.Forms.Cursors.Arrow;
            resources.ApplyResources(this._recordingGroupPanel, "_recordingGroupPanel");
            this._recordingGroupPanel.DownloadPath = null;
            this._recordingGroupPanel.Name = "_recordingGroupPanel";
            // 
            // _topLeftPanel
            // 
            this._topLeftPanel.BackColor = System.Drawing.SystemColors.Control;
            resources.ApplyResources(this._topLeftPanel, "_topLeftPanel");
            this._topLeftPanel.Name = "_topLeftPanel";
            // 
            // _libraryControl
            // 
            this._libraryControl.ActiveColumnIdx = 2;
            this._libraryControl.AllowDrop = true;
            this._libraryControl.BackColor = System.Drawing.SystemColors.Control;
            this._libraryControl.BrowseOnly = false;
            resources.ApplyResources(this._libraryControl, "_libraryControl");
            this._libraryControl.Name = "_libraryControl";
            this._libraryControl.SelectedRecording = null;
            // 
            // SelectRecordingControl
            // 
            resources.ApplyResources(this, "$this");
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.BackColor = System.Drawing.Color.IndianRed;
            this.Controls.Add(this._libraryControl);
            this.Controls.Add(this._leftPanel);
            this.Name = "SelectRecordingControl";
            this._leftPanel.ResumeLayout(false);
            this.ResumeLayout(false);
        }

        #endregion

        private RecordingLibraryControl _libraryControl;
        private System.Windows.Forms.Panel _leftPanel;
        private System.Windows.Forms.Panel _topLeftPanel;
        private RecordingSetControl _recordingGroupPanel;
    }
}
