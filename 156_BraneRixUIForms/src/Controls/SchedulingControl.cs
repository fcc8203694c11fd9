/*
 * Lets the user choose how a recording starts (on belt, manually, or at a scheduled date and time
 * over several nights) and how long it lasts, and copies those choices into and out of a
 * RecordingTemplate's Properties and Schedules. SetStartRecordingType is the central path: the
 * start radios' handlers call it, and it syncs the three radios, shows or hides the schedule
 * inputs, adjusts the duration choices, refreshes error icons and raises StatusChanged. The
 * calendar selection and the night-count combo are kept in step by OnDateSelected and by
 * _updateTimer, whose tick reapplies the selection length and bolds the chosen dates, with
 * _inUpdate keeping the two from interleaving. Start-on-belt availability depends on
 * SetVersionDependentAvailability: until it supplies a parsable firmware version,
 * _connectedFwVersion stays null and IsStartOnBeltAvailable is false. A host listens to
 * StatusChanged and reads IsValid before calling StoreResults.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Linq;
using System.Windows.Forms;
using log4net;
using Lorvitor.ApplicationModel.ViewModels;
using Lorvitor.CommonStrings;
using Lorvitor.ComponentModel;
using Lorvitor.ComponentModel.Extensions;
using Lorvitor.SystemUtilities;
using BraneRix.UI.Core;

namespace BraneRix.UI.Forms.Controls
{
    public partial class SchedulingControl : UserControl
    {
        /// <summary>
        /// Set while OnDateSelected or the timer tick is changing the calendar selection or combo
        /// text, so that a second pass of the same sync does not start in the middle of one.
        /// </summary>
        bool _inUpdate;
        private static ILog _logger = LogManager.GetLogger(typeof (SchedulingControl));
        /// <summary>
        /// Default mode before any radio event or LoadResults call.
        /// </summary>
        private StartRecordingType _startRecordingType = StartRecordingType.StartOnBelt;
        /// <summary>
        /// Only configuration generations in this array count as start-on-belt devices in
        /// IsStartOnBeltDevice.
        /// </summary>
        private readonly SetupParserVersion[] _supportedGens = new[] { SetupParserVersion.SecondGen };
        /// <summary>
        /// Connected firmware must be at least this version for IsStartOnBeltAvailable to be true.
        /// </summary>
        private readonly Version _minSuppportedFwVersion = DeviceUtilities.SecondGenStartOnBeltsFwCutoff;

        public SchedulingControl()
        {
            this.InitializeComponent();

            DateTime now = DateTime.Now;

            // The default start time is 22:00 today.
            _startTimePicker.Value = new DateTime(now.Year, now.Month, now.Day, 22, 0, 0);
            _startTimePicker.MinDate = now;
            // The calendar minimum is today's midnight rather than now, so today stays selectable
            // even though the time picker's minimum is the current moment.
            _datePicker.MinDate = new DateTime(now.Year, now.Month, now.Day);
            _datePicker.MaxDate = now + TimeSpan.FromDays(356);
            _datePicker.SelectionStart = now;

            // label6 fills _blankPanel and is centered in it; that panel is shown in place of the
            // schedule inputs whenever scheduled mode is off.
            label6.Dock = DockStyle.Fill;
            label6.AutoSize = false;
            label6.TextAlign = ContentAlignment.MiddleCenter;

            _sheduledRecordingTimeRadio.Location = new Point(_sheduledRecordingTimeRadio.Location.X,
                                                             _sheduledRecordingTimeRadio.Location.Y + 2);

            _scheduleGroupBox.Margin = new Padding(3, 4, 3, 3);

            // Wired here rather than in the designer; the handler validates the night count,
            // raises StatusChanged and starts the timer that resyncs the calendar.
            _numberOfNightsCombo.TextChanged += OnNumberOfNightsComboTextChanged;

            _recordingWillStartAtLabel.Text = Strings.RecordingWillStartAt;
            _recordingStartContent.Text = "";

            _datePicker.ShowToday = true;
            _datePicker.ShowTodayCircle = false;

            // SetVisibilityStates later overwrites this height with a fixed scaled value each time
            // the mode changes.
            _scheduleGroupBox.Height += 8;
        }

        /// <summary>
        /// The DeviceStartupType property is always written; in start-on-belt mode the method
        /// returns right after, leaving Duration, StartDateTime, NumberOfDays and Schedules as they
        /// already were in the template.
        /// </summary>
        public void StoreResults(RecordingTemplate recordingTemplate)
        {
            recordingTemplate.Properties["DeviceStartupType"] = _startRecordingType.ToString();
            if (_startRecordingType == StartRecordingType.StartOnBelt)
                return;

            TimeSpan recordingDuration = TimeSpan.Zero;
            DateTime recordingStartTime = DateTime.MinValue;
            int numberOfDays;

            // When the combo text does not parse, numberOfDays stays 0.
            int.TryParse(_numberOfNightsCombo.Text, out numberOfDays);

            // Only scheduled mode produces a start time; manual mode keeps DateTime.MinValue as
            // the marker for no start time.
            if (_sheduledRecordingTimeRadio.Checked)
            {
                recordingStartTime = new DateTime(_datePicker.SelectionStart.Year, _datePicker.SelectionStart.Month,
                                                  _datePicker.SelectionStart.Day, _startTimePicker.Value.Hour,
                                                  _startTimePicker.Value.Minute, _startTimePicker.Value.Second);
            }

            // Without a start time exactly one schedule entry is produced.
            if (recordingStartTime == DateTime.MinValue)
                numberOfDays = 1;

            // An unparsable custom value falls back to 8 hours; the 0 to 24 hour range is checked
            // only by IsCustomDurationValid.
            if (_customDuration.Checked)
            {
                double customDuration;
                if (!DoubleUtils.TryParseInvariant(_customDurationTextBox.Text, out customDuration))
                    customDuration = 8;

                recordingDuration = TimeSpan.FromHours(customDuration);
            }
            else if (_7hourDuration.Checked)
            {
                recordingDuration = TimeSpan.FromHours(7);
            }
            else if (_8hourDuration.Checked)
            {
                recordingDuration = TimeSpan.FromHours(8);
            }
            else if (_10hourDuration.Checked)
            {
                recordingDuration = TimeSpan.FromHours(10);
            }
            else if (_unspecifiedRecordingDurationRadio.Checked)
            {
                recordingDuration = TimeSpan.Zero;
            }

            // A zero duration (the unspecified choice) removes the key instead of storing zero.
            if (recordingDuration.TotalSeconds > 0)
                recordingTemplate.Properties["Duration"] = recordingDuration;
            else
                recordingTemplate.Properties.RemoveKey("Duration");

            // StartDateTime and NumberOfDays are written or removed together.
            if (recordingStartTime != DateTime.MinValue)
            {
                recordingTemplate.Properties["StartDateTime"] = recordingStartTime;
                recordingTemplate.Properties["NumberOfDays"] = numberOfDays;
            }
            else
            {
                recordingTemplate.Properties.RemoveKey("StartDateTime");
                recordingTemplate.Properties.RemoveKey("NumberOfDays");
            }

            // Schedules are rebuilt from scratch on every call; nothing is added when there is
            // neither a duration nor a start time.
            recordingTemplate.Schedules.Clear();
            if (recordingDuration.TotalSeconds <= 0 && recordingStartTime == DateTime.MinValue)
                return;

            // Example: scheduled at 22:00 on day D with 3 nights and 8 hours gives entries at
            // 22:00 on D, D+1 and D+2, each 8 hours long; manual mode with 7 hours gives one
            // 7-hour entry starting at DateTime.MinValue; scheduled mode with an unparsable night
            // count adds none.
            for (int i = 0; i < numberOfDays; i++)
                recordingTemplate.Schedules.Add(new ScheduleTemplate(recordingStartTime.AddDays(i), recordingDuration));
        }

        /// <summary>
        /// Assigning the radios' Checked inside SetStartRecordingType raises their CheckedChanged
        /// handlers, which call back into it; this flag makes those nested calls return at once.
        /// </summary>
        private bool _isSetting;

        private void SetStartRecordingType(StartRecordingType startRecording)
        {
            if (_isSetting)
                return;

            _isSetting = true;

            _startRecordingType = startRecording;

            // Each radio is set from the type, so only the matching one ends up checked, including
            // _sheduledRecordingTimeRadio, which sits in a different container from the other two.
            _startOnBeltRadio.Checked = _startRecordingType == StartRecordingType.StartOnBelt;
            _manualRecordingRadio.Checked = _startRecordingType == StartRecordingType.Manual;
            _sheduledRecordingTimeRadio.Checked = _startRecordingType == StartRecordingType.Scheduled;

            SetVisibilityStates(startRecording);

            // Outside scheduled mode UpdateNumberOfNightsError clears the schedule group box
            // error.
            if (_startRecordingType != StartRecordingType.Scheduled)
                UpdateNumberOfNightsError();

            // SetVisibilityStates has just disabled the unspecified choice in scheduled mode, so a
            // concrete 8-hour duration replaces it.
            if (_startRecordingType == StartRecordingType.Scheduled)
            {
                if (_unspecifiedRecordingDurationRadio.Checked)
                    _8hourDuration.Checked = true;
            }
            // Start-on-belt forces the unspecified duration, and UpdateEnabledControls then
            // disables the fixed and custom choices so it cannot be changed.
            if (startRecording == StartRecordingType.StartOnBelt)
            {
                _unspecifiedRecordingDurationRadio.Checked = true;
            }
            UpdateEnabledControls();
            UpdateStartOnBeltError();
            RaiseStatusChanged();
            _isSetting = false;
        }

        /// <summary>
        /// Enables the custom text box whenever the mode is not start-on-belt, regardless of
        /// whether the custom radio is checked; _customDuration_CheckedChanged sets it from the
        /// radio instead.
        /// </summary>
        private void UpdateEnabledControls()
        {
            _7hourDuration.Enabled = !(_startRecordingType == StartRecordingType.StartOnBelt);
            _8hourDuration.Enabled = !(_startRecordingType == StartRecordingType.StartOnBelt);
            _10hourDuration.Enabled = !(_startRecordingType == StartRecordingType.StartOnBelt);
            _customDuration.Enabled = !(_startRecordingType == StartRecordingType.StartOnBelt);
            _customDurationTextBox.Enabled = !(_startRecordingType == StartRecordingType.StartOnBelt);
        }

        /// <summary>
        /// Scheduled mode shows the date, nights and time inputs with a taller group box; the other
        /// modes hide them, show _blankPanel and enable the unspecified-duration choice.
        /// </summary>
        private void SetVisibilityStates(StartRecordingType startRecording)
        {
            bool showMoreOptions = startRecording == StartRecordingType.Scheduled;
            _unspecifiedRecordingDurationRadio.Enabled = !showMoreOptions;

            _datePicker.Visible = showMoreOptions;
            _dateLabel.Visible = showMoreOptions;
            _numbeOfNightsLabel.Visible = showMoreOptions;
            _numberOfNightsCombo.Visible = showMoreOptions;
            _startTimeLabel.Visible = showMoreOptions;
            _startTimePicker.Visible = showMoreOptions;
            _scheduleGroupBox.Height = showMoreOptions ? UI.ScaleHeight(217) : UI.ScaleHeight(65);
            _blankPanel.Visible = !showMoreOptions;
        }

        /// <summary>
        /// Runs on both checking and unchecking, and requests its own type either way.
        /// </summary>
        private void OnStartOnBeltCheckedChanged(object sender, EventArgs e)
        {
            SetStartRecordingType(StartRecordingType.StartOnBelt);
        }

        private void OnManuallyStartRecordingChecked(object sender, EventArgs e)
        {
            SetStartRecordingType(StartRecordingType.Manual);
        }

        private void OnScheduleRecordingCheckedChanged(object sender, EventArgs e)
        {
            SetStartRecordingType(StartRecordingType.Scheduled);
        }


        /// <summary>
        /// Raises StatusChanged so the host rereads IsValid, which depends on the custom value only
        /// while this radio is checked.
        /// </summary>
        private void _customDuration_CheckedChanged(object sender, EventArgs e)
        {
            _customDurationTextBox.Enabled = _customDuration.Checked;
            RaiseStatusChanged();
        }

        /// <summary>
        /// Copies the selected calendar day into the time picker while keeping its time of day.
        /// </summary>
        private void OnDateSelected(object sender, DateRangeEventArgs e)
        {
            if (!_inUpdate)
            {
                _inUpdate = true;
                try
                {
                    _startTimePicker.Value = new DateTime(_datePicker.SelectionStart.Year,
                                                          _datePicker.SelectionStart.Month,
                                                          _datePicker.SelectionStart.Day,
                                                          _startTimePicker.Value.Hour,
                                                          _startTimePicker.Value.Minute,
                                                          _startTimePicker.Value.Second);
                }
                catch
                {
                    // Assigning a value earlier than the time picker's MinDate (the moment of
                    // construction) throws, for example choosing today with a time of day that has
                    // already passed; the picker then falls back to now.
                    _startTimePicker.Value = DateTime.Now;
                }

                // A single-day click stretches the selection to cover the combo's night count; a
                // multi-day drag sets the combo instead. Example: dragging across three days gives
                // Days = 2 and the combo becomes "3"; clicking one day with "4" in the combo
                // extends the selection by 3 days.
                TimeSpan dateRange = _datePicker.SelectionEnd - _datePicker.SelectionStart;
                int numberOfNights;
                if (!int.TryParse(_numberOfNightsCombo.Text, out numberOfNights) || numberOfNights < 1)
                    numberOfNights = 1;

                if (dateRange.Days == 0)
                {
                    _datePicker.SelectionEnd = _datePicker.SelectionStart + TimeSpan.FromDays(numberOfNights - 1);
                }
                else
                {
                    _numberOfNightsCombo.Text = (dateRange.Days + 1).ToString();
                }

                _inUpdate = false;
            }                      

            // Started even when the sync was skipped, so the tick reapplies the selection length
            // and bolded dates.
            _updateTimer.Start();
        }

        /// <summary>
        /// A null template is ignored. A positive NumberOfDays selects scheduled mode, and checking
        /// that radio runs SetStartRecordingType through its handler.
        /// </summary>
        internal void LoadResults(RecordingTemplate recordingTemplate)
        {
            if (recordingTemplate != null)
            {
                int numberOfNights = recordingTemplate.Properties.GetInt("NumberOfDays", 0);

                if (numberOfNights > 0)
                {
                    _sheduledRecordingTimeRadio.Checked = true;
                    _numberOfNightsCombo.Text = numberOfNights.ToString();

                    try
                    {
                        if (recordingTemplate.Properties.ValueExists("StartDateTime", typeof(DateTime)))
                        {
                            DateTime startTime = (DateTime)recordingTemplate.Properties["StartDateTime"];

                            // Only the stored time of day is reused, applied to today and only if
                            // it is still ahead of now; the stored date is not restored and the
                            // calendar is reset to today.
                            if (startTime != DateTime.MinValue)
                            {
                                DateTime now = DateTime.Now;

                                DateTime showStartTime = new DateTime(now.Year, now.Month, now.Day, startTime.Hour,
                                                                      startTime.Minute, startTime.Second);

                                if (showStartTime > now)
                                {
                                    _startTimePicker.Value = showStartTime;
                                }
                            }
                        }
                    }
                    catch (Exception ex)
                    {
                        _logger.Error("Error Reading schedule properties from template", ex);
                    }

                    _datePicker.SetDate(DateTime.Now);
                }
                else
                {
                    // A DeviceStartupType string that does not parse as a StartRecordingType
                    // leaves the mode unchanged; a missing key requests start-on-belt.
                    if (recordingTemplate.Properties.ValueExists("DeviceStartupType"))
                    {
                        StartRecordingType startRecordingType;
                        if (Enum.TryParse((string)recordingTemplate.Properties["DeviceStartupType"], out startRecordingType))
                        {
                            switch (startRecordingType)
                            {
                                case StartRecordingType.Manual:
                                    SetStartRecordingType(StartRecordingType.Manual);
                                    break;
                                case StartRecordingType.StartOnBelt:
                                    SetStartOnBelts();
                                    break;
                                case StartRecordingType.Scheduled:
                                    SetStartRecordingType(StartRecordingType.Scheduled);
                                    
                                    break;
                            }
                        }
                    }
                    else
                    {
                        SetStartOnBelts();
                    }
                }

                // The duration is restored regardless of mode; a missing or non-TimeSpan Duration
                // counts as zero and selects the unspecified choice.
                TimeSpan recordingTime = TimeSpan.Zero;

                if (recordingTemplate.Properties.ValueExists("Duration",typeof(TimeSpan)))
                {
                    recordingTime = (TimeSpan)recordingTemplate.Properties["Duration"];
                }
        
                if (recordingTime == TimeSpan.FromHours(7))
                {
                    _7hourDuration.Checked = true;
                }
                else if (recordingTime == TimeSpan.FromHours(8))
                {
                    _8hourDuration.Checked = true;
                }
                else if (recordingTime == TimeSpan.FromHours(10))
                {
                    _10hourDuration.Checked = true;
                }
                else if (recordingTime == TimeSpan.Zero)
                {
                    _unspecifiedRecordingDurationRadio.Checked = true;
                }
                else
                {
                    // Any other duration is shown as custom hours with two decimals, for example
                    // 7.5 hours as 7.50.
                    _durationTypeLabel.Text = Strings.FormatLabelHours;
                    _customDuration.Checked = true;
                    _customDurationTextBox.Text = string.Format("{0:N2}", recordingTime.TotalHours);
                }
            }
        }

        /// <summary>
        /// Switches to start-on-belt only when the connected generation supports it, otherwise
        /// keeping the current mode, but refreshes the start-on-belt error icon either way.
        /// </summary>
        private void SetStartOnBelts()
        {
            if (IsStartOnBeltDevice)
            {
                SetStartRecordingType(StartRecordingType.StartOnBelt);
            }
            UpdateStartOnBeltError();
        }

        /// <summary>
        /// Valid when the night count and custom duration pass their checks and start-on-belt, if
        /// selected, is available for the connected device.
        /// </summary>
        public bool IsValid
        {
            get
            {
                return IsNumberOfNightsValid() && IsCustomDurationValid() && (!IsStartOnBeltSelected || IsStartOnBeltAvailable);
            }
        }

        /// <summary>
        /// Shows the error on the duration group box: unparsable text gives an invalid-number
        /// message, values at or below 0 or above 24 a range message, and 24 itself is accepted;
        /// setting an empty string clears the icon.
        /// </summary>
        private void UpdateCustomDurationTextBoxError()
        {
            if (_customDuration.Checked)
            {
                double customDuration;
                if (!DoubleUtils.TryParseInvariant(_customDurationTextBox.Text, out customDuration))
                {
                    _errorProvider.SetError(groupBox1, Strings.InvalidNumber);
                    _errorProvider.SetIconAlignment(groupBox1, ErrorIconAlignment.TopRight);
                    return;
                }

                if ((customDuration <= 0) || (customDuration > 24))
                {
                    _errorProvider.SetError(groupBox1, Strings.RecordingDurationError);
                    _errorProvider.SetIconAlignment(groupBox1, ErrorIconAlignment.TopRight);
                    return;
                }
            }

            _errorProvider.SetError(groupBox1, string.Empty);
        }

        /// <summary>
        /// Only scheduled mode is checked; valid counts are 1 to 20, matching the calendar's
        /// MaxSelectionCount of 20.
        /// </summary>
        private void UpdateNumberOfNightsError()
        {
            if (_startRecordingType == StartRecordingType.Scheduled)
            {
                int numberOfNights;
                if (!int.TryParse(_numberOfNightsCombo.Text, out numberOfNights))
                {
                    _errorProvider.SetError(_scheduleGroupBox, Strings.InvalidNumber);
                    _errorProvider.SetIconAlignment(_scheduleGroupBox, ErrorIconAlignment.TopRight);
                    return;
                }

                if ((numberOfNights <= 0) || (numberOfNights > 20))
                {
                    _errorProvider.SetError(_scheduleGroupBox, Strings.NumberOfDaysRangeError);
                    _errorProvider.SetIconAlignment(_scheduleGroupBox, ErrorIconAlignment.TopRight);
                    return;
                }
            }

            _errorProvider.SetError(_scheduleGroupBox, string.Empty);
        }

        /// <summary>
        /// Same rules as UpdateCustomDurationTextBoxError, returned as a result without touching
        /// the error icon.
        /// </summary>
        private bool IsCustomDurationValid()
        {
            if (_customDuration.Checked)
            {
                double customDuration;
                if (!DoubleUtils.TryParseInvariant(_customDurationTextBox.Text, out customDuration))
                    return false;

                if ((customDuration <= 0) || (customDuration > 24))
                    return false;
            }

            return true;
        }

        /// <summary>
        /// Checks the combo whenever the manual radio is not checked, using the 1 to 20 range of
        /// UpdateNumberOfNightsError.
        /// </summary>
        private bool IsNumberOfNightsValid()
        {
            if (!_manualRecordingRadio.Checked)
            {
                int numberOfNights;

                if (!int.TryParse(_numberOfNightsCombo.Text, out numberOfNights))
                    return false;

                if ((numberOfNights <= 0) || (numberOfNights > 20))
                    return false;
            }

            return true;
        }

        /// <summary>
        /// Raised after any change that can affect IsValid so a host can re-evaluate it.
        /// </summary>
        public event EventHandler StatusChanged;
        private void RaiseStatusChanged()
        {
            if (StatusChanged != null)
                StatusChanged(this, EventArgs.Empty);
        }


        /// <summary>
        /// Shared by the 7, 8, 10-hour and unspecified radios; it runs on both checking and
        /// unchecking.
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
            // Restarting the timer delays the calendar resync until the tick fires.
            _updateTimer.Start();
        }

        /// <summary>
        /// Both are set only by SetVersionDependentAvailability.
        /// </summary>
        private SetupParserVersion _connectedGen;
        private Version _connectedFwVersion;

        private void _updateTimer_Tick_1(object sender, EventArgs e)
        {
            // Stopped first so each start produces a single tick.
            _updateTimer.Stop();
            if (!_inUpdate)
            {
                _inUpdate = true;
                int numberOfNights;
                if (int.TryParse(_numberOfNightsCombo.Text, out numberOfNights) && numberOfNights > 0)
                {
                    _datePicker.SelectionEnd = _datePicker.SelectionStart + TimeSpan.FromDays(numberOfNights - 1);
                }

                List<DateTime> boldedDates = new List<DateTime>();
                // When the combo text does not parse, numberOfNights is 0 and no dates are bolded;
                // otherwise the selection start and the following nights are bolded.
                for (int i = 0; i < numberOfNights; i++)
                {
                    DateTime dateToBold = _datePicker.SelectionStart + TimeSpan.FromDays(i);
                    boldedDates.Add(dateToBold);
                }

                _inUpdate = false;
                _datePicker.BoldedDates = boldedDates.ToArray();
            }
        }

        /// <summary>
        /// An unparsable firmware string keeps the previously stored version. Error icons are not
        /// refreshed here, only on the next mode change or load.
        /// </summary>
        public void SetVersionDependentAvailability(SetupParserVersion connectedConfigurationVersion, string connectedFirmwareVersion)
        {
            _connectedGen = connectedConfigurationVersion;

            Version fwVersion;
            if (Version.TryParse(connectedFirmwareVersion, out fwVersion))
            {
                _connectedFwVersion = fwVersion;
            }
        }

        public bool IsStartOnBeltAvailable
        {
            get
            {
                // Example: a supported generation with firmware at the cutoff or newer is
                // available; a null firmware version or one below the cutoff is not.
                return IsStartOnBeltDevice && (_connectedFwVersion != null) && (_connectedFwVersion >= _minSuppportedFwVersion);
            }
        }

        public bool IsStartOnBeltDevice
        {
            get
            {
                return _supportedGens.Contains(_connectedGen);
            }
        }

        public bool IsStartOnBeltSelected
        {
            get { return _startRecordingType == StartRecordingType.StartOnBelt; }
        }

        /// <summary>
        /// The error is attached to the start-on-belt radio itself and is cleared in every other
        /// case.
        /// </summary>
        private void UpdateStartOnBeltError()
        {
            if (IsStartOnBeltSelected && !IsStartOnBeltAvailable)
            {
                string startOnBeltErrorString = Strings.StartOnBeltError;

                _errorProvider.SetError(_startOnBeltRadio, startOnBeltErrorString);
                _errorProvider.SetIconAlignment(_startOnBeltRadio, ErrorIconAlignment.TopRight);
                return;
            }
            _errorProvider.SetError(_startOnBeltRadio, string.Empty);
        }  
    }
}
