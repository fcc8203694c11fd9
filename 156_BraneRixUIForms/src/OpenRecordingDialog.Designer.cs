namespace BraneRix.UI.Forms
{
    partial class OpenRecordingDialog
    {

        #region Windows Form Designer generated code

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

        /// <summary>
        /// Required method for Designer support - do not modify
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(OpenRecordingDialog));
            this._recordingImageList = new System.Windows.Forms.ImageList(this.components);
            this._cancelButton = new System.Windows.Forms.Button();
            this._openButton = new System.Windows.Forms.Button();
            this._searchForRecordingTabPage = new System.Windows.Forms.TabPage();
            this._libraryControl = new BraneRix.UI.Forms.Controls.RecordingLibraryControl();
            this._browseForRecordingTabPage = new System.Windows.Forms.TabPage();
            this.label1 = new System.Windows.Forms.Label();
            this._dataLocationsListView = new System.Windows.Forms.ListView();
            this._largeImages = new System.Windows.Forms.ImageList(this.components);
            this._splitContainer = new System.Windows.Forms.SplitContainer();
            this._mainToolStrip = new System.Windows.Forms.ToolStrip();
            this._backButton = new System.Windows.Forms.ToolStripButton();
            this._upOneLevelButton = new System.Windows.Forms.ToolStripButton();
            this.toolStripSeparator1 = new System.Windows.Forms.ToolStripSeparator();
            this.toolStripSplitButton1 = new System.Windows.Forms.ToolStripButton();
            this._fileSystemListView = new global::BraneRix.UI.Forms.FileSystemListView();
            this._gotoTextBox = new System.Windows.Forms.TextBox();
            this._noRecordingsLabel = new System.Windows.Forms.Label();
            this._scanningProgressBar = new System.Windows.Forms.ProgressBar();
            this._recordingsListView = new global::BraneRix.UI.Forms.ListViewX();
            this._subjectNameColumn = ((System.Windows.Forms.ColumnHeader)(new System.Windows.Forms.ColumnHeader()));
            this._subjectIDColumn = ((System.Windows.Forms.ColumnHeader)(new System.Windows.Forms.ColumnHeader()));
            this._nameColumn = ((System.Windows.Forms.ColumnHeader)(new System.Windows.Forms.ColumnHeader()));
            this._recordingTypeColumn = ((System.Windows.Forms.ColumnHeader)(new System.Windows.Forms.ColumnHeader()));
            this._recordedOnColumn = ((System.Windows.Forms.ColumnHeader)(new System.Windows.Forms.ColumnHeader()));
            this._tabControl = new System.Windows.Forms.TabControl();
            this._searchForRecordingTabPage.SuspendLayout();
            this._browseForRecordingTabPage.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this._splitContainer)).BeginInit();
            this._splitContainer.Panel1.SuspendLayout();
            this._splitContainer.Panel2.SuspendLayout();
            this._splitContainer.SuspendLayout();
            this._mainToolStrip.SuspendLayout();
            this._tabControl.SuspendLayout();
            this.SuspendLayout();
            // 
            // _recordingImageList
            // 
            this._recordingImageList.ImageStream = ((System.Windows.Forms.ImageListStreamer)(resources.GetObject("_recordingImageList.ImageStream")));
            this._recordingImageList.TransparentColor = System.Drawing.Color.Transparent;
            this._recordingImageList.Images.SetKeyName(0, "Blank Document 16 h p.png");
            // 
            // _cancelButton
            // 
            resources.ApplyResources(this._cancelButton, "_cancelButton");
            this._cancelButton.DialogResult = System.Windows.Forms.DialogResult.Cancel;
            this._cancelButton.Name = "_cancelButton";
            this._cancelButton.UseVisualStyleBackColor = true;
            // 
            // _openButton
            // 
            resources.ApplyResources(this._openButton, "_openButton");
            this._openButton.DialogResult = System.Windows.Forms.DialogResult.OK;
            this._openButton.Name = "_openButton";
            this._openButton.UseVisualStyleBackColor = true;
            this._openButton.Click += new System.EventHandler(this._openButton_Click);
            // 
            // _searchForRecordingTabPage
            // 
            this._searchForRecordingTabPage.Controls.Add(this._libraryControl);
            resources.ApplyResources(this._searchForRecordingTabPage, "_searchForRecordingTabPage");
            this._searchForRecordingTabPage.Name = "_searchForRecordingTabPage";
            // 
            // _libraryControl
            // 
            this._libraryControl.ActiveColumnIdx = 2;
            this._libraryControl.AllowDrop = true;
            this._libraryControl.BackColor = System.Drawing.SystemColors.ControlLight;
            this._libraryControl.BrowseOnly = false;
            resources.ApplyResources(this._libraryControl, "_libraryControl");
            this._libraryControl.Name = "_libraryControl";
            this._libraryControl.SelectedRecording = null;
            this._libraryControl.LoadRecording += new System.EventHandler<Lorvitor.ApplicationModel.LoadRecordingArgs>(this.OnLoadRecordingFromLibrary);
            this._libraryControl.SelectedRecordingChanged += new System.EventHandler(this.OnSelectedRecordingChanged);
            // 
            // _browseForRecordingTabPage
            // 
            this._browseForRecordingTabPage.Controls.Add(this.label1);
            this._browseForRecordingTabPage.Controls.Add(this._dataLocationsListView);
            this._browseForRecordingTabPage.Controls.Add(this._splitContainer);
            resources.ApplyResources(this._browseForRecordingTabPage, "_browseForRecordingTabPage");
            this._browseForRecordingTabPage.Name = "_browseForRecordingTabPage";
            // 
            // label1
            // 
            resources.ApplyResources(this.label1, "label1");
            this.label1.Name = "label1";
            // 
            // _dataLocationsListView
            // 
            resources.ApplyResources(this._dataLocationsListView, "_dataLocationsListView");
            this._dataLocationsListView.BackColor = System.Drawing.SystemColors.Control;
            this._dataLocationsListView.HideSelection = false;
            this._dataLocationsListView.LargeImageList = this._largeImages;
            this._dataLocationsListView.MultiSelect = false;
            this._dataLocationsListView.Name = "_dataLocationsListView";
            this._dataLocationsListView.ShowItemToolTips = true;
            this._dataLocationsListView.TileSize = new System.Drawing.Size(122, 40);
            this._dataLocationsListView.UseCompatibleStateImageBehavior = false;
            this._dataLocationsListView.View = System.Windows.Forms.View.Tile;
            this._dataLocationsListView.ItemSelectionChanged += new System.Windows.Forms.ListViewItemSelectionChangedEventHandler(this._dataLocationsListView_ItemSelectionChanged);
            // 
            // _largeImages
            // 
            this._largeImages.ImageStream = ((System.Windows.Forms.ImageListStreamer)(resources.GetObject("_largeImages.ImageStream")));
            this._largeImages.TransparentColor = System.Drawing.Color.Transparent;
            this._largeImages.Images.SetKeyName(0, "Folder Closed Flat 32 n i32.ico");
            this._largeImages.Images.SetKeyName(1, "Hard Disk Drive 32 n p.png");
            this._largeImages.Images.SetKeyName(2, "CD Drive 32 n p.png");
            this._largeImages.Images.SetKeyName(3, "Network Drive 32 n p.png");
            this._largeImages.Images.SetKeyName(4, "USB Drive or Device 32 n p.png");
            this._largeImages.Images.SetKeyName(5, "mycomputer.png");
            this._largeImages.Images.SetKeyName(6, "Down Folder 32 n p.png");
            // 
            // _splitContainer
            // 
            resources.ApplyResources(this._splitContainer, "_splitContainer");
            this._splitContainer.Name = "_splitContainer";
            // 
            // _splitContainer.Panel1
            // 
            this._splitContainer.Panel1.Controls.Add(this._mainToolStrip);
            this._splitContainer.Panel1.Controls.Add(this._fileSystemListView);
            this._splitContainer.Panel1.Controls.Add(this._gotoTextBox);
            // 
            // _splitContainer.Panel2
            // 
            this._splitContainer.Panel2.Controls.Add(this._noRecordingsLabel);
            this._splitContainer.Panel2.Controls.Add(this._scanningProgressBar);
            this._splitContainer.Panel2.Controls.Add(this._recordingsListView);
            // 
            // _mainToolStrip
            // 
            resources.ApplyResources(this._mainToolStrip, "_mainToolStrip");
            this._mainToolStrip.GripStyle = System.Windows.Forms.ToolStripGripStyle.Hidden;
            this._mainToolStrip.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this._backButton,
            this._upOneLevelButton,
            this.toolStripSeparator1,
            this.toolStripSplitButton1});
            this._mainToolStrip.Name = "_mainToolStrip";
            this._mainToolStrip.RenderMode = System.Windows.Forms.ToolStripRenderMode.System;
            // 
            // _backButton
            // 
            resources.ApplyResources(this._backButton, "_backButton");
            this._backButton.Name = "_backButton";
            this._backButton.Click += new System.EventHandler(this.OnClickBack);
            // 
            // _upOneLevelButton
            // 
            resources.ApplyResources(this._upOneLevelButton, "_upOneLevelButton");
            this._upOneLevelButton.Name = "_upOneLevelButton";
            this._upOneLevelButton.Click += new System.EventHandler(this._upOneLevelButton_Click);
            // 
            // toolStripSeparator1
            // 
            this.toolStripSeparator1.Name = "toolStripSeparator1";
            resources.ApplyResources(this.toolStripSeparator1, "toolStripSeparator1");
            // 
            // toolStripSplitButton1
            // 
            this.toolStripSplitButton1.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Text;
            this.toolStripSplitButton1.Name = "toolStripSplitButton1";
            resources.ApplyResources(this.toolStripSplitButton1, "toolStripSplitButton1");
            // 
            // _fileSystemListView
            // 
            resources.ApplyResources(this._fileSystemListView, "_fileSystemListView");
            this._fileSystemListView.AutoSizeLastColumn = true;
            this._fileSystemListView.DisplayDateColumn = true;
            this._fileSystemListView.DisplayNameColumn = true;
            this._fileSystemListView.DisplayTypeColumn = true;
            this._fileSystemListView.FullRowSelect = true;
            this._fileSystemListView.HideSelection = false;
            this._fileSystemListView.Name = "_fileSystemListView";
            this._fileSystemListView.UseCompatibleStateImageBehavior = false;
            this._fileSystemListView.View = System.Windows.Forms.View.Details;
            this._fileSystemListView.Workspace = null;
            this._fileSystemListView.KeyDown += new System.Windows.Forms.KeyEventHandler(this._fileSystemListView_KeyDown);
            // 
            // _gotoTextBox
            // 
            resources.ApplyResources(this._gotoTextBox, "_gotoTextBox");
            this._gotoTextBox.AutoCompleteMode = System.Windows.Forms.AutoCompleteMode.Suggest;
            this._gotoTextBox.AutoCompleteSource = System.Windows.Forms.AutoCompleteSource.FileSystemDirectories;
            this._gotoTextBox.Name = "_gotoTextBox";
            this._gotoTextBox.KeyDown += new System.Windows.Forms.KeyEventHandler(this.OnGotoFolderTextBoxKeyDown);
            // 
            // _noRecordingsLabel
            // 
            resources.ApplyResources(this._noRecordingsLabel, "_noRecordingsLabel");
            this._noRecordingsLabel.BackColor = System.Drawing.Color.White;
            this._noRecordingsLabel.ForeColor = System.Drawing.SystemColors.GrayText;
            this._noRecordingsLabel.Name = "_noRecordingsLabel";
            // 
            // _scanningProgressBar
            // 
            resources.ApplyResources(this._scanningProgressBar, "_scanningProgressBar");
            this._scanningProgressBar.Name = "_scanningProgressBar";
            this._scanningProgressBar.Style = System.Windows.Forms.ProgressBarStyle.Marquee;
            // 
            // _recordingsListView
            // 
            this._recordingsListView.Activation = System.Windows.Forms.ItemActivation.OneClick;
            resources.ApplyResources(this._recordingsListView, "_recordingsListView");
            this._recordingsListView.AutoSizeLastColumn = true;
            this._recordingsListView.Columns.AddRange(new System.Windows.Forms.ColumnHeader[] {
            this._subjectNameColumn,
            this._subjectIDColumn,
            this._nameColumn,
            this._recordingTypeColumn,
            this._recordedOnColumn});
            this._recordingsListView.FullRowSelect = true;
            this._recordingsListView.HideSelection = false;
            this._recordingsListView.Name = "_recordingsListView";
            this._recordingsListView.OwnerDraw = true;
            this._recordingsListView.ShowGroups = false;
            this._recordingsListView.SmallImageList = this._recordingImageList;
            this._recordingsListView.Sorting = System.Windows.Forms.SortOrder.Ascending;
            this._recordingsListView.UseCompatibleStateImageBehavior = false;
            this._recordingsListView.View = System.Windows.Forms.View.Details;
            this._recordingsListView.SelectedIndexChanged += new System.EventHandler(this.OnRecordingListViewSelectedIndexChanged);
            this._recordingsListView.SizeChanged += new System.EventHandler(this.OnRecordingListViewSizeChanged);
            this._recordingsListView.DoubleClick += new System.EventHandler(this.OnRecordingListViewDoubleClick);
            // 
            // _subjectNameColumn
            // 
            resources.ApplyResources(this._subjectNameColumn, "_subjectNameColumn");
            // 
            // _subjectIDColumn
            // 
            resources.ApplyResources(this._subjectIDColumn, "_subjectIDColumn");
            // 
            // _nameColumn
            // 
            resources.ApplyResources(this._nameColumn, "_nameColumn");
            // 
            // _recordingTypeColumn
            // 
            resources.ApplyResources(this._recordingTypeColumn, "_recordingTypeColumn");
            // 
            // _recordedOnColumn
            // 
            resources.ApplyResources(this._recordedOnColumn, "_recordedOnColumn");
            // 
            // _tabControl
            // 
            resources.ApplyResources(this._tabControl, "_tabControl");
            this._tabControl.Controls.Add(this._searchForRecordingTabPage);
            this._tabControl.Controls.Add(this._browseForRecordingTabPage);
            this._tabControl.Name = "_tabControl";
            this._tabControl.SelectedIndexChanged += new System.EventHandler(this._tabControl_SelectedPageChanged);
            // 
            // OpenRecordingDialog
            // 
            resources.ApplyResources(this, "$this");
            this.CancelButton = this._cancelButton;
            this.Controls.Add(this._openButton);
            this.Controls.Add(this._cancelButton);
            this.Controls.Add(this._tabControl);
            this.DoubleBuffered = true;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "OpenRecordingDialog";
            this.ShowIcon = false;
            this.ShowInTaskbar = false;
            this.SizeGripStyle = System.Windows.Forms.SizeGripStyle.Show;
            this.FormClosing += new System.Windows.Forms.FormClosingEventHandler(this.OpenRecordingDialog_FormClosing);
            this.Load += new System.EventHandler(this.OpenRecordingDialog_Load);
            this.Resize += new System.EventHandler(this.OpenRecordingDialog_Resize);
            this._searchForRecordingTabPage.ResumeLayout(false);
            this._browseForRecordingTabPage.ResumeLayout(false);
            this._browseForRecordingTabPage.PerformLayout();
            this._splitContainer.Panel1.ResumeLayout(false);
            this._splitContainer.Panel1.PerformLayout();
            this._splitContainer.Panel2.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this._splitContainer)).EndInit();
            this._splitContainer.ResumeLayout(false);
            this._mainToolStrip.ResumeLayout(false);
            this._mainToolStrip.PerformLayout();
            this._tabControl.ResumeLayout(false);
            this.ResumeLayout(false);

        }
        #endregion

        /// <summary>
        /// Required designer variable.
        /// </summary>
        private System.ComponentModel.IContainer components = null;
        private System.Windows.Forms.Button _cancelButton;
        private System.Windows.Forms.Button _openButton;
        private global::Lorvitor.ApplicationModel.IWorkspace _workspace;
        private System.Windows.Forms.TabPage _searchForRecordingTabPage;
        private BraneRix.UI.Forms.Controls.RecordingLibraryControl _libraryControl;
        private System.Windows.Forms.TabPage _browseForRecordingTabPage;
        private System.Windows.Forms.SplitContainer _splitContainer;
        private BraneRix.UI.Forms.FileSystemListView _fileSystemListView;
        private System.Windows.Forms.TextBox _gotoTextBox;
        private System.Windows.Forms.Label _noRecordingsLabel;
        private System.Windows.Forms.ProgressBar _scanningProgressBar;
        private ListViewX _recordingsListView;
        private System.Windows.Forms.ColumnHeader _nameColumn;
        private System.Windows.Forms.ColumnHeader _recordingTypeColumn;
        private System.Windows.Forms.ColumnHeader _recordedOnColumn;
        private System.Windows.Forms.TabControl _tabControl;
        private Lorvitor.ComponentModel.IScanResult _result;
        private System.Windows.Forms.ListView _dataLocationsListView;
        private System.Windows.Forms.ImageList _largeImages;
        private System.Windows.Forms.Label label1;
        private System.Windows.Forms.ToolStrip _mainToolStrip;
        private System.Windows.Forms.ToolStripButton _backButton;
        private System.Windows.Forms.ToolStripButton _upOneLevelButton;
        private System.Windows.Forms.ToolStripSeparator toolStripSeparator1;
        private System.Windows.Forms.ToolStripButton toolStripSplitButton1;
        private System.Windows.Forms.ImageList _recordingImageList;
        private System.Windows.Forms.ColumnHeader _subjectNameColumn;
        private System.Windows.Forms.ColumnHeader _subjectIDColumn;
        private System.ComponentModel.BackgroundWorker _currentWorker;

    }
}
