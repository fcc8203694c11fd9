/*
 * Drives the configure step of a configuration flow by tracking the connected recording device,
 * the chosen recording type and an optional oximeter entry, and by pairing that oximeter over
 * Bluetooth. Assigning a device reloads the address and pin inputs from the template stored on it.
 * Choosing a recording type builds or clears OtherDevice and passes it to the channels view. Once
 * subscribed to a ConfigFlowViewStateManager, the move to the Schedule step copies the entered
 * values and a built recording template into the shared configure context.
 */
using System;
using System.Collections.ObjectModel;
using System.Linq;
using System.Reactive.Linq;
using System.Threading;
using System.Threading.Tasks;
using CommunityToolkit.Mvvm.ComponentModel;
using CommunityToolkit.Mvvm.Input;
using Microsoft.Extensions.Logging;
using MiniUi.Core.Helpers;
using MiniUi.Core.Models;
using MiniUi.Core.Models.Enums;
using MiniUi.Core.Services;
using Lorvitor.ComponentModel;
using QuadeZo.QuadeZo.A1;
using QuadeZo.QuadeZo.Common;
using ReactiveUI;

namespace MiniUi.Core.ViewModels;

public partial class ConfigFlowConfigureViewModel : ObservableObject, IObserver<ConfigFlowViewStepEnum>
{
    private readonly ILogger<ConfigFlowConfigureViewModel> _logger;
    /// <summary>
    /// Set only through Subscribe and read by IsActive; it stays null until a
    /// ConfigFlowViewStateManager is subscribed.
    /// </summary>
    private ConfigFlowViewStateManager _manager;
    /// <summary>
    /// Handle returned by the manager's Subscribe; disposing it in Unsubscribe or OnCompleted stops
    /// further step notifications.
    /// </summary>
    private IDisposable _unsubscribe;
    /// <summary>
    /// Shared context written by PairBluetooth (SkipPairing) and by OnNext (address, pin, recording
    /// type and template).
    /// </summary>
    private IConfigureContext _configureContext;

    [ObservableProperty] private ObservableCollection<RecordingTypeSelectionListItemViewModel> _recordingTypes =
        new ObservableCollection<RecordingTypeSelectionListItemViewModel>(Enumerable.Empty<RecordingTypeSelectionListItemViewModel>());

    /// <summary>
    /// Null when the selected recording type has no oximeter; UsesOtherDevices is derived from it.
    /// </summary>
    [ObservableProperty]
    [NotifyPropertyChangedFor(nameof(UsesOtherDevices))]
    [NotifyPropertyChangedFor(nameof(BluetoothAddressInput))]
    [NotifyPropertyChangedFor(nameof(PinAddressInput))]
    private OtherDeviceViewModel _otherDevice;

    [ObservableProperty]
    private RecordingTypeSelectionListItemViewModel _selectedRecordingType;

    /// <summary>
    /// Setting this runs OnConnectedDeviceChanged, which reloads the address and pin inputs from
    /// the device's template.
    /// </summary>
    [ObservableProperty]
    [NotifyPropertyChangedFor(nameof(IsBDA))]
    [NotifyPropertyChangedFor(nameof(RequiresPairing))]
    [NotifyPropertyChangedFor(nameof(OtherDeviceFieldValid))]
    private DownloadDeviceViewModel _connectedDevice;

    // We need string based input because the BluetoothAddress struct uses Regex to determine validity, so we can't bind directly.
    // Additionally input typically "dirties" the string while user inputs, so it's validated later
    [ObservableProperty]
    private string _bluetoothAddressInput;

    [ObservableProperty]
    private string _pinAddressInput;

    [ObservableProperty]
    [NotifyPropertyChangedFor(nameof(ShouldShowPairingErrorMessage))]
    [NotifyPropertyChangedFor(nameof(ShouldShowPairingSuccessMessage))]
    [NotifyPropertyChangedFor(nameof(ShouldBlueToothAddressInputBeEnabled))]
    private bool _isBluetoothPairing;
    [ObservableProperty]
    [NotifyPropertyChangedFor(nameof(ShouldShowPairingErrorMessage))]
    [NotifyPropertyChangedFor(nameof(ShouldShowPairingSuccessMessage))]
    private bool _hasPairedSuccessfully;
    /// <summary>
    /// Records whether pairing was attempted since the last device change; it has no notification
    /// of its own, so the two message properties see it only when IsBluetoothPairing or
    /// HasPairedSuccessfully next notifies.
    /// </summary>
    private bool _hasTriedPairing;

