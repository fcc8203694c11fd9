namespace BraneRix.UI.BatchProcessing
{
    partial class BatchRunnerControl
    {
        /// <summary>
        /// Required designer variable.
        /// </summary>
        private System.ComponentModel.IContainer components = null;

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

        #region Component Designer generated code

        /// <summary> 
        /// Required method for Designer support - do not modify 
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(BatchRunnerControl));
            this._workflowComboBox = new System.Windows.Forms.ComboBox();
            this._runWorkflowButton = new System.Windows.Forms.Button();
            this._tabControl = new System.Windows.Forms.TabControl();
            this._recordingsTabPage = new System.Windows.Forms.TabPage();
            this._noRecordingsSelectedLink = new System.Windows.Forms.LinkLabel();
            this._recordingsListView = new System.Windows.Forms.ListView();
            this.number = ((System.Windows.Forms.ColumnHeader)(new System.Windows.Forms.ColumnHeader()));
            this.id = ((System.Windows.Forms.ColumnHeader)(new System.Windows.Forms.ColumnHeader()));
            this.start = ((System.Windows.Forms.ColumnHeader)(new System.Windows.Forms.ColumnHeader()));
            this.path = ((System.Windows.Forms.ColumnHeader)(new System.Windows.Forms.ColumnHeader()));
            this.status = ((System.Windows.Forms.ColumnHeader)(new System.Windows.Forms.ColumnHeader()));
            this._recordinglistContextMenu = new System.Windows.Forms.ContextMenuStrip(this.components);
            this.openRecordingToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.showInExplorerToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.toolStripSeparator1 = new System.Windows.Forms.ToolStripSeparator();
            this.removeFromQueToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this._resultsPage = new System.Windows.Forms.TabPage();
            this._showOutputDirecotryLink = new System.Windows.Forms.LinkLabel();
            this._showInExplorerLinkButton = new System.Windows.Forms.LinkLabel();
            this._openLinkButton = new System.Windows.Forms.LinkLabel();
            this._resultsListView = new System.Windows.Forms.ListView();
            this._loggingTabPage = new System.Windows.Forms.TabPage();
            this._loggingTextBox = new System.Windows.Forms.TextBox();
            this._imageList = new System.Windows.Forms.ImageList(this.components);
            this._folderBrowserDialog = new System.Windows.Forms.FolderBrowserDialog();
            this.label1 = new System.Windows.Forms.Label();
            this._editWorkflowLink = new System.Windows.Forms.LinkLabel();
            this._manageWorkflowLink = new System.Windows.Forms.LinkLabel();
            this._newWorkflowLink = new System.Windows.Forms.LinkLabel();
            this._workflowPanel = new BraneRix.UI.BatchProcessing.WorkflowVisualizerControl();
            this._tabControl.SuspendLayout();
            this._recordingsTabPage.SuspendLayout();
            this._recordinglistContextMenu.SuspendLayout();
            this._resultsPage.SuspendLayout();
            this._loggingTabPage.SuspendLayout();
            this.SuspendLayout();
            // 
            // _workflowComboBox
            // 
            this._workflowComboBox.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this._workflowComboBox.FormattingEnabled = true;
            this._workflowComboBox.Location = new System.Drawing.Point(84, 4);
            this._workflowComboBox.Margin = new System.Windows.Forms.Padding(3, 4, 3, 4);
            this._workflowComboBox.Name = "_workflowComboBox";
            this._workflowComboBox.Size = new System.Drawing.Size(251, 24);
            this._workflowComboBox.TabIndex = 1;
            this._workflowComboBox.SelectedIndexChanged += new System.EventHandler(this._workflowComboBox_SelectedIndexChanged);
            this._workflowComboBox.SelectedValueChanged += new System.EventHandler(this.OnSelectedWorkflowComboValueChanged);
            // 
            // _runWorkflowButton
            // 
            this._runWorkflowButton.AutoSize = true;
            this._runWorkflowButton.Enabled = false;
            this._runWorkflowButton.FlatStyle = System.Windows.Forms.FlatStyle.System;
            this._runWorkflowButton.ImeMode = System.Windows.Forms.ImeMode.NoControl;
            this._runWorkflowButton.Location = new System.Drawing.Point(341, 1);
            this._runWorkflowButton.Margin = new System.Windows.Forms.Padding(3, 4, 3, 4);
            this._runWorkflowButton.Name = "_runWorkflowButton";
            this._runWorkflowButton.Size = new System.Drawing.Size(129, 28);
            this._runWorkflowButton.TabIndex = 4;
            this._runWorkflowButton.Text = "Run Workflow";
            this._runWorkflowButton.UseVisualStyleBackColor = false;
            this._runWorkflowButton.Click += new System.EventHandler(this.OnRunWorkflowButtonClick);
            // 
            // _tabControl
            // 
            this._tabControl.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)
                        | System.Windows.Forms.AnchorStyles.Right));
            this._tabControl.Controls.Add(this._recordingsTabPage);
            this._tabControl.Controls.Add(this._resultsPage);
            this._tabControl.Controls.Add(this._loggingTabPage);
            this._tabControl.Font = new System.Drawing.Font("Tahoma", 8.25F);
            this._tabControl.Location = new System.Drawing.Point(14, 253);
            this._tabControl.Margin = new System.Windows.Forms.Padding(3, 4, 3, 4);
            this._tabControl.Name = "_tabControl";
            this._tabControl.SelectedIndex = 0;
            this._tabControl.Size = new System.Drawing.Size(1530, 345);
            this._tabControl.TabIndex = 1;
            // 
            // _recordingsTabPage
            // 
            this._recordingsTabPage.Controls.Add(this._noRecordingsSelectedLink);
            this._recordingsTabPage.Controls.Add(this._recordingsListView);
            this._recordingsTabPage.Location = new System.Drawing.Point(4, 22);
            this._recordingsTabPage.Name = "_recordingsTabPage";
            this._recordingsTabPage.Size = new System.Drawing.Size(1522, 319);
            this._recordingsTabPage.TabIndex = 2;
            this._recordingsTabPage.Text = "Recordings";
            this._recordingsTabPage.UseVisualStyleBackColor = true;
            // 
            // _noRecordingsSelectedLink
            // 
            this._noRecordingsSelectedLink.Dock = System.Windows.Forms.DockStyle.Fill;
            this._noRecordingsSelectedLink.Font = new System.Drawing.Font("Tahoma", 12F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this._noRecordingsSelectedLink.LinkBehavior = System.Windows.Forms.LinkBehavior.NeverUnderline;
            this._noRecordingsSelectedLink.Location = new System.Drawing.Point(0, 0);
            this._noRecordingsSelectedLink.Name = "_noRecordingsSelectedLink";
            this._noRecordingsSelectedLink.Size = new System.Drawing.Size(1522, 319);
            this._noRecordingsSelectedLink.TabIndex = 1;
            this._noRecordingsSelectedLink.TabStop = true;
            this._noRecordingsSelectedLink.Text = "No Recordings Selected. Click to Select Recordings";
            this._noRecordingsSelectedLink.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
            this._noRecordingsSelectedLink.LinkClicked += new System.Windows.Forms.LinkLabelLinkClickedEventHandler(this._noRecordingsSelectedLink_LinkClicked);
            // 
            // _recordingsListView
            // 
            this._recordingsListView.Columns.AddRange(new System.Windows.Forms.ColumnHeader[] {
            this.number,
            this.id,
            this.start,
            this.path,
            this.status});
            this._recordingsListView.ContextMenuStrip = this._recordinglistContextMenu;
            this._recordingsListView.Dock = System.Windows.Forms.DockStyle.Fill;
            this._recordingsListView.FullRowSelect = true;
            this._recordingsListView.HideSelection = false;
            this._recordingsListView.Location = new System.Drawing.Point(0, 0);
            this._recordingsListView.Name = "_recordingsListView";
            this._recordingsListView.Size = new System.Drawing.Size(1522, 319);
            this._recordingsListView.TabIndex = 0;
            this._recordingsListView.UseCompatibleStateImageBehavior = false;
            this._recordingsListView.View = System.Windows.Forms.View.Details;
            this._recordingsListView.DoubleClick += new System.EventHandler(this._recordingsListView_DoubleClick);
            // 
            // number
            // 
            this.number.Name = "number";
            this.number.Text = "#";
            // 
            // id
            // 
            this.id.Name = "id";
            this.id.Text = "ID";
            // 
            // start
            // 
            this.start.Name = "start";
            this.start.Text = "Recording Start";
            this.start.Width = 118;
            // 
            // path
            // 
            this.path.Name = "path";
            this.path.Text = "Path";
            this.path.Width = 220;
            // 
            // status
            // 
            this.status.Name = "status";
            this.status.Text = "Status";
            this.status.Width = 140;
            // 
            // _recordinglistContextMenu
            // 
            this._recordinglistContextMenu.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.openRecordingToolStripMenuItem,
            this.showInExplorerToolStripMenuItem,
            this.toolStripSeparator1,
            this.removeFromQueToolStripMenuItem});
            this._recordinglistContextMenu.Name = "_recordinglistContextMenu";
            this._recordinglistContextMenu.Size = new System.Drawing.Size(214, 76);
            this._recordinglistContextMenu.Opening += new System.ComponentModel.CancelEventHandler(this._recordinglistContextMenu_Opening);
            // 
            // openRecordingToolStripMenuItem
            // 
            this.openRecordingToolStripMenuItem.Name = "openRecordingToolStripMenuItem";
            this.openRecordingToolStripMenuItem.Size = new System.Drawing.Size(213, 22);
            this.openRecordingToolStripMenuItem.Text = "Open Recording";
            this.openRecordingToolStripMenuItem.Click += new System.EventHandler(this.openRecordingToolStripMenuItem_Click);
            // 
            // showInExplorerToolStripMenuItem
            // 
            this.showInExplorerToolStripMenuItem.Name = "showInExplorerToolStripMenuItem";
            this.showInExplorerToolStripMenuItem.Size = new System.Drawing.Size(213, 22);
            this.showInExplorerToolStripMenuItem.Text = "Show in Windows Explorer";
            this.showInExplorerToolStripMenuItem.Click += new System.EventHandler(this.showInExplorerToolStripMenuItem_Click);
            // 
            // toolStripSeparator1
            // 
            this.toolStripSeparator1.Name = "toolStripSeparator1";
            this.toolStripSeparator1.Size = new System.Drawing.Size(210, 6);
            // 
            // removeFromQueToolStripMenuItem
            // 
            this.removeFromQueToolStripMenuItem.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Text;
            this.removeFromQueToolStripMenuItem.Name = "removeFromQueToolStripMenuItem";
            this.removeFromQueToolStripMenuItem.ShowShortcutKeys = false;
            this.removeFromQueToolStripMenuItem.Size = new System.Drawing.Size(213, 22);
            this.removeFromQueToolStripMenuItem.Text = "Remove from Queue";
            this.removeFromQueToolStripMenuItem.Click += new System.EventHandler(this.removeFromQueToolStripMenuItem_Click);
            // 
            // _resultsPage
            // 
            this._resultsPage.Controls.Add(this._showOutputDirecotryLink);
            this._resultsPage.Controls.Add(this._showInExplorerLinkButton);
            this._resultsPage.Controls.Add(this._openLinkButton);
            this._resultsPage.Controls.Add(this._resultsListView);
            this._resultsPage.Location = new System.Drawing.Point(4, 22);
            this._resultsPage.Margin = new System.Windows.Forms.Padding(3, 4, 3, 4);
            this._resultsPage.Name = "_resultsPage";
            this._resultsPage.Padding = new System.Windows.Forms.Padding(3, 4, 3, 4);
            this._resultsPage.Size = new System.Drawing.Size(1522, 319);
            this._resultsPage.TabIndex = 0;
            this._resultsPage.Text = "Output";
            this._resultsPage.UseVisualStyleBackColor = true;
            // 
            // _showOutputDirecotryLink
            // 
            this._showOutputDirecotryLink.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
            this._showOutputDirecotryLink.AutoSize = true;
            this._showOutputDirecotryLink.Font = new System.Drawing.Font("Tahoma", 9.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this._showOutputDirecotryLink.LinkBehavior = System.Windows.Forms.LinkBehavior.NeverUnderline;
            this._showOutputDirecotryLink.Location = new System.Drawing.Point(1366, 299);
            this._showOutputDirecotryLink.Name = "_showOutputDirecotryLink";
            this._showOutputDirecotryLink.Size = new System.Drawing.Size(137, 16);
            this._showOutputDirecotryLink.TabIndex = 1;
            this._showOutputDirecotryLink.TabStop = true;
            this._showOutputDirecotryLink.Text = "Show Output Direcotry";
            this._showOutputDirecotryLink.LinkClicked += new System.Windows.Forms.LinkLabelLinkClickedEventHandler(this.OnShowOutputDiecotry);
            // 
            // _showInExplorerLinkButton
            // 
            this._showInExplorerLinkButton.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)));
            this._showInExplorerLinkButton.AutoSize = true;
            this._showInExplorerLinkButton.Enabled = false;
            this._showInExplorerLinkButton.Font = new System.Drawing.Font("Tahoma", 9.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this._showInExplorerLinkButton.LinkBehavior = System.Windows.Forms.LinkBehavior.NeverUnderline;
            this._showInExplorerLinkButton.Location = new System.Drawing.Point(63, 299);
            this._showInExplorerLinkButton.Name = "_showInExplorerLinkButton";
            this._showInExplorerLinkButton.Size = new System.Drawing.Size(105, 16);
            this._showInExplorerLinkButton.TabIndex = 1;
            this._showInExplorerLinkButton.TabStop = true;
            this._showInExplorerLinkButton.Text = "Show in Explorer";
            this._showInExplorerLinkButton.LinkClicked += new System.Windows.Forms.LinkLabelLinkClickedEventHandler(this._showInExplorerLinkButton_LinkClicked);
            // 
            // _openLinkButton
            // 
            this._openLinkButton.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)));
            this._openLinkButton.AutoSize = true;
            this._openLinkButton.Enabled = false;
            this._openLinkButton.Font = new System.Drawing.Font("Tahoma", 9.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this._openLinkButton.LinkBehavior = System.Windows.Forms.LinkBehavior.NeverUnderline;
            this._openLinkButton.Location = new System.Drawing.Point(6, 299);
            this._openLinkButton.Name = "_openLinkButton";
            this._openLinkButton.Size = new System.Drawing.Size(38, 16);
            this._openLinkButton.TabIndex = 1;
            this._openLinkButton.TabStop = true;
            this._openLinkButton.Text = "Open";
            this._openLinkButton.LinkClicked += new System.Windows.Forms.LinkLabelLinkClickedEventHandler(this._openLinkButton_LinkClicked);
            // 
            // _resultsListView
            // 
            this._resultsListView.BorderStyle = System.Windows.Forms.BorderStyle.None;
            this._resultsListView.Location = new System.Drawing.Point(3, 4);
            this._resultsListView.Margin = new System.Windows.Forms.Padding(3, 4, 3, 4);
            this._resultsListView.Name = "_resultsListView";
            this._resultsListView.Size = new System.Drawing.Size(1516, 291);
            this._resultsListView.TabIndex = 0;
            this._resultsListView.UseCompatibleStateImageBehavior = false;
            this._resultsListView.MouseDoubleClick += new System.Windows.Forms.MouseEventHandler(this.OnResultListViewMouseDoubleClick);
            // 
            // _loggingTabPage
            // 
            this._loggingTabPage.Controls.Add(this._loggingTextBox);
            this._loggingTabPage.Location = new System.Drawing.Point(4, 22);
            this._loggingTabPage.Name = "_loggingTabPage";
            this._loggingTabPage.Size = new System.Drawing.Size(1522, 319);
            this._loggingTabPage.TabIndex = 3;
            this._loggingTabPage.Text = "Action Log";
            this._loggingTabPage.UseVisualStyleBackColor = true;
            // 
            // _loggingTextBox
            // 
            this._loggingTextBox.BackColor = System.Drawing.Color.White;
            this._loggingTextBox.BorderStyle = System.Windows.Forms.BorderStyle.None;
            this._loggingTextBox.Dock = System.Windows.Forms.DockStyle.Fill;
            this._loggingTextBox.Font = new System.Drawing.Font("Tahoma", 8.25F);
            this._loggingTextBox.Location = new System.Drawing.Point(0, 0);
            this._loggingTextBox.Margin = new System.Windows.Forms.Padding(3, 4, 3, 4);
            this._loggingTextBox.Multiline = true;
            this._loggingTextBox.Name = "_loggingTextBox";
            this._loggingTextBox.ReadOnly = true;
            this._loggingTextBox.ScrollBars = System.Windows.Forms.ScrollBars.Vertical;
            this._loggingTextBox.Size = new System.Drawing.Size(1522, 319);
            this._loggingTextBox.TabIndex = 0;
            // 
            // _imageList
            // 
            this._imageList.ImageStream = ((System.Windows.Forms.ImageListStreamer)(resources.GetObject("_imageList.ImageStream")));
            this._imageList.TransparentColor = System.Drawing.Color.Magenta;
            this._imageList.Images.SetKeyName(0, "OpenFolder.bmp");
            this._imageList.Images.SetKeyName(1, "SychronizeList.bmp");
            this._imageList.Images.SetKeyName(2, "document.bmp");
            this._imageList.Images.SetKeyName(3, "user.bmp");
            this._imageList.Images.SetKeyName(4, "New Blank Document 16 h m.bmp");
            // 
            // label1
            // 
            this.label1.AutoSize = true;
            this.label1.ImeMode = System.Windows.Forms.ImeMode.NoControl;
            this.label1.Location = new System.Drawing.Point(11, 7);
            this.label1.Name = "label1";
            this.label1.Size = new System.Drawing.Size(67, 16);
            this.label1.TabIndex = 10;
            this.label1.Text = "Workflow:";
            // 
            // _editWorkflowLink
            // 
            this._editWorkflowLink.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this._editWorkflowLink.AutoSize = true;
            this._editWorkflowLink.Enabled = false;
            this._editWorkflowLink.ImeMode = System.Windows.Forms.ImeMode.NoControl;
            this._editWorkflowLink.LinkBehavior = System.Windows.Forms.LinkBehavior.NeverUnderline;
            this._editWorkflowLink.Location = new System.Drawing.Point(1325, 13);
            this._editWorkflowLink.Name = "_editWorkflowLink";
            this._editWorkflowLink.Size = new System.Drawing.Size(99, 16);
            this._editWorkflowLink.TabIndex = 11;
            this._editWorkflowLink.TabStop = true;
            this._editWorkflowLink.Text = "Edit Workflow...";
            this._editWorkflowLink.Click += new System.EventHandler(this.OnEditWorkflowLinkClick);
            // 
            // _manageWorkflowLink
            // 
            this._manageWorkflowLink.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this._manageWorkflowLink.AutoSize = true;
            this._manageWorkflowLink.ImeMode = System.Windows.Forms.ImeMode.NoControl;
            this._manageWorkflowLink.LinkBehavior = System.Windows.Forms.LinkBehavior.NeverUnderline;
            this._manageWorkflowLink.Location = new System.Drawing.Point(1430, 13);
            this._manageWorkflowLink.Name = "_manageWorkflowLink";
            this._manageWorkflowLink.Size = new System.Drawing.Size(125, 16);
            this._manageWorkflowLink.TabIndex = 11;
            this._manageWorkflowLink.TabStop = true;
            this._manageWorkflowLink.Text = "Manage Workflows..";
            this._manageWorkflowLink.Click += new System.EventHandler(this.OnManageWorkflowsLinkClick);
            // 
            // _newWorkflowLink
            // 
            this._newWorkflowLink.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this._newWorkflowLink.AutoSize = true;
            this._newWorkflowLink.ImeMode = System.Windows.Forms.ImeMode.NoControl;
            this._newWorkflowLink.LinkBehavior = System.Windows.Forms.LinkBehavior.NeverUnderline;
            this._newWorkflowLink.Location = new System.Drawing.Point(1216, 12);
            this._newWorkflowLink.Name = "_newWorkflowLink";
            this._newWorkflowLink.Size = new System.Drawing.Size(103, 16);
            this._newWorkflowLink.TabIndex = 11;
            this._newWorkflowLink.TabStop = true;
            this._newWorkflowLink.Text = "New Workflow...";
            this._newWorkflowLink.Click += new System.EventHandler(this.OnNewWorkflowLinkClick);
            // 
            // _workflowPanel
            // 
            this._workflowPanel.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
            | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this._workflowPanel.BackColor = System.Drawing.Color.White;
            this._workflowPanel.Font = new System.Drawing.Font("Tahoma", 7F);
            this._workflowPanel.Location = new System.Drawing.Point(18, 35);
            this._workflowPanel.Margin = new System.Windows.Forms.Padding(2, 3, 2, 3);
            this._workflowPanel.Name = "_workflowPanel";
            this._workflowPanel.Size = new System.Drawing.Size(1526, 211);
            this._workflowPanel.TabIndex = 12;
            this._workflowPanel.Workflow = null;
            // 
            // BatchRunnerControl
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(7F, 16F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.BackColor = System.Drawing.Color.WhiteSmoke;
            this.Controls.Add(this._workflowPanel);
            this.Controls.Add(this._newWorkflowLink);
            this.Controls.Add(this._manageWorkflowLink);
            this.Controls.Add(this._editWorkflowLink);
            this.Controls.Add(this.label1);
            this.Controls.Add(this._tabControl);
            this.Controls.Add(this._workflowComboBox);
            this.Controls.Add(this._runWorkflowButton);
            this.Font = new System.Drawing.Font("Tahoma", 9.75F);
            this.Margin = new System.Windows.Forms.Padding(3, 4, 3, 4);
            this.Name = "BatchRunnerControl";
            this.Size = new System.Drawing.Size(1561, 611);
            this.Paint += new System.Windows.Forms.PaintEventHandler(this.OnPaintContentPanel);
            this._tabControl.ResumeLayout(false);
            this._recordingsTabPage.ResumeLayout(false);
            this._recordinglistContextMenu.ResumeLayout(false);
            this._resultsPage.ResumeLayout(false);
            this._resultsPage.PerformLayout();
            this._loggingTabPage.ResumeLayout(false);
            this._loggingTabPage.PerformLayout();
            this.ResumeLayout(false);
            this.PerformLayout();

        }

        #endregion

        private System.Windows.Forms.ComboBox _workflowComboBox;
        private System.Windows.Forms.Button _runWorkflowButton;
        private System.Windows.Forms.FolderBrowserDialog _folderBrowserDialog;
        private System.Windows.Forms.ImageList _imageList;
        private System.Windows.Forms.TabControl _tabControl;
        private System.Windows.Forms.TabPage _resultsPage;
        private System.Windows.Forms.TextBox _loggingTextBox;
        private System.Windows.Forms.ListView _resultsListView;
        private WorkflowVisualizerControl _workflowPanel;
        private System.Windows.Forms.Label label1;
        private System.Windows.Forms.LinkLabel _editWorkflowLink;
        private System.Windows.Forms.LinkLabel _manageWorkflowLink;
        private System.Windows.Forms.LinkLabel _newWorkflowLink;
        private System.Windows.Forms.TabPage _recordingsTabPage;
        private System.Windows.Forms.ListView _recordingsListView;
        private System.Windows.Forms.ColumnHeader _recNumColumn;
        private System.Windows.Forms.ColumnHeader _idColumnHeader;
        private System.Windows.Forms.ColumnHeader _recStartColumn;
        private System.Windows.Forms.ColumnHeader _pathColumn;
        private System.Windows.Forms.ColumnHeader _statusColumn;
        private System.Windows.Forms.ColumnHeader number;
        private System.Windows.Forms.ColumnHeader id;
        private System.Windows.Forms.ColumnHeader start;
        private System.Windows.Forms.ColumnHeader path;
        private System.Windows.Forms.ColumnHeader status;
        private System.Windows.Forms.TabPage _loggingTabPage;
        private System.Windows.Forms.LinkLabel _noRecordingsSelectedLink;
        private System.Windows.Forms.LinkLabel _showInExplorerLinkButton;
        private System.Windows.Forms.LinkLabel _openLinkButton;
        private System.Windows.Forms.ContextMenuStrip _recordinglistContextMenu;
        private System.Windows.Forms.ToolStripMenuItem openRecordingToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem showInExplorerToolStripMenuItem;
        private System.Windows.Forms.ToolStripSeparator toolStripSeparator1;
        private System.Windows.Forms.ToolStripMenuItem removeFromQueToolStripMenuItem;
        private System.Windows.Forms.LinkLabel _showOutputDirecotryLink;
    }
}
