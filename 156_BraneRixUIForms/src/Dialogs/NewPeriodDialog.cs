/*
 * Collects a name and a way of cutting the loaded recording into named periods: either a window
 * between two times of day, or intervals of a typed length starting at a chosen time. The shared
 * _period object holds the period name and the daily window's duration. The name box and the time
 * pickers keep it current, and _inUpdate stops those handlers from re-entering each other.
 * GetPeriods turns the current choice into a RecordingPeriod array through
 * DateUtils.SplitIntoPeriods. The OK handler calls it before checking the name and the count, and
 * keeps the dialog open on any failure.
 */
using System;
using System.Windows.Forms;
using System.Drawing;
using Lorvitor.SystemUtilities;
using Lorvitor.ComponentModel;
using Lorvitor.ApplicationModel;
using Lorvitor.SystemUI;
using Lorvitor.CommonStrings;
using BraneRix.UI.Core;

namespace BraneRix.UI.Forms.Dialogs {
    public class NewPeriodDialog : Form {
        #region Controls
        private System.ComponentModel.IContainer components;
        private Button _okButton;
        private Button _cancelButton;
        private TextBox _periodNameTextBox;
        private Label _nameLabel;
        private Label _periodLabel;
        private Label _stopLabel;
        private GroupBox _repeatGroupBox;
        private GroupBox _splitGroupBox;
        private RadioButton _splitRadioButton;
        private DateTimePicker _repeatStopPicker;
        private DateTimePicker _repeatStartPicker;
        private TextBox _intervalSplitDurationTextBox;
        private Label label2;
        private DateTimePicker _intervalStartPicker;
        private Label label1;
        /// <summary>
        /// A Label, despite its name, that shows the daily window's duration computed by
        /// SetDurationText.
        /// </summary>
        private Label _exactDurationTextBox;
        private Label label6;
        private RadioButton _repeatRadioButton;
        private TableLayoutPanel tableLayoutPanel1;
        #endregion
        #region Housekeeping
        /// <summary>
        /// Initial value only; the constructor replaces it before the dialog is shown.
        /// </summary>
        RecordingPeriod _period = new RecordingPeriod(new Period(DateTime.Now, DateTime.Now + TimeSpan.FromHours(2)), Strings.Empty);
        IWorkspace _workspace;
        /// <summary>
        /// Set while a picker handler runs, so that value changes it triggers do not recurse into
        /// another handler.
        /// </summary>
        bool _inUpdate = false;

        /// <summary>
        /// Needs a workspace with a loaded recording: its start time seeds _period here, and
        /// GetPeriods reads its start and stop times.
        /// </summary>
        public NewPeriodDialog(IWorkspace workspace) {
            _workspace = workspace;

            _period = new RecordingPeriod(new Period(_workspace.Recording.StartTime, TimeSpan.FromHours(3)), Strings.NewPeriod);
           
            #region Auto-generated code

            DateTime now = DateTime.Now;

            InitializeComponent();

            // The pickers show only the time of day, so today's date does not matter. Each
            // assignment that changes a value raises ValueChanged and recomputes the duration;
            // with both pickers at 12:00 the stop is moved a day ahead, giving 24 hours.
            _repeatStartPicker.Value = new DateTime(now.Year, now.Month, now.Day, 12, 0, 0);
            _repeatStopPicker.Value = new DateTime(now.Year, now.Month, now.Day, 12, 0, 0);
            _intervalStartPicker.Value = new DateTime(now.Year, now.Month, now.Day, 12, 0, 0);

            #endregion

            // This is required to get the control center via docking to set these anchors correctly
            _periodNameTextBox.Anchor = AnchorStyles.Left;
            _nameLabel.Anchor = AnchorStyles.Left;
            // End code changes

        }
        #endregion

        /// <summary>
        /// Keeps _period.Name, which GetPeriods passes on as the name for the created periods, in
        /// step with the box.
        /// </summary>
        private void _periodNameTextBox_TextChanged(object sender, EventArgs e) {
            this._period.Name = this._periodNameTextBox.Text;
        }

