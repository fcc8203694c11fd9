/*
 * Runs a step-by-step device configuration flow whose current step lives in a shared
 * ConfigFlowViewStateManager, which the step view models and this class all subscribe to. The
 * constructor resolves every service from the provider, wires the steps together and listens to
 * the device listener's added and removed events, which are throttled and moved to the UI thread.
 * InitializeAsync must be called afterwards: it loads the configuration and patient info for the
 * recording id from the command line and fills the shared IConfigureContext and the step view
 * models. The forward and back commands move the state manager between steps, with per-step
 * CanExecute rules, and removing or ejecting the current device sends the flow back to
 * ConnectDevice.
 */
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Linq;
using System.Reactive.Linq;
using System.Threading.Tasks;
using CommunityToolkit.Mvvm.ComponentModel;
using CommunityToolkit.Mvvm.Input;
using DynamicData;
using DynamicData.Binding;
using Microsoft.Extensions.DependencyInjection;
using Microsoft.Extensions.Logging;
using MiniUi.Core.Contracts.Services;
using MiniUi.Core.Helpers;
using MiniUi.Core.Models;
using MiniUi.Core.Models.Enums;
using MiniUi.Core.Services;
using Lorvitor.ComponentModel;
using QuadeZo.QuadeZo.T3;
using Lorvitor.RecordingServerCore.Contract;
using OneOf;
using ReactiveUI;
using BraneRix.DataEngine.DeviceSupport;
using RecordingType = Lorvitor.RecordingServerCore.Contract.RecordingType;
using TimeZoneInfo = System.TimeZoneInfo;

namespace MiniUi.Core.ViewModels;

/// <summary>
/// Manages the main UI flow (ConnectDevice -> Configure -> Finish) as well as the configure-time logic for Device.
/// </summary>
/// <inheritdoc/>
public partial class ConfigPreambleViewModel : ObservableRecipient
{
    /// <summary>
    /// Replaced as a whole on every device change and not null once the constructor has run; each
    /// replacement runs OnDeviceViewModelChanged and re-evaluates the configure and eject commands.
    /// </summary>
    [ObservableProperty]
    [NotifyPropertyChangedFor(nameof(ConnectedDeviceStatus))]
    [NotifyCanExecuteChangedFor(nameof(ConfigureCommand), nameof(EjectCommand))]
    private DownloadDeviceViewModel _deviceViewModel;

    /// <summary>
    /// Set from the configuration's preferred recording type; it drives the device match in
    /// ConnectedDeviceStatus, the display strings, and the category filter applied when
    /// _recordingTypes is enumerated.
    /// </summary>
    [ObservableProperty]
    [NotifyPropertyChangedFor(
        nameof(PleaseConnectDeviceToContinueDisplayString),
        nameof(ConnectedDeviceStatus),
        nameof(RequestedRecordingTypeDisplayString),
        nameof(RecordingTypeDeviceAmbulatoryDisplayString))]
    [NotifyCanExecuteChangedFor(nameof(ConfigureCommand))]
    private RecordingTypeEnum _requestedRecordingTypeCategory;

    /// <summary>
    /// Shared with the step view models through the service provider; any property change on it
    /// re-evaluates ConfigureCommand.
    /// </summary>
    [ObservableProperty]
    private IConfigureContext _configContext;

    [ObservableProperty]
    private string _patientId;

    [ObservableProperty]
    private string _patientFullName;

    /// <summary>
    /// Starts true so that no error shows before InitializeAsync completes; a failed configuration
    /// fetch sets it to false, and a later success sets it back to true.
    /// </summary>
    [ObservableProperty]
    private bool _getConfigInfoSuccessful;

    /// <summary>
    /// Set once the forced retry has also failed; while it is true, a further configuration error
    /// is only logged and not retried.
    /// </summary>
    [ObservableProperty]
    private bool _retryConnectionFailed;

    private readonly ILoggerFactory _loggerFactory;
    private readonly IServiceProvider _serviceProvider;
    private readonly ILogger<ConfigPreambleViewModel> _logger;
    private readonly IRecordingInfoService _recordingInfoService;
    private readonly IDeviceListenerExtended _deviceListener;
    private readonly ConfigFlowViewStateManager _stateManager;
    private readonly IFormatDeviceService _formatDeviceService;
    private readonly IBringWindowToFrontService _bringWindowToFrontService;
    private readonly ICommandLineArgWrapper _commandLineArg;
    private readonly IMessageDialogService _messageDialogService;
    /// <summary>
    /// A deferred LINQ query that stays null until configuration info arrives. Each enumeration
    /// creates new item view models and reads RequestedRecordingTypeCategory at that moment, not
    /// when the query was built.
    /// </summary>
    private IEnumerable<RecordingTypeSelectionListItemViewModel> _recordingTypes;

