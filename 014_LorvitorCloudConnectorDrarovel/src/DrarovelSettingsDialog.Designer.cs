namespace Lorvitor.CloudConnector.Drarovel
{
	partial class DrarovelSettingsDialog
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
			System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(DrarovelSettingsDialog));
			this._okButton = new System.Windows.Forms.Button();
			this._cancelButton = new System.Windows.Forms.Button();
			this.label1 = new System.Windows.Forms.Label();
			this._userTextBox = new System.Windows.Forms.TextBox();
			this.label2 = new System.Windows.Forms.Label();
			this._downloadLocationTextBox = new System.Windows.Forms.TextBox();
			this._browseButton = new System.Windows.Forms.Button();
			this._passwordTextBox = new System.Windows.Forms.TextBox();
			this.label3 = new System.Windows.Forms.Label();
			this._spinnerBox = new System.Windows.Forms.PictureBox();
			this._serverUrlTextBox = new System.Windows.Forms.TextBox();
			this.label4 = new System.Windows.Forms.Label();
			this.flowLayoutPanel1 = new System.Windows.Forms.FlowLayoutPanel();
			this._authenticatingLabel = new System.Windows.Forms.Label();
			((System.ComponentModel.ISupportInitialize)(this._spinnerBox)).BeginInit();
			this.flowLayoutPanel1.SuspendLayout();
			this.SuspendLayout();
			// 
			// _okButton
			// 
			resources.ApplyResources(this._okButton, "_okButton");
			this._okButton.DialogResult = System.Windows.Forms.DialogResult.OK;
			this._okButton.Name = "_okButton";
			this._okButton.UseVisualStyleBackColor = true;
			this._okButton.Click += new System.EventHandler(this.OnOkClicked);
			// 
			// _cancelButton
			// 
			resources.ApplyResources(this._cancelButton, "_cancelButton");
			this._cancelButton.DialogResult = System.Windows.Forms.DialogResult.Cancel;
			this._cancelButton.Name = "_cancelButton";
			this._cancelButton.UseVisualStyleBackColor = true;
			// 
			// label1
			// 
			resources.ApplyResources(this.label1, "label1");
			this.label1.Name = "label1";
			// 
			// _userTextBox
			// 
			resources.ApplyResources(this._userTextBox, "_userTextBox");
			this._userTextBox.Name = "_userTextBox";
			this._userTextBox.TextChanged += new System.EventHandler(this.OnTextChanged);
			// 
			// label2
			// 
			resources.ApplyResources(this.label2, "label2");
			this.label2.Name = "label2";
			// 
			// _downloadLocationTextBox
			// 
			resources.ApplyResources(this._downloadLocationTextBox, "_downloadLocationTextBox");
			this._downloadLocationTextBox.Name = "_downloadLocationTextBox";
			this._downloadLocationTextBox.TextChanged += new System.EventHandler(this.OnTextChanged);
			// 
			// _browseButton
			// 
			resources.ApplyResources(this._browseButton, "_browseButton");
			this._browseButton.Name = "_browseButton";
			this._browseButton.UseVisualStyleBackColor = true;
			this._browseButton.Click += new System.EventHandler(this._browseButton_Click);
			// 
			// _passwordTextBox
			// 
			resources.ApplyResources(this._passwordTextBox, "_passwordTextBox");
			this._passwordTextBox.Name = "_passwordTextBox";
			this._passwordTextBox.UseSystemPasswordChar = true;
			this._passwordTextBox.TextChanged += new System.EventHandler(this.OnTextChanged);
			// 
			// label3
			// 
			resources.ApplyResources(this.label3, "label3");
			this.label3.Name = "label3";
			// 
			// _spinnerBox
			// 
			resources.ApplyResources(this._spinnerBox, "_spinnerBox");
			this._spinnerBox.BackColor = System.Drawing.Color.Transparent;
			this._spinnerBox.Image = global::Lorvitor.CloudConnector.Drarovel.Resources.Resource.spinner;
			this._spinnerBox.Name = "_spinnerBox";
			this._spinnerBox.TabStop = false;
			// 
			// _serverUrlTextBox
			// 
			resources.ApplyResources(this._serverUrlTextBox, "_serverUrlTextBox");
			this._serverUrlTextBox.Name = "_serverUrlTextBox";
			this._serverUrlTextBox.TextChanged += new System.EventHandler(this.OnTextChanged);
			// 
			// label4
			// 
			resources.ApplyResources(this.label4, "label4");
			this.label4.Name = "label4";
			// 
			// flowLayoutPanel1
			// 
			resources.ApplyResources(this.flowLayoutPanel1, "flowLayoutPanel1");
			this.flowLayoutPanel1.Controls.Add(this._authenticatingLabel);
			this.flowLayoutPanel1.Controls.Add(this._spinnerBox);
			this.flowLayoutPanel1.Name = "flowLayoutPanel1";
			// 
			// _authenticatingLabel
			// 
			resources.ApplyResources(this._authenticatingLabel, "_authenticatingLabel");
			this._authenticatingLabel.Name = "_authenticatingLabel";
			// 
			// DrarovelSettingsDialog
			// 
			this.AcceptButton = this._okButton;
			resources.ApplyResources(this, "$this");
			this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
			this.BackColor = System.Drawing.Color.White;
			this.CancelButton = this._cancelButton;
			this.Controls.Add(this.flowLayoutPanel1);
			this.Controls.Add(this.label4);
			this.Controls.Add(this._serverUrlTextBox);
			this.Controls.Add(this._passwordTextBox);
			this.Controls.Add(this.label3);
			this.Controls.Add(this._browseButton);
			this.Controls.Add(this.label2);
			this.Controls.Add(this._downloadLocationTextBox);
			this.Controls.Add(this._userTextBox);
			this.Controls.Add(this.label1);
			this.Controls.Add(this._cancelButton);
			this.Controls.Add(this._okButton);
			this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
			this.MaximizeBox = false;
			this.MinimizeBox = false;
			this.Name = "DrarovelSettingsDialog";
			this.ShowIcon = false;
			this.ShowInTaskbar = false;
			((System.ComponentModel.ISupportInitialize)(this._spinnerBox)).EndInit();
			this.flowLayoutPanel1.ResumeLayout(false);
			this.flowLayoutPanel1.PerformLayout();
			this.ResumeLayout(false);
			this.PerformLayout();
		}

		#endregion

		private System.Windows.Forms.Button _okButton;
		private System.Windows.Forms.Button _cancelButton;
		private System.Windows.Forms.Label label1;
		private System.Windows.Forms.TextBox _userTextBox;
		private System.Windows.Forms.Label label2;
		private System.Windows.Forms.TextBox _downloadLocationTextBox;
		private System.Windows.Forms.Button _browseButton;
		private System.Windows.Forms.TextBox _passwordTextBox;
		private System.Windows.Forms.Label label3;
		private System.Windows.Forms.PictureBox _spinnerBox;
		private System.Windows.Forms.TextBox _serverUrlTextBox;
		private System.Windows.Forms.Label label4;
		private System.Windows.Forms.FlowLayoutPanel flowLayoutPanel1;
		private System.Windows.Forms.Label _authenticatingLabel;
	}
}
