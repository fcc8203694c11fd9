/*
 * Keeps the observable list of recordings shown in the UI in step with stored upload entries, and
 * drives each recording through import from a device and upload to the server. Initialize and
 * Refresh build models from the upload entry manager, while ImportFromDevice events add or reuse a
 * model, copy files through FileTransferHelper and, when the copy succeeds, upload them. Each
 * model is wired through Add, so its state changes are forwarded to the transaction manager and
 * stored again as entries. Every model added to the list also triggers a lookup of its medical
 * record through the CollectionChanged handler.
 */
using System.Collections.ObjectModel;
using System.Collections.Specialized;
using CommunityToolkit.Mvvm.ComponentModel;
using Microsoft.Extensions.Logging;
using MiniUi.Core.Contracts.Abstractions;
using MiniUi.Core.Contracts.Services;
using MiniUi.Core.Models;
using Lorvitor.ComponentModel;
using OneOf.Types;
using BraneRix.DataEngine;
using UploadMiniUi.Contracts.Managers;
using UploadMiniUi.Contracts.Models;
using UploadMiniUi.Helpers;
using UploadMiniUi.ViewModels;
using static System.Math;
using IDispatcherQueue = MiniUi.Core.Contracts.Abstractions.IDispatcherQueue;

namespace UploadMiniUi.Managers;

public partial class RecordingModelManager : ObservableObject, IRecordingModelManager
{
    private readonly IRecordingInfoService _recordingInfoService;
    private readonly IModelTransactionManager _transactionManager;
    private readonly IUploadEntryManager _uploadEntryManager;
    private readonly IDispatcherQueue _dispatcherQueue;
    private readonly ICommandLineArgWrapper? _argWrapper;
    private readonly ILogger<RecordingModelManager> _logger;

    /// <summary>
    /// The source generator creates a public RecordingModels property that raises PropertyChanged
    /// when the collection is replaced.
    /// </summary>
    [ObservableProperty]
    private ObservableCollection<RecordingModel> _recordingModels;

    public RecordingModelManager(
        IRecordingInfoService recordingInfoService,
        IModelTransactionManager transactionManager,
        IUploadEntryManager uploadEntryManager,
        IDispatcherQueue dispatcherQueue,
        ICommandLineArgWrapper commandLineArgWrapper,
        ILogger<RecordingModelManager> logger)
    {
        _recordingInfoService = recordingInfoService;
        _uploadEntryManager = uploadEntryManager;
        _dispatcherQueue = dispatcherQueue;
        _transactionManager = transactionManager;
        _argWrapper = commandLineArgWrapper;
        _logger = logger;
        // Subscribed here and removed in Dispose; because the manager is registered as a
        // singleton, the subscription lasts as long as the app.
        _transactionManager.ImportFromDevice += OnImportFromDevice;
        RecordingModels = [];
        // The handler is attached only to this first collection; a collection assigned later
        // through RecordingModels would not carry it.
        RecordingModels.CollectionChanged += OnCollectionChanged;
    }

    public void Initialize()
    {
        _uploadEntryManager.Load();
        // With no stored entries, the list stays empty.
        if (!_uploadEntryManager.LatestEntries.Any())
            return;

        // Only entries chosen by GetEntriesToDisplay become models, each wired through Add.
        var entriesToDisplay = _uploadEntryManager.GetEntriesToDisplay();

        foreach (var entry in entriesToDisplay)
        {
            var model = new RecordingModel(entry);
            Add(model);
        }
    }

    public void Refresh()
    {
        // Iterates over a copy because the loop removes items from the collection it reads.
        foreach (var model in RecordingModels.ToArray())
        {
            if (!model.ToDatabaseEntry().ShouldBeVisibleInUi())
            {
                RecordingModels.Remove(model);
            }
        }

        _uploadEntryManager.Load();
        var entriesToAddIfNotPresent = _uploadEntryManager.GetEntriesToDisplay();
        // Newly stored entries are compared against the models left after pruning; a matching
        // serial id with a different state is added as a separate row, so a row for serial A that
        // is Uploading on screen but Uploaded in storage ends up shown twice.
        var currentModels = RecordingModels.ToArray();
        foreach (var entry in entriesToAddIfNotPresent)
        {
            var model = new RecordingModel(entry);
            if (currentModels.Any(vm => vm.RecordingSerialId == model.RecordingSerialId &&
                                        vm.CurrentRecordingState == model.CurrentRecordingState))
                continue;

            Add(model);
        }
    }

    private void Add(RecordingModel model)
    {
        model.RetryIconClicked += OnRetryIconClicked;
        model.StateChanged += OnRecordingStateChanged;
        model.RemoveModelClicked += OnRemoveModelClicked;

        // A URL given on the command line overrides each new model's ServerName; otherwise the
        // model keeps its own value.
        if (_argWrapper?.Arguments?.Url != null)
            model.ServerName = _argWrapper.Arguments.Url;

        RecordingModels.Add(model);
    }

    private void Remove(RecordingModel model)
    {
        // A model not in the list is ignored, so removing it twice does nothing.
        if (!RecordingModels.Contains(model))
            return;

        model.RetryIconClicked -= OnRetryIconClicked;
        model.StateChanged -= OnRecordingStateChanged;
        model.RemoveModelClicked -= OnRemoveModelClicked;
        RecordingModels.Remove(model);
    }

