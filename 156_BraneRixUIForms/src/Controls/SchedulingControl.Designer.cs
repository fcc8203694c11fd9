namespace BraneRix.UI.Forms.Controls
{
    partial class SchedulingControl
    {
        /// <summary> 
        /// Required designer variable.
        /// </summary>
        private System.ComponentModel.IContainer components = null;

        /// <summary> 
        /// Clean up any resources being used.
        /// </summary>
        /// <param name="disposing">true if managed resources should be disposed; otherwise, false.</param>
        protected override void Dispose(bool disposing )
        {
            if( disposing && (components != null) )
            {
                components.Dispose();
            }
            base.Dispose( disposing );
        }

        #region Component Designer generated code

        /// <summary> 
        /// Required method for Designer support - do not modify 
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(SchedulingControl));
            this._startTimeLabel = new System.Windows.Forms.Label();
            this._startTimePicker = new System.Windows.Forms.DateTimePicker();
            this._numbeOfNightsLabel = new System.Windows.Forms.Label();
            this._scheduleGroupBox = new System.Windows.Forms.GroupBox();
            this._blankPanel = new System.Windows.Forms.Panel();
            this.label6 = new System.Windows.Forms.Label();
            this.flowLayoutPanel3 = new System.Windows.Forms.FlowLayoutPanel();
            this._recordingWillStartAtLabel = new System.Windows.Forms.Label();
            this._recordingStartContent = new System.Windows.Forms.Label();
            this._sheduledRecordingTimeRadio = new System.Windows.Forms.RadioButton();
            this._numberOfNightsCombo = new System.Windows.Forms.ComboBox();
            this._datePicker = new System.Windows.Forms.MonthCalendar();
            this._dateLabel = new System.Windows.Forms.Label();
            this._durationTypeLabel = new System.Windows.Forms.Label();
            this._customDuration = new System.Windows.Forms.RadioButton();
            this._8hourDuration = new System.Windows.Forms.RadioButton();
            this._7hourDuration = new System.Windows.Forms.RadioButton();
            this._manualRecordingRadio = new System.Windows.Forms.RadioButton();
            this._errorProvider = new System.Windows.Forms.ErrorProvider(this.components);
            this.groupBox1 = new System.Windows.Forms.GroupBox();
            this.flowLayoutPanel2 = new System.Windows.Forms.FlowLayoutPanel();
            this._10hourDuration = new System.Windows.Forms.RadioButton();
            this._customDurationTextBox = new BraneRix.UI.Forms.Controls.NumericTextBox();
            this._unspecifiedRecordingDurationRadio = new System.Windows.Forms.RadioButton();
            this.flowLayoutPanel1 = new System.Windows.Forms.FlowLayoutPanel();
            this._startRecordingLabel = new BraneRix.UI.Forms.Controls.HeaderLabel();
            this._startOnBeltRadio = new System.Windows.Forms.RadioButton();
            this._updateTimer = new System.Windows.Forms.Timer(this.components);
            this._scheduleGroupBox.SuspendLayout();
            this._blankPanel.SuspendLayout();
            this.flowLayoutPanel3.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this._errorProvider)).BeginInit();
            this.groupBox1.SuspendLayout();
            this.flowLayoutPanel2.SuspendLayout();
            this.flowLayoutPanel1.SuspendLayout();
            this.SuspendLayout();
            // 
            // _startTimeLabel
            // 
            resources.ApplyResources(this._startTimeLabel, "_startTimeLabel");
            this._startTimeLabel.Name = "_startTimeLabel";
            // 
            // _startTimePicker
            // 
            this._startTimePicker.Format = System.Windows.Forms.DateTimePickerFormat.Time;
            resources.ApplyResources(this._startTimePicker, "_startTimePicker");
            this._startTimePicker.Name = "_startTimePicker";
            this._startTimePicker.ShowUpDown = true;
            // 
            // _numbeOfNightsLabel
            // 
            resources.ApplyResources(this._numbeOfNightsLabel, "_numbeOfNightsLabel");
            this._numbeOfNightsLabel.Name = "_numbeOfNightsLabel";
            // 
            // _scheduleGroupBox
            // 
            this._scheduleGroupBox.Controls.Add(this._blankPanel);
            this._scheduleGroupBox.Controls.Add(this.flowLayoutPanel3);
            this._scheduleGroupBox.Controls.Add(this._sheduledRecordingTimeRadio);
            this._scheduleGroupBox.Controls.Add(this._numberOfNightsCombo);
            this._scheduleGroupBox.Controls.Add(this._datePicker);
            this._scheduleGroupBox.Controls.Add(this._dateLabel);
            this._scheduleGroupBox.Controls.Add(this._startTimeLabel);
            this._scheduleGroupBox.Controls.Add(this._startTimePicker);
            this._scheduleGroupBox.Controls.Add(this._numbeOfNightsLabel);
            resources.ApplyResources(this._scheduleGroupBox, "_scheduleGroupBox");
            this._scheduleGroupBox.Name = "_scheduleGroupBox";
            this._scheduleGroupBox.TabStop = false;
            // 
            // _blankPanel
            // 
            this._blankPanel.Controls.Add(this.label6);
            resources.ApplyResources(this._blankPanel, "_blankPanel");
            this._blankPanel.Name = "_blankPanel";
            // 
            // label6
            // 
            resources.ApplyResources(this.label6, "label6");
            this.label6.ForeColor = System.Drawing.Color.Gainsboro;
            this.label6.Name = "label6";
            // 
            // flowLayoutPanel3
            // 
            resources.ApplyResources(this.flowLayoutPanel3, "flowLayoutPanel3");
            this.flowLayoutPanel3.Controls.Add(this._recordingWillStartAtLabel);
            this.flowLayoutPanel3.Controls.Add(this._recordingStartContent);
            this.flowLayoutPanel3.Name = "flowLayoutPanel3";
            // 
            // _recordingWillStartAtLabel
            // 
            resources.ApplyResources(this._recordingWillStartAtLabel, "_recordingWillStartAtLabel");
            this._recordingWillStartAtLabel.Name = "_recordingWillStartAtLabel";
            // 
            // _recordingStartContent
            // 
            resources.ApplyResources(this._recordingStartContent, "_recordingStartContent");
            this._recordingStartContent.Name = "_recordingStartContent";
            // 
            // _sheduledRecordingTimeRadio
            // 
            resources.ApplyResources(this._sheduledRecordingTimeRadio, "_sheduledRecordingTimeRadio");
            this._sheduledRecordingTimeRadio.Name = "_sheduledRecordingTimeRadio";
            this._sheduledRecordingTimeRadio.UseVisualStyleBackColor = true;
            this._sheduledRecordingTimeRadio.CheckedChanged += new System.EventHandler(this.OnScheduleRecordingCheckedChanged);
            // 
            // _numberOfNightsCombo
            // 
            this._numberOfNightsCombo.FormattingEnabled = true;
            this._numberOfNightsCombo.Items.AddRange(new object[] {
            resources.GetString("_numberOfNightsCombo.Items"),
            resources.GetString("_numberOfNightsCombo.Items1"),
            resources.GetString("_numberOfNightsCombo.Items2"),
            resources.GetString("_numberOfNightsCombo.Items3")});
            resources.ApplyResources(this._numberOfNightsCombo, "_numberOfNightsCombo");
            this._numberOfNightsCombo.Name = "_numberOfNightsCombo";
            // 
            // _datePicker
            // 
            resources.ApplyResources(this._datePicker, "_datePicker");
            this._datePicker.MaxSelectionCount = 20;
            this._datePicker.Name = "_datePicker";
            this._datePicker.DateSelected += new System.Windows.Forms.DateRangeEventHandler(this.OnDateSelected);
            // 
            // _dateLabel
            // 
            resources.ApplyResources(this._dateLabel, "_dateLabel");
            this._dateLabel.Name = "_dateLabel";
            // 
            // _durationTypeLabel
            // 
            resources.ApplyResources(this._durationTypeLabel, "_durationTypeLabel");
            this._durationTypeLabel.Name = "_durationTypeLabel";
            // 
            // _customDuration
            // 
            resources.ApplyResources(this._customDuration, "_customDuration");
            this._customDuration.Name = "_customDuration";
            this._customDuration.UseVisualStyleBackColor = true;
            this._customDuration.CheckedChanged += new System.EventHandler(this._customDuration_CheckedChanged);
            // 
            // _8hourDuration
            // 
            resources.ApplyResources(this._8hourDuration, "_8hourDuration");
            this._8hourDuration.Checked = true;
            this._8hourDuration.Name = "_8hourDuration";
            this._8hourDuration.TabStop = true;
            this._8hourDuration.UseVisualStyleBackColor = true;
            this._8hourDuration.CheckedChanged += new System.EventHandler(this.OnDurationCheckedChanged);
            // 
            // _7hourDuration
            // 
            resources.ApplyResources(this._7hourDuration, "_7hourDuration");
            this._7hourDuration.Name = "_7hourDuration";
            this._7hourDuration.UseVisualStyleBackColor = true;
            this._7hourDuration.CheckedChanged += new System.EventHandler(this.OnDurationCheckedChanged);
            // 
            // _manualRecordingRadio
            // 
            resources.ApplyResources(this._manualRecordingRadio, "_manualRecordingRadio");
            this._manualRecordingRadio.Checked = true;
            this._manualRecordingRadio.Name = "_manualRecordingRadio";
            this._manualRecordingRadio.TabStop = true;
            this._manualRecordingRadio.UseVisualStyleBackColor = true;
            this._manualRecordingRadio.CheckedChanged += new System.EventHandler(this.OnManuallyStartRecordingChecked);
            // 
            // _errorProvider
            // 
            this._errorProvider.ContainerControl = this;
            // 
            // groupBox1
            // 
            this.groupBox1.Controls.Add(this.flowLayoutPanel2);
            resources.ApplyResources(this.groupBox1, "groupBox1");
            this.groupBox1.Name = "groupBox1";
            this.groupBox1.TabStop = false;
            // 
            // flowLayoutPanel2
            // 
            this.flowLayoutPanel2.Controls.Add(this._7hourDuration);
            this.flowLayoutPanel2.Controls.Add(this._8hourDuration);
            this.flowLayoutPanel2.Controls.Add(this._10hourDuration);
            this.flowLayoutPanel2.Controls.Add(this._customDuration);
            this.flowLayoutPanel2.Controls.Add(this._customDurationTextBox);
            this.flowLayoutPanel2.Controls.Add(this._durationTypeLabel);
            this.flowLayoutPanel2.Controls.Add(this._unspecifiedRecordingDurationRadio);
            resources.ApplyResources(this.flowLayoutPanel2, "flowLayoutPanel2");
            this.flowLayoutPanel2.Name = "flowLayoutPanel2";
            // 
            // _10hourDuration
            // 
            resources.ApplyResources(this._10hourDuration, "_10hourDuration");
            this._10hourDuration.Name = "_10hourDuration";
            this._10hourDuration.UseVisualStyleBackColor = true;
            this._10hourDuration.CheckedChanged += new System.EventHandler(this.OnDurationCheckedChanged);
            // 
            // _customDurationTextBox
            // 
            resources.ApplyResources(this._customDurationTextBox, "_customDurationTextBox");
            this._customDurationTextBox.Name = "_customDurationTextBox";
            this._customDurationTextBox.Type = Lorvitor.ApplicationModel.ViewModels.NumericType.Floating;
            this._customDurationTextBox.TextChanged += new System.EventHandler(this.OnCustomDurationTextBoxChanged);
            // 
            // _unspecifiedRecordingDurationRadio
            // 
            resources.ApplyResources(this._unspecifiedRecordingDurationRadio, "_unspecifiedRecordingDurationRadio");
            this._unspecifiedRecordingDurationRadio.Name = "_unspecifiedRecordingDurationRadio";
            this._unspecifiedRecordingDurationRadio.UseVisualStyleBackColor = true;
            this._unspecifiedRecordingDurationRadio.CheckedChanged += new System.EventHandler(this.OnDurationCheckedChanged);
            // 
            // flowLayoutPanel1
            // 
            this.flowLayoutPanel1.Controls.Add(this._startRecordingLabel);
            this.flowLayoutPanel1.Controls.Add(this._startOnBeltRadio);
            this.flowLayoutPanel1.Controls.Add(this._manualRecordingRadio);
            this.flowLayoutPanel1.Controls.Add(this._scheduleGroupBox);
            this.flowLayoutPanel1.Controls.Add(this.groupBox1);
            resources.ApplyResources(this.flowLayoutPanel1, "flowLayoutPanel1");
            this.flowLayoutPanel1.Name = "flowLayoutPanel1";
            // 
            // _startRecordingLabel
            // 
            resources.ApplyResources(this._startRecordingLabel, "_startRecordingLabel");
            this._startRecordingLabel.Name = "_startRecordingLabel";
            this._startRecordingLabel.TabStop = false;
            // 
            // _startOnBeltRadio
            // 
            resources.ApplyResources(this._startOnBeltRadio, "_startOnBeltRadio");
            this._startOnBeltRadio.Checked = true;
            this._startOnBeltRadio.Name = "_startOnBeltRadio";
            this._startOnBeltRadio.TabStop = true;
            this._startOnBeltRadio.UseVisualStyleBackColor = true;
            this._startOnBeltRadio.CheckedChanged += new System.EventHandler(this.OnStartOnBeltCheckedChanged);
            // 
            // _updateTimer
            // 
            this._updateTimer.Tick += new System.EventHandler(this._updateTimer_Tick_1);
            // 
            // SchedulingControl
            // 
            resources.ApplyResources(this, "$this");
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.BackColor = System.Drawing.Color.White;
            this.Controls.Add(this.flowLayoutPanel1);
            this.Name = "SchedulingControl";
            this._scheduleGroupBox.ResumeLayout(false);
            this._scheduleGroupBox.PerformLayout();
            this._blankPanel.ResumeLayout(false);
            this.flowLayoutPanel3.ResumeLayout(false);
            this.flowLayoutPanel3.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this._errorProvider)).EndInit();
            this.groupBox1.ResumeLayout(false);
            this.flowLayoutPanel2.ResumeLayout(false);
            this.flowLayoutPanel2.PerformLayout();
            this.flowLayoutPanel1.ResumeLayout(false);
            this.flowLayoutPanel1.PerformLayout();
            this.ResumeLayout(false);

        }

        #endregion

        private System.Windows.Forms.Label _startTimeLabel;
        private System.Windows.Forms.DateTimePicker _startTimePicker;
        private NumericTextBox _customDurationTextBox;
        private System.Windows.Forms.Label _numbeOfNightsLabel;
        private System.Windows.Forms.GroupBox _scheduleGroupBox;
        private System.Windows.Forms.RadioButton _sheduledRecordingTimeRadio;
        private System.Windows.Forms.RadioButton _manualRecordingRadio;
        private System.Windows.Forms.Label _dateLabel;
        private System.Windows.Forms.RadioButton _8hourDuration;
        private System.Windows.Forms.RadioButton _7hourDuration;
        private System.Windows.Forms.RadioButton _customDuration;
        private System.Windows.Forms.MonthCalendar _datePicker;
        private System.Windows.Forms.ComboBox _numberOfNightsCombo;
        private System.Windows.Forms.Label _durationTypeLabel;
        private System.Windows.Forms.Panel _blankPanel;
        private System.Windows.Forms.Label label6;
        private System.Windows.Forms.ErrorProvider _errorProvider;
        private System.Windows.Forms.GroupBox groupBox1;
        private System.Windows.Forms.FlowLayoutPanel flowLayoutPanel1;
        private System.Windows.Forms.RadioButton _unspecifiedRecordingDurationRadio;
        private System.Windows.Forms.FlowLayoutPanel flowLayoutPanel2;
        private System.Windows.Forms.RadioButton _10hourDuration;
        private System.Windows.Forms.Label _recordingStartContent;
        private System.Windows.Forms.Label _recordingWillStartAtLabel;
        private System.Windows.Forms.FlowLayoutPanel flowLayoutPanel3;
        private System.Windows.Forms.Timer _updateTimer;
        private System.Windows.Forms.RadioButton _startOnBeltRadio;
        private HeaderLabel _startRecordingLabel;
    }
}
