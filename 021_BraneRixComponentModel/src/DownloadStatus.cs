namespace BraneRix.ComponentModel
{
    /// <summary>
    /// Enumerates the possible states of a device $see
    /// these values are read from the device
    /// </summary>
    public enum DownloadStatus
    {
        /// <summary>
        /// Not connected to a device
        /// </summary>
        Idle = 0,
        /// <summary>
        /// Device is connected
        /// no recording in progress
        /// </summary>
        ReadyToRecord = 1,
        /// <summary>
        /// Device has a recording to download 
        /// </summary>
        ContainsStudy = 2,
        /// <summary>
        /// Commonication error when trying to determine state of
        /// the connected device. 
        /// check connection and try again
        /// </summary>
        Error = 3
    }
}
