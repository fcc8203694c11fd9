// Written from its callers (from its callers: DeviceModelManager, ModelTransactionManager, RecordingModelManager
// and IUploadModel): the view model of one download device in the upload program's device list. A model without device
// information is the list's placeholder (Empty). The device itself is made by DownloadDeviceFactory from the
// device plugin its information names; its recording is copied to a folder of its own under the temporary folder.
using CommunityToolkit.Mvvm.ComponentModel;
using CommunityToolkit.Mvvm.Input;
using Lorvitor.ComponentModel;
using MiniUi.Core.Helpers;
using MiniUi.Core.Models.Enums;
using MiniUi.Core.Services;
using UploadMiniUi.Contracts.Models;

namespace UploadMiniUi.ViewModels;

public partial class DeviceModel : ObservableObject, IUploadModel
{
    private IDownloadDevice? _device;

    [ObservableProperty]
    private DeviceState _currentDeviceState;

    [ObservableProperty]
    private string _medicalRecord;

    public DeviceModel()
    {
        CurrentDeviceState = DeviceState.Empty;
    }

    public DeviceModel(DownloadDeviceInformation deviceInformation, DeviceState deviceState)
    {
        DeviceInformation = deviceInformation;
        CurrentDeviceState = deviceState;
    }

    public event Action<DeviceModel>? ButtonClicked;
    public event Action<DeviceModel>? IconClicked;

    public DownloadDeviceInformation? DeviceInformation { get; }

    public IDownloadDevice? Device =>
        _device ??= DeviceInformation == null ? null : new DownloadDeviceFactory().CreateFromDeviceInformation(DeviceInformation).Item1;

    public CancellationTokenSource? CancellationTokenSource { get; set; } = new();

    public string RecordingId => DeviceInformation?.RecordingID;
    public string DeviceSerialNumber => DeviceInformation?.Serial;
    public string RecordingSerialId => DeviceInformation == null ? null : StringFormatHelper.GetRecordingSerialIdString(DeviceInformation);
    public string TemporaryStoragePath => DeviceInformation == null ? null : Path.Combine(Path.GetTempPath(), "UploadMiniUi", RecordingSerialId);

    [RelayCommand]
    private void Button() => ButtonClicked?.Invoke(this);

    [RelayCommand]
    private void Icon() => IconClicked?.Invoke(this);

    public UploadEntry ToDatabaseEntry() =>
        new(RecordingId, TemporaryStoragePath, DeviceSerialNumber, RecordingState.New, DateTime.UtcNow, default);
}
