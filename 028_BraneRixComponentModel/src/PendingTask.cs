namespace BraneRix.ComponentModel
{
    /// <summary>Enumeration of the user task classifications for a recording</summary>
    public static class PendingTask
    {
        /// <summary>
        /// These are string constants rather than an enum, so the stored values are these exact
        /// texts, and None means no task is pending.
        /// </summary>
        public const string None = "None";

        /// <summary>Review task for the recording. Change the state of the recording to 'Review'.</summary>
        public const string Review = "Review";

        /// <summary>Score task for the recording. Change the state of the recording to 'Score'.</summary>
        public const string Score = "Score";

        /// <summary>Interpret task for the recording. Change the state of the recording to 'Interpret'.</summary>
        public const string Interpret = "Interpret";
    }
}
