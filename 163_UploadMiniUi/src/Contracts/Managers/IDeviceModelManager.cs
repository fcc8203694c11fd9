/*
 * Contract for a disposable owner of an observable device model list, with Initialize and
 * ImportAll operations.
 */
using System.Collections.ObjectModel;
using UploadMiniUi.ViewModels;

namespace UploadMiniUi.Contracts.Managers;

public interface IDeviceModelManager : IDisposable
{
    ObservableCollection<DeviceModel> DeviceModels { get; }

    void Initialize();

    void ImportAll();
}
