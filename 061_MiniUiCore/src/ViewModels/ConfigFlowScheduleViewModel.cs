/*
 * Backs the scheduling step of a configuration flow. It holds the recording start date and time,
 * the time zone, the night count, the start mode, and a duration chosen from preset flags or a
 * custom value, and it hands the result to an IConfigureContext. UpdateFromNewModel seeds it from
 * a device view model, either loading a stored recording template or restoring defaults. Each
 * start mode remembers its own duration: OnDurationChoiceChanged saves the current Duration into
 * the active mode's slot, and OnRecordingStartTypeChoiceChanged restores it through SetDurationTo.
 * As an observer of flow steps, it writes its values as strings into the context on the Finish
 * step, while CanSchedule reports whether the current choices are valid.
 */
using CommunityToolkit.Mvvm.ComponentModel;
using CommunityToolkit.Mvvm.Input;
using Microsoft.Extensions.Logging;
using MiniUi.Core.Helpers;
using MiniUi.Core.Models;
using MiniUi.Core.Models.Enums;
using Lorvitor.ComponentModel;
using Lorvitor.ComponentModel.Extensions;
using System;
using System.Collections.Generic;
using System.Globalization;

namespace MiniUi.Core.ViewModels
{
    public partial class ConfigFlowScheduleViewModel : ObservableObject, IObserver<ConfigFlowViewStepEnum>
    {
        private readonly ILogger<ConfigFlowScheduleViewModel> _logger;
        private IConfigureContext _configContext;
        private DownloadDeviceViewModel? _connectedDevice;
        /// <summary>
        /// Durations in hours remembered for manual and for scheduled start; null means unknown.
        /// Switching start type restores the matching one.
        /// </summary>
        private float? _manualDuration = null;
        private float? _scheduledDuration = null;
        /// <summary>
        /// Smallest accepted duration in hours; CanSchedule rejects any known duration below it,
        /// such as a custom 0.05.
        /// </summary>
        private const float _minDuration = 0.1f;
        /// <summary>
        /// Applied at construction and whenever a device has no template; SetDurationTo maps 8.0 to
        /// the IsDuration8 preset.
        /// </summary>
        private const float _defaultScheduledDuration = 8.0f;

        [ObservableProperty(), NotifyPropertyChangedFor(nameof(SelectDateDisplayString))]
        private DateTimeOffset _startDate;

        [ObservableProperty()]
        [NotifyPropertyChangedFor(nameof(SelectTimeDisplayString))]
        private TimeSpan _startTime;

        [ObservableProperty]
        private IEnumerable<TimeZoneDisplayViewModel> _timeZones;

        [ObservableProperty]
        private IEnumerable<int> _allowedNumberOfNights;

        [ObservableProperty()]
        private TimeZoneDisplayViewModel? _selectedTimeZone;

        /// <summary>
        /// Hours entered for a custom duration; read only through CustomDuration while
        /// IsDurationCustom is set.
        /// </summary>
        [ObservableProperty()]
        private double? _durationCustomValue;

        [ObservableProperty]
        private bool _isDurationUnknown;

        [ObservableProperty()]
        private string _timePickerFormat;
        /// <summary>
        /// SetDurationTo leaves exactly one of these preset flags or IsDurationUnknown set.
        /// </summary>
        [ObservableProperty()]
        private bool _isDuration7;
        [ObservableProperty()]
        private bool _isDuration8;
        [ObservableProperty()]
        private bool _isDuration10;
        [ObservableProperty()]
        private bool _isDurationCustom;

        [ObservableProperty()]
        [NotifyPropertyChangedFor(nameof(HasSingleNight), nameof(HasMultipleNights), nameof(NumberOfNightsDisplayString))]
        private int _numberOfNights;

        [ObservableProperty()]
        private int _durationChoice;

        /// <summary>
        /// Assigned only default in the constructor, so choosing start on belts always leaves the
        /// duration unknown.
        /// </summary>
        private readonly float? _startOnBeltsDuration;
        private readonly Version _minStartOnBeltsFwVersion;

        [ObservableProperty]
        private int _recordingStartTypeChoice;

        [ObservableProperty()]
        private bool _isScheduledStart;

        [ObservableProperty()]
        private bool _isManualStart;

        [ObservableProperty()]
        [NotifyPropertyChangedFor(nameof(CannotStartOnBelts))]
        private bool _isStartOnBelts;

