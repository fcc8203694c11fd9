namespace BraneRix.UI.Forms.Dialogs
{
    partial class DeviceConnectionStatusDialog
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
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(DeviceConnectionStatusDialog));
            this._deviceFlowPanel = new System.Windows.Forms.FlowLayoutPanel();
            this._closeBtn = new System.Windows.Forms.Button();
            this._buttonPanel = new System.Windows.Forms.Panel();
            this.button1 = new System.Windows.Forms.Button();
            this.MainPanel.SuspendLayout();
            this._buttonPanel.SuspendLayout();
            this.SuspendLayout();
            // 
            // TitleLabel
            // 
            resources.ApplyResources(this.TitleLabel, "TitleLabel");
            // 
            // MainPanel
            // 
            this.MainPanel.Controls.Add(this._deviceFlowPanel);
            this.MainPanel.Controls.Add(this._buttonPanel);
            resources.ApplyResources(this.MainPanel, "MainPanel");
            // 
            // _deviceFlowPanel
            // 
            this._deviceFlowPanel.BackColor = System.Drawing.Color.White;
            resources.ApplyResources(this._deviceFlowPanel, "_deviceFlowPanel");
            this._deviceFlowPanel.Name = "_deviceFlowPanel";
            // 
            // _closeBtn
            // 
            resources.ApplyResources(this._closeBtn, "_closeBtn");
            this._closeBtn.DialogResult = System.Windows.Forms.DialogResult.Cancel;
            this._closeBtn.Name = "_closeBtn";
            this._closeBtn.UseVisualStyleBackColor = true;
            this._closeBtn.Click += new System.EventHandler(this._closeBtn_Click);
            // 
            // _buttonPanel
            // 
            this._buttonPanel.BackColor = System.Drawing.Color.White;
            this._buttonPanel.Controls.Add(this.button1);
            this._buttonPanel.Controls.Add(this._closeBtn);
            resources.ApplyResources(this._buttonPanel, "_buttonPanel");
            this._buttonPanel.Name = "_buttonPanel";
            // 
            // button1
            // 
            resources.ApplyResources(this.button1, "button1");
            this.button1.Name = "button1";
            this.button1.UseVisualStyleBackColor = true;
            this.button1.Click += new System.EventHandler(this.OncancelRecordingBtn_Click);
            // 
            // DeviceConnectionStatusDialog
            // 
            resources.ApplyResources(this, "$this");
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.BackColor = System.Drawing.Color.White;
            this.CancelButton = this._closeBtn;
            this.Name = "DeviceConnectionStatusDialog";
            this.ShowInTaskbar = false;
            this.MainPanel.ResumeLayout(false);
            this._buttonPanel.ResumeLayout(false);
            this._buttonPanel.PerformLayout();
            this.ResumeLayout(false);
        }

        protected System.Windows.Forms.FlowLayoutPanel _deviceFlowPanel;
        protected System.Windows.Forms.Button _closeBtn;
        protected System.Windows.Forms.Panel _buttonPanel;
        protected System.Windows.Forms.Button button1;
    }
}
