/*
 * Publish/subscribe contract for import requests from a device, import retries and recording state
 * changes, with one Notify method for each kind; RecordingModelManager listens to ImportFromDevice
 * and calls the other two.
 */
using UploadMiniUi.Managers;
using UploadMiniUi.ViewModels;

namespace UploadMiniUi.Contracts.Managers;

public interface IModelTransactionManager
{
    event EventHandler<ImportFromDeviceEventArgs> ImportFromDevice;
    event EventHandler<RecordingStateChangedEventArgs> RecordingStateChanged;
    event EventHandler<ModelTransactionEventArgs> RetryImport;

    void NotifyImportFromDevice(DeviceModel model);
    void NotifyRetryImport(RecordingModel model);
    void NotifyRecordingStateChanged(RecordingModel model);
}
