/*
 * Holds the setting key names used for this interface's stored options and the connection-string
 * and query templates for the dBase sources. It also holds the default output file-name patterns
 * and the path of the local schedule database.
 */
using Lorvitor.ApplicationModel;
using System.IO;

namespace BraneRix.VLINKInterface
{
    static class VLinkConstants
    {
        internal const string StrictDataExchange = "StrictDataExchange";
        internal const string ColumnFilter1 = "VLink.ColumnFilter1";
        internal const string ColumnFilter2 = "VLink.ColumnFilter2";
        internal const string CheckAtStartup = "VLink.CheckAtStartup";
        internal const string ConnectionType = "VLink.ConnectionType";
        internal const string DatabaseFolder = "VLink.DatabaseFolder";
        internal const string DatabaseName = "VLink.DatabaseName";
        internal const string OutputFolder = "VLink.OutputFolder";
        internal const string Fields = "VLink.Fields";
        internal const string Mappings = "VLink.Mappings";
        internal const string Parameters = "VLink.Parameters";
        internal const string Columns = "VLink.Columns";
        internal const string InputDialogHeight = "VLink.InputDialogHeight";
        internal const string InputDialogWidth = "VLink.InputDialogWidth";
        internal const string PublishWhenClosing = "VLink.PublishWhenClosing";
        internal const string Published = "VLink.Published";
        internal const string PublishedDate = "VLink.PublishedDate";
        internal const string ParametersFileName = "VLink.ParametersFileName";
        internal const string ReportsFileName = "VLink.ReportsFileName";
        internal const string ReportLocation = "VLink.ReportLocation";
        internal const string ScheduleDate = "ScheduleDate";
        internal const string StudyNumber = "StudyNumber";
        internal const string Status_Recording = "Recording";
        internal const string Status_Review = "Review";

        /// <summary>
        /// The doubled braces are string.Format escapes that produce literal braces around the
        /// driver name. {0} receives the database folder and is followed by a backslash.
        /// </summary>
        internal const string dBaseConnectionString = "Driver={{Microsoft dBase Driver (*.dbf)}};SourceType=DBF;SourceDB={0}\\;Exclusive=No; Collate=Machine;NULL=NO;DELETED=NO;BACKGROUNDFETCH=NO;";
        /// <summary>
        /// {0} receives the folder holding the .dbf files. VLinkdBase64Connection trims trailing
        /// separators from that folder before formatting it in.
        /// </summary>
        internal const string dBase64ConnectionString = "Provider=Microsoft.ACE.OLEDB.12.0;Data Source={0};Extended Properties=dBase IV;";

        internal const string dBaseExtension = ".dbf";
        /// <summary>
        /// {0} is filled with a table name (ODBC) or with a full .dbf file path (64-bit dBase). The
        /// single-row statement below is currently the same text.
        /// </summary>
        internal const string dBaseSelectStatement = "SELECT * FROM {0}";
        internal const string dBaseSelectSingleStatement = "SELECT * FROM {0}";

        /// <summary>
        /// Bracketed tokens such as [StudyNumber] are placeholders inside the file-name pattern,
        /// not literal text.
        /// </summary>
        internal const string DefaultReportsFileName = "[StudyNumber]_[ReportTitle]";
        internal const string DefaultParametersFileName = "[StudyNumber]_Parameters";

        /// <summary>
        /// The file sits under the user settings folder, so each user has their own copy.
        /// </summary>
        internal static string GetVLinkDBPath() { return Path.Combine(PathInfo.UserSettingsPath, "VLinkSchedule.ndb"); }

        
    }
}