    public ConfigFlowConfigureViewModel(ILogger<ConfigFlowConfigureViewModel> logger, DownloadDeviceViewModel connectedDevice, IConfigureContext configureContext)
    {
        ConnectedDevice = connectedDevice;
        _configureContext = configureContext;

        ChannelsViewModel = new ChannelsViewComponentViewModel();

        OtherDevice = null; // null by default

        // Re-evaluates CanPairBluetooth only after typing pauses for 500 ms, and returns to the UI
        // thread because Throttle emits on a background scheduler.
        this.WhenAnyValue(x => x.BluetoothAddressInput)
            .Throttle(TimeSpan.FromMilliseconds(500))
            .ObserveOn(RxApp.MainThreadScheduler)
            .Subscribe(_ => PairBluetoothCommand.NotifyCanExecuteChanged());

        _logger = logger;
        _logger.LogCallerInfo();
    }

    public ChannelsViewComponentViewModel ChannelsViewModel { get; }

   [RelayCommand(CanExecute = nameof(CanPairBluetooth))]
   private async Task PairBluetooth(CancellationToken ct)
    {
        // Returns silently when there is no download device or the address is empty, leaving all
        // pairing state untouched.
        if (ConnectedDevice?.DownloadDevice != null && !string.IsNullOrEmpty(BluetoothAddressInput))
        {
            IsBluetoothPairing = true;
            HasPairedSuccessfully = false;
            // SkipPairing is cleared before the attempt and set again only on success, so a failed
            // or cancelled attempt leaves it false.
            _configureContext.SkipPairing = false;
            _hasTriedPairing = true;

            _logger.LogInformation("Start pairing BLE device " + BluetoothAddressInput);

            try
            {
                // Both tasks run in parallel and the delay task always yields false, so the
                // outcome rests on the device call and pairing takes at least one second; if that
                // call throws or is cancelled, WhenAll rethrows and HasPairedSuccessfully stays
                // false.
                var tasks = await Task.WhenAll(Task.Run(async () =>
                { // Extra 1s sleep here is to simulate the connection time as a multi-step process (e.g. "pairing" vs "connecting")
                    await Task.Delay(1000);
                    return false;
                }), DeviceHelper.ConnectAndSetBLEDeviceActivationModeAsync(ConnectedDevice.DownloadDevice,
                    BluetoothAddressInput, ct));
                HasPairedSuccessfully = tasks.Any(x => x); // Assume that any task returning true implies success
            }
            catch (Exception ex)
            {
                _logger.LogError(ex, "Pairing BLE device did not complete");
            }
            finally
            {
                // Runs after an exception too, so the address input is enabled again and a result
                // message can show.
                IsBluetoothPairing = false;
            }

            if (HasPairedSuccessfully)
            {
                _configureContext.SkipPairing = true;
            }
        }
    }

    /// <summary>
    /// Serves as the pair command's CanExecute and as the address check in OtherDeviceFieldValid; a
    /// null input is checked as an empty string.
    /// </summary>
    private bool CanPairBluetooth()
    {
        return BluetoothAddress.IsValid(BluetoothAddressInput ?? string.Empty);
    }

    [RelayCommand]
    private async Task ClearBluetooth()
    {
        if (ConnectedDevice != null)
        {
            BluetoothAddressInput = OtherDevice?.ConfiguredBluetoothId; // Reset text to the one detected from SPP
        }
        else
        {
            BluetoothAddressInput = string.Empty;
        }

        await Task.CompletedTask;
    }

    /// <summary>
    /// Only a ConfigFlowViewStateManager is accepted; any other provider is ignored and no
    /// subscription is made.
    /// </summary>
    public void Subscribe(IObservable<ConfigFlowViewStepEnum> provider)
    {
        if (provider is ConfigFlowViewStateManager manager)
        {
            _manager = manager;
            _unsubscribe = manager.Subscribe(this);
        }
    }

    public void Unsubscribe()
    {
        _unsubscribe?.Dispose();
    }

    public void OnCompleted()
    {
        Unsubscribe();
    }

    public void OnError(Exception error)
    {
        // Unimplemented
    }

    public void OnNext(ConfigFlowViewStepEnum value)
    {
        // Address and pin are written only when an OtherDevice exists and are otherwise cleared to
        // empty strings.
        if (value == ConfigFlowViewStepEnum.Schedule) // Valid info, push up to parent so schedule can use it
        {
            _configureContext.OximeterAddress = UsesOtherDevices ? BluetoothAddressInput ?? string.Empty : string.Empty;
            _configureContext.OximeterPin = UsesOtherDevices ? PinAddressInput ?? string.Empty : string.Empty;
            _configureContext.DeviceProfileId = SelectedRecordingType?.DeviceProfileId;
            _configureContext.RecordingType = SelectedRecordingType?.RecordingType.RecordingTypeId ?? string.Empty;
            _configureContext.RecordingTypeName = SelectedRecordingType?.RecordingType.Name;
            // Must follow the address and pin assignments, because the template builder copies
            // them from the context into the SPP channel.
            _configureContext.RecordingTemplate = this.CreateRecordingTemplateFromContext(_configureContext);

            // Update state in case FlowView is using it
            OnPropertyChanged(nameof(IsActive));
        }
    }

