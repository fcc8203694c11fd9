namespace BraneRix.ReportingSheets
{
    partial class SignalOverviewSubReportEditor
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
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(SignalOverviewSubReportEditor));
            this._listViewGraphs = new System.Windows.Forms.ListView();
            this._chTitle = new System.Windows.Forms.ColumnHeader();
            this._chLeftPad = new System.Windows.Forms.ColumnHeader();
            this._chRightPad = new System.Windows.Forms.ColumnHeader();
            this._moveDownButton = new System.Windows.Forms.Button();
            this._moveUpButton = new System.Windows.Forms.Button();
            this._removeToolStripButton = new System.Windows.Forms.Button();
            this._graphMenu = new System.Windows.Forms.ContextMenuStrip(this.components);
            this.signalGraphMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.eventMarkerMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.addEventMarkerMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.stageMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.lightDarkIndicatorMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this._buttonAddGraph = new BraneRix.UI.Forms.SplitButton();
            this._groupBoxEditGraph = new System.Windows.Forms.GroupBox();
            this._buttonGraphEditorEnlarge = new System.Windows.Forms.Button();
            this._labelEmptyEditorNotice = new System.Windows.Forms.Label();
            this._flpAddButtons = new System.Windows.Forms.FlowLayoutPanel();
            this.addMarkerValuePageEditorMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this._graphMenu.SuspendLayout();
            this._groupBoxEditGraph.SuspendLayout();
            this._flpAddButtons.SuspendLayout();
            this.SuspendLayout();
            // 
            // _listViewGraphs
            // 
            this._listViewGraphs.Columns.AddRange(new System.Windows.Forms.ColumnHeader[] {
            this._chTitle,
            this._chLeftPad,
            this._chRightPad});
            this._listViewGraphs.FullRowSelect = true;
            this._listViewGraphs.GridLines = true;
            this._listViewGraphs.HeaderStyle = System.Windows.Forms.ColumnHeaderStyle.Nonclickable;
            this._listViewGraphs.HideSelection = false;
            resources.ApplyResources(this._listViewGraphs, "_listViewGraphs");
            this._listViewGraphs.MultiSelect = false;
            this._listViewGraphs.Name = "_listViewGraphs";
            this._listViewGraphs.ShowGroups = false;
            this._listViewGraphs.UseCompatibleStateImageBehavior = false;
            this._listViewGraphs.View = System.Windows.Forms.View.Details;
            this._listViewGraphs.SelectedIndexChanged += new System.EventHandler(this._listViewGraphs_SelectedIndexChanged);
            // 
            // _chTitle
            // 
            resources.ApplyResources(this._chTitle, "_chTitle");
            // 
            // _chLeftPad
            // 
            resources.ApplyResources(this._chLeftPad, "_chLeftPad");
            // 
            // _chRightPad
            // 
            resources.ApplyResources(this._chRightPad, "_chRightPad");
            // 
            // _moveDownButton
            // 
            resources.ApplyResources(this._moveDownButton, "_moveDownButton");
            this._moveDownButton.Image = global::BraneRix.ReportingSheets.Properties.Resources.arrow_down;
            this._moveDownButton.Name = "_moveDownButton";
            this._moveDownButton.UseVisualStyleBackColor = true;
            this._moveDownButton.Click += new System.EventHandler(this.moveDownButton_Click);
            // 
            // _moveUpButton
            // 
            resources.ApplyResources(this._moveUpButton, "_moveUpButton");
            this._moveUpButton.Image = global::BraneRix.ReportingSheets.Properties.Resources.arrow_up;
            this._moveUpButton.Name = "_moveUpButton";
            this._moveUpButton.UseVisualStyleBackColor = true;
            this._moveUpButton.Click += new System.EventHandler(this.moveUpButton_Click);
            // 
            // _removeToolStripButton
            // 
            resources.ApplyResources(this._removeToolStripButton, "_removeToolStripButton");
            this._removeToolStripButton.Name = "_removeToolStripButton";
            this._removeToolStripButton.UseVisualStyleBackColor = true;
            this._removeToolStripButton.Click += new System.EventHandler(this.removeToolStripButton_Click);
            // 
            // _graphMenu
            // 
            this._graphMenu.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.signalGraphMenuItem,
            this.eventMarkerMenuItem,
            this.addEventMarkerMenuItem,
            this.addMarkerValuePageEditorMenuItem,
            this.stageMenuItem,
            this.lightDarkIndicatorMenuItem});
            this._graphMenu.Name = "_graphMenu";
            resources.ApplyResources(this._graphMenu, "_graphMenu");
            // 
            // signalGraphMenuItem
            // 
            this.signalGraphMenuItem.Name = "signalGraphMenuItem";
            resources.ApplyResources(this.signalGraphMenuItem, "signalGraphMenuItem");
            this.signalGraphMenuItem.Click += new System.EventHandler(this.addSignalOverviewMenuItem_Click);
            // 
            // eventMarkerMenuItem
            // 
            this.eventMarkerMenuItem.Name = "eventMarkerMenuItem";
            resources.ApplyResources(this.eventMarkerMenuItem, "eventMarkerMenuItem");
            this.eventMarkerMenuItem.Click += new System.EventHandler(this.addEventMarkerMenuItem_Click);
            // 
            // addEventMarkerMenuItem
            // 
            this.addEventMarkerMenuItem.Name = "addEventMarkerMenuItem";
            resources.ApplyResources(this.addEventMarkerMenuItem, "addEventMarkerMenuItem");
            this.addEventMarkerMenuItem.Click += new System.EventHandler(this.addMarkerGraphMenuItem_Click);
            // 
            // stageMenuItem
            // 
            this.stageMenuItem.Name = "stageMenuItem";
            resources.ApplyResources(this.stageMenuItem, "stageMenuItem");
            this.stageMenuItem.Click += new System.EventHandler(this.addStageMenuItem_Click);
            // 
            // lightDarkIndicatorMenuItem
            // 
            this.lightDarkIndicatorMenuItem.Name = "lightDarkIndicatorMenuItem";
            resources.ApplyResources(this.lightDarkIndicatorMenuItem, "lightDarkIndicatorMenuItem");
            this.lightDarkIndicatorMenuItem.Click += new System.EventHandler(this.addLightDarkIndicatorMenuItem_Click);
            // 
            // _buttonAddGraph
            // 
            resources.ApplyResources(this._buttonAddGraph, "_buttonAddGraph");
            this._buttonAddGraph.ContextMenuStrip = this._graphMenu;
            this._buttonAddGraph.Name = "_buttonAddGraph";
            this._buttonAddGraph.UseVisualStyleBackColor = true;
            // 
            // _groupBoxEditGraph
            // 
            this._groupBoxEditGraph.Controls.Add(this._buttonGraphEditorEnlarge);
            this._groupBoxEditGraph.Controls.Add(this._labelEmptyEditorNotice);
            resources.ApplyResources(this._groupBoxEditGraph, "_groupBoxEditGraph");
            this._groupBoxEditGraph.Name = "_groupBoxEditGraph";
            this._groupBoxEditGraph.TabStop = false;
            // 
            // _buttonGraphEditorEnlarge
            // 
            resources.ApplyResources(this._buttonGraphEditorEnlarge, "_buttonGraphEditorEnlarge");
            this._buttonGraphEditorEnlarge.Name = "_buttonGraphEditorEnlarge";
            this._buttonGraphEditorEnlarge.UseVisualStyleBackColor = true;
            this._buttonGraphEditorEnlarge.Click += new System.EventHandler(this._buttonGraphEditorEnlarge_Click);
            // 
            // _labelEmptyEditorNotice
            // 
            resources.ApplyResources(this._labelEmptyEditorNotice, "_labelEmptyEditorNotice");
            this._labelEmptyEditorNotice.ForeColor = System.Drawing.SystemColors.GrayText;
            this._labelEmptyEditorNotice.Name = "_labelEmptyEditorNotice";
            // 
            // _flpAddButtons
            // 
            resources.ApplyResources(this._flpAddButtons, "_flpAddButtons");
            this._flpAddButtons.Controls.Add(this._buttonAddGraph);
            this._flpAddButtons.Controls.Add(this._removeToolStripButton);
            this._flpAddButtons.Name = "_flpAddButtons";
            // 
            // addMarkerValuePageEditorMenuItem
            // 
            this.addMarkerValuePageEditorMenuItem.Name = "addMarkerValuePageEditorMenuItem";
            resources.ApplyResources(this.addMarkerValuePageEditorMenuItem, "addMarkerValuePageEditorMenuItem");
            this.addMarkerValuePageEditorMenuItem.Click += new System.EventHandler(this.addMarkerValuePageEditorMenuItem_Click);
            // 
            // SignalOverviewSubReportEditor
            // 
            resources.ApplyResources(this, "$this");
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this._flpAddButtons);
            this.Controls.Add(this._groupBoxEditGraph);
            this.Controls.Add(this._moveUpButton);
            this.Controls.Add(this._moveDownButton);
            this.Controls.Add(this._listViewGraphs);
            this.Name = "SignalOverviewSubReportEditor";
            this.Load += new System.EventHandler(this.SignalOverviewSubReportEditor_Load);
            this._graphMenu.ResumeLayout(false);
            this._groupBoxEditGraph.ResumeLayout(false);
            this._flpAddButtons.ResumeLayout(false);
            this._flpAddButtons.PerformLayout();
            this.ResumeLayout(false);
            this.PerformLayout();

        }

        #endregion

        private BraneRix.UI.Forms.SplitButton _buttonAddGraph;
        private System.Windows.Forms.ListView _listViewGraphs;
        private System.Windows.Forms.ColumnHeader _chTitle;
        private System.Windows.Forms.ColumnHeader _chLeftPad;
        private System.Windows.Forms.ColumnHeader _chRightPad;
        private System.Windows.Forms.Button _moveDownButton;
        private System.Windows.Forms.Button _moveUpButton;
        private System.Windows.Forms.Button _removeToolStripButton;
        private System.Windows.Forms.ContextMenuStrip _graphMenu;
        private System.Windows.Forms.ToolStripMenuItem signalGraphMenuItem;
        private System.Windows.Forms.ToolStripMenuItem eventMarkerMenuItem;
        private System.Windows.Forms.ToolStripMenuItem stageMenuItem;
        private System.Windows.Forms.GroupBox _groupBoxEditGraph;
        private System.Windows.Forms.Label _labelEmptyEditorNotice;
        private System.Windows.Forms.ToolStripMenuItem lightDarkIndicatorMenuItem;
        private System.Windows.Forms.FlowLayoutPanel _flpAddButtons;
        private System.Windows.Forms.Button _buttonGraphEditorEnlarge;
        private System.Windows.Forms.ToolStripMenuItem addEventMarkerMenuItem;
        private System.Windows.Forms.ToolStripMenuItem addMarkerValuePageEditorMenuItem;
    }
}
