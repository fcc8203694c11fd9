/*
 * Enumerates online recording states, numbered from Cancelled at -1; Server follows ReStartViewing
 * as 9.
 */
namespace Lorvitor.ComponentModel.Mode
{
    public enum OnlineRecordingMode
    {
        Cancelled = -1,
        NotConfigured,
        StandBy,
        Configuring,
        Viewing,
        Recording,
        Stopping,
        /// <summary>
        /// Each alias shares the value of the name it is assigned.
        /// </summary>
        Standby = StandBy, ViewingPaused = Viewing, StartingRecording = Recording, Cancelling = Cancelled,
        Stopped = 7, ReStartViewing = 8,
        Server,
    }
}
