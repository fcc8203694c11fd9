/*
 * Idle through Error take 0 to 3 by order; Valid, HasData and Ready all equal ContainsStudy (2).
 */
namespace Lorvitor.ComponentModel
{
    public enum DownloadStatus
    {
        Idle,
        ReadyToRecord,
        ContainsStudy,
        Error,
        Downloaded = 4, NotDownloaded = 5, Resume = 6,
        Valid = ContainsStudy,
        Failed = Error, HasData = ContainsStudy, Configured = ReadyToRecord, NoData = Idle,
        Ready = ContainsStudy
    }
}
