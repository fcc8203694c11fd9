namespace BraneRix.ComponentModel.Obsolete
{
    /// <summary>
    /// Type of sort order for the recordings list and command replies when retrieving the content.
    /// </summary>
    public enum RecordingSortType
    {
        /// <summary>
        /// No defined sorting.
        /// </summary>
        None,

        /// <summary>
        /// Sort the recordings by name.
        /// </summary>
        ID,

        /// <summary>
        /// Sort the recordings by subject name.
        /// </summary>
        Subject,

        /// <summary>
        /// Sort the recordings by path.
        /// </summary>
        Path,

        /// <summary>
        /// Sort the recordings by recording date.
        /// </summary>
        RecDate,

        /// <summary>
        /// Sort the recordings by recording duration.
        /// </summary>
        RecDuration,

        /// <summary>
        /// Sort the recordings by tags.
        /// </summary>
        Tags,

        /// <summary>
        /// Sort the recordings by open count.
        /// </summary>
        OpenCount,

        /// <summary>
        /// Sort the recordings by last opened.
        /// </summary>
        LastOpened,

        /// <summary>
        /// Sort the recordings by recording type.
        /// </summary>
        RecType
    }
}