    public ConnectedDeviceStatusEnum ConnectedDeviceStatus
    {
        get
        {
            // The match is a substring test on names: if the requested type's enum name contains
            // the device family's name, the device counts as correct, and otherwise as incorrect.
            if (!DeviceViewModel.IsConnectedDevice)
                return ConnectedDeviceStatusEnum.NotConnected;

            var requestedType = RequestedRecordingTypeCategory.ToString();
            var deviceCategory = DeviceViewModel?.DeviceFamily.ToString() ?? string.Empty;
            return requestedType.Contains(deviceCategory)
                ? ConnectedDeviceStatusEnum.CorrectConnected
                : ConnectedDeviceStatusEnum.IncorrectConnected;
        }
    }

    /// <summary>
    /// Falls back to None if there is no state manager, so bindings always get a value.
    /// </summary>
    public ConfigFlowViewStepEnum CurrentStep => _stateManager?.CurrentStep ?? ConfigFlowViewStepEnum.None;

    public ConfigFlowConfigureViewModel ConfigureStepViewModel { get; }

    public ConfigFlowScheduleViewModel ScheduleStepViewModel { get; }

    public ConfigFlowFinishViewModel FinishStepViewModel { get; }

    public string RequestedRecordingTypeDisplayString
    {
        get
        {
            // Only the two known categories have localized names; any other category yields an
            // empty string, which is then inserted into both format strings below.
            return RequestedRecordingTypeCategory switch
            {
                RecordingTypeEnum.LorvitorA1 => Helpers.ResourceExtensions.GetLocalized("Device_LorvitorA1"),
                RecordingTypeEnum.LorvitorT3 => Helpers.ResourceExtensions.GetLocalized("Device_LorvitorT3"),
                _ => string.Empty,
            };
        }
    }

    public string PleaseConnectDeviceToContinueDisplayString
    {
        get
        {
            // Re-raised when RequestedRecordingTypeCategory changes, so the prompt follows the
            // preferred type from the configuration info.
            return string.Format(
                Helpers.ResourceExtensions.GetLocalized("FormatString_PleaseConnectDeviceToContinue"), RequestedRecordingTypeDisplayString);
        }
    }

    public string RecordingTypeDeviceAmbulatoryDisplayString
    {
        get
        {
            return string.Format(
                Helpers.ResourceExtensions.GetLocalized("FormatString_RecordingTypeDeviceAmbulatory"), RequestedRecordingTypeDisplayString);
        }
    }

    /// <summary>
    /// Id of the preferred recording type, used to preselect it in the configure step; it stays
    /// empty until SetRequestedTypeStringFromRecordingType runs.
    /// </summary>
    private string _requestedRecordingTypeGuid = string.Empty;

