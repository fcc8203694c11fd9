/*
 * Receives the recording to work with through SetRecording.
 */
#region Namespace

#endregion

namespace BraneRix.ComponentModel
{
    public interface IRecordingProvider
    {
        void SetRecording( IRecording recording );
    }
}
