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
			this._graphsListView = new System.Windows.Forms.ListView();
			this._typeHeader = new System.Windows.Forms.ColumnHeader();
			this._detailsHeader = new System.Windows.Forms.ColumnHeader();
			this._graphHeightHeader = new System.Windows.Forms.ColumnHeader();
			this._removeButton = new System.Windows.Forms.Button();
			this._moveDownButton = new System.Windows.Forms.Button();
			this._moveUpButton = new System.Windows.Forms.Button();
			this.contextMenuStrip1 = new System.Windows.Forms.ContextMenuStrip(this.components);
			this.signalGraphToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
			this.markerGraphToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
			this.markerBarGraphToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
			this.markerValueGraphToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
			this.hypnogramToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
			this.nightTimeIndicatorToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
			this.splitButton1 = new BraneRix.UI.Forms.SplitButton();
			this._propertiesGroupBox = new System.Windows.Forms.GroupBox();
			this._applyButton = new System.Windows.Forms.Button();
			this._graphLabel = new System.Windows.Forms.Label();
			this.flowLayoutPanel1 = new System.Windows.Forms.FlowLayoutPanel();
			this.positionToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
			this.contextMenuStrip1.SuspendLayout();
			this._propertiesGroupBox.SuspendLayout();
			this.flowLayoutPanel1.SuspendLayout();
			this.SuspendLayout();
			// 
			// _graphsListView
			// 
			this._graphsListView.Columns.AddRange(new System.Windows.Forms.ColumnHeader[] {
            this._typeHeader,
            this._detailsHeader,
            this._graphHeightHeader});
			this._graphsListView.FullRowSelect = true;
			this._graphsListView.GridLines = true;
			this._graphsListView.HeaderStyle = System.Windows.Forms.ColumnHeaderStyle.Nonclickable;
			this._graphsListView.HideSelection = false;
			resources.ApplyResources(this._graphsListView, "_graphsListView");
			this._graphsListView.MultiSelect = false;
			this._graphsListView.Name = "_graphsListView";
			this._graphsListView.ShowGroups = false;
			this._graphsListView.UseCompatibleStateImageBehavior = false;
			this._graphsListView.View = System.Windows.Forms.View.Details;
			this._graphsListView.SelectedIndexChanged += new System.EventHandler(this._graphsListView_SelectedIndexChanged);
			// 
			// _typeHeader
			// 
			resources.ApplyResources(this._typeHeader, "_typeHeader");
			// 
			// _detailsHeader
			// 
			resources.ApplyResources(this._detailsHeader, "_detailsHeader");
			// 
			// _graphHeightHeader
			// 
			resources.ApplyResources(this._graphHeightHeader, "_graphHeightHeader");
			// 
			// _removeButton
			// 
			resources.ApplyResources(this._removeButton, "_removeButton");
			this._removeButton.Name = "_removeButton";
			this._removeButton.UseVisualStyleBackColor = true;
			this._removeButton.Click += new System.EventHandler(this._removeButton_Click);
			// 
			// _moveDownButton
			// 
			resources.ApplyResources(this._moveDownButton, "_moveDownButton");
			this._moveDownButton.Image = global::BraneRix.ReportingSheets.Properties.Resources.Blue_Arrow_Down_16_n_p;
			this._moveDownButton.Name = "_moveDownButton";
			this._moveDownButton.UseVisualStyleBackColor = true;
			this._moveDownButton.Click += new System.EventHandler(this._moveDownButton_Click);
			// 
			// _moveUpButton
			// 
			resources.ApplyResources(this._moveUpButton, "_moveUpButton");
			this._moveUpButton.Image = global::BraneRix.ReportingSheets.Properties.Resources.Blue_Arrow_Up_16_n_p;
			this._moveUpButton.Name = "_moveUpButton";
			this._moveUpButton.UseVisualStyleBackColor = true;
			this._moveUpButton.Click += new System.EventHandler(this._moveUpButton_Click);
			// 
			// contextMenuStrip1
			// 
			this.contextMenuStrip1.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.signalGraphToolStripMenuItem,
            this.markerGraphToolStripMenuItem,
            this.markerBarGraphToolStripMenuItem,
            this.markerValueGraphToolStripMenuItem,
            this.hypnogramToolStripMenuItem,
            this.nightTimeIndicatorToolStripMenuItem,
            this.positionToolStripMenuItem});
			this.contextMenuStrip1.Name = "contextMenuStrip1";
			resources.ApplyResources(this.contextMenuStrip1, "contextMenuStrip1");
			// 
			// signalGraphToolStripMenuItem
			// 
			this.signalGraphToolStripMenuItem.Name = "signalGraphToolStripMenuItem";
			resources.ApplyResources(this.signalGraphToolStripMenuItem, "signalGraphToolStripMenuItem");
			this.signalGraphToolStripMenuItem.Click += new System.EventHandler(this.signalGraphToolStripMenuItem_Click);
			// 
			// markerGraphToolStripMenuItem
			// 
			this.markerGraphToolStripMenuItem.Name = "markerGraphToolStripMenuItem";
			resources.ApplyResources(this.markerGraphToolStripMenuItem, "markerGraphToolStripMenuItem");
			this.markerGraphToolStripMenuItem.Click += new System.EventHandler(this.markerGraphToolStripMenuItem_Click);
			// 
			// markerBarGraphToolStripMenuItem
			// 
			this.markerBarGraphToolStripMenuItem.Name = "markerBarGraphToolStripMenuItem";
			resources.ApplyResources(this.markerBarGraphToolStripMenuItem, "markerBarGraphToolStripMenuItem");
			this.markerBarGraphToolStripMenuItem.Click += new System.EventHandler(this.markerBarGraphToolStripMenuItem_Click);
			// 
			// markerValueGraphToolStripMenuItem
			// 
			this.markerValueGraphToolStripMenuItem.Name = "markerValueGraphToolStripMenuItem";
			resources.ApplyResources(this.markerValueGraphToolStripMenuItem, "markerValueGraphToolStripMenuItem");
			this.markerValueGraphToolStripMenuItem.Click += new System.EventHandler(this.markerValueGraphToolStripMenuItem_Click);
			// 
			// hypnogramToolStripMenuItem
			// 
			this.hypnogramToolStripMenuItem.Name = "hypnogramToolStripMenuItem";
			resources.ApplyResources(this.hypnogramToolStripMenuItem, "hypnogramToolStripMenuItem");
			this.hypnogramToolStripMenuItem.Click += new System.EventHandler(this.hypnogramToolStripMenuItem_Click);
			// 
			// nightTimeIndicatorToolStripMenuItem
			// 
			this.nightTimeIndicatorToolStripMenuItem.Name = "nightTimeIndicatorToolStripMenuItem";
			resources.ApplyResources(this.nightTimeIndicatorToolStripMenuItem, "nightTimeIndicatorToolStripMenuItem");
			this.nightTimeIndicatorToolStripMenuItem.Click += new System.EventHandler(this.nightTimeIndicatorToolStripMenuItem_Click);
			// 
			// splitButton1
			// 
			this.splitButton1.AlwaysShowDropDown = false;
			resources.ApplyResources(this.splitButton1, "splitButton1");
			this.splitButton1.ContextMenuStrip = this.contextMenuStrip1;
			this.splitButton1.Name = "splitButton1";
			this.splitButton1.SplitMenuStrip = this.contextMenuStrip1;
			this.splitButton1.UseVisualStyleBackColor = true;
			// 
			// _propertiesGroupBox
			// 
			this._propertiesGroupBox.Controls.Add(this._applyButton);
			this._propertiesGroupBox.Controls.Add(this._graphLabel);
			resources.ApplyResources(this._propertiesGroupBox, "_propertiesGroupBox");
			this._propertiesGroupBox.Name = "_propertiesGroupBox";
			this._propertiesGroupBox.TabStop = false;
			// 
			// _applyButton
			// 
			resources.ApplyResources(this._applyButton, "_applyButton");
			this._applyButton.Name = "_applyButton";
			this._applyButton.UseVisualStyleBackColor = true;
			this._applyButton.Click += new System.EventHandler(this._applyButton_Click);
			// 
			// _graphLabel
			// 
			resources.ApplyResources(this._graphLabel, "_graphLabel");
			this._graphLabel.ForeColor = System.Drawing.SystemColors.GrayText;
			this._graphLabel.Name = "_graphLabel";
			// 
			// flowLayoutPanel1
			// 
			resources.ApplyResources(this.flowLayoutPanel1, "flowLayoutPanel1");
			this.flowLayoutPanel1.Controls.Add(this.splitButton1);
			this.flowLayoutPanel1.Controls.Add(this._removeButton);
			this.flowLayoutPanel1.Name = "flowLayoutPanel1";
			// 
			// positionToolStripMenuItem
			// 
			this.positionToolStripMenuItem.Name = "positionToolStripMenuItem";
			resources.ApplyResources(this.positionToolStripMenuItem, "positionToolStripMenuItem");
			this.positionToolStripMenuItem.Click += new System.EventHandler(this.positionToolStripMenuItem_Click);
			// 
			// SignalOverviewSubReportEditor
			// 
			resources.ApplyResources(this, "$this");
			this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
			this.Controls.Add(this.flowLayoutPanel1);
			this.Controls.Add(this._propertiesGroupBox);
			this.Controls.Add(this._moveUpButton);
			this.Controls.Add(this._moveDownButton);
			this.Controls.Add(this._graphsListView);
			this.Name = "SignalOverviewSubReportEditor";
			this.Load += new System.EventHandler(this.SignalOverviewSubReportEditor_Load);
			this.contextMenuStrip1.ResumeLayout(false);
			this._propertiesGroupBox.ResumeLayout(false);
			this.flowLayoutPanel1.ResumeLayout(false);
			this.flowLayoutPanel1.PerformLayout();
			this.ResumeLayout(false);
			this.PerformLayout();

		}

		#endregion

		private System.Windows.Forms.ListView _graphsListView;
		private System.Windows.Forms.Button _removeButton;
		private System.Windows.Forms.Button _moveDownButton;
		private System.Windows.Forms.Button _moveUpButton;
		private BraneRix.UI.Forms.SplitButton splitButton1;
		private System.Windows.Forms.ContextMenuStrip contextMenuStrip1;
		private System.Windows.Forms.ToolStripMenuItem signalGraphToolStripMenuItem;
		private System.Windows.Forms.ToolStripMenuItem markerGraphToolStripMenuItem;
		private System.Windows.Forms.ToolStripMenuItem hypnogramToolStripMenuItem;
		private System.Windows.Forms.GroupBox _propertiesGroupBox;
		private System.Windows.Forms.Label _graphLabel;
		private System.Windows.Forms.ToolStripMenuItem markerBarGraphToolStripMenuItem;
		private System.Windows.Forms.ColumnHeader _typeHeader;
		private System.Windows.Forms.ColumnHeader _detailsHeader;
		private System.Windows.Forms.Button _applyButton;
		private System.Windows.Forms.FlowLayoutPanel flowLayoutPanel1;
		private System.Windows.Forms.ColumnHeader _graphHeightHeader;
		private System.Windows.Forms.ToolStripMenuItem nightTimeIndicatorToolStripMenuItem;
		private System.Windows.Forms.ToolStripMenuItem markerValueGraphToolStripMenuItem;
		private System.Windows.Forms.ToolStripMenuItem positionToolStripMenuItem;

	}
}