    public ConfigPreambleViewModel(ILoggerFactory loggerFactory, IServiceProvider serviceProvider)
    {
        GetConfigInfoSuccessful = true;
        _loggerFactory = loggerFactory;
        _serviceProvider = serviceProvider;
        _logger = _loggerFactory.CreateLogger<ConfigPreambleViewModel>();
        _recordingInfoService = _serviceProvider.GetRequiredService<IRecordingInfoService>();
        _deviceListener = _serviceProvider.GetRequiredService<IDeviceListenerExtended>();
        _stateManager = _serviceProvider.GetRequiredService<ConfigFlowViewStateManager>();
        _formatDeviceService = _serviceProvider.GetRequiredService<IFormatDeviceService>();
        _bringWindowToFrontService = _serviceProvider.GetRequiredService<IBringWindowToFrontService>();
        _messageDialogService = _serviceProvider.GetRequiredService<IMessageDialogService>();
        _commandLineArg = _serviceProvider.GetRequiredService<ICommandLineArgWrapper>();

        ConfigContext = _serviceProvider.GetRequiredService<IConfigureContext>();

        ConfigContext.BioCalibrationManager = _serviceProvider.GetRequiredService<IBioCalibrationManager>();

        ConfigureStepViewModel = _serviceProvider.GetRequiredService<ConfigFlowConfigureViewModel>();
        ScheduleStepViewModel = _serviceProvider.GetRequiredService<ConfigFlowScheduleViewModel>();
        FinishStepViewModel = _serviceProvider.GetRequiredService<ConfigFlowFinishViewModel>();

        // The step view models subscribe before the first UpdateViewStep call, so each of them
        // receives the initial ConnectDevice step.
        _stateManager.Subscribe(ConfigureStepViewModel);
        _stateManager.Subscribe(ScheduleStepViewModel);
        _stateManager.Subscribe(FinishStepViewModel);

        _stateManager.Subscribe(NotifyStateChange);
        // Whether the flow can go forward depends on the form state of the configure and schedule
        // steps, so any property change there re-evaluates NavigateForwardCommand.
        ConfigureStepViewModel.WhenAnyPropertyChanged().Subscribe(s => NavigateForwardCommand.NotifyCanExecuteChanged());
        ScheduleStepViewModel.WhenAnyPropertyChanged().Subscribe(s => NavigateForwardCommand.NotifyCanExecuteChanged());

        _stateManager.UpdateViewStep(ConfigFlowViewStepEnum.ConnectDevice);

        ConfigContext.WhenAnyPropertyChanged().Subscribe(c => ConfigureCommand.NotifyCanExecuteChanged());

        // Placeholder with no device information, so DeviceViewModel is non-null for
        // ConnectedDeviceStatus and CanEject before any device is seen. It is assigned after the
        // step view models exist so that OnDeviceViewModelChanged can update them.
        DeviceViewModel = new DownloadDeviceViewModel(_loggerFactory.CreateLogger<DownloadDeviceViewModel>(), null);

        // Events whose device is not a DownloadDeviceInformation are dropped. Throttle passes on
        // only the last addition after 500 ms without another one, so in a burst of several
        // devices only the final one is set. ObserveOn is needed because SetNewDevice changes
        // bound properties.
        Observable
            .FromEventPattern<DeviceInformationEventArgs>(_deviceListener, "DeviceAdded")
            .Select(s => s.EventArgs.Device as DownloadDeviceInformation)
            .WhereNotNull()
            .Throttle(TimeSpan.FromMilliseconds(500))
            .ObserveOn(RxApp.MainThreadScheduler)
            .Subscribe(SetNewDevice);

        // Removal events are throttled per device serial, so a burst for one device gives one
        // removal without hiding removals of other devices.
        Observable
            .FromEventPattern<DeviceInformationEventArgs>(_deviceListener, "DeviceRemoved")
            .Select(s => s.EventArgs.Device as DownloadDeviceInformation)
            .WhereNotNull()
            .GroupBy(d => d.Serial)
            .SelectMany(g => g.Throttle(TimeSpan.FromMilliseconds(500)))
            .ObserveOn(RxApp.MainThreadScheduler)
            .Subscribe(RemoveDevice);

        // Picks up a device that was already connected before the listener subscriptions existed;
        // only the first active device is used.
        if (_deviceListener.GetActiveDeviceInformationList().Any())
            SetNewDevice(_deviceListener.GetActiveDeviceInformationList().First() as DownloadDeviceInformation);

        _logger.LogCallerInfo();
    }

    /// <summary>
    /// Call from parent window after construction and event subscriptions.
    /// </summary>
    public async Task InitializeAsync()
    {
        (await GetConfigurationInfo()).Switch(HandleConfigurationInfo, HandleConfigurationInfoError);
        (await GetPatientInfo()).Switch(HandlePatientInfo, HandlePatientInfoError);
    }

    /// <summary>
    /// Hook generated for the observable property: it pushes the new device into each step, then
    /// rebuilds the recording type list because the T3 filter in RecordingTypes depends on the
    /// device type.
    /// </summary>
    partial void OnDeviceViewModelChanged(DownloadDeviceViewModel value)
    {
        ConfigureStepViewModel?.UpdateFromNewModel(value);
        ScheduleStepViewModel?.UpdateFromNewModel(value);
        FinishStepViewModel?.UpdateFromNewModel(value);
        SetRecordingTypesInConfigureStepViewModel();
    }

    /// <summary>
    /// Called by the state manager on each step change, so that CurrentStep bindings and both
    /// navigation commands refresh.
    /// </summary>
    private void NotifyStateChange(ConfigFlowViewStepEnum obj)
    {
        OnPropertyChanged(nameof(CurrentStep));
        NavigateForwardCommand.NotifyCanExecuteChanged();
        NavigateBackCommand.NotifyCanExecuteChanged();
    }

