namespace BraneRix.DEBUG.Controls
{
    partial class VideoImportProcessingWizardPage
    {
        private System.ComponentModel.IContainer components = null;

        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        private void InitializeComponent()
        {
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(VideoImportProcessingWizardPage));
            this._videoimportProgressBar = new System.Windows.Forms.ProgressBar();
            this.label1 = new System.Windows.Forms.Label();
            this._startImportButton = new System.Windows.Forms.Button();
            this.SuspendLayout();
            // 
            // _videoimportProgressBar
            // 
            resources.ApplyResources(this._videoimportProgressBar, "_videoimportProgressBar");
            this._videoimportProgressBar.MarqueeAnimationSpeed = 10;
            this._videoimportProgressBar.Name = "_videoimportProgressBar";
            this._videoimportProgressBar.Style = System.Windows.Forms.ProgressBarStyle.Continuous;
            // 
            // label1
            // 
            resources.ApplyResources(this.label1, "label1");
            this.label1.Name = "label1";
            // 
            // _startImportButton
            // 
            resources.ApplyResources(this._startImportButton, "_startImportButton");
            this._startImportButton.Name = "_startImportButton";
            this._startImportButton.UseVisualStyleBackColor = true;
            this._startImportButton.Click += new System.EventHandler(this._startImportButton_Click);
            // 
            // VideoImportProcessingWizardPage
            // 
            resources.ApplyResources(this, "$this");
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.BackColor = System.Drawing.Color.White;
            this.Controls.Add(this._startImportButton);
            this.Controls.Add(this.label1);
            this.Controls.Add(this._videoimportProgressBar);
            this.Name = "VideoImportProcessingWizardPage";
            this.ResumeLayout(false);
            this.PerformLayout();
        }

        private System.Windows.Forms.ProgressBar _videoimportProgressBar;
        private System.Windows.Forms.Label label1;
        private System.Windows.Forms.Button _startImportButton;
    }
}
