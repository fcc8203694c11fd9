namespace Lorvitor.Rooms
{
	partial class RoomControl
	{
		/// <summary>
		/// Required designer variable.
		/// </summary>
		private System.ComponentModel.IContainer components;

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
			System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(RoomControl));
			this._addDeviceButton = new System.Windows.Forms.Button();
			this._buttonsFlp = new System.Windows.Forms.FlowLayoutPanel();
			this._editDeviceButton = new System.Windows.Forms.Button();
			this._deleteDeviceButton = new System.Windows.Forms.Button();
			this._controlFlp = new System.Windows.Forms.FlowLayoutPanel();
			this._devicesTlp = new System.Windows.Forms.TableLayoutPanel();
			this._roomNameLabel = new System.Windows.Forms.Label();
			this._roomNameFlp = new System.Windows.Forms.FlowLayoutPanel();
			this._editRoomNamePictureBox = new System.Windows.Forms.PictureBox();
			this._validationErrorLabel = new System.Windows.Forms.Label();
			this._noDevicesLabel = new System.Windows.Forms.Label();
			this._buttonsFlp.SuspendLayout();
			this._controlFlp.SuspendLayout();
			this._roomNameFlp.SuspendLayout();
			((System.ComponentModel.ISupportInitialize)(this._editRoomNamePictureBox)).BeginInit();
			this.SuspendLayout();
			// 
			// _addDeviceButton
			// 
			resources.ApplyResources(this._addDeviceButton, "_addDeviceButton");
			this._addDeviceButton.Name = "_addDeviceButton";
			this._addDeviceButton.UseVisualStyleBackColor = true;
			this._addDeviceButton.Click += new System.EventHandler(this._addDeviceButton_Click);
			// 
			// _buttonsFlp
			// 
			resources.ApplyResources(this._buttonsFlp, "_buttonsFlp");
			this._buttonsFlp.Controls.Add(this._addDeviceButton);
			this._buttonsFlp.Controls.Add(this._editDeviceButton);
			this._buttonsFlp.Controls.Add(this._deleteDeviceButton);
			this._buttonsFlp.Name = "_buttonsFlp";
			this._buttonsFlp.Click += new System.EventHandler(this._controls_Click);
			// 
			// _editDeviceButton
			// 
			resources.ApplyResources(this._editDeviceButton, "_editDeviceButton");
			this._editDeviceButton.Name = "_editDeviceButton";
			this._editDeviceButton.UseVisualStyleBackColor = true;
			this._editDeviceButton.Click += new System.EventHandler(this._editDeviceButton_Click);
			// 
			// _deleteDeviceButton
			// 
			resources.ApplyResources(this._deleteDeviceButton, "_deleteDeviceButton");
			this._deleteDeviceButton.Name = "_deleteDeviceButton";
			this._deleteDeviceButton.UseVisualStyleBackColor = true;
			this._deleteDeviceButton.Click += new System.EventHandler(this._deleteDeviceButton_Click);
			// 
			// _controlFlp
			// 
			resources.ApplyResources(this._controlFlp, "_controlFlp");
			this._controlFlp.Controls.Add(this._devicesTlp);
			this._controlFlp.Controls.Add(this._buttonsFlp);
			this._controlFlp.Name = "_controlFlp";
			// 
			// _devicesTlp
			// 
			resources.ApplyResources(this._devicesTlp, "_devicesTlp");
			this._devicesTlp.Name = "_devicesTlp";
			this._devicesTlp.Click += new System.EventHandler(this._controls_Click);
			// 
			// _roomNameLabel
			// 
			resources.ApplyResources(this._roomNameLabel, "_roomNameLabel");
			this._roomNameLabel.Name = "_roomNameLabel";
			this._roomNameLabel.Click += new System.EventHandler(this._controls_Click);
			// 
			// _roomNameFlp
			// 
			this._roomNameFlp.Controls.Add(this._editRoomNamePictureBox);
			this._roomNameFlp.Controls.Add(this._roomNameLabel);
			resources.ApplyResources(this._roomNameFlp, "_roomNameFlp");
			this._roomNameFlp.Name = "_roomNameFlp";
			this._roomNameFlp.Click += new System.EventHandler(this._controls_Click);
			// 
			// _editRoomNamePictureBox
			// 
			resources.ApplyResources(this._editRoomNamePictureBox, "_editRoomNamePictureBox");
			this._editRoomNamePictureBox.Cursor = System.Windows.Forms.Cursors.Hand;
			this._editRoomNamePictureBox.Name = "_editRoomNamePictureBox";
			this._editRoomNamePictureBox.TabStop = false;
			this._editRoomNamePictureBox.Click += new System.EventHandler(this._editRoomNamePictureBox_Click);
			// 
			// _validationErrorLabel
			// 
			resources.ApplyResources(this._validationErrorLabel, "_validationErrorLabel");
			this._validationErrorLabel.BackColor = System.Drawing.Color.Transparent;
			this._validationErrorLabel.ForeColor = System.Drawing.Color.Red;
			this._validationErrorLabel.Name = "_validationErrorLabel";
			// 
			// _noDevicesLabel
			// 
			resources.ApplyResources(this._noDevicesLabel, "_noDevicesLabel");
			this._noDevicesLabel.ForeColor = System.Drawing.SystemColors.ControlDark;
			this._noDevicesLabel.Name = "_noDevicesLabel";
			this._noDevicesLabel.Click += new System.EventHandler(this._controls_Click);
			// 
			// RoomControl
			// 
			resources.ApplyResources(this, "$this");
			this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
			this.Controls.Add(this._noDevicesLabel);
			this.Controls.Add(this._controlFlp);
			this.Controls.Add(this._validationErrorLabel);
			this.Controls.Add(this._roomNameFlp);
			this.CornerRadius = 5;
			this.Name = "RoomControl";
			this._buttonsFlp.ResumeLayout(false);
			this._buttonsFlp.PerformLayout();
			this._controlFlp.ResumeLayout(false);
			this._controlFlp.PerformLayout();
			this._roomNameFlp.ResumeLayout(false);
			this._roomNameFlp.PerformLayout();
			((System.ComponentModel.ISupportInitialize)(this._editRoomNamePictureBox)).EndInit();
			this.ResumeLayout(false);
			this.PerformLayout();

		}

		#endregion

		private System.Windows.Forms.Button _addDeviceButton;
		private System.Windows.Forms.FlowLayoutPanel _buttonsFlp;
		private System.Windows.Forms.Button _editDeviceButton;
		private System.Windows.Forms.Button _deleteDeviceButton;
		private System.Windows.Forms.FlowLayoutPanel _controlFlp;
		private System.Windows.Forms.TableLayoutPanel _devicesTlp;
		private System.Windows.Forms.Label _roomNameLabel;
		private System.Windows.Forms.FlowLayoutPanel _roomNameFlp;
		private System.Windows.Forms.PictureBox _editRoomNamePictureBox;
		private System.Windows.Forms.Label _noDevicesLabel;
		private System.Windows.Forms.Label _validationErrorLabel;
	}
}
