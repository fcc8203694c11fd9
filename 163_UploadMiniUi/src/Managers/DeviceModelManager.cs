/*
 * Keeps an observable list of device models in step with the devices a listener reports, and
 * routes user actions on each model to scan, import, cancel or eject. Initialize must be called
 * after construction: it scans, seeds the list and only then subscribes to add and remove events,
 * which are batched in 500 ms windows and applied on the UI thread. Changes to the list go through
 * Add, Remove or ReplaceDeviceModel, which wire or unwire each model's click handlers and put a
 * placeholder model back when the list empties. Added or replaced models get their medical record
 * and state from the recording service, upload history and upload entries, and recording-state
 * events from the transaction manager update them during import.
 */
using System.Collections.ObjectModel;
using System.Collections.Specialized;
using System.Reactive.Linq;
using CommunityToolkit.Mvvm.ComponentModel;
using Microsoft.Extensions.Logging;
using Lorvitor.ComponentModel;
using QuadeZo.QuadeZo.A1;
using ReactiveUI;
using MiniUi.Core.Contracts.Services;
using MiniUi.Core.Helpers;
using MiniUi.Core.Models.Enums;
using BraneRix.DataEngine;
using UploadMiniUi.Contracts.Managers;
using UploadMiniUi.Contracts.Models;
using UploadMiniUi.Helpers;
using UploadMiniUi.ViewModels;
using ObservableExtensions = System.ObservableExtensions;

namespace UploadMiniUi.Managers;

public partial class DeviceModelManager : ObservableObject, IDeviceModelManager, IDisposable
{
    private readonly ILogger<DeviceModelManager> _logger;
    private readonly IDeviceListenerExtended _deviceListener;
    private readonly IRecordingInfoService _recordingInfoService;
    private readonly IModelTransactionManager _transactionManager;
    private readonly IUploadEntryManager _uploadEntryManager;

    /// <summary>
    /// The generated DeviceModels property raises change notification, but CollectionChanged is
    /// hooked only on the instance created in the constructor, so the list should be changed in
    /// place rather than replaced.
    /// </summary>
    [ObservableProperty]
    private ObservableCollection<DeviceModel> _deviceModels;

    public DeviceModelManager(IDeviceListenerExtended deviceListener, IRecordingInfoService recordingInfoService,
        IModelTransactionManager transactionManager, IUploadEntryManager uploadEntryManager, ILogger<DeviceModelManager> logger)
    {
        _logger = logger;
        _deviceListener = deviceListener;
        _recordingInfoService = recordingInfoService;
        _uploadEntryManager = uploadEntryManager;
        _transactionManager = transactionManager;
        // Both handlers are detached again in Dispose.
        _transactionManager.RetryImport += OnRetryImport;
        _transactionManager.RecordingStateChanged += OnRecordingStateChanged;

        DeviceModels = new ObservableCollection<DeviceModel>();
        // Hooked before any model is added, so the models Initialize adds also get their medical
        // record and state looked up.
        DeviceModels.CollectionChanged += OnCollectionChanged;
    }

    public void Initialize()
    {
        _deviceListener.Scan();

        // Initialize current list of devices
        var deviceInformationList = _deviceListener.GetActiveDeviceInformationList();
        // With no active device, a placeholder model keeps one entry in the list.
        if (deviceInformationList != null && deviceInformationList.Any())
        {
            AddDeviceModels(deviceInformationList);
        }
        else
        {
            // Create an empty device to hold space
            AddDeviceModel();
        }

        // Devices found before this point come only from the list read above; later arrivals and
        // removals come through the event streams.
        SubscribeToDeviceListenerEvents();
    }

    public void ImportAll()
    {
        // Only Connected models are imported; Empty, Importing and NotUploaded models are skipped.
        var devicesToAutoImport = DeviceModels.Where(m => m.CurrentDeviceState == DeviceState.Connected);
        foreach (var model in devicesToAutoImport)
        {
            _transactionManager.NotifyImportFromDevice(model);
        }
    }

