/*
 * Fourteen string constants that name data groups. As with the column names, each is const and is
 * compiled into its callers, so changing a value needs those callers rebuilt.
 */
namespace BraneRix.ComponentModel
{
    public static class DbGroups
    {
        public const string Temporary = "temporary";
        public const string Scoring = "scoring";
        public const string Logging = "logging";
        public const string Reporting = "reporting";
        public const string Recording = "recording";
        public const string Workspace = "workspace";
        public const string Configuration = "configuration";
        public const string Internal = "internal";
        public const string Device = "device";
        public const string Parameter = "parameter";
        public const string DataExchange = "data_exchange";
        public const string Bookmark = "bookmark";
        public const string Rooms = "rooms";
        /// <summary>
        /// There is no separator here, unlike data_exchange above, so the literal must be matched
        /// exactly.
        /// </summary>
        public const string RecordingLibrary = "recordinglibrary";
    }
}
