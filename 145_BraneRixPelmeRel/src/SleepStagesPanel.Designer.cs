namespace BraneRix.PelmeRel
{
    partial class SleepStagesPanel
    {
        private System.ComponentModel.IContainer components;
        private InfoPanel _infoPanel;
        private SleepStageColorKeyChart _colorKeyChart;
        private System.Windows.Forms.Timer _updateTimer;
        private BraneRix.UI.Forms.Controls.SleepStagePieChart _sleepStagePieChart;
        private System.Windows.Forms.FlowLayoutPanel _layoutPanel;

        /// <summary>
        /// Clean up any resources being used.
        /// </summary>
        /// <param name="disposing">true if managed resources should be disposed; otherwise, false.</param>
        protected override void Dispose(bool disposing)
        {
            if (disposing && components != null)
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(SleepStagesPanel));
            this._updateTimer = new System.Windows.Forms.Timer(this.components);
            this._layoutPanel = new System.Windows.Forms.FlowLayoutPanel();
            this._sleepStagePieChart = new BraneRix.UI.Forms.Controls.SleepStagePieChart();
            this._colorKeyChart = new SleepStageColorKeyChart();
            this._infoPanel = new InfoPanel();
            this._layoutPanel.SuspendLayout();
            this.SuspendLayout();
            // 
            // _updateTimer
            // 
            this._updateTimer.Interval = 400;
            // 
            // _layoutPanel
            // 
            resources.ApplyResources(this._layoutPanel, "_layoutPanel");
            this._layoutPanel.Controls.Add(this._sleepStagePieChart);
            this._layoutPanel.Controls.Add(this._colorKeyChart);
            this._layoutPanel.Name = "_layoutPanel";
            // 
            // _sleepStagePieChart
            // 
            this._sleepStagePieChart.BackColor = System.Drawing.Color.White;
            resources.ApplyResources(this._sleepStagePieChart, "_sleepStagePieChart");
            this._sleepStagePieChart.Name = "_sleepStagePieChart";
            // 
            // _colorKeyChart
            // 
            resources.ApplyResources(this._colorKeyChart, "_colorKeyChart");
            this._colorKeyChart.BackColor = System.Drawing.Color.White;
            this._colorKeyChart.Name = "_colorKeyChart";
            // 
            // _infoPanel
            // 
            resources.ApplyResources(this._infoPanel, "_infoPanel");
            this._infoPanel.BackColor = System.Drawing.Color.White;
            this._infoPanel.MaxTitleWidth = 0;
            this._infoPanel.Name = "_infoPanel";
            // 
            // SleepStagesPanel
            // 
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.None;
            resources.ApplyResources(this, "$this");
            this.BackColor = System.Drawing.SystemColors.Control;
            this.Controls.Add(this._layoutPanel);
            this.Controls.Add(this._infoPanel);
            this.Name = "SleepStagesPanel";
            this._layoutPanel.ResumeLayout(false);
            this._layoutPanel.PerformLayout();
            this.ResumeLayout(false);
            this.PerformLayout();
        }
    }
}