    private void SubscribeToDeviceListenerEvents()
    {
        // Buffer emits a list every 500 ms, possibly empty, so three devices plugged in within one
        // window arrive as a single list of three. WhereNotNull drops devices that are not
        // DownloadDeviceInformation.
        ObservableExtensions.Subscribe(
            Observable.FromEventPattern<DeviceInformationEventArgs>(_deviceListener, "DeviceAdded")
                .Select(s => s.EventArgs.Device as DownloadDeviceInformation)
                .WhereNotNull()
                .Buffer(TimeSpan.FromMilliseconds(500))
                .ObserveOn(RxApp.MainThreadScheduler),
            AddDeviceModels);

        // Removal batches use the same 500 ms window and are also applied on the UI thread.
        ObservableExtensions.Subscribe(
            Observable.FromEventPattern<DeviceInformationEventArgs>(_deviceListener, "DeviceRemoved")
                .Select(s => s.EventArgs.Device as DownloadDeviceInformation)
                .Buffer(TimeSpan.FromMilliseconds(500))
                .ObserveOn(RxApp.MainThreadScheduler),
            RemoveDeviceModels);
    }

    private void RemoveDeviceModels(IList<DownloadDeviceInformation> deviceInformationList)
    {
        foreach (var deviceInformation in deviceInformationList)
        {
            RemoveDeviceModel(deviceInformation);
        }
    }

    private void RemoveDeviceModel(DownloadDeviceInformation deviceInformation)
    {
        // Models are matched by the recording serial id string built from the device information,
        // not by the device serial number.
        var recordingSerialIdToRemove = StringFormatHelper.GetRecordingSerialIdString(deviceInformation);
        var deviceModelToRemove = DeviceModels.FirstOrDefault(dm => dm.RecordingSerialId == recordingSerialIdToRemove);
        if (deviceModelToRemove != null)
        {
            Remove(deviceModelToRemove);
        }
    }

    private void Remove(DeviceModel model)
    {
        if (!DeviceModels.Contains(model)) return;

        _logger.LogInformation($"Removing device model (SN: {model.DeviceSerialNumber})");
        model.ButtonClicked -= OnDeviceButtonClicked;
        model.IconClicked -= RunEject;
        DeviceModels.Remove(model);

        // Removing the last model puts a placeholder back, so the list never stays empty.
        if (!DeviceModels.Any())
        {
            AddDeviceModel();
        }
    }

    private void AddDeviceModel()
    {
        // Adds a model built without device information; Initialize and Remove use it as a
        // placeholder.
        Add(new DeviceModel());
    }

    private void AddDeviceModel(DownloadDeviceInformation deviceInformation, DeviceState deviceState = DeviceState.Connected)
    {
        var model = new DeviceModel(deviceInformation, deviceState);
        Add(model);
    }

    private void AddDeviceModels(IList<DeviceInformation>? deviceInformationList)
    {
        if (deviceInformationList == null) return;
        foreach (var deviceInformation in deviceInformationList)
        {
            // Entries that are not DownloadDeviceInformation are skipped.
            if (deviceInformation is not DownloadDeviceInformation downloadDeviceInformation) continue;
            AddDeviceModel(downloadDeviceInformation, DeviceState.Connected);
        }
    }

    private void AddDeviceModels(IList<DownloadDeviceInformation> deviceInformationList)
    {
        if (deviceInformationList == null) return;
        foreach (var deviceInformation in deviceInformationList)
        {
            AddDeviceModel(deviceInformation, DeviceState.Connected);
        }
    }

    private void Add(DeviceModel model)
    {
        // Skips a model the list already holds, as judged by DeviceModel equality.
        if (DeviceModels.Contains(model)) return;
        // An Empty model is overwritten in place, keeping its index and raising a Replace change
        // instead of Add; OnCollectionChanged handles both.
        var deviceModelToReplace = DeviceModels.FirstOrDefault(dm => dm.CurrentDeviceState == DeviceState.Empty);
        if (deviceModelToReplace != null)
        {
            _logger.LogInformation($"Replacing empty device model (SN: {model.DeviceSerialNumber})");
            ReplaceDeviceModel(deviceModelToReplace, model);
        }
        else
        {
            model.ButtonClicked += OnDeviceButtonClicked;
            model.IconClicked += RunEject;
            _logger.LogInformation($"Adding new device model (SN: {model.DeviceSerialNumber})");
            DeviceModels.Add(model);
        }
    }

