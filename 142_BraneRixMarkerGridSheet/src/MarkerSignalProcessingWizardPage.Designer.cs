namespace BraneRix.MarkerGridSheet
{
	partial class MarkerSignalProcessingWizardPage
	{
		/// <summary>
		/// Required designer variable.
		/// </summary>
		private System.ComponentModel.IContainer components = null;
		private System.Windows.Forms.Label label1;
		private System.Windows.Forms.RadioButton _averageButton;
		private System.Windows.Forms.RadioButton _minimumButton;
		private System.Windows.Forms.RadioButton _maximumButton;
		private System.Windows.Forms.RadioButton _p2pButton;
		private System.Windows.Forms.RadioButton _sdButton;
		private System.Windows.Forms.RadioButton _varianceButton;
		private System.Windows.Forms.RadioButton _rmsButton;
		private System.Windows.Forms.RadioButton _sumButton;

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
			System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(MarkerSignalProcessingWizardPage));
			this.label1 = new System.Windows.Forms.Label();
			this._averageButton = new System.Windows.Forms.RadioButton();
			this._minimumButton = new System.Windows.Forms.RadioButton();
			this._maximumButton = new System.Windows.Forms.RadioButton();
			this._p2pButton = new System.Windows.Forms.RadioButton();
			this._sdButton = new System.Windows.Forms.RadioButton();
			this._varianceButton = new System.Windows.Forms.RadioButton();
			this._rmsButton = new System.Windows.Forms.RadioButton();
			this._sumButton = new System.Windows.Forms.RadioButton();
			this.SuspendLayout();
			// 
			// label1
			// 
			resources.ApplyResources(this.label1, "label1");
			this.label1.Name = "label1";
			// 
			// _averageButton
			// 
			resources.ApplyResources(this._averageButton, "_averageButton");
			this._averageButton.Name = "_averageButton";
			this._averageButton.UseVisualStyleBackColor = true;
			// 
			// _minimumButton
			// 
			resources.ApplyResources(this._minimumButton, "_minimumButton");
			this._minimumButton.Name = "_minimumButton";
			this._minimumButton.UseVisualStyleBackColor = true;
			// 
			// _maximumButton
			// 
			resources.ApplyResources(this._maximumButton, "_maximumButton");
			this._maximumButton.Name = "_maximumButton";
			this._maximumButton.UseVisualStyleBackColor = true;
			// 
			// _p2pButton
			// 
			resources.ApplyResources(this._p2pButton, "_p2pButton");
			this._p2pButton.Name = "_p2pButton";
			this._p2pButton.UseVisualStyleBackColor = true;
			// 
			// _sdButton
			// 
			resources.ApplyResources(this._sdButton, "_sdButton");
			this._sdButton.Name = "_sdButton";
			this._sdButton.UseVisualStyleBackColor = true;
			// 
			// _varianceButton
			// 
			resources.ApplyResources(this._varianceButton, "_varianceButton");
			this._varianceButton.Name = "_varianceButton";
			this._varianceButton.UseVisualStyleBackColor = true;
			// 
			// _rmsButton
			// 
			resources.ApplyResources(this._rmsButton, "_rmsButton");
			this._rmsButton.Name = "_rmsButton";
			this._rmsButton.UseVisualStyleBackColor = true;
			// 
			// _sumButton
			// 
			resources.ApplyResources(this._sumButton, "_sumButton");
			this._sumButton.Name = "_sumButton";
			this._sumButton.UseVisualStyleBackColor = true;
			// 
			// MarkerSignalProcessingWizardPage
			// 
			resources.ApplyResources(this, "$this");
			this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
			this.Controls.Add(this._sumButton);
			this.Controls.Add(this._rmsButton);
			this.Controls.Add(this._varianceButton);
			this.Controls.Add(this._sdButton);
			this.Controls.Add(this._p2pButton);
			this.Controls.Add(this._maximumButton);
			this.Controls.Add(this._minimumButton);
			this.Controls.Add(this._averageButton);
			this.Controls.Add(this.label1);
			this.Name = "MarkerSignalProcessingWizardPage";
			this.Load += new System.EventHandler(this.MarkerSignalProcessingWizardPage_Load);
			this.ResumeLayout(false);
			this.PerformLayout();

		}

		#endregion
	}
}
