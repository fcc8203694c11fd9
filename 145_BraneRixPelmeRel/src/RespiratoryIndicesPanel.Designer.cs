namespace BraneRix.PelmeRel
{
    partial class RespiratoryIndicesPanel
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
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(RespiratoryIndicesPanel));
            this._infoPanel = new BraneRix.PelmeRel.InfoPanel();
            this._contentPanel = new System.Windows.Forms.Panel();
            this._severityIndicatorControl = new BraneRix.UI.Forms.Controls.SeverityIndicatorControl();
            this._infoPanel.SuspendLayout();
            this._contentPanel.SuspendLayout();
            this.SuspendLayout();
            // 
            // _infoPanel
            // 
            resources.ApplyResources(this._infoPanel, "_infoPanel");
            this._infoPanel.BackColor = System.Drawing.Color.White;
            this._infoPanel.Controls.Add(this._contentPanel);
            this._infoPanel.MaxTitleWidth = 0;
            this._infoPanel.Name = "_infoPanel";
            // 
            // _contentPanel
            // 
            resources.ApplyResources(this._contentPanel, "_contentPanel");
            this._contentPanel.BackColor = System.Drawing.Color.Transparent;
            this._contentPanel.Controls.Add(this._severityIndicatorControl);
            this._contentPanel.Name = "_contentPanel";
            // 
            // _severityIndicatorControl
            // 
            resources.ApplyResources(this._severityIndicatorControl, "_severityIndicatorControl");
            this._severityIndicatorControl.Name = "_severityIndicatorControl";
            // 
            // RespiratoryIndicesPanel
            // 
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.None;
            resources.ApplyResources(this, "$this");
            this.BackColor = System.Drawing.SystemColors.Control;
            this.Controls.Add(this._infoPanel);
            this.Name = "RespiratoryIndicesPanel";
            this._infoPanel.ResumeLayout(false);
            this._infoPanel.PerformLayout();
            this._contentPanel.ResumeLayout(false);
            this.ResumeLayout(false);
            this.PerformLayout();
        }

        #endregion

        private InfoPanel _infoPanel;
        private System.Windows.Forms.Panel _contentPanel;
        private UI.Forms.Controls.SeverityIndicatorControl _severityIndicatorControl;
    }
}