    private void OnImportFromDevice(object? sender, ImportFromDeviceEventArgs e)
    {
        // Events that carry no device are ignored.
        if (e.Device == null)
            return;

        // Matches on RecordingSerialId, so an import for a recording already listed reuses its
        // row; only when none matches is a new model built from e.Model.
        var recordingModel = RecordingModels.FirstOrDefault(rm => rm.RecordingSerialId == e.RecordingSerialId);

        if (recordingModel is null)
        {
            recordingModel = new RecordingModel(e.Model);
            Add(recordingModel);
        }

        RunImport(recordingModel, e.Device, e.CancellationTokenSource);
    }

    /// <summary>
    /// async void because it is started from an event handler and never awaited; the upload follows
    /// only when the import ended in ImportComplete.
    /// </summary>
    private async void RunImport(RecordingModel model, IDownloadDevice device, CancellationTokenSource cts)
    {
        await Import(model, device, cts);
        if (model.CurrentRecordingState == RecordingState.ImportComplete)
            await Upload(model);
    }

    private async void RunUpload(RecordingModel model)
    {
        // Retrying only re-uploads from ImportComplete or UploadFailed; any other state is
        // ignored.
        if (model.CurrentRecordingState is RecordingState.ImportComplete or RecordingState.UploadFailed)
            await Upload(model);
    }

    private async Task Import(RecordingModel model, IDownloadDevice device, CancellationTokenSource cts)
    {
        // Sets the model to InProgress and resets its progress to 0 before copying starts.
        var progress = SetupTransfer(model, RecordingState.InProgress);

        await Task.Delay(50); // Force the task onto a new message loop

        var success = await FileTransferHelper.CopyFilesFromDeviceToTempStorage(
            device,
            model.TemporaryStoragePath,
            progress,
            cts.Token);

        // The copy result maps straight to ImportComplete or ImportFailed, which RunImport checks
        // next.
        model.CurrentRecordingState = success
            ? RecordingState.ImportComplete
            : RecordingState.ImportFailed;
    }

    private async Task Upload(RecordingModel model)
    {
        var progress = SetupTransfer(model, RecordingState.Uploading);

        await Task.Delay(50); // Force the task onto a new message loop

        var success = await FileTransferHelper.UploadFilesFromTempStorageToServer(
            model.RecordingId,
            model.TemporaryStoragePath,
            progress);

        // Uploaded also covers a recording the server already had, because the helper returns true
        // in that case.
        model.CurrentRecordingState = success
            ? RecordingState.Uploaded
            : RecordingState.UploadFailed;
    }

    /// <summary>
    /// Progress values are scaled to percent with Math.Round, which rounds halves to even: 0.4567
    /// gives 46, and 0.125 gives 12. Each update is posted through the dispatcher queue, and
    /// Task.FromResult only adapts the assignment to the async delegate EnqueueAsync expects.
    /// </summary>
    private Progress<double> SetupTransfer(RecordingModel model, RecordingState transferState)
    {
        model.CurrentRecordingState = transferState;
        model.ProgressValue = 0;

        var progress = new Progress<double>();
        progress.ProgressChanged += (_, d) =>
        {
            _dispatcherQueue.EnqueueAsync(() =>
                Task.FromResult(model.ProgressValue = Round(100 * d)));
        };

        return progress;
    }

    /// <summary>
    /// Each state change both notifies listeners and stores the model's current entry, so stored
    /// state follows what the UI shows.
    /// </summary>
    private void OnRecordingStateChanged(RecordingModel model)
    {
        _transactionManager.NotifyRecordingStateChanged(model);
        _uploadEntryManager.Add(model.ToDatabaseEntry());
    }

    private async void OnCollectionChanged(object? sender, NotifyCollectionChangedEventArgs e)
    {
        // Only additions and replacements bring new items that may need a medical record.
        if (e.Action != NotifyCollectionChangedAction.Replace && e.Action != NotifyCollectionChangedAction.Add)
            return;

        if (e.NewItems == null)
            return;

        // Lookups run one after another, each awaited before the next starts.
        foreach (var model in e.NewItems.Cast<IUploadModel>())
            await GetMedicalRecord(model);
    }

    private async Task GetMedicalRecord(IUploadModel model)
    {
        // Skips models that have no RecordingId yet or already hold a medical record.
        if (string.IsNullOrEmpty(model.RecordingId) || !string.IsNullOrEmpty(model.MedicalRecord))
            return;

        _logger.LogInformation($"Getting medical record for recordingID: {model.RecordingId}");
        var result = await _recordingInfoService.GetMedicalRecordAsync(model.RecordingId);
        // On error the medical record stays empty and only a log line is written; adding or
        // replacing the same model later tries again.
        result.Switch(
            res =>
            {
                model.MedicalRecord = res;
            },
            err =>
            {
                _logger.LogError($"Unable to get medical record for recordingID: {model.RecordingId}", err);
            });
    }

    private void OnRetryIconClicked(RecordingModel model)
    {
        // A failed import is retried through the transaction manager, since a re-import needs the
        // device; every other state goes to RunUpload, which ignores states other than
        // ImportComplete and UploadFailed.
        if (model.CurrentRecordingState == RecordingState.ImportFailed)
            _transactionManager.NotifyRetryImport(model);
        else
            RunUpload(model);
    }

    private void OnRemoveModelClicked(RecordingModel model)
    {

        // Temporary files are deleted and the entry is handed to the upload entry manager again
        // before the model leaves the list.
        model.DeleteTemporaryStorage();
        _uploadEntryManager.Add(model.ToDatabaseEntry());
        Remove(model);
    }

    public void Dispose()
    {
        // Undoes the constructor's subscriptions and disposes the upload entry manager.
        _transactionManager.ImportFromDevice -= OnImportFromDevice;
        RecordingModels.CollectionChanged -= OnCollectionChanged;
        _uploadEntryManager.Dispose();
    }
}
