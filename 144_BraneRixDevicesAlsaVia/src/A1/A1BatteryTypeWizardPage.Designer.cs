namespace BraneRix.Devices.AlsaVia.A1
{
	partial class A1BatteryTypeWizardPage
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
			System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(A1BatteryTypeWizardPage));
			this._batteryNoticeLabel = new System.Windows.Forms.Label();
			this._batteryNoticeImage = new System.Windows.Forms.PictureBox();
			this._lithiumBattery = new System.Windows.Forms.RadioButton();
			this._rechargeableBattery = new System.Windows.Forms.RadioButton();
			this._selectTypeLabel = new System.Windows.Forms.Label();
			this.flowLayoutPanel1 = new System.Windows.Forms.FlowLayoutPanel();
			this._alkalineBattery = new System.Windows.Forms.RadioButton();
			this._alkalineBatteryNoteLabel = new System.Windows.Forms.Label();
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
			this._batteryNoticeImage.Name = "_batteryNoticeImage";
			this._batteryNoticeImage.TabStop = false;
			// 
			// _lithiumBattery
			// 
			resources.ApplyResources(this._lithiumBattery, "_lithiumBattery");
			this._lithiumBattery.Name = "_lithiumBattery";
			this._lithiumBattery.TabStop = true;
			this._lithiumBattery.UseVisualStyleBackColor = true;
			this._lithiumBattery.CheckedChanged += new System.EventHandler(this._rechargeableBattery_CheckedChanged);
			// 
			// _rechargeableBattery
			// 
			resources.ApplyResources(this._rechargeableBattery, "_rechargeableBattery");
			this._rechargeableBattery.Name = "_rechargeableBattery";
			this._rechargeableBattery.TabStop = true;
			this._rechargeableBattery.UseVisualStyleBackColor = true;
			this._rechargeableBattery.CheckedChanged += new System.EventHandler(this._rechargeableBattery_CheckedChanged);
			// 
			// _selectTypeLabel
			// 
			resources.ApplyResources(this._selectTypeLabel, "_selectTypeLabel");
			this._selectTypeLabel.Name = "_selectTypeLabel";
			// 
			// flowLayoutPanel1
			// 
			this.flowLayoutPanel1.Controls.Add(this._lithiumBattery);
			this.flowLayoutPanel1.Controls.Add(this._rechargeableBattery);
			this.flowLayoutPanel1.Controls.Add(this._alkalineBattery);
			this.flowLayoutPanel1.Controls.Add(this._alkalineBatteryNoteLabel);
			resources.ApplyResources(this.flowLayoutPanel1, "flowLayoutPanel1");
			this.flowLayoutPanel1.Name = "flowLayoutPanel1";
			// 
			// _alkalineBattery
			// 
			resources.ApplyResources(this._alkalineBattery, "_alkalineBattery");
			this._alkalineBattery.Name = "_alkalineBattery";
			this._alkalineBattery.TabStop = true;
			this._alkalineBattery.UseVisualStyleBackColor = true;
			this._alkalineBattery.CheckedChanged += new System.EventHandler(this._rechargeableBattery_CheckedChanged);
			// 
			// _alkalineBatteryNoteLabel
			// 
			resources.ApplyResources(this._alkalineBatteryNoteLabel, "_alkalineBatteryNoteLabel");
			this._alkalineBatteryNoteLabel.ForeColor = System.Drawing.SystemColors.ControlDarkDark;
			this._alkalineBatteryNoteLabel.Name = "_alkalineBatteryNoteLabel";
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

		private System.Windows.Forms.Label _batteryNoticeLabel;
		private System.Windows.Forms.PictureBox _batteryNoticeImage;
		private System.Windows.Forms.RadioButton _rechargeableBattery;
		private System.Windows.Forms.RadioButton _lithiumBattery;
		private System.Windows.Forms.Label _selectTypeLabel;
		private BraneRix.UI.Forms.Controls.SimpleBracketControl simpleBracketControl1;
		private System.Windows.Forms.FlowLayoutPanel flowLayoutPanel1;
		private System.Windows.Forms.RadioButton _alkalineBattery;
		private System.Windows.Forms.Label _alkalineBatteryNoteLabel;
	}
}
