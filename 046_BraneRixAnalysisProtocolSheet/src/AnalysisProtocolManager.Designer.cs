using System.ComponentModel;
using System.Windows.Forms;

namespace BraneRix.AnalysisProtocolSheet
{
    partial class AnalysisProtocolManager
    {

        private IContainer components;
        private ContextMenuStrip _detectorActions;
        private ToolStripMenuItem addDetecorToProfileToolStripMenuItem;
        private Panel panel6;
        private Panel panel8;
        private Panel panel7;
        private AnalysisTaskListBox _detectorTaskList;
        private Button _addDetector;
        private BraneRix.UI.Forms.InfoPanel infoPanel1;
        private Label _detectorNameLabel;
        private Label label2;
        private BraneRix.UI.Forms.InfoPanel infoPanel2;
        private ListView _availableDetectorsListView;
        private ColumnHeader columnHeader1;
        private Panel panel1;
        private Button _saveButton;
        private Button _saveAndCloseButton;
        private Button _cancelButton;
        private UI.Forms.MultipadPrintDocument _printDocument;
        private Timer _renameTimer;
        private TableLayoutPanel _infroLayoutPanel;
        private TableLayoutPanel tableLayoutPanel1;

        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
                components.Dispose();

            base.Dispose(disposing);
        }

        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(AnalysisProtocolManager));
            this._detectorActions = new System.Windows.Forms.ContextMenuStrip(this.components);
            this.addDetecorToProfileToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.panel6 = new System.Windows.Forms.Panel();
            this.panel7 = new System.Windows.Forms.Panel();
            this._detectorTaskList = new BraneRix.AnalysisProtocolSheet.AnalysisTaskListBox();
            this.panel8 = new System.Windows.Forms.Panel();
            this._infroLayoutPanel = new System.Windows.Forms.TableLayoutPanel();
            this.label2 = new System.Windows.Forms.Label();
            this._detectorNameLabel = new System.Windows.Forms.Label();
            this._availableDetectorsListView = new System.Windows.Forms.ListView();
            this.columnHeader1 = new System.Windows.Forms.ColumnHeader();
            this._addDetector = new System.Windows.Forms.Button();
            this.infoPanel1 = new BraneRix.UI.Forms.InfoPanel();
            this.infoPanel2 = new BraneRix.UI.Forms.InfoPanel();
            this.panel1 = new System.Windows.Forms.Panel();
            this.tableLayoutPanel1 = new System.Windows.Forms.TableLayoutPanel();
            this._cancelButton = new System.Windows.Forms.Button();
            this._saveAndCloseButton = new System.Windows.Forms.Button();
            this._saveButton = new System.Windows.Forms.Button();
            this._renameTimer = new System.Windows.Forms.Timer(this.components);
            this._printDocument = new BraneRix.UI.Forms.MultipadPrintDocument();
            this._detectorActions.SuspendLayout();
            this.panel6.SuspendLayout();
            this.panel7.SuspendLayout();
            this.panel8.SuspendLayout();
            this._infroLayoutPanel.SuspendLayout();
            this.panel1.SuspendLayout();
            this.tableLayoutPanel1.SuspendLayout();
            this.SuspendLayout();
            // 
            // _detectorActions
            // 
            this._detectorActions.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.addDetecorToProfileToolStripMenuItem});
            this._detectorActions.Name = "_detectorActions";
            resources.ApplyResources(this._detectorActions, "_detectorActions");
            // 
            // addDetecorToProfileToolStripMenuItem
            // 
            this.addDetecorToProfileToolStripMenuItem.Name = "addDetecorToProfileToolStripMenuItem";
            resources.ApplyResources(this.addDetecorToProfileToolStripMenuItem, "addDetecorToProfileToolStripMenuItem");
            this.addDetecorToProfileToolStripMenuItem.Click += new System.EventHandler(this.addDetecorToProfileToolStripMenuItem_Click);
            // 
            // panel6
            // 
            this.panel6.Controls.Add(this.panel7);
            this.panel6.Controls.Add(this.panel8);
            resources.ApplyResources(this.panel6, "panel6");
            this.panel6.Name = "panel6";
            // 
            // panel7
            // 
            this.panel7.Controls.Add(this._detectorTaskList);
            resources.ApplyResources(this.panel7, "panel7");
            this.panel7.Name = "panel7";
            // 
            // _detectorTaskList
            // 
            this._detectorTaskList.AllowDrop = true;
            resources.ApplyResources(this._detectorTaskList, "_detectorTaskList");
            this._detectorTaskList.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(252)))), ((int)(((byte)(252)))), ((int)(((byte)(252)))));
            this._detectorTaskList.CaptionBarColor = System.Drawing.Color.LightSteelBlue;
            this._detectorTaskList.Name = "_detectorTaskList";
            this._detectorTaskList.TaskItemAdded += new BraneRix.UI.Forms.TaskListEventHandler(this._detectorTaskList_TaskItemAdded);
            this._detectorTaskList.TaskItemRemoved += new BraneRix.UI.Forms.TaskListEventHandler(this._detectorTaskList_TaskItemRemoved);
            // 
            // panel8
            // 
            this.panel8.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(252)))), ((int)(((byte)(252)))), ((int)(((byte)(252)))));
            this.panel8.Controls.Add(this._infroLayoutPanel);
            this.panel8.Controls.Add(this._availableDetectorsListView);
            this.panel8.Controls.Add(this._addDetector);
            this.panel8.Controls.Add(this.infoPanel1);
            this.panel8.Controls.Add(this.infoPanel2);
            resources.ApplyResources(this.panel8, "panel8");
            this.panel8.Name = "panel8";
            // 
            // _infroLayoutPanel
            // 
            resources.ApplyResources(this._infroLayoutPanel, "_infroLayoutPanel");
            this._infroLayoutPanel.Controls.Add(this.label2, 0, 0);
            this._infroLayoutPanel.Controls.Add(this._detectorNameLabel, 0, 1);
            this._infroLayoutPanel.Name = "_infroLayoutPanel";
            // 
            // label2
            // 
            resources.ApplyResources(this.label2, "label2");
            this.label2.Name = "label2";
            // 
            // _detectorNameLabel
            // 
            resources.ApplyResources(this._detectorNameLabel, "_detectorNameLabel");
            this._detectorNameLabel.Name = "_detectorNameLabel";
            // 
            // _availableDetectorsListView
            // 
            resources.ApplyResources(this._availableDetectorsListView, "_availableDetectorsListView");
            this._availableDetectorsListView.BorderStyle = System.Windows.Forms.BorderStyle.None;
            this._availableDetectorsListView.Columns.AddRange(new System.Windows.Forms.ColumnHeader[] {
            this.columnHeader1});
            this._availableDetectorsListView.ContextMenuStrip = this._detectorActions;
            this._availableDetectorsListView.HeaderStyle = System.Windows.Forms.ColumnHeaderStyle.None;
            this._availableDetectorsListView.HideSelection = false;
            this._availableDetectorsListView.MultiSelect = false;
            this._availableDetectorsListView.Name = "_availableDetectorsListView";
            this._availableDetectorsListView.UseCompatibleStateImageBehavior = false;
            this._availableDetectorsListView.View = System.Windows.Forms.View.Details;
            this._availableDetectorsListView.ItemSelectionChanged += new System.Windows.Forms.ListViewItemSelectionChangedEventHandler(this._availableDetectorsListView_ItemSelectionChanged);
            this._availableDetectorsListView.DoubleClick += new System.EventHandler(this._availableDetectorsListView_DoubleClick);
            // 
            // columnHeader1
            // 
            resources.ApplyResources(this.columnHeader1, "columnHeader1");
            // 
            // _addDetector
            // 
            resources.ApplyResources(this._addDetector, "_addDetector");
            this._addDetector.Name = "_addDetector";
            this._addDetector.UseVisualStyleBackColor = true;
            this._addDetector.Click += new System.EventHandler(this._availableDetectorsListView_DoubleClick);
            // 
            // infoPanel1
            // 
            resources.ApplyResources(this.infoPanel1, "infoPanel1");
            this.infoPanel1.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(252)))), ((int)(((byte)(252)))), ((int)(((byte)(252)))));
            this.infoPanel1.Name = "infoPanel1";
            // 
            // infoPanel2
            // 
            resources.ApplyResources(this.infoPanel2, "infoPanel2");
            this.infoPanel2.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(252)))), ((int)(((byte)(252)))), ((int)(((byte)(252)))));
            this.infoPanel2.Name = "infoPanel2";
            // 
            // panel1
            // 
            this.panel1.BackColor = System.Drawing.Color.White;
            this.panel1.Controls.Add(this.tableLayoutPanel1);
            resources.ApplyResources(this.panel1, "panel1");
            this.panel1.Name = "panel1";
            this.panel1.Paint += new System.Windows.Forms.PaintEventHandler(this.panel1_Paint);
            // 
            // tableLayoutPanel1
            // 
            resources.ApplyResources(this.tableLayoutPanel1, "tableLayoutPanel1");
            this.tableLayoutPanel1.Controls.Add(this._cancelButton, 2, 0);
            this.tableLayoutPanel1.Controls.Add(this._saveAndCloseButton, 1, 0);
            this.tableLayoutPanel1.Controls.Add(this._saveButton, 0, 0);
            this.tableLayoutPanel1.Name = "tableLayoutPanel1";
            // 
            // _cancelButton
            // 
            resources.ApplyResources(this._cancelButton, "_cancelButton");
            this._cancelButton.CausesValidation = false;
            this._cancelButton.Name = "_cancelButton";
            this._cancelButton.UseVisualStyleBackColor = true;
            this._cancelButton.Click += new System.EventHandler(this._cancelButton_Click);
            // 
            // _saveAndCloseButton
            // 
            this._saveAndCloseButton.DialogResult = System.Windows.Forms.DialogResult.OK;
            resources.ApplyResources(this._saveAndCloseButton, "_saveAndCloseButton");
            this._saveAndCloseButton.Name = "_saveAndCloseButton";
            this._saveAndCloseButton.UseVisualStyleBackColor = true;
            this._saveAndCloseButton.Click += new System.EventHandler(this._saveAndCloseButton_Click);
            // 
            // _saveButton
            // 
            resources.ApplyResources(this._saveButton, "_saveButton");
            this._saveButton.Name = "_saveButton";
            this._saveButton.UseVisualStyleBackColor = true;
            this._saveButton.Click += new System.EventHandler(this._saveButton_Click);
            // 
            // _renameTimer
            // 
            this._renameTimer.Tick += new System.EventHandler(this._renameTimer_Tick);
            // 
            // _printDocument
            // 
            this._printDocument.Font = null;
            this._printDocument.Text = "";
            // 
            // AnalysisProtocolManager
            // 
            resources.ApplyResources(this, "$this");
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.BackColor = System.Drawing.Color.WhiteSmoke;
            this.Controls.Add(this.panel6);
            this.Controls.Add(this.panel1);
            this.Name = "AnalysisProtocolManager";
            this.Load += new System.EventHandler(this.AnalysisProfileManager_Load);
            this._detectorActions.ResumeLayout(false);
            this.panel6.ResumeLayout(false);
            this.panel7.ResumeLayout(false);
            this.panel7.PerformLayout();
            this.panel8.ResumeLayout(false);
            this.panel8.PerformLayout();
            this._infroLayoutPanel.ResumeLayout(false);
            this._infroLayoutPanel.PerformLayout();
            this.panel1.ResumeLayout(false);
            this.panel1.PerformLayout();
            this.tableLayoutPanel1.ResumeLayout(false);
            this.tableLayoutPanel1.PerformLayout();
            this.ResumeLayout(false);

        }
    }
}
