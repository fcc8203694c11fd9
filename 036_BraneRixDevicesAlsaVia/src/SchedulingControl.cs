/*
 * A WinForms user control for choosing how a recording starts and how long it lasts. The user
 * either starts it by hand or schedules it on a calendar date and time of day for a number of
 * nights. LoadResults fills the controls from a RecordingTemplate's property bag ("NumberOfDays",
 * "StartDateTime", "Duration"). StoreResults writes those keys back and rebuilds the template's
 * Schedules list with one ScheduleTemplate per night. The calendar selection, the nights combo and
 * a one-shot timer are kept in step, with the _inUpdate flag guarding the rewrites. Input handlers
 * update ErrorProvider icons and raise StatusChanged so a host can read IsValid.
 */
using BraneRix.CommonStrings;
using BraneRix.ComponentModel;
using BraneRix.ComponentModel.ViewModels;
using BraneRix.UI.Forms;
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Linq;
using System.Text;
using System.Windows.Forms;

namespace BraneRix.Devices.AlsaVia
{
    public class SchedulingControl : UserControl
    {
        public SchedulingControl()
        {
            // InitializeComponent creates every control the following lines configure, so it has
            // to run first.
            this.InitializeComponent();

            DateTime now = DateTime.Now;

            // The default start is 22:00 today, and the time picker refuses anything earlier than
            // the moment the control was built.
            _startTimePicker.Value = (new DateTime(now.Year, now.Month, now.Day, 22, 0, 0));
            _startTimePicker.MinDate = now;
            // The calendar allows dates from midnight today up to 356 days ahead, with today
            // preselected.
            _datePicker.MinDate = new DateTime(now.Year, now.Month, now.Day);
            _datePicker.MaxDate = now + TimeSpan.FromDays(356);
            _datePicker.SelectionStart = now;

            // label6 fills the blank panel that replaces the scheduling inputs in manual mode, so
            // its text is centred in that space.
            label6.Dock = DockStyle.Fill;
            label6.AutoSize = false;
            label6.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;

            _sheduledRecordingTimeRadio.Location = new System.Drawing.Point(_sheduledRecordingTimeRadio.Location.X,
              _sheduledRecordingTimeRadio.Location.Y + 2);

            _scheduleGroupBox.Margin = new Padding(3, 4, 3, 3);

            // TextChanged on the combo drives both nights validation and the delayed calendar
            // refresh done by the timer.
            _numberOfNightsCombo.TextChanged += OnNumberOfNightsComboTextChanged;
            // Only a UI culture whose name begins with "de" replaces these two texts; every other
            // culture keeps the texts applied from resources.
            if (System.Threading.Thread.CurrentThread.CurrentUICulture.Name.ToLower().StartsWith("de"))
            {
                _sheduledRecordingTimeRadio.Text = "Aufzeichnung automatisch starten";
                label6.Text = "Um den Start einer Aufzeichnung festzulegen, klicken Sie auf 'Aufzeichnung automatisch starten'";
            }
            _recordingWillStartAtLabel.Text = Strings.RecordingWillStartAt;
            _recordingStartContent.Text = "";
            _datePicker.ShowToday = true;
            _datePicker.ShowTodayCircle = false;
            _scheduleGroupBox.Height += 8;
        }