        public ConfigFlowScheduleViewModel(ILogger<ConfigFlowScheduleViewModel> logger, DownloadDeviceViewModel? connectedDevice, IConfigureContext configContext)
        {
            _configContext = configContext;
            _logger = logger;
            _connectedDevice = connectedDevice;

            // Backing fields are set directly here, so no change notification runs for them during
            // construction.
            _startTime = new TimeSpan(22, 0, 0);
            _startDate = new DateTimeOffset(DateTime.Now);

            TimeZones = new List<TimeZoneDisplayViewModel>();
            SelectedTimeZone = null;
            NumberOfNights = 1;
            AllowedNumberOfNights = [1, 2, 3, 4];
            // A capital H in the culture's short time pattern marks a 24-hour clock: "HH:mm" gives
            // 24HourClock, and "h:mm tt" gives 12HourClock.
            TimePickerFormat = CultureInfo.CurrentCulture.DateTimeFormat.ShortTimePattern.Contains("H")
                ? "24HourClock"
                : "12HourClock";

            _manualDuration = _scheduledDuration = _startOnBeltsDuration = default;
            _scheduledDuration = _defaultScheduledDuration;
            // The generated setter raises OnRecordingStartTypeChoiceChanged only when the value
            // differs from the current 0. With neither start flag set, that callback clears the
            // duration, and the next line sets unknown either way.
            RecordingStartTypeChoice = DefaultStartTypeForDevice;
            IsDurationUnknown = true;

            _minStartOnBeltsFwVersion = DeviceUtilities.SecondGenStartOnBeltsFwCutoff;
        }

        public bool HasSingleNight => NumberOfNights == 1;

        public bool HasMultipleNights => NumberOfNights > 1;

        public DateTime? MinStartDateTime { get; private set; }

        /// <summary>
        /// True only when start on belts is chosen but the connected device cannot do it.
        /// </summary>
        public bool CannotStartOnBelts => IsStartOnBelts && !CanStartOnBelts;

        /// <summary>
        /// Adds the time-of-day ticks to the date's midnight ticks and formats the result with the
        /// short time pattern "t". For example, 22:00 becomes "10:00 PM" in en-US.
        /// </summary>
        public string SelectTimeDisplayString => string.Format(ResourceExtensions.GetLocalized("FormatString_StartDate"), new DateTime(StartDate.Date.Ticks + StartTime.Ticks).ToString(@"t"));

        public string SelectDateDisplayString => StartDate.ToString("dd MMMM yyyy");

        public string NumberOfNightsDisplayString => string.Format(ResourceExtensions.GetLocalized("FormatString_NumberOfNights"), NumberOfNights);


        /// <summary>
        /// Start type choice 0 for devices that count as start-on-belts capable, 1 otherwise.
        /// </summary>
        private int DefaultStartTypeForDevice => IsStartOnBeltsDevice ? 0 : 1;

        /// <summary>
        /// Flags are checked in a fixed order, so IsDurationUnknown wins over any preset left set.
        /// With no flag set, the result is also null.
        /// </summary>
        public float? Duration
        {
            get
            {
                if (IsDurationUnknown)
                {
                    return default;
                }
                else if (IsDuration7)
                {
                    return 7f;
                }
                else if (IsDuration8)
                {
                    return 8f;
                }
                else if (IsDuration10)
                {
                    return 10f;
                }
                else if (IsDurationCustom)
                {
                    return CustomDuration;
                }
                return default;
            }
        }

        /// <summary>
        /// The double is narrowed to float; the result is null when the custom flag or the value is
        /// missing.
        /// </summary>
        public float? CustomDuration
        {
            get
            {
                if (!IsDurationCustom)
                {
                    return null;
                }

                var length = DurationCustomValue;
                if (length is null)
                {
                    return null;
                }
                return (float)length;
            }
        }
        /// <summary>
        /// Maps hours to the preset flags with a 0.1-hour tolerance: 7.05 selects IsDuration7, 7.5
        /// becomes a custom value, and null marks the duration unknown. Preset branches leave
        /// DurationCustomValue unchanged.
        /// </summary>
        private void SetDurationTo(float? value)
        {
            switch (value)
            {
                case null:
                    IsDurationUnknown = true;
                    IsDuration7 = IsDuration8 = IsDuration10 = IsDurationCustom = false;
                    return;
                case > 6.9f and < 7.1f:
                    IsDuration7 = true;
                    IsDuration8 = IsDuration10 = IsDurationCustom = IsDurationUnknown = false;
                    return;
                case > 7.9f and < 8.1f:
                    IsDuration8 = true;
                    IsDuration7 = IsDuration10 = IsDurationCustom = IsDurationUnknown = false;
                    return;
                case > 9.9f and < 10.1f:
                    IsDuration10 = true;
                    IsDuration7 = IsDuration8 = IsDurationCustom = IsDurationUnknown = false;
                    return;
                default:
                    IsDurationCustom = true;
                    DurationCustomValue = value;
                    IsDuration7 = IsDuration8 = IsDuration10 = IsDurationUnknown = false;
                    return;
            }
        }

