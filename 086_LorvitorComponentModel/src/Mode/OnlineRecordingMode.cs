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
        Server, // 130's /online handler tells the server the recording stays local with it
    }
}
