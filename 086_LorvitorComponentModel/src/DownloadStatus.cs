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
        Study = ContainsStudy, Pending = ReadyToRecord, Empty = Idle // 020's names for the same states
    }
}