        /// <summary>
        /// Builds the periods for the selected mode from the recording's start and stop times;
        /// restrictRange is passed through unchanged, and the OK handler passes true. With neither
        /// mode selected, or when parsing or splitting throws in interval mode, the result is an
        /// empty array.
        /// </summary>
        public RecordingPeriod[] GetPeriods(bool restrictRange) {
            // if repeat 
            if (RepeatPeriods) {
                return DateUtils.SplitIntoPeriods(_workspace.Recording.StartTime, _workspace.Recording.StopTime,
                    _repeatStartPicker.Value, _repeatStopPicker.Value, _period.Name, restrictRange);
            } else if (IntervalPeriods) {
                // if splitting period
                try {
                    string s = this._intervalSplitDurationTextBox.Text;
                    // Make sure its not a plain number as this will be interpreted as milliseconds
                    if (s.Length > 0 && Char.IsDigit(s.ToLower()[s.Length-1])) {
                        // For example "2" becomes "2h", two hours, while "90m" is left as typed.
                        s += "h";
                    }
                    TimeSpan dur = TimeSpanUtils.TextToTimeSpan(s);
                    return DateUtils.SplitIntoPeriods(_workspace.Recording.StartTime, _workspace.Recording.StopTime,
                        _intervalStartPicker.Value, dur, _period.Name, restrictRange);
                } catch { }
            }
            return new RecordingPeriod[0];
        }

        /// <summary>
        /// True when the daily start/stop mode is chosen; the form starts in this mode.
        /// </summary>
        public bool RepeatPeriods {
            get {
                return this._repeatRadioButton.Checked;
            }
        }

        /// <summary>
        /// Setting true checks the interval button; both radio buttons sit directly on the form, so
        /// the repeat button is unchecked.
        /// </summary>
        public bool IntervalPeriods {
            get {
                return this._splitRadioButton.Checked;
            }
            set {
                this._splitRadioButton.Checked = value;
            }
        }

        /// <summary>
        /// Only the hours, minutes and seconds of each picker count. A stop at or before the start
        /// means the window crosses midnight: 22:00 to 06:00 becomes 30:00 minus 22:00, eight
        /// hours, and equal times give 24 hours.
        /// </summary>
        private void SetDurationText() {
            // duration is the difference in time between the start time plus the day of the recording start time (plus
            // 1 day if spans multiple days
            TimeSpan start = new TimeSpan(this._repeatStartPicker.Value.Hour, this._repeatStartPicker.Value.Minute, this._repeatStartPicker.Value.Second);
            TimeSpan stop = new TimeSpan(this._repeatStopPicker.Value.Hour, this._repeatStopPicker.Value.Minute, this._repeatStopPicker.Value.Second);
            if (stop <= start) {
                stop += TimeSpan.FromDays(1); // this should by default wrap-around
            }

            TimeSpan duration = stop - start;
            ((Period)_period).Duration = duration;

            this._exactDurationTextBox.Text = TimeSpanUtils.TimeSpanToText(((Period)_period).Duration);
        }

        /// <summary>
        /// Recomputes the duration when the daily start time changes, unless another handler is
        /// already updating.
        /// </summary>
        private void OnExactFromDateChanged(object sender, EventArgs e) {
            if (!_inUpdate) {
                _inUpdate = true;

                SetDurationText();

                _inUpdate = false;
            }
        }

        /// <summary>
        /// Does the same recomputation when the daily stop time changes.
        /// </summary>
        private void OnExactToDateChanged(object sender, EventArgs e) {
            if (!_inUpdate) {
                _inUpdate = true;

                TimeSpan start = new TimeSpan(this._repeatStartPicker.Value.Hour, this._repeatStartPicker.Value.Minute, this._repeatStartPicker.Value.Second);
                TimeSpan stop = new TimeSpan(this._repeatStopPicker.Value.Hour, this._repeatStopPicker.Value.Minute, this._repeatStopPicker.Value.Second);

                SetDurationText();

                _inUpdate = false;
            }
        }

        private void UpdateExactDurationTextBox() {
            this._exactDurationTextBox.Text = TimeSpanUtils.TimeSpanToText(((Period)_period).Duration);
        }

        private void UpdateIntervalSpanTextBox() {
            this._intervalSplitDurationTextBox.Text = TimeSpanUtils.TimeSpanToText(((Period)_period).Duration);
        }

