/*
 * Lists a recording's download states: ready, downloading and online.
 */
namespace Lorvitor.ComponentModel.Status
{
    public enum RecordingDownloadStatus
    {
        Ready,
        Downloading,
        Online
    }
}
