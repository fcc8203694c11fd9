namespace Lorvitor.ComponentModel
{
    /// <summary>
    /// Settings shared across applications: user, company and download folder.
    /// </summary>
    public interface ICommonAppSettings
    {
        /// <summary>
        /// Returns defaultValue if the setting is missing.
        /// </summary>
        int GetIntValue(string propertyName, int defaultValue);

        string UserName { get; set; }


        /// <summary>
        /// Gets or sets the current users E-Mail.
        /// </summary>
        /// <value>Current contents of the  setting or empty string if value cannot be read.</value>
        string UserEmail { get; set; }

        /// <summary>
        /// Gets or sets the current users initials if applicable.
        /// </summary>
        /// <value>Current contents of the  setting or empty string if value cannot be read.</value>
        string UserInitials { get; set; }


        /// <summary>
        /// Gets or sets company name used in reports.
        /// </summary>
        /// <value>Current contents of the setting or empty string if value cannot be read.</value>
        string CompanyName { get; set; }

        /// <summary>
        /// Gets or sets company address used in reports.
        /// </summary>
        string CompanyAddress { get; set; }

        /// <summary>
        /// Gets or sets the path to the Download folder
        /// </summary>
        string DownloadFolder { get; set; }

        /// <summary>
        /// Gets or sets company web site url used in reports.
        /// </summary>
        string CompanyWebSite { get; set; }

        /// <summary>
        /// Gets or sets company e-mail address used in reports.
        /// </summary>
        string CompanyEmail { get; set; }

        /// <summary>
        /// Gets or sets company logo, either filename for an existing image or setting name of binary data.
        /// </summary>
        string CompanyLogo { get; set; }

    }
}
