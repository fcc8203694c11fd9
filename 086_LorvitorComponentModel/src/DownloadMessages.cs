using System;

namespace Lorvitor.ComponentModel
{
    /// <summary>
    /// Determines the events raised by the cache to pass on to the main thread.
    /// </summary>
    [Flags]
    public enum DownloadMessages
    {
        /// <summary>
        /// Flags: bit values can be combined and tested with HasFlag.
        /// </summary>
        None = 0,
        StartingDownload = 0x0001,
        EndingDownload = 0x0002,
        Progress = 0x0004,
        Error = 0x0008,
        /// <summary>
        /// 0x0009 is Error | StartingDownload, so HasFlag(Error) is true for Unlicensed.
        /// </summary>
        Unlicensed = 0x0009,
        DataDownload = 0x0010,
        MediaDownload = 0x0020,
        MarkerDownload = 0x0040,
        PatientInfoDownload = 0x0080,
        /// <summary>
        /// 0x00F0 combines the Data, Media, Marker and PatientInfo download bits.
        /// </summary>
        AllDownload = 0x00F0,
        // the download devices' names: the same steps, and new bits for steps without a name here
        NONE = None, Preparing = StartingDownload, InProgress = Progress, Downloading = Progress,
        DataInProgress = DataDownload, DataDownloaded = DataDownload, Finished = EndingDownload, DownloadComplete = EndingDownload,
        Licensed = Unlicensed,
        Cancelled = 0x0100, Success = 0x0200, Merging = 0x0400, Dropped = 0x0800, CoRelationCalculation = 0x1000, PatientIDEncrypted = 0x2000,
        // the start page and download dialog: the same steps under its names, and a new bit for the analysis after a download
        Data = DataDownload, Audio = MediaDownload, Failed = Error, Analysing = 0x4000,
        Download_Incomplete_Stopped = Cancelled, Download_Error_CorruptFile = Error, Download_Completed_Clean = EndingDownload, DoubleBridge_DataFound_Keep = DataDownload
    }
}
