// The names PathInfo reads its locations under as classes: taken from the
// twin Lorvitor.ApplicationModel.PathInfo, which writes the same names out; the two it
// lacks follow its NGEN...PATH pattern.
namespace BraneRix.ComponentModel
{
    internal static class ConfigurationDataCatalogManager
    {
        public const string ConfigurationRegKey = "AllUsersLocation";
        public const string ConfigurationEnvironmentVariable = "NGENCOMMONCONFIGURATIONPATH";
    }

    internal static class DocumentsArchiveManager
    {
        public const string DocumentsArchiveEnvironmentVariable = "NGENRECORDINGLIBRARYPATH";
    }

    internal static class VideoProfilesManager
    {
        public const string VideoProfilesEnvironmentVariable = "NGENVIDEOPROFILESPATH";
    }

    internal static class ExternalHelpManager
    {
        public const string ExternalHelpEnvironmentVariable = "NGENEXTERNALHELPPATH";
    }

    internal static class DevicesListManager
    {
        public const string DevicesEnvironmentVariable = "NGENDEVICESPATH";
    }

    public static partial class PathInfo
    {
        /// <summary>
        /// PathInfo's resource text in its plainest working form, the name as its text (nested:
        /// BraneRix.ComponentModel.Resources is a namespace).
        /// </summary>
        private static class Resources
        {
            public static string RecordingsFolderName => "RecordingsFolderName";
        }
    }
}
