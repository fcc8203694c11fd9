/*
 * Lists video download states: none, started, complete and failed.
 */
namespace Lorvitor.ComponentModel.Cloud
{
    public enum VideoDownloadStatus
    {
        None,
        Started,
        Complete,
        Failed
    }
}
