namespace BraneRix.Viewer {
    partial class AboutDialog {
        /// <summary>
        /// Erforderliche Designervariable.
        /// </summary>
        private System.ComponentModel.IContainer components = null;

        /// <summary>
        /// Verwendete Ressourcen bereinigen.
        /// </summary>
        /// <param name="disposing">True, wenn verwaltete Ressourcen gelöscht werden sollen; andernfalls False.</param>
        protected override void Dispose(bool disposing) {
            if (disposing && (components != null)) {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #region Vom Windows Form-Designer generierter Code

        /// <summary>
        /// Erforderliche Methode für die Designerunterstützung.
        /// Der Inhalt der Methode darf nicht mit dem Code-Editor geändert werden.
        /// </summary>
        private void InitializeComponent() {
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(AboutDialog));
            this._aboutTab = new TD.SandDock.TabPage();
            this.pictureBox1 = new System.Windows.Forms.PictureBox();
            this._nameAndVersionLabel = new System.Windows.Forms.Label();
            this.label1 = new System.Windows.Forms.Label();
            this._homePageLink = new System.Windows.Forms.LinkLabel();
            this.panel1 = new System.Windows.Forms.Panel();
            this._viewLicenseAgreementButton = new System.Windows.Forms.Button();
            this._updateLicenseButton = new System.Windows.Forms.Button();
            this._okButton = new System.Windows.Forms.Button();
            this._licenseTab = new TD.SandDock.TabControl();
            this._licensedToLabel = new System.Windows.Forms.Label();
            this._aboutTab.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.pictureBox1)).BeginInit();
            this.panel1.SuspendLayout();
            this._licenseTab.SuspendLayout();
            this.SuspendLayout();
            // 
            // _aboutTab
            // 
            this._aboutTab.Controls.Add(this.pictureBox1);
            this._aboutTab.Controls.Add(this._nameAndVersionLabel);
            this._aboutTab.Controls.Add(this.label1);
            this._aboutTab.Controls.Add(this._homePageLink);
            this._aboutTab.Controls.Add(this.panel1);
            resources.ApplyResources(this._aboutTab, "_aboutTab");
            this._aboutTab.Name = "_aboutTab";
            // 
            // pictureBox1
            // 
            resources.ApplyResources(this.pictureBox1, "pictureBox1");
            this.pictureBox1.BackColor = System.Drawing.Color.Transparent;
            this.pictureBox1.Image = global::BraneRix.Viewer.Properties.Resources.logo1;
            this.pictureBox1.Name = "pictureBox1";
            this.pictureBox1.TabStop = false;
            // 
            // _nameAndVersionLabel
            // 
            resources.ApplyResources(this._nameAndVersionLabel, "_nameAndVersionLabel");
            this._nameAndVersionLabel.Name = "_nameAndVersionLabel";
            // 
            // label1
            // 
            resources.ApplyResources(this.label1, "label1");
            this.label1.BackColor = System.Drawing.Color.Transparent;
            this.label1.Name = "label1";
            // 
            // _homePageLink
            // 
            resources.ApplyResources(this._homePageLink, "_homePageLink");
            this._homePageLink.Name = "_homePageLink";
            this._homePageLink.TabStop = true;
            this._homePageLink.LinkClicked += new System.Windows.Forms.LinkLabelLinkClickedEventHandler(this.linkLabel1_LinkClicked);
            // 
            // panel1
            // 
            this.panel1.Controls.Add(this._viewLicenseAgreementButton);
            this.panel1.Controls.Add(this._updateLicenseButton);
            this.panel1.Controls.Add(this._okButton);
            resources.ApplyResources(this.panel1, "panel1");
            this.panel1.Name = "panel1";
            this.panel1.Paint += new System.Windows.Forms.PaintEventHandler(this.panel1_Paint);
            // 
            // _viewLicenseAgreementButton
            // 
            resources.ApplyResources(this._viewLicenseAgreementButton, "_viewLicenseAgreementButton");
            this._viewLicenseAgreementButton.Name = "_viewLicenseAgreementButton";
            this._viewLicenseAgreementButton.UseVisualStyleBackColor = true;
            this._viewLicenseAgreementButton.Click += new System.EventHandler(this.OnViewLicenseAgreementClick);
            // 
            // _updateLicenseButton
            // 
            resources.ApplyResources(this._updateLicenseButton, "_updateLicenseButton");
            this._updateLicenseButton.Name = "_updateLicenseButton";
            this._updateLicenseButton.UseVisualStyleBackColor = true;
            this._updateLicenseButton.Click += new System.EventHandler(this.OnUpdateLicenseClick);
            // 
            // _okButton
            // 
            resources.ApplyResources(this._okButton, "_okButton");
            this._okButton.DialogResult = System.Windows.Forms.DialogResult.Cancel;
            this._okButton.Name = "_okButton";
            this._okButton.UseVisualStyleBackColor = true;
            // 
            // _licenseTab
            // 
            this._licenseTab.BorderStyle = global::TD.SandDock.Rendering.BorderStyle.NoBorder;
            this._licenseTab.Controls.Add(this._aboutTab);
            resources.ApplyResources(this._licenseTab, "_licenseTab");
            this._licenseTab.Name = "_licenseTab";
            this._licenseTab.Renderer = new TD.SandDock.Rendering.MilborneRenderer();
            // 
            // _licensedToLabel
            // 
            resources.ApplyResources(this._licensedToLabel, "_licensedToLabel");
            this._licensedToLabel.Name = "_licensedToLabel";
            // 
            // AboutDialog
            // 
            resources.ApplyResources(this, "$this");
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.BackColor = System.Drawing.Color.WhiteSmoke;
            this.CancelButton = this._okButton;
            this.Controls.Add(this._licensedToLabel);
            this.Controls.Add(this._licenseTab);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "AboutDialog";
            this.ShowInTaskbar = false;
            this.SizeGripStyle = System.Windows.Forms.SizeGripStyle.Hide;
            this._aboutTab.ResumeLayout(false);
            this._aboutTab.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.pictureBox1)).EndInit();
            this.panel1.ResumeLayout(false);
            this.panel1.PerformLayout();
            this._licenseTab.ResumeLayout(false);
            this.ResumeLayout(false);
            this.PerformLayout();

        }

        #endregion

        private System.Windows.Forms.PictureBox pictureBox1;
        private System.Windows.Forms.Label _nameAndVersionLabel;
        private System.Windows.Forms.Label label1;
        private System.Windows.Forms.LinkLabel _homePageLink;
        private System.Windows.Forms.Panel panel1;
        private System.Windows.Forms.Button _okButton;
        private TD.SandDock.TabControl _licenseTab;
        private TD.SandDock.TabPage _aboutTab;
        private System.Windows.Forms.Label _licensedToLabel;
        private System.Windows.Forms.Button _updateLicenseButton;
        private System.Windows.Forms.Button _viewLicenseAgreementButton;
    }
}