    /// <summary>
    /// Once the flow is past ConnectDevice, a newly added device cannot replace the one being
    /// configured. RemoveDevice resets the step first so that its null call gets through this
    /// guard.
    /// </summary>
    private void SetNewDevice(DownloadDeviceInformation? information)
    {
        if (CurrentStep > ConfigFlowViewStepEnum.ConnectDevice)
            return;

        if (information == null)
            _logger.LogInformation("Setting new device as null (remove device)");
        else
            _logger.LogInformation("Setting new device info for {RecordingID} with serial {Serial}, drive name {DriveName} and status {DownloadStatus}", information.RecordingID, information.Serial, information.DriveName, information.DownloadStatus);

        // A null argument still produces a view model, one with no device information, so
        // DeviceViewModel itself is never set to null here.
        DeviceViewModel = new DownloadDeviceViewModel(_loggerFactory.CreateLogger<DownloadDeviceViewModel>(), information);
    }

    private void RemoveDevice(DownloadDeviceInformation information)
    {
        // Removals of devices other than the current one are ignored.
        if (information.Serial != DeviceViewModel.Serial)
            return;

        // The step must go back to ConnectDevice before SetNewDevice(null); otherwise the step
        // guard in SetNewDevice would keep the removed device.
        _stateManager.UpdateViewStep(ConfigFlowViewStepEnum.ConnectDevice);
        IsActive = true;
        SetNewDevice(null);

        // Refresh ScheduleStepViewModel
        ScheduleStepViewModel.SelectedTimeZone = SelectInitialTimeZone();
        ScheduleStepViewModel.ResetToDefault();
    }

    /// <summary>
    /// Generates ConfigureCommand. The format check runs first, then the recording status check,
    /// and if either fails the step stays at ConnectDevice.
    /// </summary>
    [RelayCommand(CanExecute = nameof(CanConfigure))]
    private async Task OnConfigure()
    {
        _logger.LogInformation("Check if device format is valid");
        if (!await _formatDeviceService.DeviceFormatIsValid(DeviceViewModel.DeviceInformation))
            return;

        if (!await CheckStatusOfRecordingOnDevice())
            return;

        _logger.LogInformation("Moving to Configure step");
        _stateManager.UpdateViewStep(ConfigFlowViewStepEnum.Configure);
    }

    /// <summary>
    /// Configuring requires a connected device whose family matches the requested type; see
    /// ConnectedDeviceStatus.
    /// </summary>
    private bool CanConfigure() => ConnectedDeviceStatus == ConnectedDeviceStatusEnum.CorrectConnected;

    [RelayCommand(CanExecute = nameof(CanNavigateForward))]
    public void OnNavigateForward()
    {
        // From ConnectDevice the configure command runs its checks; from Finish or any other step,
        // going forward moves to None.
        if (CurrentStep == ConfigFlowViewStepEnum.ConnectDevice)
        {
            // Delegating to the command means the format and recording-status checks also apply
            // when going forward from the first step.
            ConfigureCommand.Execute(null);
            return;
        }

        // Trace: Configure goes to Schedule and Schedule goes to Finish.
        var next = CurrentStep switch
        {
            ConfigFlowViewStepEnum.Configure => ConfigFlowViewStepEnum.Schedule,
            ConfigFlowViewStepEnum.Schedule => ConfigFlowViewStepEnum.Finish,
            _ => ConfigFlowViewStepEnum.None,
        };

        _stateManager.UpdateViewStep(next);
    }

    /// <summary>
    /// Reads the state manager directly, so it agrees with CurrentStep whenever a manager is
    /// present.
    /// </summary>
    private bool CanNavigateForward()
    {
        return _stateManager.CurrentStep switch
        {
            // if we get to configure step, requires there connected device and there recording is valid
            ConfigFlowViewStepEnum.ConnectDevice => CanConfigure(),
            // if we're doing a configure step, requires information from those forms
            ConfigFlowViewStepEnum.Configure => ConfigureStepViewModel.UsesOtherDevices && !ConfigureStepViewModel.HasPairedSuccessfully
                ? ConfigureStepViewModel is { RequiresPairing: false, OtherDeviceFieldValid: true }
                : true,
            // if we're doing a schedule step, requires information from those forms
            ConfigFlowViewStepEnum.Schedule => ScheduleStepViewModel.CanSchedule,
            ConfigFlowViewStepEnum.None => false,
            _ => false,
        };
    }