    private void ReplaceDeviceModel(DeviceModel oldModel, DeviceModel newModel)
    {
        // Click handlers move from the outgoing model to the incoming one, so only models in the
        // list stay wired.
        newModel.ButtonClicked += OnDeviceButtonClicked;
        newModel.IconClicked += RunEject;
        oldModel.ButtonClicked -= OnDeviceButtonClicked;
        oldModel.IconClicked -= RunEject;
        var index = DeviceModels.IndexOf(oldModel);
        // Setting the indexer raises Replace with newModel in NewItems.
        DeviceModels[index] = newModel;
    }

    private void OnDeviceButtonClicked(DeviceModel deviceModel)
    {
        // The button's meaning depends on the model's state; states not listed here ignore the
        // click.
        switch (deviceModel.CurrentDeviceState)
        {
            case DeviceState.Empty:
                ScanForDevice();
                break;
            case DeviceState.Connected:
                RunImport(deviceModel);
                break;
            case DeviceState.Importing:
                CancelImport(deviceModel);
                break;
            case DeviceState.NotUploaded:
                RunEject(deviceModel);
                break;
        }
    }

    /// <summary>
    /// Force scan for devices
    /// </summary>
    private void ScanForDevice()
    {
        // Rescans, then keeps only active devices whose Serial matches no model's
        // DeviceSerialNumber; with models for serials A and B and active devices A, B and C, only
        // C is added.
        _deviceListener.Scan();
        var missingDeviceInformationList = _deviceListener.GetActiveDeviceInformationList()
            .Where(d => DeviceModels.All(dm => dm.DeviceSerialNumber != d.Serial))
            .ToArray();
        if (!missingDeviceInformationList.Any()) return;
        AddDeviceModels(missingDeviceInformationList);
    }

    private void OnRetryImport(object? sender, ModelTransactionEventArgs e)
    {
        // RunImport checks again that the model is Connected and has a device before notifying.
        var dmToRetry = DeviceModels.FirstOrDefault(dm => dm.RecordingSerialId == e.RecordingSerialId);
        if (dmToRetry == null)
        {
            _logger.LogError($"Device not found for with RecordingSerialId (SN: {e.RecordingSerialId})");
            return;
        };

        RunImport(dmToRetry);
    }

    private void OnRecordingStateChanged(object? sender, RecordingStateChangedEventArgs e)
    {
        var dmToUpdate = DeviceModels.FirstOrDefault(dm => dm.RecordingSerialId == e.RecordingSerialId);
        if (dmToUpdate == null) return;

        // Pending shows as Importing, Available as Connected, and the finished or removed states
        // as NotUploaded; any other state leaves the model unchanged.
        switch (e.NewRecordingState)
        {
            case RecordingState.Pending:
                dmToUpdate.CurrentDeviceState = DeviceState.Importing;
                break;
            case RecordingState.Available:
                dmToUpdate.CurrentDeviceState = DeviceState.Connected;
                break;
            case RecordingState.Uploaded:
            case RecordingState.RemovedFromDatabase:
            case RecordingState.RemovedFromDevice:
            case RecordingState.CannotRemove:
                dmToUpdate.CurrentDeviceState = DeviceState.NotUploaded;
                break;
        }
    }

    /// <summary>
    /// Notify DataEngine to start the import process
    /// </summary>
    private void RunImport(DeviceModel model)
    {
        if (model.CurrentDeviceState != DeviceState.Connected || model.Device == null) return;
        _transactionManager.NotifyImportFromDevice(model);
    }

    private void CancelImport(DeviceModel model)
    {
        // The current import is cancelled, then the model gets a fresh source so a later import
        // does not start out cancelled.
        model.CancellationTokenSource?.Cancel();
        model.CancellationTokenSource = new CancellationTokenSource();
    }

    private async void RunEject(DeviceModel model)
    {
        // The eject runs through Task.Run, off the thread that raised the click.
        await Task.Run(() => EjectDeviceModel(model));
    }

    private async Task EjectDeviceModel(DeviceModel model)
    {
        _logger.LogInformation($"Ejecting device model (SN: {model.DeviceSerialNumber})");

        // When the model has no device this stays false, and the method returns early unless the
        // device check below passes.
        var ejectAlreadySucceeded = false;
        if (model.Device != null)
        {
            ejectAlreadySucceeded = await model.Device.Eject(false);
        }

        if (!ejectAlreadySucceeded)
        {
            // A failed eject is only followed up for WPD devices
            if (model.Device is not LorvitorA1WPDDownloadableDevice)
            {
                return;
            }
        }
        
        _logger.LogInformation($"Notifying on device removed (SN: {model.DeviceSerialNumber})");
        // Reports the removal to the listener; this method does not take the model out of
        // DeviceModels itself.
        _deviceListener.OnDeviceRemoved(model.DeviceInformation);
        if (!DeviceModels.Any())
        {
            AddDeviceModel();
        }
    }

