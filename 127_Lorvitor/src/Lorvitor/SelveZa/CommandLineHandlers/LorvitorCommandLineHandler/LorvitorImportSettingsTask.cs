/*
 * Imports settings from a database file through an import/export plugin chosen by id. Execute
 * requires both the database path and the plugin id. It looks the plugin up and requires it to
 * implement IImportExportSettingsPlugin, then opens the data file. Finally it marks every
 * top-level importable item as selected and runs the plugin's import against the application.
 */
using Lorvitor.ApplicationModel;
using Lorvitor.CommonUtilities;
using Lorvitor.ComponentModel;
using BraneRix.Data.Sqlite;
using System.Threading.Tasks;

namespace Lorvitor.SelveZa.CommandLineHandlers.LorvitorCommandLineHandler
{
    public class LorvitorImportSettingsTask : LorvitorCommandLineTask
    {
        public override string Name { get { return "Import Settings"; } }
        public override string Description { get { return "Imports settings from a ndb settings file"; } }
        public override string[] Usages
        {
            get
            {
                return new string[] { @"/importsettings /importdatabase <path_to_ndb_database_file> /importpluginid <id_of_import_plugin>" };
            }
        }

        public override string[] UsageExamples
        {
            get
            {
                return new string[] { @"/importsettings /importdatabase ""C:\settings.ndb"" /importpluginid ""TelmeTec.ImportExportAnalysis""" };
            }
        }

        protected override Task<bool> Execute(ILorvitorCommandContext context)
        {
            string databasePath = context.Settings.ImportDatabase;
            string pluginId = context.Settings.ImportPluginId;
            if (string.IsNullOrWhiteSpace(databasePath) || string.IsNullOrWhiteSpace(pluginId))
            {
                context.WriteError(634, "/importdatabase and /importpluginid must be set", string.Empty);
                return Task.FromResult(false);
            }            

            IPlugin plugin = context.Application.Plugins.Find(pluginId);
            // Find may return null or a plugin of another kind; the pattern test rejects both with
            // error 635.
            if (!(plugin is IImportExportSettingsPlugin importExportPlugin))
            {
                context.WriteError(635, $"No Import/Export plugin with id {pluginId} found", string.Empty);
                return Task.FromResult(false);
            }

            // The data object is disposed when the block ends, including on the early return for a
            // null item tree.
            using (IData data = DefaultData.Create(databasePath))
            {
                SettingsExportNode importableSettings = importExportPlugin.GetImportableItems(data);
                if (importableSettings == null)
                {
                    context.WriteError(0, "No items found to import", string.Empty);
                    return Task.FromResult(false);
                }

                // Only the direct children are marked. Items nested deeper keep whatever Checked
                // value GetImportableItems gave them.
                foreach (var child in importableSettings.Children)
                {
                    child.Checked = true;
                }
                
                importExportPlugin.Import(context.Application, importableSettings, data);
            }

            return Task.FromResult(true);
        }
    }
}
