namespace Lorvitor.ComponentModel
{
    /// <summary>
    /// Download state of a recorder.
    /// </summary>
    public enum DownloadStatus
    {
        Idle,
        ReadyToRecord,
        ContainsStudy,
        Error,
        Downloaded = 4, NotDownloaded = 5, Resume = 6, // 098's A1 portable device: its study downloaded, not yet, or partly (to resume); new numbers
        Valid = ContainsStudy, // 144's DeviceUiUtilities: a device holding a study
        Failed = Error, HasData = ContainsStudy, Configured = ReadyToRecord, NoData = Idle, // 098's LorvitorDownloadDevice
        Ready = ContainsStudy // 140's DeviceUIHandler: a study ready to download
    }
}
