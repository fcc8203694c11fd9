/*
 * Download states of a recording, with implicit values 0, 1 and 2.
 */
namespace BraneRix.ComponentModel
{
    public enum RecordingDownloadStatus
    {
        Ready,
        Downloading,
        Online
    }
}