        /// <summary>
        /// Example: scheduled on the 10th at 22:30, nights "3", 8 hours gives StartDateTime 10th
        /// 22:30, NumberOfDays 3, Duration 8h, and schedules starting on the 10th, 11th and 12th at
        /// 22:30, each lasting 8 hours.
        /// </summary>
        public void StoreResults(RecordingTemplate recordingTemplate)
        {
            int numberOfNights = 0;
            TimeSpan duration = TimeSpan.Zero;
            DateTime startTime = DateTime.MinValue;

            // Text that does not parse leaves numberOfNights at 0.
            int.TryParse(_numberOfNightsCombo.Text, out numberOfNights);


            if (_sheduledRecordingTimeRadio.Checked)
            {
                // The date comes from the calendar's selection start and the time of day from the
                // time picker.
                DateTime selectedDate = _datePicker.SelectionStart;
                startTime = new DateTime(selectedDate.Year, _datePicker.SelectionStart.Month, _datePicker.SelectionStart.Day,
                    _startTimePicker.Value.Hour, _startTimePicker.Value.Minute, _startTimePicker.Value.Second);
            }


            // In manual mode startTime stays MinValue, and exactly one schedule is built whatever
            // the combo holds.
            if (startTime == DateTime.MinValue)
            {
                numberOfNights = 1;
            }

            // The radios are checked in this order, and if none of them is checked the duration
            // stays zero.
            if (_customDuration.Checked)
            {
                double customDuration;
                // The text is parsed with the invariant culture, so "7.5" means 7.5 hours. Text
                // that cannot be parsed falls back to 8 hours.
                if (!Utilities.TryParseInvariant(_custonDurationTextBox.Text, out customDuration))
                {
                    customDuration = 8;
                }

                duration = TimeSpan.FromHours(customDuration);
            }
            else if (_7hourDuration.Checked)
            {
                duration = TimeSpan.FromHours(7);
            }
            else if (_8hourDuration.Checked)
            {
                duration = TimeSpan.FromHours(8);
            }
            else if (_10hourDuration.Checked)
            {
                duration = TimeSpan.FromHours(10);
            }
            else if (_unspecifiedRecordingDurationRadio.Checked)
            {
                duration = TimeSpan.Zero;
            }

            // Set Duration property -- 0 is unspecified
            if (duration.TotalSeconds > 0)
            {
                recordingTemplate.Properties["Duration"] = duration;
            }
            else
            {
                // Removing the key makes LoadResults read the duration back as zero and select the
                // unspecified option.
                recordingTemplate.Properties.RemoveKey("Duration");
            }

            // Set StartDateTime and NumberOfDays
            if (startTime != DateTime.MinValue)
            {
                recordingTemplate.Properties["StartDateTime"] = startTime;
                // NumberOfDays is written only with a start time, and LoadResults uses
                // NumberOfDays > 0 to restore scheduled mode.
                recordingTemplate.Properties["NumberOfDays"] = numberOfNights;
            }
            else
            {
                recordingTemplate.Properties.RemoveKey("StartDateTime");
                recordingTemplate.Properties.RemoveKey("NumberOfDays");
            }

            // The list is rebuilt from scratch on every call, so earlier schedules never
            // accumulate.
            recordingTemplate.Schedules.Clear();

            // Manual start with an unspecified duration leaves the schedule list empty.
            if (duration.TotalSeconds <= 0 && startTime == DateTime.MinValue)
                return;

            for (int i = 0; i < numberOfNights; i++)
            {
                DateTime schedStart = startTime;
                if (startTime != DateTime.MinValue)
                {
                    // Each night is shifted by whole days and keeps the same time of day. Manual
                    // mode passes MinValue as the start.
                    schedStart = startTime.AddDays(i);
                }

                ScheduleTemplate s = new ScheduleTemplate(schedStart, duration);
                recordingTemplate.Schedules.Add(s);
            }
        }

        /// <summary>
        /// The manual radio sits in flowLayoutPanel1 and the scheduled radio in _scheduleGroupBox,
        /// so WinForms does not group them and each handler sets the other by hand. The sync
        /// assignment comes first because it fires the other handler. The visibility and height set
        /// afterwards here are therefore the ones that remain.
        /// </summary>
        private void OnManuallyStartRecordingChecked(object sender, EventArgs e)
        {
            _sheduledRecordingTimeRadio.Checked = !_manualRecordingRadio.Checked;

            _unspecifiedRecordingDurationRadio.Enabled = true;
            _datePicker.Visible =
                _dateLabel.Visible =
                _numbeOfNightsLabel.Visible =
                _numberOfNightsCombo.Visible =
                _startTimeLabel.Visible =
                _startTimePicker.Visible = false;

            // The group box collapses to a height of 65, passed through UI.ScaleHeight, and the
            // blank panel with its hint covers it.
            _scheduleGroupBox.Height = BraneRix.UI.Forms.UI.ScaleHeight(65);
            _scheduleGroupBox.AutoSize = false;
            _blankPanel.Visible = true;

            // With manual checked, UpdateNumberOfNightsError clears the nights error icon.
            UpdateNumberOfNightsError();
            RaiseStatusChanged();
        }