    /// <summary>
    /// Compare each UploadModel in the NewItems of the UI's list of devices to the recordings in the database.
    /// </summary>
    private async void OnCollectionChanged(object? sender, NotifyCollectionChangedEventArgs e)
    {
        // Since `Reset` is only invoked when the entire collection is refreshed, we should try for each pass over
        // `NewItems` as well as for `Add` events specifically.
        if (e.Action != NotifyCollectionChangedAction.Replace && e.Action != NotifyCollectionChangedAction.Add) return;
        if (e.NewItems == null) return;
        // Items are handled one at a time, the medical record first and then the device state, and
        // each is cast to IUploadModel.
        foreach (var newItem in e.NewItems.Cast<IUploadModel>())
        {
            // If the database has a match, fetch the medical record and update the device model
            await GetMedicalRecord(newItem);
            await SetDeviceState(newItem);
        }
    }

    private async Task GetMedicalRecord(IUploadModel model)
    {
        // Nothing is fetched without a recording id or when a medical record is already set, so
        // placeholder models cost no lookup.
        if (string.IsNullOrEmpty(model.RecordingId) || !string.IsNullOrEmpty(model.MedicalRecord)) return;
        
        _logger.LogInformation($"Getting medical record for recordingID: {model.RecordingId}");
        var idResult = await _recordingInfoService.GetMedicalRecordAsync(model.RecordingId);
        // A success result stores the record on the model; an error is only logged and leaves the
        // record unchanged.
        idResult.Switch(
            res => { model.MedicalRecord = res; },
            err =>
            {
                _logger.LogError($"Unable to get medical record for recordingID: {model.RecordingId}", err);
            }
        );
    }

    private async Task SetDeviceState(IUploadModel model)
    {
        if (string.IsNullOrEmpty(model.RecordingId)) return;
        // Only DeviceModel instances carry a device state to set.
        if (model is not DeviceModel deviceModel) return;
        
        _logger.LogInformation($"Checking if recording has been uploaded for recordingID: {deviceModel.RecordingId}");
        // An uploaded recording shows as NotUploaded at once, ahead of any upload entry.
        if (await FileTransferHelper.HasRecordingBeenUploaded(deviceModel.RecordingId))
        {
            deviceModel.CurrentDeviceState = DeviceState.NotUploaded;
            return;
        }

        // A model already marked NotUploaded keeps that state.
        if (deviceModel.CurrentDeviceState == DeviceState.NotUploaded) return;
        
        // Get most recent UploadEntry
        _uploadEntryManager.Load();
        // Load refreshes the entries before they are read; the first entry with the same recording
        // id is used.
        var latestEntry = _uploadEntryManager.LatestEntries?.FirstOrDefault(e => e.RecordingId == deviceModel.RecordingId);
        if (latestEntry != null)
        {
            switch (latestEntry.RecordingState)
            {
                case RecordingState.New:
                case RecordingState.Pending:
                case RecordingState.Available:
                    deviceModel.CurrentDeviceState = DeviceState.Connected;
                    break;
                case RecordingState.Uploaded:
                case RecordingState.RemovedFromDatabase:
                case RecordingState.RemovedFromDevice:
                    // A deleted entry makes the device Connected again, so it can be imported
                    // anew; otherwise it shows as NotUploaded.
                    deviceModel.CurrentDeviceState = latestEntry.Deleted ? DeviceState.Connected : DeviceState.NotUploaded;
                    break;
                case RecordingState.CannotRemove:
                    deviceModel.CurrentDeviceState = DeviceState.NotUploaded;
                    break;
            }
        }
    }

    public void Dispose()
    {
        // Detaches this manager from the collection and the transaction manager, then disposes the
        // upload entry manager.
        DeviceModels.CollectionChanged -= OnCollectionChanged;
        _transactionManager.RetryImport -= OnRetryImport;
        _transactionManager.RecordingStateChanged -= OnRecordingStateChanged;
        _uploadEntryManager.Dispose();
    }
}
