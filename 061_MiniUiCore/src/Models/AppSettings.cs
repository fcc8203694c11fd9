using Microsoft.Extensions.Configuration;

namespace MiniUi.Core.Models
{
    /// <summary>
    /// App settings model.
    /// </summary>
    public class AppSettings
    {
        /// <summary>
        /// Gets or sets the local settings options.
        /// </summary>
        [ConfigurationKeyName("LocalSettingsOptions")]
        public LocalSettingsOptions LocalSettings { get; set; }

        /// <summary>
        /// Gets or sets the Udi for the app.
        /// </summary>
        public string Udi { get; set; }

        /// <summary>
        /// Gets or sets if the app should be US compliant. 
        /// </summary>
        [ConfigurationKeyName("US")]
        public bool IsUs { get; set; }

        /// <summary>
        /// Gets or sets a value indicating whether this has CE.
        /// </summary>
        /// <value>
        ///   <c>true</c> if this instance has CE; otherwise, <c>false</c>.
        /// </value>
        public bool HasCe { get; set; }
    }
}
