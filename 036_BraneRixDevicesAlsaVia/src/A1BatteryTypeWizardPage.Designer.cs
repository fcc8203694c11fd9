namespace BraneRix.Devices.AlsaVia
{
    partial class A1BatteryTypeWizardPage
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
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(A1BatteryTypeWizardPage));
            this._batteryNoticeLabel = new System.Windows.Forms.Label();
            this._batteryNoticeImage = new System.Windows.Forms.PictureBox();
            this._lithiumBattey = new System.Windows.Forms.RadioButton();
            this._rechargeableBattery = new System.Windows.Forms.RadioButton();
            this._selectTypeLabel = new System.Windows.Forms.Label();
            this.flowLayoutPanel1 = new System.Windows.Forms.FlowLayoutPanel();
            this.label2 = new System.Windows.Forms.Label();
            this.label3 = new System.Windows.Forms.Label();
            this.simpleBracketControl1 = new BraneRix.UI.Forms.Controls.SimpleBracketControl();
            ((System.ComponentModel.ISupportInitialize)(this._batteryNoticeImage)).BeginInit();
            this.flowLayoutPanel1.SuspendLayout();
            this.SuspendLayout();
            // 
            // _batteryNoticeLabel
            // 
            resources.ApplyResources(this._batteryNoticeLabel, "_batteryNoticeLabel");
            this._batteryNoticeLabel.Name = "_batteryNoticeLabel";
            // 
            // _batteryNoticeImage
            // 
            resources.ApplyResources(this._batteryNoticeImage, "_batteryNoticeImage");
            this._batteryNoticeImage.Image = global::BraneRix.Devices.AlsaVia.Properties.Resources.exclamation;
            this._batteryNoticeImage.Name = "_batteryNoticeImage";
            this._batteryNoticeImage.TabStop = false;
            // 
            // _lithiumBattey
            // 
            resources.ApplyResources(this._lithiumBattey, "_lithiumBattey");
            this._lithiumBattey.Name = "_lithiumBattey";
            this._lithiumBattey.TabStop = true;
            this._lithiumBattey.UseVisualStyleBackColor = true;
            // 
            // _rechargeableBattery
            // 
            resources.ApplyResources(this._rechargeableBattery, "_rechargeableBattery");
            this._rechargeableBattery.Name = "_rechargeableBattery";
            this._rechargeableBattery.TabStop = true;
            this._rechargeableBattery.UseVisualStyleBackColor = true;
            // 
            // _selectTypeLabel
            // 
            resources.ApplyResources(this._selectTypeLabel, "_selectTypeLabel");
            this._selectTypeLabel.Name = "_selectTypeLabel";
            // 
            // flowLayoutPanel1
            // 
            this.flowLayoutPanel1.Controls.Add(this._lithiumBattey);
            this.flowLayoutPanel1.Controls.Add(this.label2);
            this.flowLayoutPanel1.Controls.Add(this._rechargeableBattery);
            this.flowLayoutPanel1.Controls.Add(this.label3);
            resources.ApplyResources(this.flowLayoutPanel1, "flowLayoutPanel1");
            this.flowLayoutPanel1.Name = "flowLayoutPanel1";
            // 
            // label2
            // 
            resources.ApplyResources(this.label2, "label2");
            this.label2.ForeColor = System.Drawing.Color.DimGray;
            this.label2.Name = "label2";
            // 
            // label3
            // 
            resources.ApplyResources(this.label3, "label3");
            this.label3.ForeColor = System.Drawing.Color.DimGray;
            this.label3.Name = "label3";
            // 
            // simpleBracketControl1
            // 
            resources.ApplyResources(this.simpleBracketControl1, "simpleBracketControl1");
            this.simpleBracketControl1.Name = "simpleBracketControl1";
            // 
            // A1BatteryTypeWizardPage
            // 
            resources.ApplyResources(this, "$this");
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.BackColor = System.Drawing.Color.White;
            this.Controls.Add(this.flowLayoutPanel1);
            this.Controls.Add(this._selectTypeLabel);
            this.Controls.Add(this._batteryNoticeImage);
            this.Controls.Add(this._batteryNoticeLabel);
            this.Controls.Add(this.simpleBracketControl1);
            this.Name = "A1BatteryTypeWizardPage";
            ((System.ComponentModel.ISupportInitialize)(this._batteryNoticeImage)).EndInit();
            this.flowLayoutPanel1.ResumeLayout(false);
            this.flowLayoutPanel1.PerformLayout();
            this.ResumeLayout(false);
            this.PerformLayout();

        }

        #endregion

        private System.Windows.Forms.Label _batteryNoticeLabel;
        private System.Windows.Forms.PictureBox _batteryNoticeImage;
        private System.Windows.Forms.RadioButton _rechargeableBattery;
        private System.Windows.Forms.RadioButton _lithiumBattey;
        private System.Windows.Forms.Label _selectTypeLabel;
        private BraneRix.UI.Forms.Controls.SimpleBracketControl simpleBracketControl1;
        private System.Windows.Forms.FlowLayoutPanel flowLayoutPanel1;
        private System.Windows.Forms.Label label2;
        private System.Windows.Forms.Label label3;
    }
}
