namespace BraneRix.Devices.VideoDevicesUI.Common
{
    partial class CameraDevicePropertiesPage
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
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(CameraDevicePropertiesPage));
            this.tableLayoutPanel1 = new System.Windows.Forms.TableLayoutPanel();
            this.label1 = new System.Windows.Forms.Label();
            this.label2 = new System.Windows.Forms.Label();
            this._frameRateCheckBox = new System.Windows.Forms.ComboBox();
            this._resolutionCheckBox = new System.Windows.Forms.ComboBox();
            this._recordAudioCheckBox = new System.Windows.Forms.CheckBox();
            this._generateSignalCheckBox = new System.Windows.Forms.CheckBox();
            this.label5 = new System.Windows.Forms.Label();
            this.flowLayoutPanel1 = new System.Windows.Forms.FlowLayoutPanel();
            this._flipCheckBox = new System.Windows.Forms.CheckBox();
            this._mirrorCheckBox = new System.Windows.Forms.CheckBox();
            this._cameraPictureBox = new System.Windows.Forms.PictureBox();
            this._descriptionLabel = new System.Windows.Forms.Label();
            this._userProfileRadioButton = new System.Windows.Forms.RadioButton();
            this._mediaProfilesComboBox = new System.Windows.Forms.ComboBox();
            this._windowsMediaRadioButton = new System.Windows.Forms.RadioButton();
            this._videoInfoTable = new System.Windows.Forms.TableLayoutPanel();
            this.label3 = new System.Windows.Forms.Label();
            this.label4 = new System.Windows.Forms.Label();
            this.label6 = new System.Windows.Forms.Label();
            this._compressionInfoLabel = new System.Windows.Forms.Label();
            this.label8 = new System.Windows.Forms.Label();
            this._videoLabel = new System.Windows.Forms.Label();
            this._framesPerSecondLabel = new System.Windows.Forms.Label();
            this._compressionLabel = new System.Windows.Forms.Label();
            this._bitRateLabel = new System.Windows.Forms.Label();
            this._audioLabel = new System.Windows.Forms.Label();
            this._samplingrateLabel = new System.Windows.Forms.Label();
            this.label9 = new System.Windows.Forms.Label();
            this.label7 = new System.Windows.Forms.Label();
            this._audioCompressionLabel = new System.Windows.Forms.Label();
            this.label11 = new System.Windows.Forms.Label();
            this._audioCompressionDetails = new System.Windows.Forms.Label();
            this.groupBox1 = new System.Windows.Forms.GroupBox();
            this.groupBox2 = new System.Windows.Forms.GroupBox();
            this._sizePerHourLabel = new System.Windows.Forms.Label();
            this.tableLayoutPanel1.SuspendLayout();
            this.flowLayoutPanel1.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this._cameraPictureBox)).BeginInit();
            this._videoInfoTable.SuspendLayout();
            this.groupBox1.SuspendLayout();
            this.groupBox2.SuspendLayout();
            this.SuspendLayout();
            // 
            // tableLayoutPanel1
            // 
            resources.ApplyResources(this.tableLayoutPanel1, "tableLayoutPanel1");
            this.tableLayoutPanel1.Controls.Add(this.label1, 0, 0);
            this.tableLayoutPanel1.Controls.Add(this.label2, 0, 1);
            this.tableLayoutPanel1.Controls.Add(this._frameRateCheckBox, 1, 0);
            this.tableLayoutPanel1.Controls.Add(this._resolutionCheckBox, 1, 1);
            this.tableLayoutPanel1.Controls.Add(this._recordAudioCheckBox, 1, 3);
            this.tableLayoutPanel1.Controls.Add(this._generateSignalCheckBox, 1, 4);
            this.tableLayoutPanel1.Controls.Add(this.label5, 0, 5);
            this.tableLayoutPanel1.Controls.Add(this.flowLayoutPanel1, 1, 5);
            this.tableLayoutPanel1.Name = "tableLayoutPanel1";
            // 
            // label1
            // 
            resources.ApplyResources(this.label1, "label1");
            this.label1.Name = "label1";
            // 
            // label2
            // 
            resources.ApplyResources(this.label2, "label2");
            this.label2.Name = "label2";
            // 
            // _frameRateCheckBox
            // 
            resources.ApplyResources(this._frameRateCheckBox, "_frameRateCheckBox");
            this._frameRateCheckBox.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this._frameRateCheckBox.FormattingEnabled = true;
            this._frameRateCheckBox.Items.AddRange(new object[] {
            resources.GetString("_frameRateCheckBox.Items"),
            resources.GetString("_frameRateCheckBox.Items1"),
            resources.GetString("_frameRateCheckBox.Items2"),
            resources.GetString("_frameRateCheckBox.Items3"),
            resources.GetString("_frameRateCheckBox.Items4")});
            this._frameRateCheckBox.Name = "_frameRateCheckBox";
            // 
            // _resolutionCheckBox
            // 
            this._resolutionCheckBox.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this._resolutionCheckBox.FormattingEnabled = true;
            this._resolutionCheckBox.Items.AddRange(new object[] {
            resources.GetString("_resolutionCheckBox.Items"),
            resources.GetString("_resolutionCheckBox.Items1"),
            resources.GetString("_resolutionCheckBox.Items2"),
            resources.GetString("_resolutionCheckBox.Items3"),
            resources.GetString("_resolutionCheckBox.Items4"),
            resources.GetString("_resolutionCheckBox.Items5"),
            resources.GetString("_resolutionCheckBox.Items6")});
            resources.ApplyResources(this._resolutionCheckBox, "_resolutionCheckBox");
            this._resolutionCheckBox.Name = "_resolutionCheckBox";
            // 
            // _recordAudioCheckBox
            // 
            resources.ApplyResources(this._recordAudioCheckBox, "_recordAudioCheckBox");
            this._recordAudioCheckBox.Name = "_recordAudioCheckBox";
            this._recordAudioCheckBox.UseVisualStyleBackColor = true;
            // 
            // _generateSignalCheckBox
            // 
            resources.ApplyResources(this._generateSignalCheckBox, "_generateSignalCheckBox");
            this._generateSignalCheckBox.Name = "_generateSignalCheckBox";
            this._generateSignalCheckBox.UseVisualStyleBackColor = true;
            // 
            // label5
            // 
            resources.ApplyResources(this.label5, "label5");
            this.label5.Name = "label5";
            // 
            // flowLayoutPanel1
            // 
            resources.ApplyResources(this.flowLayoutPanel1, "flowLayoutPanel1");
            this.flowLayoutPanel1.Controls.Add(this._flipCheckBox);
            this.flowLayoutPanel1.Controls.Add(this._mirrorCheckBox);
            this.flowLayoutPanel1.Name = "flowLayoutPanel1";
            // 
            // _flipCheckBox
            // 
            resources.ApplyResources(this._flipCheckBox, "_flipCheckBox");
            this._flipCheckBox.Name = "_flipCheckBox";
            this._flipCheckBox.UseVisualStyleBackColor = true;
            // 
            // _mirrorCheckBox
            // 
            resources.ApplyResources(this._mirrorCheckBox, "_mirrorCheckBox");
            this._mirrorCheckBox.Name = "_mirrorCheckBox";
            this._mirrorCheckBox.UseVisualStyleBackColor = true;
            // 
            // _cameraPictureBox
            // 
            resources.ApplyResources(this._cameraPictureBox, "_cameraPictureBox");
            this._cameraPictureBox.Name = "_cameraPictureBox";
            this._cameraPictureBox.TabStop = false;
            // 
            // _descriptionLabel
            // 
            resources.ApplyResources(this._descriptionLabel, "_descriptionLabel");
            this._descriptionLabel.Name = "_descriptionLabel";
            // 
            // _userProfileRadioButton
            // 
            resources.ApplyResources(this._userProfileRadioButton, "_userProfileRadioButton");
            this._userProfileRadioButton.Name = "_userProfileRadioButton";
            this._userProfileRadioButton.TabStop = true;
            this._userProfileRadioButton.UseVisualStyleBackColor = true;
            this._userProfileRadioButton.CheckedChanged += new System.EventHandler(this._userProfileRadioButton_CheckedChanged);
            // 
            // _mediaProfilesComboBox
            // 
            this._mediaProfilesComboBox.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this._mediaProfilesComboBox.FormattingEnabled = true;
            resources.ApplyResources(this._mediaProfilesComboBox, "_mediaProfilesComboBox");
            this._mediaProfilesComboBox.Name = "_mediaProfilesComboBox";
            this._mediaProfilesComboBox.SelectedIndexChanged += new System.EventHandler(this._mediaProfilesComboBox_SelectedIndexChanged);
            // 
            // _windowsMediaRadioButton
            // 
            resources.ApplyResources(this._windowsMediaRadioButton, "_windowsMediaRadioButton");
            this._windowsMediaRadioButton.Name = "_windowsMediaRadioButton";
            this._windowsMediaRadioButton.TabStop = true;
            this._windowsMediaRadioButton.UseVisualStyleBackColor = true;
            this._windowsMediaRadioButton.CheckedChanged += new System.EventHandler(this._userProfileRadioButton_CheckedChanged);
            // 
            // _videoInfoTable
            // 
            resources.ApplyResources(this._videoInfoTable, "_videoInfoTable");
            this._videoInfoTable.Controls.Add(this.label3, 0, 0);
            this._videoInfoTable.Controls.Add(this.label4, 0, 1);
            this._videoInfoTable.Controls.Add(this.label6, 0, 2);
            this._videoInfoTable.Controls.Add(this._compressionInfoLabel, 0, 3);
            this._videoInfoTable.Controls.Add(this.label8, 2, 0);
            this._videoInfoTable.Controls.Add(this._videoLabel, 1, 0);
            this._videoInfoTable.Controls.Add(this._framesPerSecondLabel, 1, 1);
            this._videoInfoTable.Controls.Add(this._compressionLabel, 1, 2);
            this._videoInfoTable.Controls.Add(this._bitRateLabel, 1, 3);
            this._videoInfoTable.Controls.Add(this._audioLabel, 3, 0);
            this._videoInfoTable.Controls.Add(this._samplingrateLabel, 3, 1);
            this._videoInfoTable.Controls.Add(this.label9, 2, 1);
            this._videoInfoTable.Controls.Add(this.label7, 2, 2);
            this._videoInfoTable.Controls.Add(this._audioCompressionLabel, 3, 2);
            this._videoInfoTable.Controls.Add(this.label11, 2, 3);
            this._videoInfoTable.Controls.Add(this._audioCompressionDetails, 3, 3);
            this._videoInfoTable.Name = "_videoInfoTable";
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
            // label6
            // 
            resources.ApplyResources(this.label6, "label6");
            this.label6.Name = "label6";
            // 
            // _compressionInfoLabel
            // 
            resources.ApplyResources(this._compressionInfoLabel, "_compressionInfoLabel");
            this._compressionInfoLabel.Name = "_compressionInfoLabel";
            // 
            // label8
            // 
            resources.ApplyResources(this.label8, "label8");
            this.label8.Name = "label8";
            // 
            // _videoLabel
            // 
            resources.ApplyResources(this._videoLabel, "_videoLabel");
            this._videoLabel.Name = "_videoLabel";
            // 
            // _framesPerSecondLabel
            // 
            resources.ApplyResources(this._framesPerSecondLabel, "_framesPerSecondLabel");
            this._framesPerSecondLabel.Name = "_framesPerSecondLabel";
            // 
            // _compressionLabel
            // 
            resources.ApplyResources(this._compressionLabel, "_compressionLabel");
            this._compressionLabel.Name = "_compressionLabel";
            // 
            // _bitRateLabel
            // 
            resources.ApplyResources(this._bitRateLabel, "_bitRateLabel");
            this._bitRateLabel.Name = "_bitRateLabel";
            // 
            // _audioLabel
            // 
            resources.ApplyResources(this._audioLabel, "_audioLabel");
            this._audioLabel.Name = "_audioLabel";
            // 
            // _samplingrateLabel
            // 
            resources.ApplyResources(this._samplingrateLabel, "_samplingrateLabel");
            this._samplingrateLabel.Name = "_samplingrateLabel";
            // 
            // label9
            // 
            resources.ApplyResources(this.label9, "label9");
            this.label9.Name = "label9";
            // 
            // label7
            // 
            resources.ApplyResources(this.label7, "label7");
            this.label7.Name = "label7";
            // 
            // _audioCompressionLabel
            // 
            resources.ApplyResources(this._audioCompressionLabel, "_audioCompressionLabel");
            this._audioCompressionLabel.Name = "_audioCompressionLabel";
            // 
            // label11
            // 
            resources.ApplyResources(this.label11, "label11");
            this.label11.Name = "label11";
            // 
            // _audioCompressionDetails
            // 
            resources.ApplyResources(this._audioCompressionDetails, "_audioCompressionDetails");
            this._audioCompressionDetails.Name = "_audioCompressionDetails";
            // 
            // groupBox1
            // 
            this.groupBox1.Controls.Add(this.tableLayoutPanel1);
            resources.ApplyResources(this.groupBox1, "groupBox1");
            this.groupBox1.Name = "groupBox1";
            this.groupBox1.TabStop = false;
            // 
            // groupBox2
            // 
            this.groupBox2.Controls.Add(this._sizePerHourLabel);
            this.groupBox2.Controls.Add(this._mediaProfilesComboBox);
            this.groupBox2.Controls.Add(this._videoInfoTable);
            resources.ApplyResources(this.groupBox2, "groupBox2");
            this.groupBox2.Name = "groupBox2";
            this.groupBox2.TabStop = false;
            // 
            // _sizePerHourLabel
            // 
            resources.ApplyResources(this._sizePerHourLabel, "_sizePerHourLabel");
            this._sizePerHourLabel.Name = "_sizePerHourLabel";
            // 
            // CameraDevicePropertiesPage
            // 
            resources.ApplyResources(this, "$this");
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this._userProfileRadioButton);
            this.Controls.Add(this._windowsMediaRadioButton);
            this.Controls.Add(this._descriptionLabel);
            this.Controls.Add(this._cameraPictureBox);
            this.Controls.Add(this.groupBox1);
            this.Controls.Add(this.groupBox2);
            this.Name = "CameraDevicePropertiesPage";
            this.Load += new System.EventHandler(this.GenericVideoDeviceSelectionPage_Load);
            this.tableLayoutPanel1.ResumeLayout(false);
            this.tableLayoutPanel1.PerformLayout();
            this.flowLayoutPanel1.ResumeLayout(false);
            this.flowLayoutPanel1.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this._cameraPictureBox)).EndInit();
            this._videoInfoTable.ResumeLayout(false);
            this._videoInfoTable.PerformLayout();
            this.groupBox1.ResumeLayout(false);
            this.groupBox2.ResumeLayout(false);
            this.groupBox2.PerformLayout();
            this.ResumeLayout(false);
            this.PerformLayout();

        }

        private System.Windows.Forms.TableLayoutPanel tableLayoutPanel1;
        private System.Windows.Forms.Label label1;
        private System.Windows.Forms.Label label2;
        private System.Windows.Forms.ComboBox _frameRateCheckBox;
        private System.Windows.Forms.ComboBox _resolutionCheckBox;
        private System.Windows.Forms.CheckBox _generateSignalCheckBox;
        private System.Windows.Forms.PictureBox _cameraPictureBox;
        private System.Windows.Forms.Label _descriptionLabel;
        private System.Windows.Forms.CheckBox _recordAudioCheckBox;
        private System.Windows.Forms.Label label5;
        private System.Windows.Forms.FlowLayoutPanel flowLayoutPanel1;
        private System.Windows.Forms.CheckBox _flipCheckBox;
        private System.Windows.Forms.CheckBox _mirrorCheckBox;
        private System.Windows.Forms.RadioButton _userProfileRadioButton;
        private System.Windows.Forms.ComboBox _mediaProfilesComboBox;
        private System.Windows.Forms.RadioButton _windowsMediaRadioButton;
        private System.Windows.Forms.TableLayoutPanel _videoInfoTable;
        private System.Windows.Forms.Label label3;
        private System.Windows.Forms.Label label4;
        private System.Windows.Forms.Label label6;
        private System.Windows.Forms.Label _compressionInfoLabel;
        private System.Windows.Forms.Label label8;
        private System.Windows.Forms.Label label9;
        private System.Windows.Forms.Label _videoLabel;
        private System.Windows.Forms.Label _framesPerSecondLabel;
        private System.Windows.Forms.Label _compressionLabel;
        private System.Windows.Forms.Label _bitRateLabel;
        private System.Windows.Forms.Label _audioLabel;
        private System.Windows.Forms.Label _samplingrateLabel;
        private System.Windows.Forms.GroupBox groupBox1;
        private System.Windows.Forms.GroupBox groupBox2;
        private System.Windows.Forms.Label label7;
        private System.Windows.Forms.Label _audioCompressionLabel;
        private System.Windows.Forms.Label label11;
        private System.Windows.Forms.Label _audioCompressionDetails;
        private System.Windows.Forms.Label _sizePerHourLabel;
    }
}
