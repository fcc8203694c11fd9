/*
 * Browses for a recording and returns an IScanResult.
 */
namespace BraneRix.ComponentModel
{
    public interface  IRecordingBrowser
    {
        IScanResult BrowseForRecording();
    }
}
