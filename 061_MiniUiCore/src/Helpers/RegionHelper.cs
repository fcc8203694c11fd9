using Microsoft.Extensions.Configuration;
using MiniUi.Core.Models;
using Lorvitor.ComponentModel;
using System.Globalization;
using Constants = Lorvitor.ComponentModel.Constants;

namespace MiniUi.Core.Helpers
{
    /// <summary>
    /// Provides helper methods to return regional aspects base on the application
    /// or operating system configuration. 
    /// </summary>
    public class RegionHelper
    {
        /// <summary>
        /// Gets the title based on the region configured by the current application.
        /// </summary>
        /// <param name="configuration">Configuration with US flag.</param>
        /// <returns>Returns the a string with the application title including US string if configured.</returns>
        public static string GetTitleBasedOnRegion(IConfiguration configuration)
        {
            var appName = Constants.Application.BareApplicationName;
            // A missing or unparsable "US" value counts as non-US.
            if (bool.TryParse(configuration.GetSection("US").Value, out var isUS))
            {
                if (!isUS)
                {
                    return appName;
                }
                else
                {
                    return appName + " US";
                }
            }
            return appName;
        }

        /// <summary>
        /// Gets the title based on the region configured by the current application.
        /// </summary>
        /// <param name="settings">App settings with the US flag.</param>
        /// <returns>Returns the a string with the application title including US string if configured.</returns>
        public static string GetTitleBasedOnRegion(AppSettings settings)
        {
            var appName = Constants.Application.BareApplicationName;

            // Same naming rule as the configuration overload: " US" is appended only when the flag
            // is true.
            if (!settings.IsUs)
            {
                return appName;
            }

            return appName + " US";
        }

        /// <summary>
        /// Takes a language code, and returns the most appropriate string based on that language code.
        /// If no display name can be found, it will return "english" as fallback.
        /// </summary>
        /// <param name="languageCode"></param>
        /// <returns></returns>
        public static string GetLanguageFromLanguageCode(string languageCode)
        {
            // Throws CultureNotFoundException for an unknown code, and the null checks after it do
            // not catch that.
            var foundCulture = CultureInfo.GetCultureInfo(languageCode);

            var cultureTwoLetter = foundCulture?.DisplayName;

            var cultureSplit = cultureTwoLetter?.Split(' ');

            // Only the first word of a multi-word display name is kept, e.g. "English (United
            // States)" becomes "English".
            cultureTwoLetter = cultureSplit is { Length: > 1 } ? cultureSplit[0] : cultureTwoLetter;

            if (!string.IsNullOrEmpty(cultureTwoLetter))
            {
                return cultureTwoLetter;
            }

            return "english";
        }
    }
}