        /// <summary>
        /// Runs on check and uncheck, and like the manual handler it syncs the partner radio before
        /// changing visibility, so its own layout wins.
        /// </summary>
        private void OnScheduleRecordingCheckedChanged(object sender, EventArgs e)
        {
            _manualRecordingRadio.Checked = !_sheduledRecordingTimeRadio.Checked;

            _unspecifiedRecordingDurationRadio.Enabled = false;
            _datePicker.Visible =
                _dateLabel.Visible =
                _numbeOfNightsLabel.Visible =
                _numberOfNightsCombo.Visible =
                _startTimeLabel.Visible =
                _startTimePicker.Visible = true;

            _scheduleGroupBox.Height = BraneRix.UI.Forms.UI.ScaleHeight(217);
            _blankPanel.Visible = false;

            // The unspecified option is disabled in scheduled mode, so a selection on it is moved
            // to the 8-hour preset.
            if (_unspecifiedRecordingDurationRadio.Checked)
            {
                _8hourDuration.Checked = true;
            }

            RaiseStatusChanged();
        }

        private void _customDuration_CheckedChanged(object sender, EventArgs e)
        {
            // The text box is editable only while the custom option is chosen.
            _custonDurationTextBox.Enabled = _customDuration.Checked;
            RaiseStatusChanged();
        }

        /// <summary>
        /// Shared by OnDateSelected and the timer tick. It stops one from rewriting the selection
        /// or combo text while the other is in the middle of doing so.
        /// </summary>
        private bool _inUpdate = false;

        /// <summary>
        /// Example: dragging from the 3rd to the 5th gives a span of 2 days, so the combo becomes
        /// "3". A single click on the 3rd with "4" in the combo extends the selection to the 6th.
        /// </summary>
        private void OnDateSelected(object sender, DateRangeEventArgs e)
        {
            if (!_inUpdate)
            {
                _inUpdate = true;

                try
                {
                    _startTimePicker.Value =
                        new DateTime(_datePicker.SelectionStart.Year, _datePicker.SelectionStart.Month, _datePicker.SelectionStart.Day,
                                _startTimePicker.Value.Hour, _startTimePicker.Value.Minute, _startTimePicker.Value.Second);
                }
                catch
                {
                    // Moving the time onto the selected date can fall outside the picker's MinDate
                    // or MaxDate, which throws. In that case the picker takes the current time.
                    _startTimePicker.Value = DateTime.Now;
                }

                TimeSpan numOfDays = _datePicker.SelectionEnd - _datePicker.SelectionStart;

                int nights = 1;
                // Missing, unparsable or sub-1 combo text counts as one night, so a single click
                // selects just that day.
                if (!int.TryParse(_numberOfNightsCombo.Text, out nights) || nights < 1)
                    nights = 1;

                if (numOfDays.Days == 0)
                {
                    _datePicker.SelectionEnd = _datePicker.SelectionStart + TimeSpan.FromDays(nights - 1);
                }
                else
                {
                    _numberOfNightsCombo.Text = (numOfDays.Days + 1).ToString();
                }

                _inUpdate = false;
            }

            // The timer refreshes the bolded dates after this event returns.
            _updateTimer.Start();
        }

