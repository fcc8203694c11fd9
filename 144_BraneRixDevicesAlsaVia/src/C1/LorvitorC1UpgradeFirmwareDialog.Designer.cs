namespace BraneRix.Devices.AlsaVia.C1
{
    partial class LorvitorC1UpgradeFirmwareDialog
    {
        private System.ComponentModel.IContainer components;

        protected override void Dispose(bool disposing)
        {
            if (disposing && components != null)
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #region Windows Form Designer generated code

        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(LorvitorC1UpgradeFirmwareDialog));
            this.CancelBtn = new System.Windows.Forms.Button();
            this.UpgradeFirmwareButton = new System.Windows.Forms.Button();
            this.ErrorProvider = new System.Windows.Forms.ErrorProvider(this.components);
            this.ErrorProviderPlaceHolder = new System.Windows.Forms.Label();
            this.ProgressBar = new System.Windows.Forms.ProgressBar();
            this.LatestFirmwareLabel = new System.Windows.Forms.Label();
            this.LatestFirmwareImage = new System.Windows.Forms.PictureBox();
            this.StatusLabel = new System.Windows.Forms.Label();
            this._buttonFlowLayoutPanel = new System.Windows.Forms.FlowLayoutPanel();
            this._mainFlowLayoutPanel = new System.Windows.Forms.FlowLayoutPanel();
            this._latestFirmwarePanel = new System.Windows.Forms.Panel();
            this.panel1.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.ErrorProvider)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.LatestFirmwareImage)).BeginInit();
            this._buttonFlowLayoutPanel.SuspendLayout();
            this._mainFlowLayoutPanel.SuspendLayout();
            this._latestFirmwarePanel.SuspendLayout();
            this.SuspendLayout();
            // 
            // panel1
            // 
            this.panel1.Controls.Add(this._buttonFlowLayoutPanel);
            resources.ApplyResources(this.panel1, "panel1");
            this.panel1.Controls.SetChildIndex(this._buttonFlowLayoutPanel, 0);
            // 
            // CancelBtn
            // 
            this.CancelBtn.DialogResult = System.Windows.Forms.DialogResult.Cancel;
            resources.ApplyResources(this.CancelBtn, "CancelBtn");
            this.CancelBtn.Name = "CancelBtn";
            this.CancelBtn.UseVisualStyleBackColor = true;
            // 
            // UpgradeFirmwareButton
            // 
            resources.ApplyResources(this.UpgradeFirmwareButton, "UpgradeFirmwareButton");
            this.UpgradeFirmwareButton.Name = "UpgradeFirmwareButton";
            this.UpgradeFirmwareButton.UseVisualStyleBackColor = true;
            this.UpgradeFirmwareButton.Click += new System.EventHandler(this.UpgradeFirmwareButton_Click);
            // 
            // ErrorProvider
            // 
            this.ErrorProvider.ContainerControl = this;
            // 
            // ErrorProviderPlaceHolder
            // 
            resources.ApplyResources(this.ErrorProviderPlaceHolder, "ErrorProviderPlaceHolder");
            this.ErrorProviderPlaceHolder.Name = "ErrorProviderPlaceHolder";
            // 
            // ProgressBar
            // 
            resources.ApplyResources(this.ProgressBar, "ProgressBar");
            this.ProgressBar.MarqueeAnimationSpeed = 0;
            this.ProgressBar.Maximum = 150;
            this.ProgressBar.Name = "ProgressBar";
            this.ProgressBar.Style = System.Windows.Forms.ProgressBarStyle.Continuous;
            // 
            // LatestFirmwareLabel
            // 
            resources.ApplyResources(this.LatestFirmwareLabel, "LatestFirmwareLabel");
            this.LatestFirmwareLabel.Name = "LatestFirmwareLabel";
            // 
            // LatestFirmwareImage
            // 
            resources.ApplyResources(this.LatestFirmwareImage, "LatestFirmwareImage");
            this.LatestFirmwareImage.Name = "LatestFirmwareImage";
            this.LatestFirmwareImage.TabStop = false;
            // 
            // StatusLabel
            // 
            resources.ApplyResources(this.StatusLabel, "StatusLabel");
            this.StatusLabel.Name = "StatusLabel";
            // 
            // _buttonFlowLayoutPanel
            // 
            this._buttonFlowLayoutPanel.Controls.Add(this.CancelBtn);
            this._buttonFlowLayoutPanel.Controls.Add(this.UpgradeFirmwareButton);
            resources.ApplyResources(this._buttonFlowLayoutPanel, "_buttonFlowLayoutPanel");
            this._buttonFlowLayoutPanel.Name = "_buttonFlowLayoutPanel";
            // 
            // _mainFlowLayoutPanel
            // 
            this._mainFlowLayoutPanel.Controls.Add(this._latestFirmwarePanel);
            this._mainFlowLayoutPanel.Controls.Add(this.ProgressBar);
            this._mainFlowLayoutPanel.Controls.Add(this.StatusLabel);
            resources.ApplyResources(this._mainFlowLayoutPanel, "_mainFlowLayoutPanel");
            this._mainFlowLayoutPanel.Name = "_mainFlowLayoutPanel";
            // 
            // _latestFirmwarePanel
            // 
            this._latestFirmwarePanel.Controls.Add(this.LatestFirmwareLabel);
            this._latestFirmwarePanel.Controls.Add(this.LatestFirmwareImage);
            resources.ApplyResources(this._latestFirmwarePanel, "_latestFirmwarePanel");
            this._latestFirmwarePanel.Name = "_latestFirmwarePanel";
            // 
            // LorvitorC1UpgradeFirmwareDialog
            // 
            resources.ApplyResources(this, "$this");
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this._mainFlowLayoutPanel);
            this.Controls.Add(this.ErrorProviderPlaceHolder);
            this.Name = "LorvitorC1UpgradeFirmwareDialog";
            this.FormClosing += new System.Windows.Forms.FormClosingEventHandler(this.LorvitorC1UpgradeFirmwareDialog_FormClosing);
            this.Controls.SetChildIndex(this.panel1, 0);
            this.Controls.SetChildIndex(this.ErrorProviderPlaceHolder, 0);
            this.Controls.SetChildIndex(this._mainFlowLayoutPanel, 0);
            this.panel1.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.ErrorProvider)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.LatestFirmwareImage)).EndInit();
            this._buttonFlowLayoutPanel.ResumeLayout(false);
            this._buttonFlowLayoutPanel.PerformLayout();
            this._mainFlowLayoutPanel.ResumeLayout(false);
            this._latestFirmwarePanel.ResumeLayout(false);
            this._latestFirmwarePanel.PerformLayout();
            this.ResumeLayout(false);
            this.PerformLayout();
        }

        #endregion

        private System.Windows.Forms.Button CancelBtn;
        private System.Windows.Forms.Button UpgradeFirmwareButton;
        private System.Windows.Forms.ErrorProvider ErrorProvider;
        private System.Windows.Forms.Label ErrorProviderPlaceHolder;
        private System.Windows.Forms.ProgressBar ProgressBar;
        private System.Windows.Forms.Label LatestFirmwareLabel;
        private System.Windows.Forms.PictureBox LatestFirmwareImage;
        private System.Windows.Forms.Label StatusLabel;
        private System.Windows.Forms.FlowLayoutPanel _buttonFlowLayoutPanel;
        private System.Windows.Forms.FlowLayoutPanel _mainFlowLayoutPanel;
        private System.Windows.Forms.Panel _latestFirmwarePanel;
    }
}
