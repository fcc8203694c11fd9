// Written from its callers (from its callers: RecordingModelManager, ModelTransactionManager and IUploadModel):
// the view model of one recording in the upload program's list: its import and upload state (each change raises
// StateChanged, which the manager stores as an upload entry), the transfer's progress in percent, and the retry and
// remove buttons. It is made from a device's model (a new import) or from a stored upload entry.
using CommunityToolkit.Mvvm.ComponentModel;
using CommunityToolkit.Mvvm.Input;
using Lorvitor.ComponentModel;
using UploadMiniUi.Contracts.Models;
using UploadMiniUi.Helpers;

namespace UploadMiniUi.ViewModels;

public partial class RecordingModel : ObservableObject, IUploadModel
{
    private readonly DateTime _createdTimestamp;
    private DateTime _completedTimestamp;
    private bool _removedByUser;
    private bool _deleted;
    private RecordingState _currentRecordingState;

    [ObservableProperty]
    private double _progressValue;

    [ObservableProperty]
    private string _serverName;

    [ObservableProperty]
    private string _medicalRecord;

    public RecordingModel(IUploadModel model)
    {
        RecordingId = model.RecordingId;
        DeviceSerialNumber = model.DeviceSerialNumber;
        TemporaryStoragePath = model.TemporaryStoragePath;
        MedicalRecord = model.MedicalRecord;
        _currentRecordingState = RecordingState.New;
        _createdTimestamp = DateTime.UtcNow;
    }

    public RecordingModel(UploadEntry entry)
    {
        RecordingId = entry.RecordingId;
        DeviceSerialNumber = entry.DeviceSerialNumber;
        TemporaryStoragePath = entry.RecordingPath;
        _currentRecordingState = entry.RecordingState;
        _createdTimestamp = entry.CreatedTimestamp;
        _completedTimestamp = entry.CompletedTimestamp;
        _removedByUser = entry.RemovedByUser;
        _deleted = entry.Deleted;
    }

    public event Action<RecordingModel>? RetryIconClicked;
    public event Action<RecordingModel>? StateChanged;
    public event Action<RecordingModel>? RemoveModelClicked;

    public string RecordingId { get; }
    public string DeviceSerialNumber { get; }
    public string RecordingSerialId => RecordingId + "_" + DeviceSerialNumber;
    public string TemporaryStoragePath { get; }

    public RecordingState CurrentRecordingState
    {
        get => _currentRecordingState;
        set
        {
            if (!SetProperty(ref _currentRecordingState, value)) return;
            if (value == RecordingState.Uploaded)
                _completedTimestamp = DateTime.UtcNow;
            StateChanged?.Invoke(this);
        }
    }

    [RelayCommand]
    private void RetryIcon() => RetryIconClicked?.Invoke(this);

    [RelayCommand]
    private void RemoveModel()
    {
        _removedByUser = true;
        RemoveModelClicked?.Invoke(this);
    }

    public void DeleteTemporaryStorage()
    {
        FileTransferHelper.DeleteTempStorage(TemporaryStoragePath);
        _deleted = true;
    }

    public UploadEntry ToDatabaseEntry() =>
        new(RecordingId, TemporaryStoragePath, DeviceSerialNumber, CurrentRecordingState, _createdTimestamp,
            _completedTimestamp, deleted: _deleted, removedByUser: _removedByUser);
}
