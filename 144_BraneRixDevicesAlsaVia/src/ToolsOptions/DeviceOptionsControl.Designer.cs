namespace BraneRix.Devices.AlsaVia.ToolsOptions
{
    partial class DeviceOptionsControl
    {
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
            this.components = new System.ComponentModel.Container();
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(DeviceOptionsControl));
            this.flowLayoutPanel1 = new System.Windows.Forms.FlowLayoutPanel();
            this._maximumDurationLabel = new System.Windows.Forms.Label();
            this._maximumDurationTextBox = new BraneRix.UI.Forms.Controls.NumericTextBox();
            this._minuteLabel = new System.Windows.Forms.Label();
            this._ignoreShortRecordingsCheckBox = new System.Windows.Forms.CheckBox();
            this._downloadDescriptionLabel = new System.Windows.Forms.Label();
            this._errorProvider = new System.Windows.Forms.ErrorProvider(this.components);
            this._configurationDescriptionLabel = new System.Windows.Forms.Label();
            this._synchronizeTimeCheckBox = new System.Windows.Forms.CheckBox();
            this._gainPercentageLabel = new System.Windows.Forms.Label();
            this._audioGainLabel = new System.Windows.Forms.Label();
            this._audioGainTrackBar = new System.Windows.Forms.TrackBar();
            this._configurationLabel = new BraneRix.UI.Forms.Controls.LabelWithUnderline();
            this._downloadLabel = new BraneRix.UI.Forms.Controls.LabelWithUnderline();
            this._audioLabel = new BraneRix.UI.Forms.Controls.LabelWithUnderline();
            this._downloadOption2RadioButton = new System.Windows.Forms.RadioButton();
            this._downloadOption1RadioButton = new System.Windows.Forms.RadioButton();
            this._downloadFolderDescription = new System.Windows.Forms.Label();
            this._downloadFolderLabel = new BraneRix.UI.Forms.Controls.LabelWithUnderline();
            this._configurationOptionsPanel = new System.Windows.Forms.Panel();
            this._downloadOptionsPanel = new System.Windows.Forms.Panel();
            this._downloadFolderPanel = new System.Windows.Forms.Panel();
            this._audioGainPanel = new System.Windows.Forms.Panel();
            this._deviceOptionsFlowLayoutPanel = new System.Windows.Forms.FlowLayoutPanel();
            this._ssiPanel = new System.Windows.Forms.Panel();
            this._ssiOnCheckBox = new System.Windows.Forms.CheckBox();
            this._ssiDuration6Radio = new System.Windows.Forms.RadioButton();
            this._ssiDuration4Radio = new System.Windows.Forms.RadioButton();
            this._ssiDescription = new System.Windows.Forms.Label();
            this._ssiLabel = new BraneRix.UI.Forms.Controls.LabelWithUnderline();
            this.flowLayoutPanel1.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this._errorProvider)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this._audioGainTrackBar)).BeginInit();
            this._configurationOptionsPanel.SuspendLayout();
            this._downloadOptionsPanel.SuspendLayout();
            this._downloadFolderPanel.SuspendLayout();
            this._audioGainPanel.SuspendLayout();
            this._deviceOptionsFlowLayoutPanel.SuspendLayout();
            this._ssiPanel.SuspendLayout();
            this.SuspendLayout();
            // 
            // flowLayoutPanel1
            // 
            resources.ApplyResources(this.flowLayoutPanel1, "flowLayoutPanel1");
            this.flowLayoutPanel1.Controls.Add(this._maximumDurationLabel);
            this.flowLayoutPanel1.Controls.Add(this._maximumDurationTextBox);
            this.flowLayoutPanel1.Controls.Add(this._minuteLabel);
            this.flowLayoutPanel1.Name = "flowLayoutPanel1";
            // 
            // _maximumDurationLabel
            // 
            resources.ApplyResources(this._maximumDurationLabel, "_maximumDurationLabel");
            this._maximumDurationLabel.Name = "_maximumDurationLabel";
            // 
            // _maximumDurationTextBox
            // 
            resources.ApplyResources(this._maximumDurationTextBox, "_maximumDurationTextBox");
            this._maximumDurationTextBox.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this._maximumDurationTextBox.Name = "_maximumDurationTextBox";
            this._maximumDurationTextBox.Type = Lorvitor.ApplicationModel.ViewModels.NumericType.Integer;
            this._maximumDurationTextBox.Validating += new System.ComponentModel.CancelEventHandler(this._maximumDurationTextBox_Validating);
            // 
            // _minuteLabel
            // 
            resources.ApplyResources(this._minuteLabel, "_minuteLabel");
            this._minuteLabel.Name = "_minuteLabel";
            // 
            // _ignoreShortRecordingsCheckBox
            // 
            resources.ApplyResources(this._ignoreShortRecordingsCheckBox, "_ignoreShortRecordingsCheckBox");
            this._ignoreShortRecordingsCheckBox.Name = "_ignoreShortRecordingsCheckBox";
            this._ignoreShortRecordingsCheckBox.UseVisualStyleBackColor = true;
            this._ignoreShortRecordingsCheckBox.CheckedChanged += new System.EventHandler(this._ignoreShortRecordingsCheckBox_CheckedChanged);
            // 
            // _downloadDescriptionLabel
            // 
            resources.ApplyResources(this._downloadDescriptionLabel, "_downloadDescriptionLabel");
            this._downloadDescriptionLabel.Name = "_downloadDescriptionLabel";
            // 
            // _errorProvider
            // 
            this._errorProvider.ContainerControl = this;
            // 
            // _configurationDescriptionLabel
            // 
            resources.ApplyResources(this._configurationDescriptionLabel, "_configurationDescriptionLabel");
            this._configurationDescriptionLabel.Name = "_configurationDescriptionLabel";
            // 
            // _synchronizeTimeCheckBox
            // 
            resources.ApplyResources(this._synchronizeTimeCheckBox, "_synchronizeTimeCheckBox");
            this._synchronizeTimeCheckBox.Name = "_synchronizeTimeCheckBox";
            this._synchronizeTimeCheckBox.UseVisualStyleBackColor = true;
            // 
            // _gainPercentageLabel
            // 
            resources.ApplyResources(this._gainPercentageLabel, "_gainPercentageLabel");
            this._gainPercentageLabel.Name = "_gainPercentageLabel";
            // 
            // _audioGainLabel
            // 
            resources.ApplyResources(this._audioGainLabel, "_audioGainLabel");
            this._audioGainLabel.Name = "_audioGainLabel";
            // 
            // _audioGainTrackBar
            // 
            resources.ApplyResources(this._audioGainTrackBar, "_audioGainTrackBar");
            this._audioGainTrackBar.LargeChange = 50;
            this._audioGainTrackBar.Maximum = 300;
            this._audioGainTrackBar.Minimum = 50;
            this._audioGainTrackBar.Name = "_audioGainTrackBar";
            this._audioGainTrackBar.SmallChange = 10;
            this._audioGainTrackBar.TickFrequency = 50;
            this._audioGainTrackBar.Value = 100;
            this._audioGainTrackBar.Scroll += new System.EventHandler(this.trackBar1_Scroll);
            // 
            // _configurationLabel
            // 
            resources.ApplyResources(this._configurationLabel, "_configurationLabel");
            this._configurationLabel.ForeColor = System.Drawing.SystemColors.GrayText;
            this._configurationLabel.Name = "_configurationLabel";
            this._configurationLabel.UnderlineColor = System.Drawing.Color.LightGray;
            // 
            // _downloadLabel
            // 
            resources.ApplyResources(this._downloadLabel, "_downloadLabel");
            this._downloadLabel.ForeColor = System.Drawing.SystemColors.GrayText;
            this._downloadLabel.Name = "_downloadLabel";
            this._downloadLabel.UnderlineColor = System.Drawing.Color.LightGray;
            // 
            // _audioLabel
            // 
            resources.ApplyResources(this._audioLabel, "_audioLabel");
            this._audioLabel.ForeColor = System.Drawing.SystemColors.GrayText;
            this._audioLabel.Name = "_audioLabel";
            this._audioLabel.UnderlineColor = System.Drawing.Color.LightGray;
            // 
            // _downloadOption2RadioButton
            // 
            resources.ApplyResources(this._downloadOption2RadioButton, "_downloadOption2RadioButton");
            this._downloadOption2RadioButton.Name = "_downloadOption2RadioButton";
            this._downloadOption2RadioButton.TabStop = true;
            this._downloadOption2RadioButton.UseVisualStyleBackColor = true;
            // 
            // _downloadOption1RadioButton
            // 
            resources.ApplyResources(this._downloadOption1RadioButton, "_downloadOption1RadioButton");
            this._downloadOption1RadioButton.Checked = true;
            this._downloadOption1RadioButton.Name = "_downloadOption1RadioButton";
            this._downloadOption1RadioButton.TabStop = true;
            this._downloadOption1RadioButton.UseVisualStyleBackColor = true;
            // 
            // _downloadFolderDescription
            // 
            resources.ApplyResources(this._downloadFolderDescription, "_downloadFolderDescription");
            this._downloadFolderDescription.Name = "_downloadFolderDescription";
            // 
            // _downloadFolderLabel
            // 
            resources.ApplyResources(this._downloadFolderLabel, "_downloadFolderLabel");
            this._downloadFolderLabel.ForeColor = System.Drawing.SystemColors.GrayText;
            this._downloadFolderLabel.Name = "_downloadFolderLabel";
            this._downloadFolderLabel.UnderlineColor = System.Drawing.Color.LightGray;
            // 
            // _configurationOptionsPanel
            // 
            this._configurationOptionsPanel.Controls.Add(this._configurationLabel);
            this._configurationOptionsPanel.Controls.Add(this._configurationDescriptionLabel);
            this._configurationOptionsPanel.Controls.Add(this._synchronizeTimeCheckBox);
            resources.ApplyResources(this._configurationOptionsPanel, "_configurationOptionsPanel");
            this._configurationOptionsPanel.Name = "_configurationOptionsPanel";
            // 
            // _downloadOptionsPanel
            // 
            this._downloadOptionsPanel.Controls.Add(this._downloadLabel);
            this._downloadOptionsPanel.Controls.Add(this._downloadDescriptionLabel);
            this._downloadOptionsPanel.Controls.Add(this._ignoreShortRecordingsCheckBox);
            this._downloadOptionsPanel.Controls.Add(this.flowLayoutPanel1);
            resources.ApplyResources(this._downloadOptionsPanel, "_downloadOptionsPanel");
            this._downloadOptionsPanel.Name = "_downloadOptionsPanel";
            // 
            // _downloadFolderPanel
            // 
            this._downloadFolderPanel.Controls.Add(this._downloadFolderLabel);
            this._downloadFolderPanel.Controls.Add(this._downloadFolderDescription);
            this._downloadFolderPanel.Controls.Add(this._downloadOption1RadioButton);
            this._downloadFolderPanel.Controls.Add(this._downloadOption2RadioButton);
            resources.ApplyResources(this._downloadFolderPanel, "_downloadFolderPanel");
            this._downloadFolderPanel.Name = "_downloadFolderPanel";
            // 
            // _audioGainPanel
            // 
            this._audioGainPanel.Controls.Add(this._audioLabel);
            this._audioGainPanel.Controls.Add(this._audioGainTrackBar);
            this._audioGainPanel.Controls.Add(this._audioGainLabel);
            this._audioGainPanel.Controls.Add(this._gainPercentageLabel);
            resources.ApplyResources(this._audioGainPanel, "_audioGainPanel");
            this._audioGainPanel.Name = "_audioGainPanel";
            // 
            // _deviceOptionsFlowLayoutPanel
            // 
            this._deviceOptionsFlowLayoutPanel.Controls.Add(this._configurationOptionsPanel);
            this._deviceOptionsFlowLayoutPanel.Controls.Add(this._downloadOptionsPanel);
            this._deviceOptionsFlowLayoutPanel.Controls.Add(this._downloadFolderPanel);
            this._deviceOptionsFlowLayoutPanel.Controls.Add(this._ssiPanel);
            this._deviceOptionsFlowLayoutPanel.Controls.Add(this._audioGainPanel);
            resources.ApplyResources(this._deviceOptionsFlowLayoutPanel, "_deviceOptionsFlowLayoutPanel");
            this._deviceOptionsFlowLayoutPanel.Name = "_deviceOptionsFlowLayoutPanel";
            // 
            // _ssiPanel
            // 
            this._ssiPanel.Controls.Add(this._ssiOnCheckBox);
            this._ssiPanel.Controls.Add(this._ssiDuration6Radio);
            this._ssiPanel.Controls.Add(this._ssiDuration4Radio);
            this._ssiPanel.Controls.Add(this._ssiDescription);
            this._ssiPanel.Controls.Add(this._ssiLabel);
            resources.ApplyResources(this._ssiPanel, "_ssiPanel");
            this._ssiPanel.Name = "_ssiPanel";
            // 
            // _ssiOnCheckBox
            // 
            resources.ApplyResources(this._ssiOnCheckBox, "_ssiOnCheckBox");
            this._ssiOnCheckBox.Name = "_ssiOnCheckBox";
            this._ssiOnCheckBox.UseVisualStyleBackColor = true;
            this._ssiOnCheckBox.CheckedChanged += new System.EventHandler(this._ssiOnCheckBox_CheckedChanged);
            // 
            // _ssiDuration6Radio
            // 
            resources.ApplyResources(this._ssiDuration6Radio, "_ssiDuration6Radio");
            this._ssiDuration6Radio.Name = "_ssiDuration6Radio";
            this._ssiDuration6Radio.UseVisualStyleBackColor = true;
            // 
            // _ssiDuration4Radio
            // 
            resources.ApplyResources(this._ssiDuration4Radio, "_ssiDuration4Radio");
            this._ssiDuration4Radio.Checked = true;
            this._ssiDuration4Radio.Name = "_ssiDuration4Radio";
            this._ssiDuration4Radio.TabStop = true;
            this._ssiDuration4Radio.UseVisualStyleBackColor = true;
            // 
            // _ssiDescription
            // 
            resources.ApplyResources(this._ssiDescription, "_ssiDescription");
            this._ssiDescription.Name = "_ssiDescription";
            // 
            // _ssiLabel
            // 
            resources.ApplyResources(this._ssiLabel, "_ssiLabel");
            this._ssiLabel.ForeColor = System.Drawing.SystemColors.GrayText;
            this._ssiLabel.Name = "_ssiLabel";
            this._ssiLabel.UnderlineColor = System.Drawing.Color.LightGray;
            // 
            // DeviceOptionsControl
            // 
            resources.ApplyResources(this, "$this");
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this._deviceOptionsFlowLayoutPanel);
            this.Name = "DeviceOptionsControl";
            this.Load += new System.EventHandler(this.DeviceOptionsControl_Load);
            this.flowLayoutPanel1.ResumeLayout(false);
            this.flowLayoutPanel1.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this._errorProvider)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this._audioGainTrackBar)).EndInit();
            this._configurationOptionsPanel.ResumeLayout(false);
            this._configurationOptionsPanel.PerformLayout();
            this._downloadOptionsPanel.ResumeLayout(false);
            this._downloadOptionsPanel.PerformLayout();
            this._downloadFolderPanel.ResumeLayout(false);
            this._downloadFolderPanel.PerformLayout();
            this._audioGainPanel.ResumeLayout(false);
            this._audioGainPanel.PerformLayout();
            this._deviceOptionsFlowLayoutPanel.ResumeLayout(false);
            this._ssiPanel.ResumeLayout(false);
            this._ssiPanel.PerformLayout();
            this.ResumeLayout(false);

        }

        #endregion
    }
}
