/*
 * Relays import, retry and recording-state notifications between models and their listeners: each
 * Notify method wraps the model in an event-args object and raises the matching event, doing
 * nothing when no handler is attached. The args copy the model's values when created, so later
 * changes to the model do not show in an event already raised.
 */
using Lorvitor.ComponentModel;
using UploadMiniUi.Contracts.Managers;
using UploadMiniUi.Contracts.Models;
using UploadMiniUi.ViewModels;

namespace UploadMiniUi.Managers;

/// <summary>
/// The base args carry only the recording serial id, which listeners use to find the matching
/// model.
/// </summary>
public class ModelTransactionEventArgs : EventArgs
{
    public string RecordingSerialId;

    public ModelTransactionEventArgs(IUploadModel model)
    {
        RecordingSerialId = model.RecordingSerialId;
    }
}

public class RecordingStateChangedEventArgs : ModelTransactionEventArgs
{
    public RecordingState NewRecordingState { get; }
    public RecordingStateChangedEventArgs(RecordingModel model) : base(model)
    {
        NewRecordingState = model.CurrentRecordingState;
    }
}

public class ImportFromDeviceEventArgs : ModelTransactionEventArgs
{
    public IDownloadDevice? Device { get; }
    /// <summary>
    /// This is the source the model held when notified; CancelImport cancels it before giving the
    /// model a new one.
    /// </summary>
    public CancellationTokenSource? CancellationTokenSource { get; }
    public IUploadModel Model { get; }

    public ImportFromDeviceEventArgs(DeviceModel model) : base(model)
    {
        Model = model;
        Device = model.Device;
        CancellationTokenSource = model.CancellationTokenSource;
    }
}

public class ModelTransactionManager : IModelTransactionManager
{
    public event EventHandler<ImportFromDeviceEventArgs>? ImportFromDevice;
    public event EventHandler<RecordingStateChangedEventArgs>? RecordingStateChanged;
    public event EventHandler<ModelTransactionEventArgs>? RetryImport;

    public void NotifyImportFromDevice(DeviceModel model)
    {
        ImportFromDevice?.Invoke(this, new ImportFromDeviceEventArgs(model));
    }

    public void NotifyRetryImport(RecordingModel model)
    {
        RetryImport?.Invoke(this, new ModelTransactionEventArgs(model));
    }

    public void NotifyRecordingStateChanged(RecordingModel model)
    {
        RecordingStateChanged?.Invoke(this, new RecordingStateChangedEventArgs(model));
    }
}
