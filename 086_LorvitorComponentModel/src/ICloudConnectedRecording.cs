/*
 * Declares two parameterless methods returning an IRecordingDataWrapper and an IBookmarks.
 */
namespace Lorvitor.ComponentModel
{
    public interface ICloudConnectedRecording
    {
        IRecordingDataWrapper CreateDataWrapper();
        IBookmarks CreateBookmarkManager();
    }
}