    /// <summary>
    /// The None fallback is not reached through the command, because CanNavigateBack only allows
    /// Configure, Schedule and Finish.
    /// </summary>
    [RelayCommand(CanExecute = nameof(CanNavigateBack))]
    public void OnNavigateBack()
    {
        // Going back from Finish returns to Schedule.
        var previous = CurrentStep switch
        {
            ConfigFlowViewStepEnum.Configure => ConfigFlowViewStepEnum.ConnectDevice,
            ConfigFlowViewStepEnum.Schedule => ConfigFlowViewStepEnum.Configure,
            ConfigFlowViewStepEnum.Finish => ConfigFlowViewStepEnum.Schedule,
            _ => ConfigFlowViewStepEnum.None,
        };

        _stateManager.UpdateViewStep(previous);
    }

    private bool CanEject() => DeviceViewModel.IsConnectedDevice;

    /// <summary>
    /// If there is no DownloadDevice, the result is false and only the failure is logged.
    /// </summary>
    [RelayCommand(CanExecute = nameof(CanEject))]
    private async Task Eject()
    {
        _logger.LogInformation("Ejecting device (SN: {Serial})", DeviceViewModel.DeviceInformation?.Serial);
        var ejectionResult = await (DeviceViewModel?.DownloadDevice?.Eject(false) ?? Task.FromResult(false));
        if (ejectionResult)
        {
            _logger.LogInformation("Notifying on device removed (SN: {Serial})", DeviceViewModel?.DeviceInformation?.Serial);
            // On success the removal is raised through the listener, so it goes through the same
            // throttled RemoveDevice path as a physical unplug and resets the flow.
            _deviceListener.OnDeviceRemoved(DeviceViewModel?.DeviceInformation);
        }
        else
        {
            _logger.LogInformation("Device ejection failed");
        }
    }

    /// <summary>
    /// ConnectDevice and None have no previous step.
    /// </summary>
    private bool CanNavigateBack()
    {
        return _stateManager.CurrentStep switch
        {
            ConfigFlowViewStepEnum.Configure => true,
            ConfigFlowViewStepEnum.Schedule => true,
            ConfigFlowViewStepEnum.Finish => true,
            _ => false,
        };
    }

    /// <summary>
    /// Without a recording id, an error is returned without calling the service. The first attempt
    /// passes false; the retry in HandleConfigurationInfoError passes true.
    /// </summary>
    private async Task<OneOf<ConfigurationInfo, OneOf.Types.Error<string>>> GetConfigurationInfo()
    {
        if (string.IsNullOrEmpty(_commandLineArg.Arguments.RecordingId))
        {
            _logger.LogInformation("No Recording Id to fetch configuration info for");
            return new OneOf.Types.Error<string>("No Recording Id");
        }

        _logger.LogInformation("Getting Configuration Info for Recording Id: {RecordingId}", _commandLineArg.Arguments.RecordingId);
        return await _recordingInfoService.GetConfigurationInfoAsync(_commandLineArg.Arguments.RecordingId, false);
    }

    /// <summary>
    /// Same recording id check as GetConfigurationInfo; there is no retry for patient info.
    /// </summary>
    private async Task<OneOf<PatientInfo, OneOf.Types.Error<string>>> GetPatientInfo()
    {
        if (string.IsNullOrEmpty(_commandLineArg.Arguments.RecordingId))
        {
            _logger.LogInformation("No Recording Id to fetch patient info for");
            return new OneOf.Types.Error<string>("No Recording Id");
        }

        _logger.LogInformation("Getting Patient Info for Recording Id: {RecordingId}", _commandLineArg.Arguments.RecordingId);
        return await _recordingInfoService.GetPatientInfoAsync(_commandLineArg.Arguments.RecordingId);
    }

