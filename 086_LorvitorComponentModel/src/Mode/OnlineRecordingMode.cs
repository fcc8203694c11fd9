namespace Lorvitor.ComponentModel.Mode
{
    public enum OnlineRecordingMode
    {
        /// <summary>
        /// Cancelled is set to -1, so NotConfigured is 0 and is the default value.
        /// </summary>
        Cancelled = -1,
        NotConfigured,
        StandBy,
        Configuring,
        Viewing,
        Recording,
        Stopping,
        Standby = StandBy, ViewingPaused = Viewing, StartingRecording = Recording, Cancelling = Cancelled, // names 140's OnlineRecordingConnector uses
        Stopped = 7, ReStartViewing = 8, // 140's connector: stopped (not yet or no longer recording), restarting the preview; new numbers
        Server, // 130's /online handler tells the server the recording stays local with it
    }
}