        private void UpdateExactFromPicker() {
            this._repeatStartPicker.Value = ((Period)_period).From;
        }

        private void UpdateExactToPicker() {
            this._repeatStopPicker.Value = ((Period)_period).To;
        }

        private void UpdateIntervalPicker() {
            this._intervalStartPicker.Value = ((Period)_period).To;
        }

        private void _exactPeriodRadioButton_CheckedChanged(object sender, EventArgs e) {
            this._exactDurationTextBox.Text = TimeSpanUtils.TimeSpanToText(((Period)_period).Duration);
        }

        /// <summary>
        /// Wired to the repeat button: enables the daily time pickers and disables the interval
        /// fields.
        /// </summary>
        private void radioButton1_CheckedChanged(object sender, EventArgs e) {
            this._repeatGroupBox.Enabled = true;
            this._splitGroupBox.Enabled = false;
        }

        /// <summary>
        /// Wired to the interval button: does the reverse of the repeat handler.
        /// </summary>
        private void _intervalsRadioButton_CheckedChanged(object sender, EventArgs e) {
            this._repeatGroupBox.Enabled = false;
            this._splitGroupBox.Enabled = true;
        }

        private void OnPeriodSpanValidating(object sender, System.ComponentModel.CancelEventArgs e) {
            if (!_inUpdate) {
                _inUpdate = true;
                try {
                    TimeSpan span = TimeSpanUtils.TextToTimeSpan(this._exactDurationTextBox.Text);
                    ((Period)_period).Duration = span;
                    if (((Period)_period).To > _workspace.Recording.StopTime) {
                        ((Period)_period).Duration = _workspace.Recording.StopTime - ((Period)_period).From;
                        UpdateExactToPicker();
                        UpdateExactDurationTextBox();
                    }

                }catch{}
                _inUpdate = false;

            }
        }

        /// <summary>
        /// Names that the OK handler refuses as period names, compared exactly and
        /// case-sensitively; defaults to an empty array.
        /// </summary>
        public string[] ReservedNames {
            get {
                return _reservedNames;
            }
            set {
                _reservedNames = value;
            }
        }

        private string[] _reservedNames = new string[0];

        /// <summary>
        /// Each rejection sets DialogResult to None, which overrides the button's own OK result, so
        /// the dialog stays open for correction. The checks run in order: reserved name, empty
        /// name, then period count.
        /// </summary>
        private void _okButton_Click(object sender, EventArgs e) {
            // The periods are built first, with restrictRange true, because their count is passed
            // to every message and checked against the limit.
            RecordingPeriod[] periods = GetPeriods(true);
            foreach (string name in _reservedNames)
                if (String.Compare(name, _periodNameTextBox.Text) == 0) {
                    MessageBoxEx.Show(String.Format(Strings.PeriodNameReserved, periods.Length), Strings.PeriodCreationErrorCaption, MessageBoxButtons.OK);
                    DialogResult = DialogResult.None;
                    return;
                }
            if (_periodNameTextBox.Text.Length == 0) {
                MessageBoxEx.Show(String.Format(Strings.PeriodGroupNameEmpty, periods.Length), Strings.PeriodCreationErrorCaption, MessageBoxButtons.OK);
                DialogResult = DialogResult.None;
                return;
            }

            // Max marker count allowed is 400, this errors when inserting markers because its too slow, so limit it
            if (periods.Length > 400) {
                // The limit is strict: 400 periods pass and 401 are refused.
                MessageBoxEx.Show(String.Format(Strings.PeriodCreationError, periods.Length), Strings.PeriodCreationErrorCaption, MessageBoxButtons.OK);
                DialogResult = DialogResult.None;
                return;
            }
            DialogResult = DialogResult.OK;
            // do this since we're an MDI child we want to close this version the parents call to close spawns a new one
            this.Close();
            return;
        }

