namespace BraneRix.Devices.AlsaVia.Common
{
	partial class BatteryTypeWizardPage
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
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(BatteryTypeWizardPage));
            this._batteryNoticeLabel = new System.Windows.Forms.Label();
            this._batteryNoticeImage = new System.Windows.Forms.PictureBox();
            this._alkalineBattery = new System.Windows.Forms.RadioButton();
            this._lithiumBattery = new System.Windows.Forms.RadioButton();
            this._rechargeableBattery = new System.Windows.Forms.RadioButton();
            this._selectTypeLabel = new System.Windows.Forms.Label();
            this._batteryTypeFlowLayoutPanel = new System.Windows.Forms.FlowLayoutPanel();
            this._alkalineBatteryNoteLabel = new System.Windows.Forms.Label();
            this._batteryTypeSimpleBracketControl = new BraneRix.UI.Forms.Controls.SimpleBracketControl();
            ((System.ComponentModel.ISupportInitialize)(this._batteryNoticeImage)).BeginInit();
            this._batteryTypeFlowLayoutPanel.SuspendLayout();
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
            // _alkalineBattery
            // 
            resources.ApplyResources(this._alkalineBattery, "_alkalineBattery");
            this._alkalineBattery.Name = "_alkalineBattery";
            this._alkalineBattery.TabStop = true;
            this._alkalineBattery.UseVisualStyleBackColor = true;
            this._alkalineBattery.CheckedChanged += new System.EventHandler(this._rechargeableBattery_CheckedChanged);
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
            // _batteryTypeFlowLayoutPanel
            // 
            resources.ApplyResources(this._batteryTypeFlowLayoutPanel, "_batteryTypeFlowLayoutPanel");
            this._batteryTypeFlowLayoutPanel.Controls.Add(this._lithiumBattery);
            this._batteryTypeFlowLayoutPanel.Controls.Add(this._rechargeableBattery);
            this._batteryTypeFlowLayoutPanel.Controls.Add(this._alkalineBattery);
            this._batteryTypeFlowLayoutPanel.Controls.Add(this._alkalineBatteryNoteLabel);
            this._batteryTypeFlowLayoutPanel.Name = "_batteryTypeFlowLayoutPanel";
            this._batteryTypeFlowLayoutPanel.Resize += new System.EventHandler(this._batteryTypeFlowLayoutPanel_SizeChanged);
            // 
            // _alkalineBatteryNoteLabel
            // 
            resources.ApplyResources(this._alkalineBatteryNoteLabel, "_alkalineBatteryNoteLabel");
            this._alkalineBatteryNoteLabel.ForeColor = System.Drawing.SystemColors.ControlDarkDark;
            this._alkalineBatteryNoteLabel.Name = "_alkalineBatteryNoteLabel";
            // 
            // _batteryTypeSimpleBracketControl
            // 
            resources.ApplyResources(this._batteryTypeSimpleBracketControl, "_batteryTypeSimpleBracketControl");
            this._batteryTypeSimpleBracketControl.Name = "_batteryTypeSimpleBracketControl";
            // 
            // BatteryTypeWizardPage
            // 
            resources.ApplyResources(this, "$this");
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.BackColor = System.Drawing.Color.White;
            this.Controls.Add(this._batteryTypeFlowLayoutPanel);
            this.Controls.Add(this._selectTypeLabel);
            this.Controls.Add(this._batteryNoticeImage);
            this.Controls.Add(this._batteryNoticeLabel);
            this.Controls.Add(this._batteryTypeSimpleBracketControl);
            this.Name = "BatteryTypeWizardPage";
            ((System.ComponentModel.ISupportInitialize)(this._batteryNoticeImage)).EndInit();
            this._batteryTypeFlowLayoutPanel.ResumeLayout(false);
            this._batteryTypeFlowLayoutPanel.PerformLayout();
            this.ResumeLayout(false);
            this.PerformLayout();

		}
		#endregion

		private System.Windows.Forms.Label _batteryNoticeLabel;
		private System.Windows.Forms.PictureBox _batteryNoticeImage;
		private System.Windows.Forms.RadioButton _alkalineBattery;
		private System.Windows.Forms.RadioButton _rechargeableBattery;
		private System.Windows.Forms.RadioButton _lithiumBattery;
		private System.Windows.Forms.Label _selectTypeLabel;
		private System.Windows.Forms.FlowLayoutPanel _batteryTypeFlowLayoutPanel;
		private BraneRix.UI.Forms.Controls.SimpleBracketControl _batteryTypeSimpleBracketControl;
		private System.Windows.Forms.Label _alkalineBatteryNoteLabel;
	}
}
