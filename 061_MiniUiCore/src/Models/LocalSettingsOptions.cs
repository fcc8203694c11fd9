namespace MiniUi.Core.Models
{
    /// <summary>
    /// The Local settings options model.
    /// </summary>
    public class LocalSettingsOptions
    {
        /// <summary>
        /// Gets or sets the application data folder.
        /// </summary>
        public string ApplicationDataFolder { get; set; }

        /// <summary>
        /// Gets or sets the local settings file.
        /// </summary>
        public string LocalSettingsFile { get; set; }

        /// <summary>
        /// Gets or sets the upload history file.
        /// </summary>
        public string UploadHistoryFile { get; set; }
    }
}
