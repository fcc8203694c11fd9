namespace BraneRix.Devices.AlsaVia {
	partial class SelectAndEditAdditionalDevice {
		/// <summary> 
		/// Required designer variable.
		/// </summary>
		private System.ComponentModel.IContainer components = null;

		/// <summary> 
		/// Clean up any resources being used.
		/// </summary>
		/// <param name="disposing">true if managed resources should be disposed; otherwise, false.</param>
		protected override void Dispose(bool disposing) {
			if (disposing && (components != null)) {
				components.Dispose();
			}
			base.Dispose(disposing);
		}

		#region Component Designer generated code

		/// <summary> 
		/// Required method for Designer support - do not modify 
		/// the contents of this method with the code editor.
		/// </summary>
		private void InitializeComponent() {
			System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(SelectAndEditAdditionalDevice));
			this.tableLayoutPanel1 = new System.Windows.Forms.TableLayoutPanel();
			this._deviveNameLabel = new System.Windows.Forms.Label();
			this._pinLabel = new System.Windows.Forms.Label();
			this._bdaLabel = new System.Windows.Forms.Label();
			this._bdaTextBox = new System.Windows.Forms.MaskedTextBox();
			this._pinNumberTextBox = new System.Windows.Forms.MaskedTextBox();
			this._devicePictureBox = new System.Windows.Forms.PictureBox();
			this.tableLayoutPanel1.SuspendLayout();
			((System.ComponentModel.ISupportInitialize)(this._devicePictureBox)).BeginInit();
			this.SuspendLayout();
			// 
			// tableLayoutPanel1
			// 
			resources.ApplyResources(this.tableLayoutPanel1, "tableLayoutPanel1");
			this.tableLayoutPanel1.Controls.Add(this._deviveNameLabel, 0, 0);
			this.tableLayoutPanel1.Controls.Add(this._pinLabel, 0, 2);
			this.tableLayoutPanel1.Controls.Add(this._bdaLabel, 0, 1);
			this.tableLayoutPanel1.Controls.Add(this._bdaTextBox, 1, 1);
			this.tableLayoutPanel1.Controls.Add(this._pinNumberTextBox, 1, 2);
			this.tableLayoutPanel1.Name = "tableLayoutPanel1";
			// 
			// _deviveNameLabel
			// 
			resources.ApplyResources(this._deviveNameLabel, "_deviveNameLabel");
			this.tableLayoutPanel1.SetColumnSpan(this._deviveNameLabel, 2);
			this._deviveNameLabel.Name = "_deviveNameLabel";
			// 
			// _pinLabel
			// 
			resources.ApplyResources(this._pinLabel, "_pinLabel");
			this._pinLabel.Name = "_pinLabel";
			// 
			// _bdaLabel
			// 
			resources.ApplyResources(this._bdaLabel, "_bdaLabel");
			this._bdaLabel.Name = "_bdaLabel";
			// 
			// _bdaTextBox
			// 
			this._bdaTextBox.AllowPromptAsInput = false;
			resources.ApplyResources(this._bdaTextBox, "_bdaTextBox");
			this._bdaTextBox.AsciiOnly = true;
			this._bdaTextBox.InsertKeyMode = System.Windows.Forms.InsertKeyMode.Overwrite;
			this._bdaTextBox.Name = "_bdaTextBox";
			this._bdaTextBox.TextChanged += new System.EventHandler(this._pinNumberTextBox_TextChanged);
			this._bdaTextBox.KeyDown += new System.Windows.Forms.KeyEventHandler(this._bdaTextBox_KeyDown);
			this._bdaTextBox.KeyPress += new System.Windows.Forms.KeyPressEventHandler(this._bdaTextBox_KeyPress);
			// 
			// _pinNumberTextBox
			// 
			resources.ApplyResources(this._pinNumberTextBox, "_pinNumberTextBox");
			this._pinNumberTextBox.InsertKeyMode = System.Windows.Forms.InsertKeyMode.Overwrite;
			this._pinNumberTextBox.Name = "_pinNumberTextBox";
			this._pinNumberTextBox.TextChanged += new System.EventHandler(this._pinNumberTextBox_TextChanged);
			// 
			// _devicePictureBox
			// 
			resources.ApplyResources(this._devicePictureBox, "_devicePictureBox");
			this._devicePictureBox.Name = "_devicePictureBox";
			this._devicePictureBox.TabStop = false;
			// 
			// SelectAndEditAdditionalDevice
			// 
			resources.ApplyResources(this, "$this");
			this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
			this.Controls.Add(this.tableLayoutPanel1);
			this.Controls.Add(this._devicePictureBox);
			this.Name = "SelectAndEditAdditionalDevice";
			this.tableLayoutPanel1.ResumeLayout(false);
			this.tableLayoutPanel1.PerformLayout();
			((System.ComponentModel.ISupportInitialize)(this._devicePictureBox)).EndInit();
			this.ResumeLayout(false);

		}

		#endregion

		private System.Windows.Forms.TableLayoutPanel tableLayoutPanel1;
		private System.Windows.Forms.Label _bdaLabel;
		private System.Windows.Forms.MaskedTextBox _pinNumberTextBox;
		private System.Windows.Forms.PictureBox _devicePictureBox;
		private System.Windows.Forms.Label _deviveNameLabel;
		private System.Windows.Forms.Label _pinLabel;
		private System.Windows.Forms.MaskedTextBox _bdaTextBox;
	}
}
