/*
 * Plugin that lists exportable settings from the application and importable ones from a database
 * as a SettingsExportNode, then exports or imports the chosen nodes.
 */
#region Namespaces

using System.Windows.Forms;


#endregion

namespace BraneRix.ComponentModel
{
    public interface IImportExportSettingsPlugin : IPlugin
    {
        SettingsExportNode GetExportableItems(IApplication application);
        SettingsExportNode GetImportableItems(IData importDatabase);
        void Export(IApplication application, SettingsExportNode nodes, IData exportDatabase);
        void Import(IApplication application, SettingsExportNode nodes, IData importDatabase);
    }
}
