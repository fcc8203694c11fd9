namespace BraneRix.ReportingSheets
{
    partial class MarkerTableSubReportEditor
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
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(MarkerPlotSubReportEditor));
            this._viewValidMarkersButton = new System.Windows.Forms.RadioButton();
            this._viewAvailableMarkersButton = new System.Windows.Forms.RadioButton();
            this._viewMarkersInGroupButton = new System.Windows.Forms.RadioButton();
            this._markerGroups = new System.Windows.Forms.ComboBox();
            this.flowLayoutPanel1 = new System.Windows.Forms.FlowLayoutPanel();
            this.flowLayoutPanel1.SuspendLayout();
            this.SuspendLayout();
            // 
            // _viewValidMarkersButton
            // 
            resources.ApplyResources(this._viewValidMarkersButton, "_viewValidMarkersButton");
            this.flowLayoutPanel1.SetFlowBreak(this._viewValidMarkersButton, true);
            this._viewValidMarkersButton.Name = "_viewValidMarkersButton";
            this._viewValidMarkersButton.TabStop = true;
            this._viewValidMarkersButton.UseVisualStyleBackColor = true;
            this._viewValidMarkersButton.CheckedChanged += new System.EventHandler(this._viewValidMarkersButton_CheckedChanged);
            // 
            // _viewAvailableMarkersButton
            // 
            resources.ApplyResources(this._viewAvailableMarkersButton, "_viewAvailableMarkersButton");
            this.flowLayoutPanel1.SetFlowBreak(this._viewAvailableMarkersButton, true);
            this._viewAvailableMarkersButton.Name = "_viewAvailableMarkersButton";
            this._viewAvailableMarkersButton.TabStop = true;
            this._viewAvailableMarkersButton.UseVisualStyleBackColor = true;
            this._viewAvailableMarkersButton.CheckedChanged += new System.EventHandler(this._viewAvailableMarkersButton_CheckedChanged);
            // 
            // _viewMarkersInGroupButton
            // 
            resources.ApplyResources(this._viewMarkersInGroupButton, "_viewMarkersInGroupButton");
            this._viewMarkersInGroupButton.Name = "_viewMarkersInGroupButton";
            this._viewMarkersInGroupButton.TabStop = true;
            this._viewMarkersInGroupButton.UseVisualStyleBackColor = true;
            this._viewMarkersInGroupButton.CheckedChanged += new System.EventHandler(this._viewMarkersInGroupButton_CheckedChanged);
            // 
            // _markerGroups
            // 
            this._markerGroups.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            resources.ApplyResources(this._markerGroups, "_markerGroups");
            this._markerGroups.FormattingEnabled = true;
            this._markerGroups.Name = "_markerGroups";
            this._markerGroups.SelectedIndexChanged += new System.EventHandler(this._markerGroups_SelectedIndexChanged);
            // 
            // flowLayoutPanel1
            // 
            this.flowLayoutPanel1.Controls.Add(this._viewValidMarkersButton);
            this.flowLayoutPanel1.Controls.Add(this._viewAvailableMarkersButton);
            this.flowLayoutPanel1.Controls.Add(this._viewMarkersInGroupButton);
            this.flowLayoutPanel1.Controls.Add(this._markerGroups);
            resources.ApplyResources(this.flowLayoutPanel1, "flowLayoutPanel1");
            this.flowLayoutPanel1.Name = "flowLayoutPanel1";
            // 
            // MarkerPlotSubReportEditor
            // 
            resources.ApplyResources(this, "$this");
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this.flowLayoutPanel1);
            this.Name = "MarkerPlotSubReportEditor";
            this.Load += new System.EventHandler(this.SignalOverviewSubReportEditor_Load);
            this.flowLayoutPanel1.ResumeLayout(false);
            this.flowLayoutPanel1.PerformLayout();
            this.ResumeLayout(false);

        }

        #endregion

        private System.Windows.Forms.ComboBox _markerGroups;
        private System.Windows.Forms.RadioButton _viewMarkersInGroupButton;
        private System.Windows.Forms.RadioButton _viewAvailableMarkersButton;
        private System.Windows.Forms.RadioButton _viewValidMarkersButton;
        private System.Windows.Forms.FlowLayoutPanel flowLayoutPanel1;
    }
}
