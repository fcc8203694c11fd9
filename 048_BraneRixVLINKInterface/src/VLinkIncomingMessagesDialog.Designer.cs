namespace BraneRix.VLINKInterface
{
    internal partial class VLinkIncomingMessagesDialog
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

        #region Windows Form Designer generated code

        /// <summary>
        /// Required method for Designer support - do not modify
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(VLinkIncomingMessagesDialog));
            this._vlinkMessagedDataGridView = new System.Windows.Forms.DataGridView();
            this._importSubjectContextmenu = new System.Windows.Forms.ContextMenuStrip(this.components);
            this.schedulaANewRecordingToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.reviewSubjectToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.toolStripSeparator1 = new System.Windows.Forms.ToolStripSeparator();
            this.clearScheduleToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this._cancelButton = new System.Windows.Forms.Button();
            this._okButton = new System.Windows.Forms.Button();
            this._assingRecordingButton = new BraneRix.UI.Forms.SplitButton();
            this._columnFilter1ComboBox = new System.Windows.Forms.ComboBox();
            this._filterByColumnLabel1 = new System.Windows.Forms.Label();
            this._containsLabel1 = new System.Windows.Forms.Label();
            this._filter1TextBox = new System.Windows.Forms.TextBox();
            this._filter2TextBox = new System.Windows.Forms.TextBox();
            this._containsLabel2 = new System.Windows.Forms.Label();
            this._filterByColumnLabel2 = new System.Windows.Forms.Label();
            this._columnFilter2ComboBox = new System.Windows.Forms.ComboBox();
            this._columnsContextMenu = new System.Windows.Forms.ContextMenuStrip(this.components);
            this.toolStrip1 = new System.Windows.Forms.ToolStrip();
            this._columnsSelectionDropdownButton = new System.Windows.Forms.ToolStripDropDownButton();
            this.flowLayoutPanel1 = new System.Windows.Forms.FlowLayoutPanel();
            this._backgroundWorker = new System.ComponentModel.BackgroundWorker();
            this._filterTimer = new System.Windows.Forms.Timer(this.components);
            this.flowLayoutPanel2 = new System.Windows.Forms.FlowLayoutPanel();
            this.pictureBox1 = new System.Windows.Forms.PictureBox();
            this._scheduledForRecordingLabel = new System.Windows.Forms.Label();
            this.pictureBox2 = new System.Windows.Forms.PictureBox();
            this._scheduledForReviewLabel = new System.Windows.Forms.Label();
            ((System.ComponentModel.ISupportInitialize)(this._vlinkMessagedDataGridView)).BeginInit();
            this._importSubjectContextmenu.SuspendLayout();
            this.toolStrip1.SuspendLayout();
            this.flowLayoutPanel1.SuspendLayout();
            this.flowLayoutPanel2.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.pictureBox1)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.pictureBox2)).BeginInit();
            this.SuspendLayout();
            // 
            // _vlinkMessagedDataGridView
            // 
            this._vlinkMessagedDataGridView.AllowUserToAddRows = false;
            this._vlinkMessagedDataGridView.AllowUserToDeleteRows = false;
            this._vlinkMessagedDataGridView.AllowUserToResizeRows = false;
            this._vlinkMessagedDataGridView.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom)
            | System.Windows.Forms.AnchorStyles.Left)
            | System.Windows.Forms.AnchorStyles.Right)));
            this._vlinkMessagedDataGridView.ColumnHeadersHeightSizeMode = System.Windows.Forms.DataGridViewColumnHeadersHeightSizeMode.AutoSize;
            this._vlinkMessagedDataGridView.ContextMenuStrip = this._importSubjectContextmenu;
            this._vlinkMessagedDataGridView.Location = new System.Drawing.Point(12, 98);
            this._vlinkMessagedDataGridView.Name = "_vlinkMessagedDataGridView";
            this._vlinkMessagedDataGridView.RowHeadersVisible = false;
            this._vlinkMessagedDataGridView.SelectionMode = System.Windows.Forms.DataGridViewSelectionMode.FullRowSelect;
            this._vlinkMessagedDataGridView.ShowCellErrors = false;
            this._vlinkMessagedDataGridView.ShowCellToolTips = false;
            this._vlinkMessagedDataGridView.ShowEditingIcon = false;
            this._vlinkMessagedDataGridView.ShowRowErrors = false;
            this._vlinkMessagedDataGridView.Size = new System.Drawing.Size(750, 364);
            this._vlinkMessagedDataGridView.TabIndex = 9;
            this._vlinkMessagedDataGridView.RowsAdded += new System.Windows.Forms.DataGridViewRowsAddedEventHandler(this._vlinkMessagedDataGridView_RowsAdded);
            // 
            // _importSubjectContextmenu
            // 
            this._importSubjectContextmenu.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.schedulaANewRecordingToolStripMenuItem,
            this.reviewSubjectToolStripMenuItem,
            this.toolStripSeparator1,
            this.clearScheduleToolStripMenuItem});
            this._importSubjectContextmenu.Name = "_importSubjectContextmenu";
            this._importSubjectContextmenu.Size = new System.Drawing.Size(246, 76);
            // 
            // schedulaANewRecordingToolStripMenuItem
            // 
            this.schedulaANewRecordingToolStripMenuItem.Name = "schedulaANewRecordingToolStripMenuItem";
            this.schedulaANewRecordingToolStripMenuItem.ShortcutKeys = ((System.Windows.Forms.Keys)((System.Windows.Forms.Keys.Control | System.Windows.Forms.Keys.R)));
            this.schedulaANewRecordingToolStripMenuItem.Size = new System.Drawing.Size(245, 22);
            this.schedulaANewRecordingToolStripMenuItem.Text = "Schedule new Recording";
            this.schedulaANewRecordingToolStripMenuItem.Click += new System.EventHandler(this.schedulaANewRecordingToolStripMenuItem_Click);
            // 
            // reviewSubjectToolStripMenuItem
            // 
            this.reviewSubjectToolStripMenuItem.Name = "reviewSubjectToolStripMenuItem";
            this.reviewSubjectToolStripMenuItem.ShortcutKeys = ((System.Windows.Forms.Keys)((System.Windows.Forms.Keys.Control | System.Windows.Forms.Keys.V)));
            this.reviewSubjectToolStripMenuItem.Size = new System.Drawing.Size(245, 22);
            this.reviewSubjectToolStripMenuItem.Text = "Review Subject";
            this.reviewSubjectToolStripMenuItem.Click += new System.EventHandler(this.reviewSubjectToolStripMenuItem_Click);
            // 
            // toolStripSeparator1
            // 
            this.toolStripSeparator1.Name = "toolStripSeparator1";
            this.toolStripSeparator1.Size = new System.Drawing.Size(242, 6);
            // 
            // clearScheduleToolStripMenuItem
            // 
            this.clearScheduleToolStripMenuItem.Name = "clearScheduleToolStripMenuItem";
            this.clearScheduleToolStripMenuItem.ShortcutKeys = ((System.Windows.Forms.Keys)((System.Windows.Forms.Keys.Control | System.Windows.Forms.Keys.Z)));
            this.clearScheduleToolStripMenuItem.Size = new System.Drawing.Size(245, 22);
            this.clearScheduleToolStripMenuItem.Text = "Clear Schedule";
            this.clearScheduleToolStripMenuItem.Click += new System.EventHandler(this.clearScheduleToolStripMenuItem_Click);
            // 
            // _cancelButton
            // 
            this._cancelButton.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
            this._cancelButton.DialogResult = System.Windows.Forms.DialogResult.Cancel;
            this._cancelButton.Location = new System.Drawing.Point(687, 468);
            this._cancelButton.Name = "_cancelButton";
            this._cancelButton.Size = new System.Drawing.Size(75, 23);
            this._cancelButton.TabIndex = 13;
            this._cancelButton.Text = "Cancel";
            this._cancelButton.UseVisualStyleBackColor = true;
            // 
            // _okButton
            // 
            this._okButton.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
            this._okButton.DialogResult = System.Windows.Forms.DialogResult.OK;
            this._okButton.Location = new System.Drawing.Point(606, 468);
            this._okButton.Name = "_okButton";
            this._okButton.Size = new System.Drawing.Size(75, 23);
            this._okButton.TabIndex = 12;
            this._okButton.Text = "OK";
            this._okButton.UseVisualStyleBackColor = true;
            // 
            // _assingRecordingButton
            // 
            this._assingRecordingButton.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)));
            this._assingRecordingButton.AutoSize = true;
            this._assingRecordingButton.ContextMenuStrip = this._importSubjectContextmenu;
            this._assingRecordingButton.Location = new System.Drawing.Point(12, 468);
            this._assingRecordingButton.Name = "_assingRecordingButton";
            this._assingRecordingButton.Size = new System.Drawing.Size(116, 23);
            this._assingRecordingButton.TabIndex = 10;
            this._assingRecordingButton.Text = "Import to...";
            this._assingRecordingButton.TextImageRelation = System.Windows.Forms.TextImageRelation.TextBeforeImage;
            this._assingRecordingButton.UseVisualStyleBackColor = true;
            // 
            // _columnFilter1ComboBox
            // 
            this._columnFilter1ComboBox.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this._columnFilter1ComboBox.FormattingEnabled = true;
            this._columnFilter1ComboBox.Location = new System.Drawing.Point(12, 25);
            this._columnFilter1ComboBox.Name = "_columnFilter1ComboBox";
            this._columnFilter1ComboBox.Size = new System.Drawing.Size(196, 21);
            this._columnFilter1ComboBox.TabIndex = 1;
            this._columnFilter1ComboBox.SelectedIndexChanged += new System.EventHandler(this._columnFilter1ComboBox_SelectedIndexChanged);
            // 
            // _filterByColumnLabel1
            // 
            this._filterByColumnLabel1.AutoSize = true;
            this._filterByColumnLabel1.Location = new System.Drawing.Point(12, 9);
            this._filterByColumnLabel1.Name = "_filterByColumnLabel1";
            this._filterByColumnLabel1.Size = new System.Drawing.Size(84, 13);
            this._filterByColumnLabel1.TabIndex = 0;
            this._filterByColumnLabel1.Text = "Filter by Column:";
            // 
            // _containsLabel1
            // 
            this._containsLabel1.AutoSize = true;
            this._containsLabel1.Location = new System.Drawing.Point(12, 49);
            this._containsLabel1.Name = "_containsLabel1";
            this._containsLabel1.Size = new System.Drawing.Size(51, 13);
            this._containsLabel1.TabIndex = 2;
            this._containsLabel1.Text = "Contains:";
            // 
            // _filter1TextBox
            // 
            this._filter1TextBox.Location = new System.Drawing.Point(15, 65);
            this._filter1TextBox.Name = "_filter1TextBox";
            this._filter1TextBox.Size = new System.Drawing.Size(193, 20);
            this._filter1TextBox.TabIndex = 3;
            this._filter1TextBox.TextChanged += new System.EventHandler(this._filter1TextBox_TextChanged);
            // 
            // _filter2TextBox
            // 
            this._filter2TextBox.Location = new System.Drawing.Point(256, 65);
            this._filter2TextBox.Name = "_filter2TextBox";
            this._filter2TextBox.Size = new System.Drawing.Size(193, 20);
            this._filter2TextBox.TabIndex = 7;
            this._filter2TextBox.TextChanged += new System.EventHandler(this._filter2TextBox_TextChanged);
            // 
            // _containsLabel2
            // 
            this._containsLabel2.AutoSize = true;
            this._containsLabel2.Location = new System.Drawing.Point(253, 49);
            this._containsLabel2.Name = "_containsLabel2";
            this._containsLabel2.Size = new System.Drawing.Size(51, 13);
            this._containsLabel2.TabIndex = 6;
            this._containsLabel2.Text = "Contains:";
            // 
            // _filterByColumnLabel2
            // 
            this._filterByColumnLabel2.AutoSize = true;
            this._filterByColumnLabel2.Location = new System.Drawing.Point(253, 9);
            this._filterByColumnLabel2.Name = "_filterByColumnLabel2";
            this._filterByColumnLabel2.Size = new System.Drawing.Size(84, 13);
            this._filterByColumnLabel2.TabIndex = 4;
            this._filterByColumnLabel2.Text = "Filter by Column:";
            // 
            // _columnFilter2ComboBox
            // 
            this._columnFilter2ComboBox.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this._columnFilter2ComboBox.FormattingEnabled = true;
            this._columnFilter2ComboBox.Location = new System.Drawing.Point(253, 25);
            this._columnFilter2ComboBox.Name = "_columnFilter2ComboBox";
            this._columnFilter2ComboBox.Size = new System.Drawing.Size(196, 21);
            this._columnFilter2ComboBox.TabIndex = 5;
            this._columnFilter2ComboBox.SelectedIndexChanged += new System.EventHandler(this._columnFilter1ComboBox_SelectedIndexChanged);
            // 
            // _columnsContextMenu
            // 
            this._columnsContextMenu.AutoClose = false;
            this._columnsContextMenu.Name = "_columnsContextMenu";
            this._columnsContextMenu.ShowCheckMargin = true;
            this._columnsContextMenu.ShowImageMargin = false;
            this._columnsContextMenu.Size = new System.Drawing.Size(61, 4);
            // 
            // toolStrip1
            // 
            this.toolStrip1.Dock = System.Windows.Forms.DockStyle.None;
            this.toolStrip1.GripStyle = System.Windows.Forms.ToolStripGripStyle.Hidden;
            this.toolStrip1.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this._columnsSelectionDropdownButton});
            this.toolStrip1.Location = new System.Drawing.Point(85, 0);
            this.toolStrip1.Name = "toolStrip1";
            this.toolStrip1.RenderMode = System.Windows.Forms.ToolStripRenderMode.System;
            this.toolStrip1.RightToLeft = System.Windows.Forms.RightToLeft.No;
            this.toolStrip1.Size = new System.Drawing.Size(71, 24);
            this.toolStrip1.TabIndex = 0;
            this.toolStrip1.Text = "toolStrip1";
            // 
            // _columnsSelectionDropdownButton
            // 
            this._columnsSelectionDropdownButton.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Text;
            this._columnsSelectionDropdownButton.Image = ((System.Drawing.Image)(resources.GetObject("_columnsSelectionDropdownButton.Image")));
            this._columnsSelectionDropdownButton.ImageTransparentColor = System.Drawing.Color.Magenta;
            this._columnsSelectionDropdownButton.Name = "_columnsSelectionDropdownButton";
            this._columnsSelectionDropdownButton.Size = new System.Drawing.Size(68, 21);
            this._columnsSelectionDropdownButton.Text = "Columns";
            this._columnsSelectionDropdownButton.DropDownItemClicked += new System.Windows.Forms.ToolStripItemClickedEventHandler(this._columnsSelectionDropdownButton_DropDownItemClicked);
            // 
            // flowLayoutPanel1
            // 
            this.flowLayoutPanel1.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.flowLayoutPanel1.Controls.Add(this.toolStrip1);
            this.flowLayoutPanel1.FlowDirection = System.Windows.Forms.FlowDirection.RightToLeft;
            this.flowLayoutPanel1.Location = new System.Drawing.Point(606, 74);
            this.flowLayoutPanel1.Name = "flowLayoutPanel1";
            this.flowLayoutPanel1.Size = new System.Drawing.Size(156, 24);
            this.flowLayoutPanel1.TabIndex = 8;
            // 
            // _backgroundWorker
            // 
            this._backgroundWorker.DoWork += new System.ComponentModel.DoWorkEventHandler(this._backgroundWorker_DoWork);
            this._backgroundWorker.RunWorkerCompleted += new System.ComponentModel.RunWorkerCompletedEventHandler(this._backgroundWorker_RunWorkerCompleted);
            // 
            // _filterTimer
            // 
            this._filterTimer.Interval = 1000;
            this._filterTimer.Tick += new System.EventHandler(this._filterTimer_Tick);
            // 
            // flowLayoutPanel2
            // 
            this.flowLayoutPanel2.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)
            | System.Windows.Forms.AnchorStyles.Right)));
            this.flowLayoutPanel2.Controls.Add(this.pictureBox1);
            this.flowLayoutPanel2.Controls.Add(this._scheduledForRecordingLabel);
            this.flowLayoutPanel2.Controls.Add(this.pictureBox2);
            this.flowLayoutPanel2.Controls.Add(this._scheduledForReviewLabel);
            this.flowLayoutPanel2.Location = new System.Drawing.Point(151, 471);
            this.flowLayoutPanel2.Name = "flowLayoutPanel2";
            this.flowLayoutPanel2.Size = new System.Drawing.Size(439, 23);
            this.flowLayoutPanel2.TabIndex = 14;
            // 
            // pictureBox1
            // 
            this.pictureBox1.Anchor = System.Windows.Forms.AnchorStyles.Left;
            this.pictureBox1.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(220)))), ((int)(((byte)(255)))), ((int)(((byte)(220)))));
            this.pictureBox1.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.pictureBox1.Location = new System.Drawing.Point(3, 3);
            this.pictureBox1.Name = "pictureBox1";
            this.pictureBox1.Size = new System.Drawing.Size(12, 12);
            this.pictureBox1.TabIndex = 0;
            this.pictureBox1.TabStop = false;
            // 
            // _scheduledForRecordingLabel
            // 
            this._scheduledForRecordingLabel.Anchor = System.Windows.Forms.AnchorStyles.Left;
            this._scheduledForRecordingLabel.AutoSize = true;
            this._scheduledForRecordingLabel.Location = new System.Drawing.Point(21, 2);
            this._scheduledForRecordingLabel.Name = "_scheduledForRecordingLabel";
            this._scheduledForRecordingLabel.Size = new System.Drawing.Size(125, 13);
            this._scheduledForRecordingLabel.TabIndex = 1;
            this._scheduledForRecordingLabel.Text = "Scheduled for Recording";
            // 
            // pictureBox2
            // 
            this.pictureBox2.Anchor = System.Windows.Forms.AnchorStyles.Left;
            this.pictureBox2.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(220)))), ((int)(((byte)(220)))), ((int)(((byte)(255)))));
            this.pictureBox2.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.pictureBox2.Location = new System.Drawing.Point(159, 3);
            this.pictureBox2.Margin = new System.Windows.Forms.Padding(10, 3, 3, 3);
            this.pictureBox2.Name = "pictureBox2";
            this.pictureBox2.Size = new System.Drawing.Size(12, 12);
            this.pictureBox2.TabIndex = 0;
            this.pictureBox2.TabStop = false;
            // 
            // _scheduledForReviewLabel
            // 
            this._scheduledForReviewLabel.Anchor = System.Windows.Forms.AnchorStyles.Left;
            this._scheduledForReviewLabel.AutoSize = true;
            this._scheduledForReviewLabel.Location = new System.Drawing.Point(177, 2);
            this._scheduledForReviewLabel.Name = "_scheduledForReviewLabel";
            this._scheduledForReviewLabel.Size = new System.Drawing.Size(112, 13);
            this._scheduledForReviewLabel.TabIndex = 1;
            this._scheduledForReviewLabel.Text = "Scheduled for Review";
            // 
            // VLinkIncomingMessagesDialog
            // 
            this.AcceptButton = this._okButton;
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.CancelButton = this._cancelButton;
            this.ClientSize = new System.Drawing.Size(774, 503);
            this.Controls.Add(this.flowLayoutPanel2);
            this.Controls.Add(this._filter2TextBox);
            this.Controls.Add(this._containsLabel2);
            this.Controls.Add(this._filterByColumnLabel2);
            this.Controls.Add(this._columnFilter2ComboBox);
            this.Controls.Add(this._filter1TextBox);
            this.Controls.Add(this._containsLabel1);
            this.Controls.Add(this._filterByColumnLabel1);
            this.Controls.Add(this._columnFilter1ComboBox);
            this.Controls.Add(this._assingRecordingButton);
            this.Controls.Add(this._okButton);
            this.Controls.Add(this._cancelButton);
            this.Controls.Add(this._vlinkMessagedDataGridView);
            this.Controls.Add(this.flowLayoutPanel1);
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "VLinkIncomingMessagesDialog";
            this.ShowIcon = false;
            this.ShowInTaskbar = false;
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
            this.Text = "VLink Incoming Messages";
            this.Load += new System.EventHandler(this.VLinkIncomingMessagesDialog_Load);
            this.FormClosing += new System.Windows.Forms.FormClosingEventHandler(this.VLinkIncomingMessagesDialog_FormClosing);
            ((System.ComponentModel.ISupportInitialize)(this._vlinkMessagedDataGridView)).EndInit();
            this._importSubjectContextmenu.ResumeLayout(false);
            this.toolStrip1.ResumeLayout(false);
            this.toolStrip1.PerformLayout();
            this.flowLayoutPanel1.ResumeLayout(false);
            this.flowLayoutPanel1.PerformLayout();
            this.flowLayoutPanel2.ResumeLayout(false);
            this.flowLayoutPanel2.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.pictureBox1)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.pictureBox2)).EndInit();
            this.ResumeLayout(false);
            this.PerformLayout();

        }

        #endregion

        private System.Windows.Forms.DataGridView _vlinkMessagedDataGridView;
        private System.Windows.Forms.Button _cancelButton;
        private System.Windows.Forms.Button _okButton;
        private BraneRix.UI.Forms.SplitButton _assingRecordingButton;
        private System.Windows.Forms.ComboBox _columnFilter1ComboBox;
        private System.Windows.Forms.Label _filterByColumnLabel1;
        private System.Windows.Forms.Label _containsLabel1;
        private System.Windows.Forms.TextBox _filter1TextBox;
        private System.Windows.Forms.TextBox _filter2TextBox;
        private System.Windows.Forms.Label _containsLabel2;
        private System.Windows.Forms.Label _filterByColumnLabel2;
        private System.Windows.Forms.ComboBox _columnFilter2ComboBox;
        private System.Windows.Forms.ContextMenuStrip _columnsContextMenu;
        private System.Windows.Forms.ToolStrip toolStrip1;
        private System.Windows.Forms.ToolStripDropDownButton _columnsSelectionDropdownButton;
        private System.Windows.Forms.FlowLayoutPanel flowLayoutPanel1;
        private System.ComponentModel.BackgroundWorker _backgroundWorker;
        private System.Windows.Forms.ContextMenuStrip _importSubjectContextmenu;
        private System.Windows.Forms.ToolStripMenuItem schedulaANewRecordingToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem reviewSubjectToolStripMenuItem;
        private System.Windows.Forms.Timer _filterTimer;
        private System.Windows.Forms.ToolStripSeparator toolStripSeparator1;
        private System.Windows.Forms.ToolStripMenuItem clearScheduleToolStripMenuItem;
        private System.Windows.Forms.FlowLayoutPanel flowLayoutPanel2;
        private System.Windows.Forms.PictureBox pictureBox1;
        private System.Windows.Forms.Label _scheduledForRecordingLabel;
        private System.Windows.Forms.PictureBox pictureBox2;
        private System.Windows.Forms.Label _scheduledForReviewLabel;
    }
}
