/*
 * Seven named values for driving an online recording, from Idle to cancelling.
 */
namespace BraneRix.Devices
{
    public enum OnlineRecordingCommand
    {
        Idle,
        StandBy,
        Configuring,
        StartRecording,
        StartViewing,
        StopRecording,
        CancelRecording
    }
}