    /// <summary>
    /// Async void so it fits the Action parameter of Switch. As a result, Switch returns before the
    /// retry completes, and InitializeAsync goes on to fetch patient info while the retry is still
    /// running. At most one retry is made, and only when a recording id exists; its success goes to
    /// HandleConfigurationInfo.
    /// </summary>
    private async void HandleConfigurationInfoError(OneOf.Types.Error<string> error)
    {
        GetConfigInfoSuccessful = false;
        BringAppWindowToFront();
        _logger.LogErrorString(error, "Error getting Configuration Info for Recording Id: {RecordingId}", string.IsNullOrEmpty(_commandLineArg.Arguments.RecordingId) ? "No Id supplied" : _commandLineArg.Arguments.RecordingId);
        if (!RetryConnectionFailed && !string.IsNullOrEmpty(_commandLineArg.Arguments.RecordingId))
        {
            _logger.LogInformation("Retrying connection to recording server");
            (await _recordingInfoService.GetConfigurationInfoAsync(_commandLineArg.Arguments.RecordingId, true)).Switch(HandleConfigurationInfo, HandleRetryConfigurartionInfoError);
        }
    }

    /// <summary>
    /// Marks the retry as spent and brings the window forward so the failure is visible to the
    /// user.
    /// </summary>
    private void HandleRetryConfigurartionInfoError(OneOf.Types.Error<string> error)
    {
        _logger.LogError("Retry to connection failed");
        RetryConnectionFailed = true;
        BringAppWindowToFront();
    }

    /// <summary>
    /// Patient info errors are only logged; PatientId, PatientFullName and the context's patient
    /// fields keep their earlier values.
    /// </summary>
    private void HandlePatientInfoError(OneOf.Types.Error<string> error)
    {
        _logger.LogErrorString(error, "Error getting Patient Info for Recording Id: {RecordingId}", string.IsNullOrEmpty(_commandLineArg.Arguments.RecordingId) ? "No Id supplied" : _commandLineArg.Arguments.RecordingId);
    }

    private void HandlePatientInfo(PatientInfo patientInfo)
    {
        _logger.LogInformation("Handling Patient Info for {RecordingId}", patientInfo.RecordingId);
        PatientId = patientInfo.Id;
        // Always joined with one space, so a missing first or last name leaves a leading or
        // trailing space.
        PatientFullName = $"{patientInfo.FirstName} {patientInfo.LastName}";
        ConfigContext.PatientId = PatientId;
        ConfigContext.PatientName = PatientFullName;
        ConfigContext.PatientHeight = patientInfo.Height;
        ConfigContext.PatientWeight = patientInfo.Weight;
        // The generic Enum.TryParse overload without an ignoreCase flag is case-sensitive; a value
        // matching no GenderType name, including null, is stored as Unknown's name.
        ConfigContext.PatientGender = !Enum.TryParse<GenderType>(patientInfo.SexAtBirth, out var gender) ? GenderType.Unknown.ToString() : gender.ToString();
    }

    /// <summary>
    /// The order matters: the category is set before the recording types are built, because they
    /// are filtered by it. TimeZones is assigned before SelectInitialTimeZone, because that method
    /// reads them. If no recording type matches the preference, the category keeps its previous
    /// value.
    /// </summary>
    private void HandleConfigurationInfo(ConfigurationInfo info)
    {
        GetConfigInfoSuccessful = true;
        BringAppWindowToFront();

        _logger.LogInformation("Handling Configuration Info for {RecordingId}", info.RecordingId);
        ConfigContext.RecordingId = info.RecordingId;

        var requestedTypeGuid = info.RecordingTypes.FirstOrDefault(x => x.RecordingTypeId == info.RecordingTypePreference.RecordingTypeId);
        if (requestedTypeGuid is not null)
        {
            RequestedRecordingTypeCategory = SetRequestedTypeStringFromRecordingType(requestedTypeGuid);
        }

        SetRecordingTypeSelectionListViewModels(info);
        SetRecordingTypesInConfigureStepViewModel();

        // The template XML is built from whichever device is current when the configuration
        // arrives.
        ConfigContext.RecTempXml = CreateRecordingTemplateXML(info);
        ScheduleStepViewModel.TimeZones = ParseTimeZones(info);
        ScheduleStepViewModel.SelectedTimeZone = SelectInitialTimeZone();
        _logger.LogInformation("Done handling Configuration Info for {RecordingId}", info.RecordingId);
    }

