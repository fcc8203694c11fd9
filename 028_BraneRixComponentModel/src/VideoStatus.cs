namespace BraneRix.ComponentModel
{
    /// <summary>
    /// Video status
    /// </summary>
    public enum VideoStatus
    {
        /// <summary>No user response.</summary>
        Stopped = 0,

        /// <summary>User pressed pause.</summary>
        Paused = 1,

        /// <summary>User pressed record button.</summary>
        Recording = 2
    }
}
