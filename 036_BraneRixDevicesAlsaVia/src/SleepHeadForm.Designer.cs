namespace BraneRix.Devices.AlsaVia
{
	partial class SleepHeadForm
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
			if (disposing && (components != null)) {
				components.Dispose();
			}
			base.Dispose(disposing);
		}

		#region Windows Form Designer generated code

		/// <summary>
		/// Required method for Designer support - do not modify
		/// the contents of this method with the code editor.
		/// </summary>
		private void InitializeComponent() {
			System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(SleepHeadForm));
			this._closeButton = new System.Windows.Forms.Button();
			this._headPanel = new BraneRix.UI.Forms.Controls.SleepHeadControl();
			this.SuspendLayout();
			// 
			// _closeButton
			// 
			resources.ApplyResources(this._closeButton, "_closeButton");
			this._closeButton.Name = "_closeButton";
			this._closeButton.UseVisualStyleBackColor = true;
			this._closeButton.Click += new System.EventHandler(this._closeButton_Click);
			// 
			// _headPanel
			// 
			resources.ApplyResources(this._headPanel, "_headPanel");
			this._headPanel.BackColor = System.Drawing.Color.White;
			this._headPanel.Name = "_headPanel";
			// 
			// SleepHeadForm
			// 
			resources.ApplyResources(this, "$this");
			this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
			this.ControlBox = false;
			this.Controls.Add(this._closeButton);
			this.Controls.Add(this._headPanel);
			this.MaximizeBox = false;
			this.MinimizeBox = false;
			this.Name = "SleepHeadForm";
			this.ShowIcon = false;
			this.ShowInTaskbar = false;
			this.ResumeLayout(false);

		}

		#endregion
		private BraneRix.UI.Forms.Controls.SleepHeadControl _headPanel;
		private System.Windows.Forms.Button _closeButton;

	}
}
