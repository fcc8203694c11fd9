namespace BraneRix.Devices.VideoDevicesUI.Generic
{
    partial class GenericVideoRecordingPage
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

        #region Component Designer generated code

        /// <summary> 
        /// Required method for Designer support - do not modify 
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
         this.components = new global::System.ComponentModel.Container();
         global::System.ComponentModel.ComponentResourceManager resources = new global::System.ComponentModel.ComponentResourceManager(typeof(global::BraneRix.Devices.VideoDevicesUI.Generic.GenericVideoRecordingPage));
         this.tableLayoutPanel2 = new global::System.Windows.Forms.TableLayoutPanel();
         this.label9 = new global::System.Windows.Forms.Label();
         this.flowLayoutPanel5 = new global::System.Windows.Forms.FlowLayoutPanel();
         this._videoDelayTextBox = new global::BraneRix.UI.Forms.Controls.NumericTextBox();
         this.label5 = new global::System.Windows.Forms.Label();
         this._userProfileRadioButton = new global::System.Windows.Forms.RadioButton();
         this._windowsMediaRadioButton = new global::System.Windows.Forms.RadioButton();
         this.groupBox1 = new global::System.Windows.Forms.GroupBox();
         this.tableLayoutPanel1 = new global::System.Windows.Forms.TableLayoutPanel();
         this.label1 = new global::System.Windows.Forms.Label();
         this._recordingSizeComboBox = new global::System.Windows.Forms.ComboBox();
         this.flowLayoutPanel1 = new global::System.Windows.Forms.FlowLayoutPanel();
         this._recordingFramerateComboBox = new global::System.Windows.Forms.ComboBox();
         this.label3 = new global::System.Windows.Forms.Label();
         this.label2 = new global::System.Windows.Forms.Label();
         this.flowLayoutPanel2 = new global::System.Windows.Forms.FlowLayoutPanel();
         this._flipCheckBox = new global::System.Windows.Forms.CheckBox();
         this._mirrorCheckBox = new global::System.Windows.Forms.CheckBox();
         this._recordAudioCheckBox = new global::System.Windows.Forms.CheckBox();
         this.groupBox2 = new global::System.Windows.Forms.GroupBox();
         this._videoInfoTable = new global::System.Windows.Forms.TableLayoutPanel();
         this.label12 = new global::System.Windows.Forms.Label();
         this._compressionInfoLabel = new global::System.Windows.Forms.Label();
         this.label4 = new global::System.Windows.Forms.Label();
         this.label6 = new global::System.Windows.Forms.Label();
         this.label7 = new global::System.Windows.Forms.Label();
         this.label8 = new global::System.Windows.Forms.Label();
         this._videoLabel = new global::System.Windows.Forms.Label();
         this._framesPerSecondLabel = new global::System.Windows.Forms.Label();
         this._compressionLabel = new global::System.Windows.Forms.Label();
         this._bitRateLabel = new global::System.Windows.Forms.Label();
         this._audioLabel = new global::System.Windows.Forms.Label();
         this._samplingrateLabel = new global::System.Windows.Forms.Label();
         this.label10 = new global::System.Windows.Forms.Label();
         this.label11 = new global::System.Windows.Forms.Label();
         this._audioCompressionLabel = new global::System.Windows.Forms.Label();
         this._audioCompressionDetailsLabel = new global::System.Windows.Forms.Label();
         this._mediaProfilesComboBox = new global::System.Windows.Forms.ComboBox();
         this._errorProvider = new global::System.Windows.Forms.ErrorProvider(this.components);
         this._sizePerHourLabel = new System.Windows.Forms.Label();
         this.tableLayoutPanel2.SuspendLayout();
         this.flowLayoutPanel5.SuspendLayout();
         this.groupBox1.SuspendLayout();
         this.tableLayoutPanel1.SuspendLayout();
         this.flowLayoutPanel1.SuspendLayout();
         this.flowLayoutPanel2.SuspendLayout();
         this.groupBox2.SuspendLayout();
         this._videoInfoTable.SuspendLayout();
         ((global::System.ComponentModel.ISupportInitialize)(this._errorProvider)).BeginInit();
         this.SuspendLayout();
         //
         // tableLayoutPanel2
         //
         resources.ApplyResources(this.tableLayoutPanel2, "tableLayoutPanel2");
         this.tableLayoutPanel2.Controls.Add(this.label9, 0, 0);
         this.tableLayoutPanel2.Controls.Add(this.flowLayoutPanel5, 1, 0);
         this.tableLayoutPanel2.Name = "tableLayoutPanel2";
         //
         // label9
         //
         resources.ApplyResources(this.label9, "label9");
         this.label9.Name = "label9";
         //
         // flowLayoutPanel5
         //
         resources.ApplyResources(this.flowLayoutPanel5, "flowLayoutPanel5");
         this.flowLayoutPanel5.Controls.Add(this._videoDelayTextBox);
         this.flowLayoutPanel5.Controls.Add(this.label5);
         this.flowLayoutPanel5.Name = "flowLayoutPanel5";
         //
         // _videoDelayTextBox
         //
         resources.ApplyResources(this._videoDelayTextBox, "_videoDelayTextBox");
         this._videoDelayTextBox.Name = "_videoDelayTextBox";
         this._videoDelayTextBox.Type = global::Lorvitor.ApplicationModel.ViewModels.NumericType.FractionalNumber;
         this._videoDelayTextBox.TextChanged += new global::System.EventHandler(this._videoDelayTextBox_TextChanged);
         //
         // label5
         //
         resources.ApplyResources(this.label5, "label5");
         this.label5.Name = "label5";
         //
         // _userProfileRadioButton
         //
         resources.ApplyResources(this._userProfileRadioButton, "_userProfileRadioButton");
         this._userProfileRadioButton.Name = "_userProfileRadioButton";
         this._userProfileRadioButton.TabStop = true;
         this._userProfileRadioButton.UseVisualStyleBackColor = true;
         this._userProfileRadioButton.CheckedChanged += new global::System.EventHandler(this._userProfileRadioButton_CheckedChanged);
         //
         // _windowsMediaRadioButton
         //
         resources.ApplyResources(this._windowsMediaRadioButton, "_windowsMediaRadioButton");
         this._windowsMediaRadioButton.Name = "_windowsMediaRadioButton";
         this._windowsMediaRadioButton.TabStop = true;
         this._windowsMediaRadioButton.UseVisualStyleBackColor = true;
         //
         // groupBox1
         //
         resources.ApplyResources(this.groupBox1, "groupBox1");
         this.groupBox1.Controls.Add(this.tableLayoutPanel1);
         this.groupBox1.Name = "groupBox1";
         this.groupBox1.TabStop = false;
         //
         // tableLayoutPanel1
         //
         resources.ApplyResources(this.tableLayoutPanel1, "tableLayoutPanel1");
         this.tableLayoutPanel1.Controls.Add(this.label1, 0, 0);
         this.tableLayoutPanel1.Controls.Add(this._recordingSizeComboBox, 1, 0);
         this.tableLayoutPanel1.Controls.Add(this.flowLayoutPanel1, 1, 1);
         this.tableLayoutPanel1.Controls.Add(this.label2, 0, 1);
         this.tableLayoutPanel1.Controls.Add(this.flowLayoutPanel2, 1, 3);
         this.tableLayoutPanel1.Controls.Add(this._recordAudioCheckBox, 1, 2);
         this.tableLayoutPanel1.Name = "tableLayoutPanel1";
         //
         // label1
         //
         resources.ApplyResources(this.label1, "label1");
         this.label1.Name = "label1";
         //
         // _recordingSizeComboBox
         //
         resources.ApplyResources(this._recordingSizeComboBox, "_recordingSizeComboBox");
         this._recordingSizeComboBox.DropDownStyle = global::System.Windows.Forms.ComboBoxStyle.DropDownList;
         this._recordingSizeComboBox.FormattingEnabled = true;
         this._recordingSizeComboBox.Name = "_recordingSizeComboBox";
         //
         // flowLayoutPanel1
         //
         resources.ApplyResources(this.flowLayoutPanel1, "flowLayoutPanel1");
         this.flowLayoutPanel1.Controls.Add(this._recordingFramerateComboBox);
         this.flowLayoutPanel1.Controls.Add(this.label3);
         this.flowLayoutPanel1.Name = "flowLayoutPanel1";
         //
         // _recordingFramerateComboBox
         //
         resources.ApplyResources(this._recordingFramerateComboBox, "_recordingFramerateComboBox");
         this._recordingFramerateComboBox.DropDownStyle = global::System.Windows.Forms.ComboBoxStyle.DropDownList;
         this._recordingFramerateComboBox.FormattingEnabled = true;
         this._recordingFramerateComboBox.Name = "_recordingFramerateComboBox";
         //
         // label3
         //
         resources.ApplyResources(this.label3, "label3");
         this.label3.Name = "label3";
         //
         // label2
         //
         resources.ApplyResources(this.label2, "label2");
         this.label2.Name = "label2";
         //
         // flowLayoutPanel2
         //
         resources.ApplyResources(this.flowLayoutPanel2, "flowLayoutPanel2");
         this.flowLayoutPanel2.Controls.Add(this._flipCheckBox);
         this.flowLayoutPanel2.Controls.Add(this._mirrorCheckBox);
         this.flowLayoutPanel2.Name = "flowLayoutPanel2";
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
         // _recordAudioCheckBox
         //
         resources.ApplyResources(this._recordAudioCheckBox, "_recordAudioCheckBox");
         this._recordAudioCheckBox.Name = "_recordAudioCheckBox";
         this._recordAudioCheckBox.UseVisualStyleBackColor = true;
         //
         // groupBox2
         //
         resources.ApplyResources(this.groupBox2, "groupBox2");
         this.groupBox2.Controls.Add(this._sizePerHourLabel);
         this.groupBox2.Controls.Add(this._videoInfoTable);
         this.groupBox2.Controls.Add(this._mediaProfilesComboBox);
         this.groupBox2.Name = "groupBox2";
         this.groupBox2.TabStop = false;
         //
         // _videoInfoTable
         //
         resources.ApplyResources(this._videoInfoTable, "_videoInfoTable");
         this._videoInfoTable.Controls.Add(this.label12, 2, 3);
         this._videoInfoTable.Controls.Add(this._compressionInfoLabel, 0, 3);
         this._videoInfoTable.Controls.Add(this.label4, 0, 0);
         this._videoInfoTable.Controls.Add(this.label6, 0, 1);
         this._videoInfoTable.Controls.Add(this.label7, 0, 2);
         this._videoInfoTable.Controls.Add(this.label8, 2, 0);
         this._videoInfoTable.Controls.Add(this._videoLabel, 1, 0);
         this._videoInfoTable.Controls.Add(this._framesPerSecondLabel, 1, 1);
         this._videoInfoTable.Controls.Add(this._compressionLabel, 1, 2);
         this._videoInfoTable.Controls.Add(this._bitRateLabel, 1, 3);
         this._videoInfoTable.Controls.Add(this._audioLabel, 3, 0);
         this._videoInfoTable.Controls.Add(this._samplingrateLabel, 3, 1);
         this._videoInfoTable.Controls.Add(this.label10, 2, 1);
         this._videoInfoTable.Controls.Add(this.label11, 2, 2);
         this._videoInfoTable.Controls.Add(this._audioCompressionLabel, 3, 2);
         this._videoInfoTable.Controls.Add(this._audioCompressionDetailsLabel, 3, 3);
         this._videoInfoTable.Name = "_videoInfoTable";
         //
         // label12
         //
         resources.ApplyResources(this.label12, "label12");
         this.label12.Name = "label12";
         //
         // _compressionInfoLabel
         //
         resources.ApplyResources(this._compressionInfoLabel, "_compressionInfoLabel");
         this._compressionInfoLabel.Name = "_compressionInfoLabel";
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
         // label7
         //
         resources.ApplyResources(this.label7, "label7");
         this.label7.Name = "label7";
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
         // label10
         //
         resources.ApplyResources(this.label10, "label10");
         this.label10.Name = "label10";
         //
         // label11
         //
         resources.ApplyResources(this.label11, "label11");
         this.label11.Name = "label11";
         //
         // _audioCompressionLabel
         //
         resources.ApplyResources(this._audioCompressionLabel, "_audioCompressionLabel");
         this._audioCompressionLabel.Name = "_audioCompressionLabel";
         //
         // _audioCompressionDetailsLabel
         //
         resources.ApplyResources(this._audioCompressionDetailsLabel, "_audioCompressionDetailsLabel");
         this._audioCompressionDetailsLabel.Name = "_audioCompressionDetailsLabel";
         //
         // _mediaProfilesComboBox
         //
         this._mediaProfilesComboBox.DropDownStyle = global::System.Windows.Forms.ComboBoxStyle.DropDownList;
         this._mediaProfilesComboBox.FormattingEnabled = true;
         resources.ApplyResources(this._mediaProfilesComboBox, "_mediaProfilesComboBox");
         this._mediaProfilesComboBox.Name = "_mediaProfilesComboBox";
         this._mediaProfilesComboBox.SelectedIndexChanged += new global::System.EventHandler(this._mediaProfilesComboBox_SelectedIndexChanged);
         //
         // _errorProvider
         //
         this._errorProvider.ContainerControl = this;
         //
         // _sizePerHourLabel
         //
         resources.ApplyResources(this._sizePerHourLabel, "_sizePerHourLabel");
         this._sizePerHourLabel.Name = "_sizePerHourLabel";
         //
         // GenericVideoRecordingPage
         //
         resources.ApplyResources(this, "$this");
         this.AutoScaleMode = global::System.Windows.Forms.AutoScaleMode.Font;
         this.Controls.Add(this.tableLayoutPanel2);
         this.Controls.Add(this._userProfileRadioButton);
         this.Controls.Add(this._windowsMediaRadioButton);
         this.Controls.Add(this.groupBox1);
         this.Controls.Add(this.groupBox2);
         this.Name = "GenericVideoRecordingPage";
         this.Load += new global::System.EventHandler(this.LorvitorT1TemplatePropetiesPage_Load);
         this.tableLayoutPanel2.ResumeLayout(false);
         this.tableLayoutPanel2.PerformLayout();
         this.flowLayoutPanel5.ResumeLayout(false);
         this.flowLayoutPanel5.PerformLayout();
         this.groupBox1.ResumeLayout(false);
         this.tableLayoutPanel1.ResumeLayout(false);
         this.tableLayoutPanel1.PerformLayout();
         this.flowLayoutPanel1.ResumeLayout(false);
         this.flowLayoutPanel1.PerformLayout();
         this.flowLayoutPanel2.ResumeLayout(false);
         this.flowLayoutPanel2.PerformLayout();
         this.groupBox2.ResumeLayout(false);
         this.groupBox2.PerformLayout();
         this._videoInfoTable.ResumeLayout(false);
         this._videoInfoTable.PerformLayout();
         ((global::System.ComponentModel.ISupportInitialize)(this._errorProvider)).EndInit();
         this.ResumeLayout(false);
         this.PerformLayout();
      }

      #endregion

      private global::System.Windows.Forms.TableLayoutPanel tableLayoutPanel1;
      private global::System.Windows.Forms.Label label1;
      private global::System.Windows.Forms.Label label2;
      private global::System.Windows.Forms.ComboBox _recordingSizeComboBox;
      private global::System.Windows.Forms.FlowLayoutPanel flowLayoutPanel1;
      private global::System.Windows.Forms.ComboBox _recordingFramerateComboBox;
      private global::System.Windows.Forms.Label label3;
      private global::System.Windows.Forms.FlowLayoutPanel flowLayoutPanel2;
      private global::System.Windows.Forms.CheckBox _flipCheckBox;
      private global::System.Windows.Forms.CheckBox _mirrorCheckBox;
      private global::System.Windows.Forms.ErrorProvider _errorProvider;
      private global::System.Windows.Forms.CheckBox _recordAudioCheckBox;
      private global::System.Windows.Forms.ComboBox _mediaProfilesComboBox;
        private global::System.Windows.Forms.RadioButton _userProfileRadioButton;
        private global::System.Windows.Forms.RadioButton _windowsMediaRadioButton;
        private global::System.Windows.Forms.TableLayoutPanel tableLayoutPanel2;
        private global::System.Windows.Forms.Label label9;
        private global::System.Windows.Forms.FlowLayoutPanel flowLayoutPanel5;
        private global::BraneRix.UI.Forms.Controls.NumericTextBox _videoDelayTextBox;
        private global::System.Windows.Forms.Label label5;
        private global::System.Windows.Forms.TableLayoutPanel _videoInfoTable;
        private global::System.Windows.Forms.Label label4;
        private global::System.Windows.Forms.Label label6;
        private global::System.Windows.Forms.Label label7;
        private global::System.Windows.Forms.Label label8;
        private global::System.Windows.Forms.Label _videoLabel;
        private global::System.Windows.Forms.Label _framesPerSecondLabel;
        private global::System.Windows.Forms.Label _compressionLabel;
        private global::System.Windows.Forms.Label _bitRateLabel;
        private global::System.Windows.Forms.Label _audioLabel;
        private global::System.Windows.Forms.Label _samplingrateLabel;
        private global::System.Windows.Forms.Label label10;
        private global::System.Windows.Forms.GroupBox groupBox1;
        private global::System.Windows.Forms.GroupBox groupBox2;
        private global::System.Windows.Forms.Label label11;
        private System.Windows.Forms.Label label12;
        private System.Windows.Forms.Label _compressionInfoLabel;
        private System.Windows.Forms.Label _audioCompressionLabel;
      private System.Windows.Forms.Label _audioCompressionDetailsLabel;
      private System.Windows.Forms.Label _sizePerHourLabel;
   }
}
