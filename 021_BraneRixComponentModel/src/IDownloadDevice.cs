/*
 * Lets a device transfer a recording, either blocking or asynchronously with cancellation, and
 * reports progress through DownloadStatusChanged. It also exposes the recording's id, path,
 * periods and subject, reads files on the device as streams, and manages configuration files and
 * commands.
 */
using System;


namespace BraneRix.ComponentModel
{
    public interface IDownloadDevice
    {
        event EventHandler<DownloadEventArgs> DownloadStatusChanged;

        void Download();
        void DownloadAsync();
        void CancelDownload();
        bool IsDownloading { get; }
        DownloadStatus Status { get; }
        string RecordingID { get; }
        string Path { get; }
        Periods RecordingPeriods { get; }
        ISubjectInfo SubjectInfo { get; }

        void SetDevices(IDevices devices);

        IDeviceStream GetFileStream( string path );
        long GetFileStreamLength( string path );
        string[] FilesOnDevice { get; }

        void CopyFileToConfig( string path, string name, bool isCommand );
        void DeleteFileFromConfig( string name );
        void DeleteStudyFilesOnDevice();
        ConfigCommand CreateCommand();

        //number of bytes this recording requires/reserves on the device. 0 if unknown
        long RecordingSize { get; }
    }
}