        public bool CanSchedule
        {
            get
            {
                // Outside scheduled start, the only timing rule is that a chosen start on belts
                // must be supported. For scheduled start, the start-time check replaces it.
                var endTimeAllowed = CannotStartOnBelts == false;
                if (IsScheduledStart)
                {
                    // The local wall-clock start is compared as an absolute instant. At 21:57
                    // local time, a 22:00 start fails against the default minimum of now plus six
                    // minutes, while 22:05 passes.
                    endTimeAllowed = new DateTimeOffset(new DateTime(StartDate.Date.Ticks + StartTime.Ticks)) > new DateTimeOffset(GetMinStartDateTime());
                }

                if (IsScheduledStart)
                {
                    return endTimeAllowed && Duration.HasValue && Duration.Value >= _minDuration;
                }
                else
                {
                    // Manual and start-on-belts starts also accept an unknown duration.
                    return endTimeAllowed && (IsDurationUnknown || (Duration.HasValue && Duration.Value >= _minDuration));
                }
            }
        }

        /// <summary>
        /// The toolkit generates an AddNightCommand from this method. The increment raises
        /// notifications for the night-related display properties.
        /// </summary>
        [RelayCommand()]
        public void OnAddNight() => this.NumberOfNights++;

        /// <summary>
        /// A missing device or an unparsable firmware string makes TryParse fail, so start on belts
        /// is then unavailable.
        /// </summary>
        private bool CanStartOnBelts =>
            IsStartOnBeltsDevice &&
            Version.TryParse(_connectedDevice?.FirmwareVersion, out Version? connectedDeviceFwVersion) &&
            connectedDeviceFwVersion >= _minStartOnBeltsFwVersion;

        /// <summary>
        /// With no device, the null-conditional yields null, which differs from MiniG1, so a
        /// missing device counts as capable.
        /// </summary>
        private bool IsStartOnBeltsDevice => _connectedDevice?.DeviceGeneration != DeviceGeneration.MiniG1;

        public void OnCompleted()
        {
        }

        public void OnError(Exception error)
        {
        }

        public void OnNext(ConfigFlowViewStepEnum value)
        {
            if (value == ConfigFlowViewStepEnum.Schedule)
            {
                OnPropertyChanged(nameof(CannotStartOnBelts));
            }
            if (value == ConfigFlowViewStepEnum.Finish)
            {
                // Falls back to the machine's local zone when none is selected.
                var timeZone = SelectedTimeZone?.Info ?? TimeZoneInfo.Local;
                DateTime datetime = StartDate.Date + StartTime;
                // The "s" pattern, with dashes and colons stripped, gives a yyyyMMddTHHmmss string
                // of the local wall-clock start; the zone is passed separately. Non-scheduled
                // starts send empty start time and night count.
                _configContext.StartTime = IsScheduledStart ? datetime.ToString("s").Replace("-", "").Replace(":", "") : string.Empty;
                _configContext.NumberOfNights = IsScheduledStart ? NumberOfNights.ToString() : string.Empty;
                // The duration is formatted with the current culture; an unknown duration is sent
                // as an empty string.
                _configContext.Duration = Duration.HasValue ? Duration.Value.ToString() : string.Empty;
                _configContext.TimeZone = timeZone;
                _configContext.StartOnBelts = IsStartOnBelts;
            }
        }

        internal void UpdateFromNewModel(DownloadDeviceViewModel deviceViewModel)
        {
            _connectedDevice = deviceViewModel;
            // A null or empty template takes the else branch, which restores the 8-hour scheduled
            // default and the device's default start type, and marks the duration unknown.
            if (_connectedDevice?.RecordingProperties?.IsEmpty == false)
            {
                SetExistingProperties();
            }
            else
            {
                _scheduledDuration = _defaultScheduledDuration;
                RecordingStartTypeChoice = DefaultStartTypeForDevice;
                SetDurationTo(null);
            }
        }

