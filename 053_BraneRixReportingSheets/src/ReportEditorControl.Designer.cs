namespace BraneRix.ReportingSheets
{
    partial class ReportEditorControl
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

        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(ReportEditorControl));
            this.panel1 = new System.Windows.Forms.Panel();
            this.tableLayoutPanel1 = new System.Windows.Forms.TableLayoutPanel();
            this._saveButton = new System.Windows.Forms.Button();
            this._saveAndCloseButton = new System.Windows.Forms.Button();
            this._cancelButton = new System.Windows.Forms.Button();
            this._restoreDefaults = new System.Windows.Forms.Button();
            this.panel3 = new System.Windows.Forms.Panel();
            this._reportPartsTaskList = new BraneRix.UI.Forms.TaskListBox();
            this._renameTimer = new System.Windows.Forms.Timer(this.components);
            this._itemsImageList = new System.Windows.Forms.ImageList(this.components);
            this._availableReportPartsListView = new System.Windows.Forms.ListView();
            this.columnHeader1 = new System.Windows.Forms.ColumnHeader();
            this.panel2 = new System.Windows.Forms.Panel();
            this.infoPanel1 = new BraneRix.UI.Forms.InfoPanel();
            this._findReportSectionTextBox = new BraneRix.UI.Forms.SearchBox();
            this._searchTimer = new System.Windows.Forms.Timer(this.components);
            this.panel1.SuspendLayout();
            this.tableLayoutPanel1.SuspendLayout();
            this.panel3.SuspendLayout();
            this.panel2.SuspendLayout();
            this.SuspendLayout();
            // 
            // panel1
            // 
            this.panel1.BackColor = System.Drawing.Color.WhiteSmoke;
            this.panel1.Controls.Add(this.tableLayoutPanel1);
            this.panel1.Controls.Add(this._restoreDefaults);
            resources.ApplyResources(this.panel1, "panel1");
            this.panel1.Name = "panel1";
            this.panel1.Paint += new System.Windows.Forms.PaintEventHandler(this.OnBottomPanelPaint);
            // 
            // tableLayoutPanel1
            // 
            resources.ApplyResources(this.tableLayoutPanel1, "tableLayoutPanel1");
            this.tableLayoutPanel1.Controls.Add(this._saveButton, 0, 0);
            this.tableLayoutPanel1.Controls.Add(this._saveAndCloseButton, 1, 0);
            this.tableLayoutPanel1.Controls.Add(this._cancelButton, 2, 0);
            this.tableLayoutPanel1.Name = "tableLayoutPanel1";
            // 
            // _saveButton
            // 
            resources.ApplyResources(this._saveButton, "_saveButton");
            this._saveButton.Name = "_saveButton";
            this._saveButton.UseVisualStyleBackColor = true;
            this._saveButton.Click += new System.EventHandler(this._saveButton_Click);
            // 
            // _saveAndCloseButton
            // 
            resources.ApplyResources(this._saveAndCloseButton, "_saveAndCloseButton");
            this._saveAndCloseButton.DialogResult = System.Windows.Forms.DialogResult.OK;
            this._saveAndCloseButton.Name = "_saveAndCloseButton";
            this._saveAndCloseButton.UseVisualStyleBackColor = true;
            this._saveAndCloseButton.Click += new System.EventHandler(this._saveAndCloseButton_Click);
            // 
            // _cancelButton
            // 
            resources.ApplyResources(this._cancelButton, "_cancelButton");
            this._cancelButton.CausesValidation = false;
            this._cancelButton.Name = "_cancelButton";
            this._cancelButton.UseVisualStyleBackColor = true;
            this._cancelButton.Click += new System.EventHandler(this._cancelButton_Click);
            // 
            // _restoreDefaults
            // 
            resources.ApplyResources(this._restoreDefaults, "_restoreDefaults");
            this._restoreDefaults.CausesValidation = false;
            this._restoreDefaults.Name = "_restoreDefaults";
            this._restoreDefaults.UseVisualStyleBackColor = true;
            this._restoreDefaults.Click += new System.EventHandler(this._restoreDefaults_Click);
            // 
            // panel3
            // 
            this.panel3.Controls.Add(this._reportPartsTaskList);
            resources.ApplyResources(this.panel3, "panel3");
            this.panel3.Name = "panel3";
            // 
            // _reportPartsTaskList
            // 
            this._reportPartsTaskList.AllowDrop = true;
            resources.ApplyResources(this._reportPartsTaskList, "_reportPartsTaskList");
            this._reportPartsTaskList.CaptionBarColor = System.Drawing.Color.LightGray;
            this._reportPartsTaskList.Name = "_reportPartsTaskList";
            this._reportPartsTaskList.TaskItemRemoved += new BraneRix.UI.Forms.TaskListEventHandler(this._reportPartsTaskList_TaskItemRemoved);
            this._reportPartsTaskList.TaskItemAdded += new BraneRix.UI.Forms.TaskListEventHandler(this._reportPartsTaskList_TaskItemAdded);
            this._reportPartsTaskList.TaskMovesUp += new BraneRix.UI.Forms.TaskListEventHandler(this._reportPartsTaskList_TaskMovesUp);
            this._reportPartsTaskList.TaskMovesDown += new BraneRix.UI.Forms.TaskListEventHandler(this._reportPartsTaskList_TaskMovesDown);
            this._reportPartsTaskList.Paint += new System.Windows.Forms.PaintEventHandler(this.OnTaskPanelPaint);
            // 
            // _renameTimer
            // 
            this._renameTimer.Tick += new System.EventHandler(this._renameTimer_Tick);
            // 
            // _itemsImageList
            // 
            this._itemsImageList.ImageStream = ((System.Windows.Forms.ImageListStreamer)(resources.GetObject("_itemsImageList.ImageStream")));
            this._itemsImageList.TransparentColor = System.Drawing.Color.Transparent;
            this._itemsImageList.Images.SetKeyName(0, "ReportSection.png");
            // 
            // _availableReportPartsListView
            // 
            resources.ApplyResources(this._availableReportPartsListView, "_availableReportPartsListView");
            this._availableReportPartsListView.BorderStyle = System.Windows.Forms.BorderStyle.None;
            this._availableReportPartsListView.Columns.AddRange(new System.Windows.Forms.ColumnHeader[] {
            this.columnHeader1});
            this._availableReportPartsListView.HeaderStyle = System.Windows.Forms.ColumnHeaderStyle.None;
            this._availableReportPartsListView.HideSelection = false;
            this._availableReportPartsListView.MultiSelect = false;
            this._availableReportPartsListView.Name = "_availableReportPartsListView";
            this._availableReportPartsListView.Sorting = System.Windows.Forms.SortOrder.Ascending;
            this._availableReportPartsListView.UseCompatibleStateImageBehavior = false;
            this._availableReportPartsListView.View = System.Windows.Forms.View.Details;
            this._availableReportPartsListView.SelectedIndexChanged += new System.EventHandler(this._availableReportPartsListView_SelectedIndexChanged);
            this._availableReportPartsListView.DoubleClick += new System.EventHandler(this._availableReportPartsListView_DoubleClick);
            // 
            // columnHeader1
            // 
            resources.ApplyResources(this.columnHeader1, "columnHeader1");
            // 
            // panel2
            // 
            this.panel2.Controls.Add(this._findReportSectionTextBox);
            this.panel2.Controls.Add(this._availableReportPartsListView);
            this.panel2.Controls.Add(this.infoPanel1);
            resources.ApplyResources(this.panel2, "panel2");
            this.panel2.Name = "panel2";
            // 
            // infoPanel1
            // 
            resources.ApplyResources(this.infoPanel1, "infoPanel1");
            this.infoPanel1.BackColor = System.Drawing.Color.WhiteSmoke;
            this.infoPanel1.Name = "infoPanel1";
            // 
            // _findReportSectionTextBox
            // 
            this._findReportSectionTextBox.BackColor = System.Drawing.Color.Transparent;
            resources.ApplyResources(this._findReportSectionTextBox, "_findReportSectionTextBox");
            this._findReportSectionTextBox.Name = "_findReportSectionTextBox";
            this._findReportSectionTextBox.SearchTerm = "";
            // 
            // _searchTimer
            // 
            this._searchTimer.Interval = 500;
            this._searchTimer.Tick += new System.EventHandler(this._searchTimer_Tick);
            // 
            // ReportEditorControl
            // 
            resources.ApplyResources(this, "$this");
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.BackColor = System.Drawing.Color.White;
            this.Controls.Add(this.panel3);
            this.Controls.Add(this.panel2);
            this.Controls.Add(this.panel1);
            this.Name = "ReportEditorControl";
            this.Load += new System.EventHandler(this.ReportEditorControl_Load);
            this.panel1.ResumeLayout(false);
            this.panel1.PerformLayout();
            this.tableLayoutPanel1.ResumeLayout(false);
            this.tableLayoutPanel1.PerformLayout();
            this.panel3.ResumeLayout(false);
            this.panel2.ResumeLayout(false);
            this.ResumeLayout(false);
        }

        #endregion

        private System.Windows.Forms.Panel panel1;
        private System.Windows.Forms.Panel panel3;
        private System.Windows.Forms.Button _restoreDefaults;
        private System.Windows.Forms.Button _saveButton;
        private System.Windows.Forms.Button _saveAndCloseButton;
        private System.Windows.Forms.Button _cancelButton;
        private System.Windows.Forms.Timer _renameTimer;
        private System.Windows.Forms.TableLayoutPanel tableLayoutPanel1;
        private System.Windows.Forms.ImageList _itemsImageList;
        private BraneRix.UI.Forms.TaskListBox _reportPartsTaskList;
        private BraneRix.UI.Forms.InfoPanel infoPanel1;
        private System.Windows.Forms.ListView _availableReportPartsListView;
        private System.Windows.Forms.ColumnHeader columnHeader1;
        private System.Windows.Forms.Panel panel2;
        private BraneRix.UI.Forms.SearchBox _findReportSectionTextBox;
        private System.Windows.Forms.Timer _searchTimer;
    }
}
