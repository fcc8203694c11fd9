namespace BraneRix.UI.Forms.Dialogs
{
    partial class LicenseDialog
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
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(LicenseDialog));
            this._closeButton = new System.Windows.Forms.Button();
            this.flowLayoutPanel1 = new System.Windows.Forms.FlowLayoutPanel();
            this._licenseDescription = new System.Windows.Forms.Label();
            this._licenseStatusLbl = new System.Windows.Forms.Label();
            this.label1 = new System.Windows.Forms.Label();
            this._upgradeButton = new System.Windows.Forms.Button();
            this._licenseFeaturesListView = new System.Windows.Forms.ListView();
            this._nameHeader = new System.Windows.Forms.ColumnHeader();
            this._licensedHeader = new System.Windows.Forms.ColumnHeader();
            this._expiresHeader = new System.Windows.Forms.ColumnHeader();
            this.flowLayoutPanel1.SuspendLayout();
            this.SuspendLayout();
            // 
            // _closeButton
            // 
            this._closeButton.DialogResult = System.Windows.Forms.DialogResult.Cancel;
            resources.ApplyResources(this._closeButton, "_closeButton");
            this._closeButton.Name = "_closeButton";
            this._closeButton.UseVisualStyleBackColor = true;
            this._closeButton.Click += new System.EventHandler(this.OnOkButtonClick);
            // 
            // flowLayoutPanel1
            // 
            resources.ApplyResources(this.flowLayoutPanel1, "flowLayoutPanel1");
            this.flowLayoutPanel1.Controls.Add(this._closeButton);
            this.flowLayoutPanel1.Name = "flowLayoutPanel1";
            // 
            // _licenseDescription
            // 
            this._licenseDescription.BackColor = System.Drawing.Color.Transparent;
            resources.ApplyResources(this._licenseDescription, "_licenseDescription");
            this._licenseDescription.Name = "_licenseDescription";
            // 
            // _licenseStatusLbl
            // 
            this._licenseStatusLbl.BackColor = System.Drawing.Color.Transparent;
            resources.ApplyResources(this._licenseStatusLbl, "_licenseStatusLbl");
            this._licenseStatusLbl.Name = "_licenseStatusLbl";
            // 
            // label1
            // 
            this.label1.BackColor = System.Drawing.Color.Transparent;
            resources.ApplyResources(this.label1, "label1");
            this.label1.Name = "label1";
            // 
            // _upgradeButton
            // 
            resources.ApplyResources(this._upgradeButton, "_upgradeButton");
            this._upgradeButton.Name = "_upgradeButton";
            this._upgradeButton.UseVisualStyleBackColor = true;
            this._upgradeButton.Click += new System.EventHandler(this.OnUpgradeClick);
            // 
            // _licenseFeaturesListView
            // 
            resources.ApplyResources(this._licenseFeaturesListView, "_licenseFeaturesListView");
            this._licenseFeaturesListView.Columns.AddRange(new System.Windows.Forms.ColumnHeader[] {
            this._nameHeader,
            this._licensedHeader,
            this._expiresHeader});
            this._licenseFeaturesListView.FullRowSelect = true;
            this._licenseFeaturesListView.HideSelection = false;
            this._licenseFeaturesListView.MultiSelect = false;
            this._licenseFeaturesListView.Name = "_licenseFeaturesListView";
            this._licenseFeaturesListView.ShowItemToolTips = true;
            this._licenseFeaturesListView.UseCompatibleStateImageBehavior = false;
            this._licenseFeaturesListView.View = System.Windows.Forms.View.Details;
            // 
            // _nameHeader
            // 
            resources.ApplyResources(this._nameHeader, "_nameHeader");
            // 
            // _licensedHeader
            // 
            resources.ApplyResources(this._licensedHeader, "_licensedHeader");
            // 
            // _expiresHeader
            // 
            resources.ApplyResources(this._expiresHeader, "_expiresHeader");
            // 
            // LicenseDialog
            // 
            this.AcceptButton = this._closeButton;
            resources.ApplyResources(this, "$this");
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.BackColor = System.Drawing.SystemColors.Window;
            this.CancelButton = this._closeButton;
            this.Controls.Add(this.label1);
            this.Controls.Add(this._upgradeButton);
            this.Controls.Add(this._licenseFeaturesListView);
            this.Controls.Add(this._licenseDescription);
            this.Controls.Add(this._licenseStatusLbl);
            this.Controls.Add(this.flowLayoutPanel1);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "LicenseDialog";
            this.Load += new System.EventHandler(this.OnFormLoad);
            this.flowLayoutPanel1.ResumeLayout(false);
            this.ResumeLayout(false);
            this.PerformLayout();
        }

        private System.Windows.Forms.Button _closeButton;
        private System.Windows.Forms.FlowLayoutPanel flowLayoutPanel1;
        private System.Windows.Forms.Label _licenseDescription;
        private System.Windows.Forms.Label _licenseStatusLbl;
        private System.Windows.Forms.Label label1;
        private System.Windows.Forms.Button _upgradeButton;
        private System.Windows.Forms.ListView _licenseFeaturesListView;
        private System.Windows.Forms.ColumnHeader _nameHeader;
        private System.Windows.Forms.ColumnHeader _licensedHeader;
        private System.Windows.Forms.ColumnHeader _expiresHeader;
    }
}
