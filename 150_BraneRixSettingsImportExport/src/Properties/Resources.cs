// Written from its callers: the page images asked of BraneRix.SettingsImportExport.Properties.Resources;
// Resources.resx beside this file gives each a blank placeholder image.
namespace BraneRix.SettingsImportExport.Properties
{
    internal class Resources
    {
        private static global::System.Resources.ResourceManager resourceMan;

        internal static global::System.Resources.ResourceManager ResourceManager =>
            resourceMan ?? (resourceMan = new global::System.Resources.ResourceManager("BraneRix.SettingsImportExport.Properties.Resources", typeof(Resources).Assembly));

        internal static global::System.Drawing.Bitmap Export_from_Database_48_n_p => (global::System.Drawing.Bitmap)ResourceManager.GetObject("Export_from_Database_48_n_p");
        internal static global::System.Drawing.Bitmap Import_to_Database_48_n_p => (global::System.Drawing.Bitmap)ResourceManager.GetObject("Import_to_Database_48_n_p");
    }
}