        #region Boilerplate
        /// <summary>
        /// Clean up any resources being used.
        /// </summary>
        protected override void Dispose(bool disposing) {
            if (disposing && components != null) {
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
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(NewPeriodDialog));
            this._okButton = new System.Windows.Forms.Button();
            this._cancelButton = new System.Windows.Forms.Button();
            this._periodNameTextBox = new System.Windows.Forms.TextBox();
            this._nameLabel = new System.Windows.Forms.Label();
            this._periodLabel = new System.Windows.Forms.Label();
            this._stopLabel = new System.Windows.Forms.Label();
            this._repeatGroupBox = new System.Windows.Forms.GroupBox();
            this._exactDurationTextBox = new System.Windows.Forms.Label();
            this._repeatStartPicker = new System.Windows.Forms.DateTimePicker();
            this.label6 = new System.Windows.Forms.Label();
            this._repeatStopPicker = new System.Windows.Forms.DateTimePicker();
            this._splitGroupBox = new System.Windows.Forms.GroupBox();
            this._intervalSplitDurationTextBox = new System.Windows.Forms.TextBox();
            this._intervalStartPicker = new System.Windows.Forms.DateTimePicker();
            this.label1 = new System.Windows.Forms.Label();
            this.label2 = new System.Windows.Forms.Label();
            this._splitRadioButton = new System.Windows.Forms.RadioButton();
            this._repeatRadioButton = new System.Windows.Forms.RadioButton();
            this.tableLayoutPanel1 = new System.Windows.Forms.TableLayoutPanel();
            this._repeatGroupBox.SuspendLayout();
            this._splitGroupBox.SuspendLayout();
            this.tableLayoutPanel1.SuspendLayout();
            this.SuspendLayout();
            // 
            // _okButton
            // 
            resources.ApplyResources(this._okButton, "_okButton");
            this._okButton.DialogResult = System.Windows.Forms.DialogResult.OK;
            this._okButton.Name = "_okButton";
            this._okButton.UseVisualStyleBackColor = true;
            this._okButton.Click += new System.EventHandler(this._okButton_Click);
            // 
            // _cancelButton
            // 
            resources.ApplyResources(this._cancelButton, "_cancelButton");
            this._cancelButton.DialogResult = System.Windows.Forms.DialogResult.Cancel;
            this._cancelButton.Name = "_cancelButton";
            this._cancelButton.UseVisualStyleBackColor = true;
            // 
            // _periodNameTextBox
            // 
            resources.ApplyResources(this._periodNameTextBox, "_periodNameTextBox");
            this._periodNameTextBox.Name = "_periodNameTextBox";
            this._periodNameTextBox.TextChanged += new System.EventHandler(this._periodNameTextBox_TextChanged);
            // 
            // _nameLabel
            // 
            resources.ApplyResources(this._nameLabel, "_nameLabel");
            this._nameLabel.Name = "_nameLabel";
            // 
            // _periodLabel
            // 
            resources.ApplyResources(this._periodLabel, "_periodLabel");
            this._periodLabel.Name = "_periodLabel";
            // 
            // _stopLabel
            // 
            resources.ApplyResources(this._stopLabel, "_stopLabel");
            this._stopLabel.Name = "_stopLabel";
            // 
            // _repeatGroupBox
            // 
            this._repeatGroupBox.Controls.Add(this._exactDurationTextBox);
            this._repeatGroupBox.Controls.Add(this._repeatStartPicker);
            this._repeatGroupBox.Controls.Add(this._periodLabel);
            this._repeatGroupBox.Controls.Add(this.label6);
            this._repeatGroupBox.Controls.Add(this._stopLabel);
            this._repeatGroupBox.Controls.Add(this._repeatStopPicker);
            resources.ApplyResources(this._repeatGroupBox, "_repeatGroupBox");
            this._repeatGroupBox.Name = "_repeatGroupBox";
            this._repeatGroupBox.TabStop = false;
            // 
            // _exactDurationTextBox
            // 
            resources.ApplyResources(this._exactDurationTextBox, "_exactDurationTextBox");
            this._exactDurationTextBox.Name = "_exactDurationTextBox";
            // 
            // _repeatStartPicker
            // 
            resources.ApplyResources(this._repeatStartPicker, "_repeatStartPicker");
            this._repeatStartPicker.Format = System.Windows.Forms.DateTimePickerFormat.Time;
            this._repeatStartPicker.Name = "_repeatStartPicker";
            this._repeatStartPicker.ShowUpDown = true;
            this._repeatStartPicker.ValueChanged += new System.EventHandler(this.OnExactFromDateChanged);
            // 
            // label6
            // 
            resources.ApplyResources(this.label6, "label6");
            this.label6.Name = "label6";
            // 
            // _repeatStopPicker
            // 
            resources.ApplyResources(this._repeatStopPicker, "_repeatStopPicker");
            this._repeatStopPicker.Format = System.Windows.Forms.DateTimePickerFormat.Time;
            this._repeatStopPicker.Name = "_repeatStopPicker";
            this._repeatStopPicker.ShowUpDown = true;
            this._repeatStopPicker.ValueChanged += new System.EventHandler(this.OnExactToDateChanged);
            // 
            // _splitGroupBox
            // 
            this._splitGroupBox.Controls.Add(this._intervalSplitDurationTextBox);
            this._splitGroupBox.Controls.Add(this._intervalStartPicker);
            this._splitGroupBox.Controls.Add(this.label1);
            this._splitGroupBox.Controls.Add(this.label2);
            resources.ApplyResources(this._splitGroupBox, "_splitGroupBox");
            this._splitGroupBox.Name = "_splitGroupBox";
            this._splitGroupBox.TabStop = false;
            // 
            // _intervalSplitDurationTextBox
            // 
            resources.ApplyResources(this._intervalSplitDurationTextBox, "_intervalSplitDurationTextBox");
            this._intervalSplitDurationTextBox.Name = "_intervalSplitDurationTextBox";
            // 
            // _intervalStartPicker
            // 
            resources.ApplyResources(this._intervalStartPicker, "_intervalStartPicker");
            this._intervalStartPicker.Format = System.Windows.Forms.DateTimePickerFormat.Time;
            this._intervalStartPicker.Name = "_intervalStartPicker";
            this._intervalStartPicker.ShowUpDown = true;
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
            // _splitRadioButton
            // 
            resources.ApplyResources(this._splitRadioButton, "_splitRadioButton");
            this._splitRadioButton.Name = "_splitRadioButton";
            this._splitRadioButton.UseVisualStyleBackColor = true;
            this._splitRadioButton.CheckedChanged += new System.EventHandler(this._intervalsRadioButton_CheckedChanged);
            // 
            // _repeatRadioButton
            // 
            resources.ApplyResources(this._repeatRadioButton, "_repeatRadioButton");
            this._repeatRadioButton.Checked = true;
            this._repeatRadioButton.Name = "_repeatRadioButton";
            this._repeatRadioButton.TabStop = true;
            this._repeatRadioButton.UseVisualStyleBackColor = true;
            this._repeatRadioButton.CheckedChanged += new System.EventHandler(this.radioButton1_CheckedChanged);
            // 
            // tableLayoutPanel1
            // 
            resources.ApplyResources(this.tableLayoutPanel1, "tableLayoutPanel1");
            this.tableLayoutPanel1.Controls.Add(this._nameLabel, 0, 0);
            this.tableLayoutPanel1.Controls.Add(this._periodNameTextBox, 1, 0);
            this.tableLayoutPanel1.Name = "tableLayoutPanel1";
            // 
            // NewPeriodDialog
            // 
            resources.ApplyResources(this, "$this");
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.CancelButton = this._cancelButton;
            this.Controls.Add(this.tableLayoutPanel1);
            this.Controls.Add(this._repeatGroupBox);
            this.Controls.Add(this._repeatRadioButton);
            this.Controls.Add(this._splitRadioButton);
            this.Controls.Add(this._splitGroupBox);
            this.Controls.Add(this._cancelButton);
            this.Controls.Add(this._okButton);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "NewPeriodDialog";
            this.SizeGripStyle = System.Windows.Forms.SizeGripStyle.Hide;
            this._repeatGroupBox.ResumeLayout(false);
            this._repeatGroupBox.PerformLayout();
            this._splitGroupBox.ResumeLayout(false);
            this._splitGroupBox.PerformLayout();
            this.tableLayoutPanel1.ResumeLayout(false);
            this.tableLayoutPanel1.PerformLayout();
            this.ResumeLayout(false);
            this.PerformLayout();

        }


        #endregion
        #endregion
    }
}
