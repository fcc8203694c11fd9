/*
 * Contract for a disposable owner of the observable recording model list, filled by Initialize and
 * resynchronised by Refresh.
 */
using System.Collections.ObjectModel;
using UploadMiniUi.ViewModels;

namespace UploadMiniUi.Contracts.Managers;

public interface IRecordingModelManager : IDisposable
{
    ObservableCollection<RecordingModel> RecordingModels { get; }
    void Initialize();
    void Refresh();
}