    /// <summary>
    /// Parse timezone Ids (in IANA format, e.g. "America/Mexico_City") into timezone information.
    /// </summary>
    /// <remarks>
    /// Note that an IANA time zone ID isn't really a valid Windows time zone ID (https://learn.microsoft.com/en-us/dotnet/standard/base-types/worldwide-time-zone-and-culture-support),
    /// but you can convert them to Windows time zone ID using TimeZoneInfo.TryConvertIanaIdToWindowsId.
    ///
    /// Edge cases:
    ///   - In some cases there can be multiple IANA time zone IDs which maps to the same Windows time zone ID.
    ///     In that case it's undefined which Windows timezone we get when converting from IANA.
    ///   - Timezones which points to the same timezone, but with different names, will be seen as different timezones
    ///     because it's comparing with the Windows timezone ID.
    /// </remarks>
    private IEnumerable<TimeZoneDisplayViewModel> ParseTimeZones(ConfigurationInfo configInfo)
    {
        var timezones = new List<TimeZoneDisplayViewModel>();
        if (configInfo.AvailableTimezones is not null && configInfo.AvailableTimezones.Count > 0)
        {
            foreach (var configTimezone in configInfo.AvailableTimezones)
            {
                // The success flag of the conversion is ignored; a failed conversion is caught by
                // the empty check below, and that time zone is skipped.
                TimeZoneInfo.TryConvertIanaIdToWindowsId(configTimezone.TimezoneId, out var windowsTimezoneId);
                if (string.IsNullOrEmpty(windowsTimezoneId))
                    continue;

                try
                {
                    var timeZone = TimeZoneInfo.FindSystemTimeZoneById(windowsTimezoneId);
                    // The sign is added by hand because the custom TimeSpan format below prints no
                    // sign. For example, a base offset of -3.5 hours gives "-" and "03:30", so
                    // "(UTC-03:30) name". Only the base offset is shown, not daylight saving time.
                    var sign = timeZone.BaseUtcOffset.TotalHours < 0 ? "-" : "+";
                    var viewModel = new TimeZoneDisplayViewModel()
                    {
                        DisplayName = $"(UTC{sign}{timeZone.BaseUtcOffset:hh\\:mm}) {configTimezone.DisplayName}",
                        Info = timeZone,
                    };
                    timezones.Add(viewModel);
                }
                catch (TimeZoneNotFoundException)
                {
                    // A lookup failure skips only this entry, and the remaining time zones are
                    // still parsed.
                    _logger.LogError("Could not find timezone with ID={WindowsTimezoneId}", windowsTimezoneId);
                }
                catch (Exception e)
                {
                    _logger.LogError(e, "Could not create timezone");
                }
            }
        }

        return timezones;
    }

    /// <summary>
    /// Returns null when there are no time zones and the single entry when there is one. With more
    /// entries it picks the one whose Windows id ordinally equals the local time zone's id, and
    /// otherwise the first entry.
    /// </summary>
    private TimeZoneDisplayViewModel SelectInitialTimeZone()
    {
        if (!ScheduleStepViewModel.TimeZones.Any())
            return null;

        if (ScheduleStepViewModel.TimeZones.Count() == 1)
            return ScheduleStepViewModel.TimeZones.First();

        // Currently selected timezone is associated with device, which is problem when
        // device is ejected and connect step is shown again. So we have to reset the selected timezone.
        // If no device, we want to use the local timezone as default
        var timezone = ScheduleStepViewModel.TimeZones.FirstOrDefault(z => z.Info.Id.Equals(TimeZoneInfo.Local.Id, StringComparison.Ordinal));
        if (timezone != null)
            return timezone;

        return ScheduleStepViewModel.TimeZones.First();
    }

    public IEnumerable<RecordingTypeSelectionListItemViewModel> RecordingTypes
    {
        get
        {
            // For a T3 download device, types whose analysis protocol id contains "bodysleep"
            // (ignoring case) are hidden; for any other device the full list is returned.
            if (DeviceViewModel?.DownloadDevice is not LorvitorT3DownloadDevice)
                return _recordingTypes;

            return _recordingTypes.Where(x => !x.RecordingType.AnalysisProtocolId
                .Contains("bodysleep", StringComparison.OrdinalIgnoreCase));
        }
    }

    /// <summary>
    /// Convert the recording types from <see cref="ConfigurationInfo.RecordingTypes"/> to <see cref="RecordingTypeSelectionListItemViewModel"/>.
    /// </summary>
    /// <param name="info">Configuration info holding the recording types.</param>
    private void SetRecordingTypeSelectionListViewModels(ConfigurationInfo info)
    {
        // The match is an exact ordinal string comparison between StudyCategoryId and the enum
        // name, evaluated when the query is enumerated.
        _recordingTypes = info.RecordingTypes.Where(x => x.StudyCategoryId == RequestedRecordingTypeCategory.ToString()).Select(x => new RecordingTypeSelectionListItemViewModel(x));
    }

