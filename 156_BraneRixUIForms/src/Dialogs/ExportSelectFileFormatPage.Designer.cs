namespace BraneRix.UI.Forms.Dialogs
{
	partial class ExportSelectFileFormatPage
	{
		private System.ComponentModel.IContainer components;
		private System.Windows.Forms.Label label1;
		private System.Windows.Forms.ComboBox _fileformatsComboBox;
		private System.Windows.Forms.Label label2;
		private System.Windows.Forms.Label label3;
		private System.Windows.Forms.Label label4;
		private System.Windows.Forms.Label _supportsSignalsLabel;
		private System.Windows.Forms.Label _supportsParametersLabal;
		private System.Windows.Forms.Label _supportsMarkersLabel;
		private System.Windows.Forms.Label _selectOutpuLabel;
		private System.Windows.Forms.TextBox _outputDirectoryTextBox;
		private System.Windows.Forms.Button _browseButton;
		private System.Windows.Forms.ErrorProvider _errorProvider;

		protected override void Dispose(bool disposing)
		{
			if (disposing && components != null)
			{
				components.Dispose();
			}
			base.Dispose(disposing);
		}

		private void InitializeComponent()
		{
			this.components = new System.ComponentModel.Container();
			System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(ExportSelectFileFormatPage));
			this.label1 = new System.Windows.Forms.Label();
			this._fileformatsComboBox = new System.Windows.Forms.ComboBox();
			this.label2 = new System.Windows.Forms.Label();
			this.label3 = new System.Windows.Forms.Label();
			this.label4 = new System.Windows.Forms.Label();
			this._supportsSignalsLabel = new System.Windows.Forms.Label();
			this._supportsParametersLabal = new System.Windows.Forms.Label();
			this._supportsMarkersLabel = new System.Windows.Forms.Label();
			this._selectOutpuLabel = new System.Windows.Forms.Label();
			this._outputDirectoryTextBox = new System.Windows.Forms.TextBox();
			this._browseButton = new System.Windows.Forms.Button();
			this._errorProvider = new System.Windows.Forms.ErrorProvider(this.components);
			((System.ComponentModel.ISupportInitialize)(this._errorProvider)).BeginInit();
			this.SuspendLayout();
			// 
			// label1
			// 
			resources.ApplyResources(this.label1, "label1");
			this.label1.Name = "label1";
			// 
			// _fileformatsComboBox
			// 
			this._fileformatsComboBox.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
			this._fileformatsComboBox.FormattingEnabled = true;
			resources.ApplyResources(this._fileformatsComboBox, "_fileformatsComboBox");
			this._fileformatsComboBox.Name = "_fileformatsComboBox";
			this._fileformatsComboBox.SelectedIndexChanged += new System.EventHandler(this._fileformatsComboBox_SelectedIndexChanged);
			// 
			// label2
			// 
			resources.ApplyResources(this.label2, "label2");
			this.label2.Name = "label2";
			// 
			// label3
			// 
			resources.ApplyResources(this.label3, "label3");
			this.label3.Name = "label3";
			// 
			// label4
			// 
			resources.ApplyResources(this.label4, "label4");
			this.label4.Name = "label4";
			// 
			// _supportsSignalsLabel
			// 
			resources.ApplyResources(this._supportsSignalsLabel, "_supportsSignalsLabel");
			this._supportsSignalsLabel.Name = "_supportsSignalsLabel";
			// 
			// _supportsParametersLabal
			// 
			resources.ApplyResources(this._supportsParametersLabal, "_supportsParametersLabal");
			this._supportsParametersLabal.Name = "_supportsParametersLabal";
			// 
			// _supportsMarkersLabel
			// 
			resources.ApplyResources(this._supportsMarkersLabel, "_supportsMarkersLabel");
			this._supportsMarkersLabel.Name = "_supportsMarkersLabel";
			// 
			// _selectOutpuLabel
			// 
			resources.ApplyResources(this._selectOutpuLabel, "_selectOutpuLabel");
			this._selectOutpuLabel.Name = "_selectOutpuLabel";
			// 
			// _outputDirectoryTextBox
			// 
			resources.ApplyResources(this._outputDirectoryTextBox, "_outputDirectoryTextBox");
			this._outputDirectoryTextBox.Name = "_outputDirectoryTextBox";
			this._outputDirectoryTextBox.TextChanged += new System.EventHandler(this._outputDirectoryTextBox_TextChanged);
			// 
			// _browseButton
			// 
			resources.ApplyResources(this._browseButton, "_browseButton");
			this._browseButton.Name = "_browseButton";
			this._browseButton.UseVisualStyleBackColor = true;
			this._browseButton.Click += new System.EventHandler(this._browseButton_Click);
			// 
			// _errorProvider
			// 
			this._errorProvider.ContainerControl = this;
			// 
			// ExportSelectFileFormatPage
			// 
			resources.ApplyResources(this, "$this");
			this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
			this.Controls.Add(this._browseButton);
			this.Controls.Add(this._outputDirectoryTextBox);
			this.Controls.Add(this._selectOutpuLabel);
			this.Controls.Add(this._supportsMarkersLabel);
			this.Controls.Add(this._supportsParametersLabal);
			this.Controls.Add(this._supportsSignalsLabel);
			this.Controls.Add(this.label4);
			this.Controls.Add(this.label3);
			this.Controls.Add(this.label2);
			this.Controls.Add(this._fileformatsComboBox);
			this.Controls.Add(this.label1);
			this.Name = "ExportSelectFileFormatPage";
			this.Load += new System.EventHandler(this.ExportSelectFileFormatPage_Load);
			((System.ComponentModel.ISupportInitialize)(this._errorProvider)).EndInit();
			this.ResumeLayout(false);
			this.PerformLayout();
		}
	}
}
