using System.Threading.Tasks;

namespace Lorvitor.ComponentModel
{
    /// <summary>
    /// Result of scanning a path: info about a recording that can be loaded. LoadRecording builds a
    /// recording, LoadData fills containers the caller provides. All loads take a cancellation
    /// token.
    /// </summary>
    public interface IScanResult
    {
        Task<IRecording> LoadRecording(System.Threading.CancellationToken cancellationToken);
        Task<IRecording> LoadRecording(LoadOptions options, System.Threading.CancellationToken cancellationToken);
        Task LoadData(ISignals signals, TemporaryScorings scorings, IMediaChannels mediaChannels, IDeviceEvents deviceEvents, System.Threading.CancellationToken cancellationToken);
        Task LoadData(LoadOptions options, ISignals signals, TemporaryScorings scorings, IMediaChannels mediaChannels, IDeviceEvents deviceEvents, System.Threading.CancellationToken cancellationToken);
        RecordingTemplate GetRecordingTemplate();
        IRecordingInfo Info { get; }
        string ScanType { get; }
        string[] DataFiles { get; }
        string[] Files { get;}
        bool IsNativeFormat { get; }
        bool IsFolderBased { get; }
        System.Version Version { get; }
        bool IsInfoLoaded { get; }
        /// <summary>
        /// Logger that collects messages during load.
        /// </summary>
        ILoadLogger LoadLogger { get; set; }
        /// <summary>
        /// Owner name given to the loaded scorings.
        /// </summary>
        string ScoringOwner { get; set; }

        string StoragePath { get; }

        /// <summary>
        /// Gets a value indicating whether this instance has a local sqlite database
        /// </summary>
        /// <value> true if this instance has a local sqlite database</value>
        bool HasALocalDatabase { get; }

        /// <summary>
        /// Gets or sets a value indicating whether this recording is locked
        /// </summary>
        bool IsLocked { get; set; }
    }

    /// <summary>
    /// Represents objects which can perform scanning of native or foreign data formats 
    /// </summary>
    public interface IScanner
    {
        /// <summary>
        /// Returns one result for each recording found under path.
        /// </summary>
        IScanResult[] ScanPath(string path);
    }
}