        /// <summary>
        /// A null template leaves the controls unchanged.
        /// </summary>
        internal void LoadResults(RecordingTemplate recordingTemplate)
        {
            if (recordingTemplate != null)
            {
                int numOfDays = recordingTemplate.Properties.GetInt("NumberOfDays", 0);

                if (numOfDays > 0)
                {
                    _sheduledRecordingTimeRadio.Checked = true;

                    _numberOfNightsCombo.Text = numOfDays.ToString();

                    try
                    {
                        if (recordingTemplate.Properties.ValueExists("StartDateTime", typeof(DateTime)))
                        {
                            DateTime start = (DateTime)recordingTemplate.Properties["StartDateTime"];
                            if (start != DateTime.MinValue)
                            {
                                DateTime now = DateTime.Now;
                                // Only the time of day is restored, onto today's date, and the
                                // calendar is reset to today. A time earlier today than the
                                // construction moment is below the picker's MinDate and throws.
                                // The empty catch then leaves the picker as it was.
                                this._startTimePicker.Value = new DateTime(now.Year, now.Month, now.Day, start.Hour, start.Minute, start.Second);
                            }
                        }
                    }
                    catch
                    {
                    }

                    _datePicker.SetDate(DateTime.Now);
                }
                else
                {
                    _manualRecordingRadio.Checked = true;
                }

                TimeSpan duration = TimeSpan.Zero;
                if (recordingTemplate.Properties.ValueExists("Duration", typeof(TimeSpan)))
                {
                    duration = (TimeSpan)recordingTemplate.Properties["Duration"];
                }

                // Rounding to two decimals lets 7, 8, 10 and 0 hours match the presets. Anything
                // else, such as 1.5 or 7.25 hours, selects the custom option with that number as
                // text.
                double durationHours = Math.Round(duration.TotalHours, 2);

                if (durationHours == 7)
                {
                    _7hourDuration.Checked = true;
                }
                else if (durationHours == 8)
                {
                    _8hourDuration.Checked = true;
                }
                else if (durationHours == 10)
                {
                    _10hourDuration.Checked = true;
                }
                else if (durationHours == 0)
                {
                    _unspecifiedRecordingDurationRadio.Checked = true;
                }
                else
                {
                    _customTimeExt = "h";
                    _durationTypeLabel.Text = Strings.FormatLabelHours;
                    _customDuration.Checked = true;
                    _custonDurationTextBox.Text = durationHours.ToString();
                }
            }
        }

        /// <summary>
        /// Both rules must pass. A host typically reads this after StatusChanged.
        /// </summary>
        public bool IsValid
        {
            get
            {
                if (!IsNumberOfNightsValid() || !IsCustomDurationValid())
                    return false;
                return true;
            }
        }

        #region "Error Providers"

        /// <summary>
        /// Puts the error icon on the duration group box when custom text is not a number or lies
        /// outside (0, 24] hours. Otherwise it clears the icon, including whenever the custom
        /// option is not selected.
        /// </summary>
        private void UpdateCustomDurationTextBoxError()
        {
            if (_customDuration.Checked == true)
            {
                double duration;
                if (!double.TryParse(_custonDurationTextBox.Text, out duration))
                {
                    _errorProvider.SetError(groupBox1, Strings.InvalidNumber);
                    _errorProvider.SetIconAlignment(groupBox1, ErrorIconAlignment.TopRight);
                    return;
                }
                else
                {
                    if (duration <= 0 || duration > 24d)
                    {
                        _errorProvider.SetError(groupBox1, Strings.RecordingDurationError);
                        _errorProvider.SetIconAlignment(groupBox1, ErrorIconAlignment.TopRight);
                        return;
                    }
                }
            }

            _errorProvider.SetError(groupBox1, string.Empty);
        }

