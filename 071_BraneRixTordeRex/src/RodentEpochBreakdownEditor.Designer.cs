namespace BraneRix.TordeRex
{
	partial class RodentEpochBreakdownEditor
	{
		/// <summary> 
		/// Required designer variable.
		/// </summary>
		private System.ComponentModel.Container components = null;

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

		private void InitializeComponent()
		{
            this.components = new System.ComponentModel.Container();
            this.label1 = new System.Windows.Forms.Label();
            this.lblMinimumEpochUnit = new System.Windows.Forms.Label();
            this.errorProvider = new System.Windows.Forms.ErrorProvider(this.components);
            this.chkUseGroupColors = new System.Windows.Forms.CheckBox();
            this.txtMinimumEpoch = new BraneRix.UI.Forms.Controls.NumericTextBox();
            ((System.ComponentModel.ISupportInitialize)(this.errorProvider)).BeginInit();
            this.SuspendLayout();
            // 
            // label1
            // 
            this.label1.AutoSize = true;
            this.label1.Location = new System.Drawing.Point(20, 17);
            this.label1.Name = "label1";
            this.label1.Size = new System.Drawing.Size(138, 13);
            this.label1.TabIndex = 0;
            this.label1.Text = "Minimum Epoch Duration";
            // 
            // lblMinimumEpochUnit
            // 
            this.lblMinimumEpochUnit.AutoSize = true;
            this.lblMinimumEpochUnit.Location = new System.Drawing.Point(238, 17);
            this.lblMinimumEpochUnit.Name = "lblMinimumEpochUnit";
            this.lblMinimumEpochUnit.Size = new System.Drawing.Size(43, 13);
            this.lblMinimumEpochUnit.TabIndex = 2;
            this.lblMinimumEpochUnit.Text = "seconds";
            // 
            // errorProvider
            // 
            this.errorProvider.ContainerControl = this;
            // 
            // chkUseGroupColors
            // 
            this.chkUseGroupColors.AutoSize = true;
            this.chkUseGroupColors.Location = new System.Drawing.Point(23, 48);
            this.chkUseGroupColors.Name = "chkUseGroupColors";
            this.chkUseGroupColors.Size = new System.Drawing.Size(183, 17);
            this.chkUseGroupColors.TabIndex = 3;
            this.chkUseGroupColors.Text = "Use Group colors (where possible)";
            this.chkUseGroupColors.UseVisualStyleBackColor = true;
            this.chkUseGroupColors.CheckedChanged += new System.EventHandler(this.chkUseGroupColors_CheckedChanged);
            // 
            // txtMinimumEpoch
            // 
            this.txtMinimumEpoch.Location = new System.Drawing.Point(164, 14);
            this.txtMinimumEpoch.Name = "txtMinimumEpoch";
            this.txtMinimumEpoch.Size = new System.Drawing.Size(68, 20);
            this.txtMinimumEpoch.TabIndex = 1;
            this.txtMinimumEpoch.TextAlign = System.Windows.Forms.HorizontalAlignment.Right;
            this.txtMinimumEpoch.TextChanged += new System.EventHandler(this.txtMinimumEpoch_TextChanged);
            this.txtMinimumEpoch.Validating += new System.ComponentModel.CancelEventHandler(this.txtMinimumEpoch_Validating);
            // 
            // RodentEpochBreakdownEditor
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this.chkUseGroupColors);
            this.Controls.Add(this.lblMinimumEpochUnit);
            this.Controls.Add(this.txtMinimumEpoch);
            this.Controls.Add(this.label1);
            this.Name = "RodentEpochBreakdownEditor";
            this.Size = new System.Drawing.Size(608, 77);
            this.Load += new System.EventHandler(this.OnLoad);
            ((System.ComponentModel.ISupportInitialize)(this.errorProvider)).EndInit();
            this.ResumeLayout(false);
            this.PerformLayout();

		}

		#endregion

		private System.Windows.Forms.Label label1;
		private System.Windows.Forms.Label lblMinimumEpochUnit;
		private System.Windows.Forms.ErrorProvider errorProvider;
		private BraneRix.UI.Forms.Controls.NumericTextBox txtMinimumEpoch;
        private System.Windows.Forms.CheckBox chkUseGroupColors;
	}
}