    /// <summary>
    /// Chooses the device ids used to look up templates. The two A1 variants look up the A1
    /// template and pair it with the A1 online id; the two online variants look up the online
    /// template and pair it with the plain A1 id. The T3S variant looks up the T3 template. Any
    /// other id, or null, is passed through unchanged for both.
    /// </summary>
    private string CreateRecordingTemplateXML(ConfigurationInfo info)
    {
        var templates = info.AvailableDeviceProfiles.Select(p => p.ToDomain());
        var recordingTypes = info.RecordingTypes.Select(r => r.ToDomain());

        var templateDeviceLookUpInfoLookup = DeviceViewModel.DeviceInformation?.Id;
        var templateDeviceLookUpInfoOnline = DeviceViewModel.DeviceInformation?.Id;
        switch (DeviceViewModel.DeviceInformation?.Id)
        {
            case "TelmeTec.T3SDevice":
                templateDeviceLookUpInfoLookup = "TelmeTec.T3Device";
                break;
            case "TelmeTec.A1Device":
            case "TelmeTec.A1SDevice":
                templateDeviceLookUpInfoLookup = "TelmeTec.A1Device";
                templateDeviceLookUpInfoOnline = "TelmeTec.A1OnlineDevice";
                break;
            case "TelmeTec.A1SOnlineDevice":
            case "TelmeTec.A1OnlineDevice":
                templateDeviceLookUpInfoLookup = "TelmeTec.A1OnlineDevice";
                templateDeviceLookUpInfoOnline = "TelmeTec.A1Device";
                break;
        }

        return DeviceXmlUtilities.CreateRecordingTemplateXML(templates, recordingTypes, templateDeviceLookUpInfoLookup, templateDeviceLookUpInfoOnline);
    }

    /// <summary>
    /// Only a device holding an already downloaded recording needs the check; in every other case
    /// configuring proceeds. If the recording is confirmed uploaded, the result is true. If it is
    /// not uploaded, or the service returns an error, the user's answer in the dialog decides.
    /// </summary>
    private async Task<bool> CheckStatusOfRecordingOnDevice()
    {
        if (DeviceViewModel.DeviceInformation is { DownloadStatus: DownloadStatus.Downloaded })
        {
            var uploadedResult = await _recordingInfoService.HasRecordingBeenUploadedAsync(DeviceViewModel.DeviceInformation?.RecordingID ?? string.Empty);
            if (uploadedResult.IsT0)
            {
                var result = uploadedResult.AsT0;
                if (!result)
                    result = await _messageDialogService.NotifyUserRecordingHasNotBeenUploaded();

                return result;
            }
            else
            {
                return await _messageDialogService.NotifyUserUnableToVerifyStatusOfRecordingOnDevice();
            }
        }

        return true;
    }

    /// <summary>
    /// Called both after a device change and after configuration info arrives; until configuration
    /// info exists there is nothing to show. Preselection uses the preferred type id, then a type
    /// named "Respiratory", and otherwise nothing is selected.
    /// </summary>
    private void SetRecordingTypesInConfigureStepViewModel()
    {
        if (_recordingTypes is null) return;

        ConfigureStepViewModel.RecordingTypes = new ObservableCollection<RecordingTypeSelectionListItemViewModel>(RecordingTypes);
        ConfigureStepViewModel.SelectedRecordingType = ConfigureStepViewModel.RecordingTypes.FirstOrDefault(x => x.RecordingType.RecordingTypeId == _requestedRecordingTypeGuid)
                                                       ?? ConfigureStepViewModel.RecordingTypes.FirstOrDefault(x => x.RecordingType.Name == "Respiratory");
    }

    private void BringAppWindowToFront()
    {
        _bringWindowToFrontService.BringAppWindowToFront();
    }

    /// <summary>
    /// Besides returning the category, this stores the preferred type id for preselection.
    /// Enum.Parse ignores case here and throws an ArgumentException when no RecordingTypeEnum
    /// member matches.
    /// </summary>
    private RecordingTypeEnum SetRequestedTypeStringFromRecordingType(RecordingType requestedType)
    {
        _requestedRecordingTypeGuid = requestedType.RecordingTypeId;

        return Enum.Parse<RecordingTypeEnum>(requestedType.StudyCategoryId, true);
    }
}
