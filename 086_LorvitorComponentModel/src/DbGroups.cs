namespace Lorvitor.ComponentModel
{
    /// <summary>
    /// Group names used to partition stored settings; renaming one orphans settings already saved
    /// under it.
    /// </summary>
    public static class DbGroups
    {
        /// <summary>
        /// Group for short-lived values.
        /// </summary>
        public const string Temporary = "temporary";

        /// <summary>
        /// Settings related to scoring.
        /// </summary>
        public const string Scoring = "scoring";

        /// <summary>
        /// Settings related to logging.
        /// </summary>
        public const string Logging = "logging";

        /// <summary>
        /// Settings related to reporting.
        /// </summary>
        public const string Reporting = "reporting";

        /// <summary>
        /// Settings related to recording.
        /// Only for old/deprecated RID-A module
        /// </summary>
        public const string Recording = "recording";

        /// <summary>
        /// Settings related to the workspace.
        /// </summary>
        public const string Workspace = "workspace";

        /// <summary>
        /// Settings related to the main application.
        /// </summary>
        public const string Configuration = "configuration";
        
        /// <summary>
        /// Application internal settings and data that should never be synchronized with a cloud.
        /// </summary>
        public const string Internal = "internal";

        /// <summary>
        /// Settings related to device interaction, probably related to a specific device.
        /// </summary>
        public const string Device = "device";

        /// <summary>
        /// Settings related to the guided-view panels in the workspace displaying the parameters.
        /// </summary>
        public const string Parameter = "parameter";

        /// <summary>
        /// Settings related to data exchange.
        /// </summary>
        public const string DataExchange = "data_exchange";

        /// <summary>
        /// Groups for bookmarks and rooms.
        /// </summary>
        public const string Bookmark = "bookmark";

        public const string Rooms = "rooms";

        /// <summary>
        /// Records of single created recordings.
        /// </summary>
        public const string RecordingLibrary = "recordinglibrary";

        /// <summary>
        /// Settings and data related to the Lorvitor Uploader wich is used in context with Lorvitor Cloud.
        /// </summary>
        public const string Upload = "upload";

        /// <summary>
        /// Group for sticky notes.
        /// </summary>
        public const string StickyNote = "sticky_note";
    }
}