        /// <summary>
        /// The allowed range of 1 to 20 nights matches the calendar's MaxSelectionCount of 20. In
        /// manual mode the icon is cleared.
        /// </summary>
        private void UpdateNumberOfNightsError()
        {
            if (_manualRecordingRadio.Checked == false)
            {
                int days;
                if (!int.TryParse(_numberOfNightsCombo.Text, out days))
                {
                    _errorProvider.SetError(_scheduleGroupBox, Strings.InvalidNumber);
                    _errorProvider.SetIconAlignment(_scheduleGroupBox, ErrorIconAlignment.TopRight);
                    return;
                }
                else
                {
                    if (days <= 0 || days > 20)
                    {
                        _errorProvider.SetError(_scheduleGroupBox, Strings.NumberOfDaysRangeError);
                        _errorProvider.SetIconAlignment(_scheduleGroupBox, ErrorIconAlignment.TopRight);
                        return;
                    }
                }
            }

            _errorProvider.SetError(_scheduleGroupBox, string.Empty);
        }

        /// <summary>
        /// Applies the same (0, 24] rule as the error icon but only returns the result. Unchecked
        /// custom always counts as valid.
        /// </summary>
        private bool IsCustomDurationValid()
        {
            if (_customDuration.Checked == true)
            {
                // Custom duration

                // Custom duration is ok as default has a specified length
                double duration = 8d;
                if (!Utilities.TryParseInvariant(_custonDurationTextBox.Text, out duration))
                {
                    return false;
                }
                else
                {
                    if (duration <= 0 || duration > 24d)
                    {
                        return false;
                    }
                }
            }

            return true;
        }

        /// <summary>
        /// Valid when manual is chosen, or when the combo holds an integer from 1 to 20.
        /// </summary>
        private bool IsNumberOfNightsValid()
        {
            if (_manualRecordingRadio.Checked == false)
            {
                // Number of days
                int days;
                if (!int.TryParse(_numberOfNightsCombo.Text, out days))
                {
                    return false;
                }
                else
                {
                    if (days <= 0 || days > 20)
                    {
                        return false;
                    }
                }
            }

            return true;
        }

        #endregion

        /// <summary>
        /// Raised by the input handlers after their error icons have been updated.
        /// </summary>
        public event EventHandler StatusChanged;

        private void RaiseStatusChanged()
        {
            if (StatusChanged != null)
            {
                StatusChanged(this, EventArgs.Empty);
            }
        }

        private string _customTimeExt = "h";

        /// <summary>
        /// Shared by the 7, 8 and 10 hour and unspecified radios, and re-evaluates both error
        /// icons.
        /// </summary>
        private void OnDurationCheckedChanged(object sender, EventArgs e)
        {
            UpdateCustomDurationTextBoxError();
            UpdateNumberOfNightsError();
            RaiseStatusChanged();
        }

        private void OnCustomDurationTextBoxChanged(object sender, EventArgs e)
        {
            UpdateCustomDurationTextBoxError();
            RaiseStatusChanged();
        }

        private void OnNumberOfNightsComboTextChanged(object sender, EventArgs e)
        {
            UpdateNumberOfNightsError();
            RaiseStatusChanged();
            // Starting the timer defers the calendar update until after this text change has been
            // handled.
            _updateTimer.Start();
        }

        /// <summary>
        /// The timer stops itself, so each Start yields one tick. Example: start on the 10th with
        /// "3" nights sets the selection end to the 12th and bolds the 10th, 11th and 12th.
        /// </summary>
        private void _updateTimer_Tick_1(object sender, EventArgs e)
        {
            _updateTimer.Stop();

            if (_inUpdate == false)
            {
                _inUpdate = true;

                int numNights = 0;
                // If the combo text does not parse or is below 1, no dates are bolded.
                if (int.TryParse(_numberOfNightsCombo.Text, out numNights) && numNights > 0)
                    _datePicker.SelectionEnd = _datePicker.SelectionStart + TimeSpan.FromDays(numNights - 1);

                List<System.DateTime> bolded = new List<DateTime>();

                for (int i = 0; i < numNights; i++)
                {
                    DateTime dayObj = _datePicker.SelectionStart + TimeSpan.FromDays(i);
                    bolded.Add(dayObj);
                }

                _inUpdate = false;
                // The guard is released before BoldedDates is assigned, so only the selection
                // change is covered by it.
                _datePicker.BoldedDates = bolded.ToArray();
            }
        }