        private void SetExistingProperties()
        {
            if (_connectedDevice?.RecordingProperties is null) return;
            _logger.LogInformation("Found existing recording template on device - loading default values");
            float? timespan = null;
            // The stored duration is read only when it is a TimeSpan, and it is converted to
            // hours. For example, 7 h 30 min becomes 7.5, which later becomes a custom duration.
            if (_connectedDevice.RecordingProperties.ValueExists("Duration", typeof(TimeSpan)))
            {
                timespan = (float)((TimeSpan)(_connectedDevice.RecordingProperties["Duration"]!)).TotalHours;
                _logger.LogInformation("Duration {Duration}", timespan);
            }
            var numberOfNights = _connectedDevice.RecordingProperties.GetInt("NumberOfDays");
            // A positive NumberOfDays marks a scheduled template. Zero or less is treated as a
            // manual start, and its duration goes to the manual slot.
            if (numberOfNights > 0)
            {
                _scheduledDuration = timespan;
                NumberOfNights = numberOfNights;
                _logger.LogInformation("Number of nights {NumberOfNights}", NumberOfNights);
                if (_connectedDevice.RecordingProperties.ValueExists("StartDateTime", typeof(DateTime)))
                {
                    var now = DateTime.Now;
                    var startDateTime = (DateTime)_connectedDevice.RecordingProperties["StartDateTime"]!;
                    // MinValue means no start was stored. A stored start in the past keeps the
                    // current date but still adopts its time of day.
                    if (startDateTime != DateTime.MinValue)
                    {
                        if (startDateTime > now)
                        {
                            StartDate = startDateTime;
                        }
                        StartTime = startDateTime.TimeOfDay;
                        _logger.LogInformation("Start time {StartTime}, Date {StartDate}", StartTime, StartDate);
                    }
                }
                // A missing stored duration leaves the slot null, which marks the duration
                // unknown.
                SetDurationTo(_scheduledDuration);
            }
            else
            {
                _manualDuration = timespan;
                SetDurationTo(_manualDuration);
            }
            // The start type follows the template: scheduled for a positive night count, manual otherwise.
            IsScheduledStart = numberOfNights > 0;
            IsManualStart = !IsScheduledStart;
        }

        /// <summary>
        /// Saves Duration, computed from the preset flags at this moment, into the slot of the
        /// active start mode. Under start on belts, nothing is saved.
        /// </summary>
        partial void OnDurationChoiceChanged(int value)
        {
            if (IsManualStart)
            {
                _manualDuration = Duration;
            }
            else if (IsScheduledStart)
            {
                _scheduledDuration = Duration;
            }
        }


        /// <summary>
        /// Branches on the IsScheduledStart and IsManualStart flags as they stand, not on value.
        /// With neither flag set, the start-on-belts slot applies.
        /// </summary>
        partial void OnRecordingStartTypeChoiceChanged(int value)
        {
            if (IsScheduledStart)
            {
                SetDurationTo(_scheduledDuration);
            }
            else if (IsManualStart)
            {
                SetDurationTo(_manualDuration);
            }
            else
            {
                SetDurationTo(_startOnBeltsDuration);
            }
        }

        /// <summary>
        /// Fluent setter for the earliest allowed start; null returns to the default minimum of now
        /// plus 0.1 hours.
        /// </summary>
        public ConfigFlowScheduleViewModel With(DateTime? minStart)
        {
            this.MinStartDateTime = minStart;
            return this;
        }

        //Set the scheduled time to at least 6 minute in the future from the current time
        private DateTime GetMinStartDateTime() => MinStartDateTime ?? DateTime.UtcNow.AddHours(0.1f);

        /// <summary>
        /// Sets the start type choice to 1 regardless of the device. Setting IsDurationUnknown
        /// makes Duration null even if a preset flag stays set, because that flag is checked first.
        /// </summary>
        internal void ResetToDefault()
        {
            RecordingStartTypeChoice = 1;
            NumberOfNights = 1;
            StartTime = new TimeSpan(22, 0, 0);
            StartDate = new DateTimeOffset(DateTime.Now);
            IsDurationUnknown = true;
            IsDurationCustom = false;
            DurationCustomValue = default;
        }
    }
}
