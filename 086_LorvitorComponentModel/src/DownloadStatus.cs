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
        Error
    }
}