        /// <summary>
        /// The components container owns the ErrorProvider and the Timer, because both were created
        /// with it, so disposing it releases them.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (this.components != null))
            {
                this.components.Dispose();
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// Builds the control tree with layout suspended until every child is added. Resources
        /// supply localized texts, sizes and positions. The designer defaults are manual start and
        /// 8 hours checked, and at most 20 selectable calendar days.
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
            this._unspecifiedRecordingDurationRadio = new System.Windows.Forms.RadioButton();
            this.flowLayoutPanel1 = new System.Windows.Forms.FlowLayoutPanel();
            this.simpleBracketControl1 = new BraneRix.UI.Forms.Controls.SimpleBracketControl();
            this._custonDurationTextBox = new BraneRix.UI.Forms.Controls.NumericTextBox();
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
            this.flowLayoutPanel2.Controls.Add(this.simpleBracketControl1);
            this.flowLayoutPanel2.Controls.Add(this._7hourDuration);
            this.flowLayoutPanel2.Controls.Add(this._8hourDuration);
            this.flowLayoutPanel2.Controls.Add(this._10hourDuration);
            this.flowLayoutPanel2.Controls.Add(this._customDuration);
            this.flowLayoutPanel2.Controls.Add(this._custonDurationTextBox);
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
            // _unspecifiedRecordingDurationRadio
            // 
            resources.ApplyResources(this._unspecifiedRecordingDurationRadio, "_unspecifiedRecordingDurationRadio");
            this._unspecifiedRecordingDurationRadio.Name = "_unspecifiedRecordingDurationRadio";
            this._unspecifiedRecordingDurationRadio.UseVisualStyleBackColor = true;
            this._unspecifiedRecordingDurationRadio.CheckedChanged += new System.EventHandler(this.OnDurationCheckedChanged);
            // 
            // flowLayoutPanel1
            // 
            this.flowLayoutPanel1.Controls.Add(this._manualRecordingRadio);
            this.flowLayoutPanel1.Controls.Add(this._scheduleGroupBox);
            this.flowLayoutPanel1.Controls.Add(this.groupBox1);
            resources.ApplyResources(this.flowLayoutPanel1, "flowLayoutPanel1");
            this.flowLayoutPanel1.Name = "flowLayoutPanel1";
            // 
            // simpleBracketControl1
            // 
            resources.ApplyResources(this.simpleBracketControl1, "simpleBracketControl1");
            this.simpleBracketControl1.Name = "simpleBracketControl1";
            // 
            // _custonDurationTextBox
            // 
            resources.ApplyResources(this._custonDurationTextBox, "_custonDurationTextBox");
            this._custonDurationTextBox.Name = "_custonDurationTextBox";
            this._custonDurationTextBox.Type = Lorvitor.ApplicationModel.ViewModels.NumericType.Floating;
            this._custonDurationTextBox.TextChanged += new System.EventHandler(this.OnCustomDurationTextBoxChanged);
            // 
            // _updateTimer
            // 
            this._updateTimer.Tick += new System.EventHandler(this._updateTimer_Tick_1);
            // 
            // $this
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

        /// <summary>
        /// Container passed to the ErrorProvider and Timer constructors, and disposed in Dispose.
        /// </summary>
        private System.ComponentModel.IContainer components;
        private System.Windows.Forms.Label _startTimeLabel;
        private System.Windows.Forms.DateTimePicker _startTimePicker;
        private BraneRix.UI.Forms.Controls.NumericTextBox _custonDurationTextBox;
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
        private BraneRix.UI.Forms.Controls.SimpleBracketControl simpleBracketControl1;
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
    }
}
