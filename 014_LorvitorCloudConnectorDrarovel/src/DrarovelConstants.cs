/*
 * Holds the shared string keys, all prefixed "Drarovel.", for entry fields, stored settings and
 * the authentication token. It also holds a computed default download folder and the file name for
 * the scoring zip.
 */
using System;
using System.IO;

namespace Lorvitor.CloudConnector.Drarovel
{
    public static class DrarovelConstants
    {
        public const string EntryPatientId = "Drarovel.PatientID";
        public const string EntryLastName = "Drarovel.LastName";
        public const string EntryFirstName = "Drarovel.FirstName";
        public const string EntryReference = "Drarovel.Reference";
        public const string EntryCreated = "Drarovel.Created";
        public const string EntryPriority = "Drarovel.Priority";
        public const string EntryTenantName = "Drarovel.TenantName";
        public const string EntryTask = "Drarovel.Task";
        public const string EntryTaskId = "Drarovel.TaskID";
        public const string EntryLocation = "Drarovel.Location";

        /// <summary>
        /// Keys for user settings: credentials, download folder and server URL.
        /// </summary>
        public const string SettingsUser = "Drarovel.User";
        public const string SettingsPassword = "Drarovel.Password";
        public const string SettingsDownloadLocation = "Drarovel.DownloadLocation";

        public const string SettingsServerURL = "Drarovel.ServerURL";

        public static string DefaultDrarovelDownloadLocation
        {
            // Resolves to "Drarovel Recordings" inside the user's Personal folder. It is worked
            // out again on every read.
            get { return Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.Personal), "Drarovel Recordings"); }
        }

        public const string AuthenticationToken = "Drarovel.Token";

        /// <summary>
        /// Name given to the zip of scoring data that is uploaded.
        /// </summary>
        public static string UploadScoringZipFileName = "SleepStudyScoreData.zip";
    }
}
