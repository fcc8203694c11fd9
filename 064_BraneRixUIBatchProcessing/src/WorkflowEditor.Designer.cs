namespace BraneRix.UI.BatchProcessing
{
    partial class WorkflowEditor
    {
        private System.ComponentModel.IContainer components = null;

        private void InitializeComponent()
        {
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(WorkflowEditor));
            this._availableWorkflowStepsListView = new System.Windows.Forms.ListView();
            this.columnHeader1 = new System.Windows.Forms.ColumnHeader();
            this._addStep = new System.Windows.Forms.Button();
            this._infoPanel = new BraneRix.UI.Forms.InfoPanel();
            this._workflowTaskList = new BraneRix.UI.Forms.TaskListBox();
            this._closeButton = new System.Windows.Forms.Button();
            this._panelA = new System.Windows.Forms.Panel();
            this._exportButton = new System.Windows.Forms.Button();
            this._saveandCloseButton = new System.Windows.Forms.Button();
            this._panelA.SuspendLayout();
            this.SuspendLayout();
            // 
            // _availableWorkflowStepsListView
            // 
            resources.ApplyResources(this._availableWorkflowStepsListView, "_availableWorkflowStepsListView");
            this._availableWorkflowStepsListView.BorderStyle = System.Windows.Forms.BorderStyle.None;
            this._availableWorkflowStepsListView.Columns.AddRange(new System.Windows.Forms.ColumnHeader[] {
            this.columnHeader1});
            this._availableWorkflowStepsListView.HeaderStyle = System.Windows.Forms.ColumnHeaderStyle.None;
            this._availableWorkflowStepsListView.HideSelection = false;
            this._availableWorkflowStepsListView.MultiSelect = false;
            this._availableWorkflowStepsListView.Name = "_availableWorkflowStepsListView";
            this._availableWorkflowStepsListView.UseCompatibleStateImageBehavior = false;
            this._availableWorkflowStepsListView.View = System.Windows.Forms.View.Details;
            this._availableWorkflowStepsListView.DoubleClick += new System.EventHandler(this._availableWorkflowStepsListView_DoubleClick);
            // 
            // columnHeader1
            // 
            resources.ApplyResources(this.columnHeader1, "columnHeader1");
            // 
            // _addStep
            // 
            resources.ApplyResources(this._addStep, "_addStep");
            this._addStep.Name = "_addStep";
            this._addStep.UseVisualStyleBackColor = true;
            this._addStep.Click += new System.EventHandler(this._addStep_Click);
            // 
            // _infoPanel
            // 
            resources.ApplyResources(this._infoPanel, "_infoPanel");
            this._infoPanel.BackColor = System.Drawing.Color.WhiteSmoke;
            this._infoPanel.Name = "_infoPanel";
            // 
            // _workflowTaskList
            // 
            this._workflowTaskList.AllowDrop = true;
            resources.ApplyResources(this._workflowTaskList, "_workflowTaskList");
            this._workflowTaskList.BackColor = System.Drawing.Color.FromArgb(251, 251, 251);
            this._workflowTaskList.CaptionBarColor = System.Drawing.Color.LightGray;
            this._workflowTaskList.Name = "_workflowTaskList";
            this._workflowTaskList.TaskItemRemoved += new BraneRix.UI.Forms.TaskListEventHandler(this.OnTaskItemRemoved);
            this._workflowTaskList.TaskMovesUp += new BraneRix.UI.Forms.TaskListEventHandler(this.OnTaskMovesUp);
            this._workflowTaskList.TaskMovesDown += new BraneRix.UI.Forms.TaskListEventHandler(this.OnTaskMovesDown);
            // 
            // _closeButton
            // 
            resources.ApplyResources(this._closeButton, "_closeButton");
            this._closeButton.Name = "_closeButton";
            this._closeButton.UseVisualStyleBackColor = true;
            this._closeButton.Click += new System.EventHandler(this.OnCloseButtonClick);
            // 
            // _panelA
            // 
            this._panelA.Controls.Add(this._addStep);
            this._panelA.Controls.Add(this._exportButton);
            this._panelA.Controls.Add(this._saveandCloseButton);
            this._panelA.Controls.Add(this._closeButton);
            resources.ApplyResources(this._panelA, "_panelA");
            this._panelA.Name = "_panelA";
            this._panelA.Paint += new System.Windows.Forms.PaintEventHandler(this.OnPaintPanel);
            // 
            // _exportButton
            // 
            resources.ApplyResources(this._exportButton, "_exportButton");
            this._exportButton.Name = "_exportButton";
            this._exportButton.UseVisualStyleBackColor = true;
            this._exportButton.Click += new System.EventHandler(this.OnExportWorkflow);
            // 
            // _saveandCloseButton
            // 
            resources.ApplyResources(this._saveandCloseButton, "_saveandCloseButton");
            this._saveandCloseButton.Name = "_saveandCloseButton";
            this._saveandCloseButton.UseVisualStyleBackColor = true;
            this._saveandCloseButton.Click += new System.EventHandler(this.OnSaveAndCloseButtonCLick);
            // 
            // WorkflowEditor
            // 
            resources.ApplyResources(this, "$this");
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.BackColor = System.Drawing.Color.WhiteSmoke;
            this.Controls.Add(this._panelA);
            this.Controls.Add(this._workflowTaskList);
            this.Controls.Add(this._availableWorkflowStepsListView);
            this.Controls.Add(this._infoPanel);
            this.Name = "WorkflowEditor";
            this.Load += new System.EventHandler(this.WorkflowEditor_Load);
            this._panelA.ResumeLayout(false);
            this.ResumeLayout(false);
        }

        private System.Windows.Forms.ListView _availableWorkflowStepsListView;
        private System.Windows.Forms.ColumnHeader columnHeader1;
        private System.Windows.Forms.Button _addStep;
        private BraneRix.UI.Forms.InfoPanel _infoPanel;
        private BraneRix.UI.Forms.TaskListBox _workflowTaskList;
        private System.Windows.Forms.Button _closeButton;
        private System.Windows.Forms.Panel _panelA;
        private System.Windows.Forms.Button _exportButton;
        private System.Windows.Forms.Button _saveandCloseButton;
    }
}
