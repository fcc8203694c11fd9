// Written from its callers: the texts the pages ask of BraneRix.SettingsImportExport.Resources.Strings
// (a resources class). Strings.resx beside this file holds each name with its name as its text.
namespace BraneRix.SettingsImportExport.Resources
{
    /// <summary>
    /// Each property looks up the resource of the same name for Culture every time it is read.
    /// </summary>
    internal class Strings
    {
        /// <summary>
        /// Created on first access and reused after that.
        /// </summary>
        private static global::System.Resources.ResourceManager resourceMan;

        /// <summary>
        /// The base name has to match the embedded Strings resource's full name, or every lookup
        /// fails with MissingManifestResourceException.
        /// </summary>
        internal static global::System.Resources.ResourceManager ResourceManager =>
            resourceMan ?? (resourceMan = new global::System.Resources.ResourceManager("BraneRix.SettingsImportExport.Resources.Strings", typeof(Strings).Assembly));

        /// <summary>
        /// When Culture is null, ResourceManager uses the thread's current UI culture and falls
        /// back through parent cultures to the neutral resources.
        /// </summary>
        internal static global::System.Globalization.CultureInfo Culture { get; set; }

        /// <summary>
        /// ResourceManager.GetString returns null when no resource of this name exists in any
        /// culture it searches.
        /// </summary>
        internal static string DataBaseFilter => ResourceManager.GetString("DataBaseFilter", Culture);
        internal static string DatabaseLoadError => ResourceManager.GetString("DatabaseLoadError", Culture);
        internal static string DatabaseLoadErrorCaption => ResourceManager.GetString("DatabaseLoadErrorCaption", Culture);
        internal static string Export => ResourceManager.GetString("Export", Culture);
        internal static string ExportFailure => ResourceManager.GetString("ExportFailure", Culture);
        internal static string ExportFailureCaption => ResourceManager.GetString("ExportFailureCaption", Culture);
        internal static string ExportSuccess => ResourceManager.GetString("ExportSuccess", Culture);
        internal static string ExportSuccessCaption => ResourceManager.GetString("ExportSuccessCaption", Culture);
        /// <summary>
        /// The plain Import and Export texts sit beside the longer Success, Failure and Caption
        /// texts that the messages use.
        /// </summary>
        internal static string Import => ResourceManager.GetString("Import", Culture);
        internal static string ImportExportPluginName => ResourceManager.GetString("ImportExportPluginName", Culture);
        internal static string ImportFailed => ResourceManager.GetString("ImportFailed", Culture);
        internal static string ImportFailedCaption => ResourceManager.GetString("ImportFailedCaption", Culture);
        internal static string ImportSuccess => ResourceManager.GetString("ImportSuccess", Culture);
        /// <summary>
        /// The last of the message texts; a new text needs both a property here and a matching
        /// entry in Strings.resx.
        /// </summary>
        internal static string ImportSuccessCaption => ResourceManager.GetString("ImportSuccessCaption", Culture);
    }
}
