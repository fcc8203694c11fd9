namespace BraneRix.ComponentModel
{
    /// <summary>
    /// Only None, Online and Downloading are defined; None is the zero default.
    /// </summary>
    public enum DeviceStatus
    {
        /// <summary>
        /// Unknown status.
        /// </summary>
        None,

        /// <summary>
        /// Device is online, but not engaged in a recording.
        /// </summary>
        Online,

        /// <summary>
        /// Device is not available, because it is downloading a recording.
        /// </summary>
        Downloading,
    }
}
