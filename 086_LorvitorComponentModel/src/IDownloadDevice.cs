using System;
using System.IO;
using System.Threading;
using System.Threading.Tasks;
using Lorvitor.SystemUtilities;

namespace Lorvitor.ComponentModel
{
    /// <summary>
    /// Represents a logged from signals device as far as the reading data from it concerns.
    /// </summary>
    public interface IDownloadDevice
    {
        /// <summary>
        /// Raised as download progress or status changes.
        /// </summary>
        event EventHandler<DownloadEventArgs> DownloadStatusChanged;
        
        /// <summary>
        /// The template this device uses.
        /// </summary>
        RecordingTemplate RecordingTemplate { get; }
        IDeviceInfo DeviceInfo { get; }

        /// <summary>
        /// Download the data from device. Calls the progress callback periodically.
        /// </summary>
        void Download();
        
        /// <summary>
        /// Starts downloading on a separate thread
        /// </summary>
        void DownloadAsync();
        
        /// <summary>
        /// Cancels the download. Blocks until download has been cancelled -- which might take a while.
        /// </summary>
        void CancelDownload();

        /// <summary>
        /// Is the download still in progress?
        /// </summary>
        bool IsDownloading { get; }

        /// <summary>
        /// Whether the downloaded data is being merged with existing data.
        /// </summary>
        bool IsMerging { get; set; }

        /// <summary>
        /// Download status of the device
        /// </summary>
        DownloadStatus Status { get; }

        /// <summary>
        /// Name (identifier) for the source of the recording.
        /// </summary>
        string RecordingID { get; }

        /// <summary>
        /// Path to the root folder for the recording on the device -- if supported
        /// </summary>
        string Path { get; }

        /// <summary>
        /// Does the files saved on drive have corrupt file(s). E.g, disconnect cases.
        /// </summary>
        bool DriveHasCorruptFile { get; }

        /// <summary>
        /// Periods throughout the recording
        /// </summary>
        Periods RecordingPeriods { get; }

        /// <summary>
        /// Subject info (who was being monitored)
        /// </summary>
        ISubjectInfo SubjectInfo { get; }

        /// <summary>
        /// Gives the device the registry used to find related devices.
        /// </summary>
        void SetDevices(IDevices devices);

        /// <summary>
        /// The file-name of the recording found from the device.
        /// </summary>
        IRecording Recording { get; set; }

        /// <summary>
        /// Opens a file on the device as a stream; the caller disposes it.
        /// </summary>
        IDeviceStream GetFileStream(string path);

        /// <summary>
        /// Length in bytes of the file at path.
        /// </summary>
        long GetFileStreamLength(string path);

        /// <summary>
        /// Events read from the device log.
        /// </summary>
        DeviceEvent[] EventsFromLog { get; }

        /// <summary>
        /// Paths of files found on the device.
        /// </summary>
        string[] FilesOnDevice { get; }

        /// <summary>
        /// Copies a file into the device configuration; isCommand marks it as a command file.
        /// </summary>
        void CopyFileToConfig(string path, string name, bool isCommand);
        void CopyFileFromDevice(string fileName, string destinationFileName);
        bool StreamFilesFromDevice(string destinationFolder, IProgress<double> progress, CancellationToken token);

        /// <summary>
        /// Sends a command to the device.
        /// </summary>
        void SendCommand(DeviceCommand command);

        void DeleteFileFromConfig(string name);

        /// <summary>
        /// Deletes the recording files on the device, so copy them first.
        /// </summary>
        void DeleteStudyFilesOnDevice();

        /// <summary>
        /// Lists the recording files with an approximate duration for each.
        /// </summary>
        System.Collections.Generic.List<(string fileName, TimeSpan duration)> GetListOfNifFilesWithApproximateDurations();

        /// <summary>
        /// Resets the device; returns false if the reset did not succeed.
        /// </summary>
        bool Reset();

        /// <summary>
        /// Either value may be null to leave that setting unchanged.
        /// </summary>
        Task SetDeviceClockAndScheduleRecording(DateTime? deviceClock, DateTime? scheduledRecordingStart);

        /// <summary>
        /// Size of the recording on the device.
        /// </summary>
        long RecordingSize { get; }

        /// <summary>
        /// Clears cached device values so later reads fetch them again.
        /// </summary>
        void ClearCachedValues();

        /// <summary>
        /// Ejects the device, optionally checking pressure calibration first; returns whether it
        /// succeeded.
        /// </summary>
        Task<bool> Eject(bool checkPressureCalibration);

        /// <summary>
        /// Connects to an auxiliary device by its Bluetooth address.
        /// </summary>
        void ConnectToAuxiliaryDevice(string bluetoothAddress);

        /// <summary>
        /// Handle failures, otherwise you may result to <see cref="TaskCanceledException"/>
        /// </summary>
        Task<bool> CheckAuxiliaryDeviceConnectionStatus(string bluetoothAddress, CancellationToken ct);

        /// <summary>
        /// The mode is applied to the auxiliary device at the given Bluetooth address.
        /// </summary>
        void SetOximeterActivationMode(ActivationMode activationMode, string bluetoothAddress);

        Task<ActivationMode> GetOximeterActivationMode(string bluetoothAddress);

        /// <summary>
        /// Disconnects the auxiliary device at the given Bluetooth address.
        /// </summary>
        Task DisconnectFromAuxiliaryDevice(string bluetoothAddress);

        /// <summary>
        /// Returns whether the drive format is usable for recording.
        /// </summary>
        bool CheckDriveFormatValid();

        /// <summary>
        /// Formats the device drives, erasing their content.
        /// </summary>
        void FormatDrives();

        /// <summary>
        /// Channel templates the device always records.
        /// </summary>
        System.Collections.Generic.IEnumerable<ChannelTemplate> GetCoreChannels();

        ChannelTemplate GetNasalPressureChannel();

        ChannelTemplate GetMaskPressureChannel();

        ChannelTemplate GetAudioChannel();

        System.Collections.Generic.IEnumerable<ChannelTemplate> GetMaskAndNasalPressureChannels();

        /// <summary>
        /// Adapts the template in place so the device can use it.
        /// </summary>
        void ConvertTemplateToDeviceCompatibility(RecordingTemplate template);
    }
}
