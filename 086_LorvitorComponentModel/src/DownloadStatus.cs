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
        Study = ContainsStudy, // 020's name for the same state
        Pending = ReadyToRecord, // 020's name (a recording set up, waiting)
        Empty = Idle, // 020's name (nothing on the device)
        Downloaded = 4, NotDownloaded = 5, Resume = 6 // 098's A1 portable device: its study downloaded, not yet, or partly (to resume); new numbers
    }
}
