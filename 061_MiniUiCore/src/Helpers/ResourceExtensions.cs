using Microsoft.Extensions.Logging;
using MiniUi.Core.Contracts.Abstractions;
using System.Runtime.CompilerServices;

namespace MiniUi.Core.Helpers
{
    /// <summary>
    /// Extension methods for string-based resource items.
    /// </summary>
    public static class ResourceExtensions
    {
        private static IResourceLoader? _resourceLoader;
        private static ILogger<IResourceLoader>? _logger;

        /// <summary>
        /// Initialize the extension before using.
        /// </summary>
        /// <param name="resourceLoader"></param>
        /// <param name="logger"></param>
        public static void Initialize(IResourceLoader resourceLoader, ILogger<IResourceLoader> logger)
        {
            _resourceLoader = resourceLoader;
            _logger = logger;
        }

        /// <summary>
        /// Used to extract localized strings from string resource file based on passed in resource key. The resource
        /// key can either be a string in the format "resourceKey" or "resourceFile.resourceKey".
        /// </summary>
        /// <param name="resourceKey">A string resource key in one of the two forms mentioned above.</param>
        /// <param name="logger">Optional logger parameter to log any not found errors.</param>
        /// <param name="callerMemberName">The name of the method calling the extension. This is automatically supplied</param>
        /// <returns></returns>
        public static string GetLocalized(this string resourceKey, ILogger<IResourceLoader>? logger = null, [CallerMemberName] string callerMemberName = "")
        {
            var lookupString = resourceKey;

            // Null or empty keys are returned as is without a lookup.
            if (string.IsNullOrEmpty(lookupString)) return lookupString;

            // Transform . to /
            if (lookupString.Contains('.'))
            {
                // Resource lookups use '/' as separator, so "File.Key" is looked up as "File/Key".
                lookupString = lookupString.Replace('.', '/');
            }

            string translatedString;
            try
            {
                // Without Initialize, or when the loader returns null, the result is an empty
                // string, not the key.
                translatedString = _resourceLoader?.GetString(lookupString) ?? string.Empty;
            }
            catch (Exception e)
            {
                logger ??= _logger; // Fallback to default setup, if logger is null
                logger?.LogDebug(e, "Error looking up resource string {lookupString}, from input {resourceKey} at {callerMemberName}", lookupString, resourceKey, callerMemberName);
                // On a lookup error the transformed key is returned, so "File.Key" shows as
                // "File/Key" in the UI.
                return lookupString;
            }

            return translatedString;
        }
    }
}