    /// <summary>
    /// Recomputed on each read; OnNext raises its change notification because step changes are not
    /// otherwise observed here.
    /// </summary>
    public bool IsActive => _manager?.CurrentStep == ConfigFlowViewStepEnum.Configure;

    public bool UsesOtherDevices => OtherDevice != null;

    /// <summary>
    /// Example: an attempt that ends with a false result leaves _hasTriedPairing true and the other
    /// two flags false, so only the error message shows; while pairing runs, neither message shows.
    /// </summary>
    public bool ShouldShowPairingErrorMessage => _hasTriedPairing && !IsBluetoothPairing && !HasPairedSuccessfully;

    public bool ShouldShowPairingSuccessMessage => _hasTriedPairing && !IsBluetoothPairing && HasPairedSuccessfully;

    public bool ShouldBlueToothAddressInputBeEnabled => !IsBluetoothPairing;

    public bool RequiresPairing => ConnectedDevice?.DownloadDevice is LorvitorSecondGenDownloadDevice;

    public bool IsBDA => RequiresPairing || ConnectedDevice?.DownloadDevice is LorvitorA1WPDDownloadableDevice;

    /// <summary>
    /// When IsBDA is true the field is valid if the Bluetooth address passes validation; for any
    /// other device, including none, the pin is validated instead.
    /// </summary>
    public bool OtherDeviceFieldValid => IsBDA ? CanPairBluetooth() : LorvitorAuxDeviceUtilitiesHelper.IsValidPin(PinAddressInput);

    /// <summary>
    /// Clears the previous pairing result so no stale message carries over, then assigns the
    /// device, which reloads the address and pin inputs.
    /// </summary>
    internal void UpdateFromNewModel(DownloadDeviceViewModel deviceViewModel)
    {
        _logger.LogCallerInfo();
        _hasTriedPairing = false;
        HasPairedSuccessfully = false;

        // This will trigger updates in all observing components
        ConnectedDevice = deviceViewModel;
    }

    partial void OnSelectedRecordingTypeChanged(RecordingTypeSelectionListItemViewModel? value)
    {
        // Clearing the selection leaves OtherDevice and the channels view as they were.
        if (value == null)
        {
            return;
        }

        ChannelsViewModel.SelectedRecordingType = value;

        if (!value.ContainsOximeter)
        {
            OtherDevice = null;
        }
        else
        {
            // If for some reason the ID is not present, we'll use the first one (should all be the same)
            var deviceId = ConnectedDevice?.DeviceInformation?.Id ??
                           value.RecordingType.DeviceProfiles.FirstOrDefault()?.DeviceTypeId;
            // With neither a device ID nor a profile, OtherDevice keeps its previous value but is
            // still passed to the channels view below.
            if (deviceId != null)
            {
                // Captures the current address and pin inputs, with null replaced by an empty
                // string; the device ID string depends on whether the device ID counts as second
                // generation.
                var sppChannel = new SPPTemplate
                {
                    BluetoothID = BluetoothAddressInput ?? string.Empty,
                    // Each recording device has different pin/bluetooth ID validation rules
                    DeviceID = DeviceUtilities.DeviceIdIsSecondGen(deviceId)
                        ? "TelmeTec.Elratro3150BLEOximeter"
                        : "TelmeTec.Elratro3150Oximeter",
                    PinNumber = PinAddressInput ?? string.Empty
                };

                OtherDevice = new OtherDeviceViewModel(sppChannel);
            }
        }

        ChannelsViewModel.OtherDevice = OtherDevice;
    }

    partial void OnConnectedDeviceChanged(DownloadDeviceViewModel? value)
    {
        var template = LorvitorDeviceUtilitiesHelper.ReadRecordingTemplateFromDevice(value?.DownloadDevice);

        // If no template is read, the address and pin inputs keep their current values.
        if (template == null)
        {
            return;
        }

        var spp = template.SPPChannels.FirstOrDefault();

        // Only the first SPP channel is used; with no channels both inputs become null.
        BluetoothAddressInput = spp?.BluetoothID;
        PinAddressInput = spp?.PinNumber;
    }
}
