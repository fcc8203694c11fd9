namespace BraneRix.ComponentModel
{
    /// <summary>
    /// Enumerated type that defines the status of a recording.
    /// </summary>
    public enum RecordingStatus
    {
        /// <summary>The recording was just created (?)</summary>
        RecordingIsNew,

        /// <summary>The recording was deemed invalid</summary>
        RecordingIsInvalid,

        /// <summary>The recording has been scored</summary>
        RecordingIsScored,

        /// <summary>The recording has been reviewed</summary>
        RecordingIsReviewed,

        /// <summary>The recording has been interpreted</summary>
        RecordingIsInterpreted,

        /// <summary>The recording has been marked as completed (and signed?)</summary>
        RecordingIsDone
    }
}
