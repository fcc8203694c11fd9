/*
 * Exports and imports event types, keyed by the string form of each type's Type value and labelled
 * from its properties. Export resolves the checked keys against the application's event types and
 * saves them to the external database. Import resolves the same keys against the types read from
 * that database. It saves them through the overload with no database argument and then loads the
 * application's events again.
 */
using System.Linq;
using Lorvitor.ApplicationModel;
using Lorvitor.CommonStrings;
using Lorvitor.ComponentModel;
using Lorvitor.DataManagementFW.EventTypes;

namespace BraneRix.SignalSheets.ImportExport
{
    public class ImportExportEventTypesPlugin : ImportExportSettingsPlugin
    {
        public override SettingsExportNode GetExportableItems(IApplication application)
        {
            var rootNode = new SettingsExportNode
            {
                Exportable = false,
                ID = "ExportEventTypes",
                Label = Strings.EventTypes
            };

            foreach (var type in application.Events.Types)
            {
                // Type is converted to a string for the node ID, and Export and Import pass that
                // string back to the type collections' indexers.
                rootNode.AddChild(type.Type.ToString(), type.Properties.Label, false);
            }
            return rootNode;
        }

        public override SettingsExportNode GetImportableItems(IData importDatabase)
        {
            var eventTypes = EventManager.GetImportableEventTypes(importDatabase);
            var rootNode = new SettingsExportNode
            {
                Exportable = false,
                ID = "ImportEventTypes",
                Label = Strings.EventTypes
            };

            foreach (var eventType in eventTypes)
            {
                rootNode.AddChild(eventType.Type.ToString(), eventType.Properties.Label, false);
            }

            return rootNode;
        }

        public override void Export(IApplication application, SettingsExportNode nodes, IData exportDatabase)
        {
            // Lookups that return null for a checked node are removed before the list is saved.
            var eventTypes = nodes.Children.Where(node => node.Checked)
                .Select(node => application.Events.Types[node.ID])
                .Where((eventType) => eventType != null);

            EventManager.SaveEventTypes(eventTypes.ToList(), exportDatabase);
        }

        public override void Import(IApplication application, SettingsExportNode nodes, IData importDatabase)
        {
            var eventTypes = EventManager.GetImportableEventTypes(importDatabase);
            // Every checked type found in the file is saved, with no comparison against types the
            // application already has.
            var types = nodes.Children.Where(node => node.Checked)
                .Select(node => eventTypes[node.ID])
                .Where((eventType) => eventType != null);
            // Saving must come before Load so that application.Events is loaded after the imported
            // types are stored.
            EventManager.SaveEventTypes(types.ToList());
            application.Events.Load();
        }

        public override string ID => "TelmeTec.ImportExportEventTypes";
        public override string Name => "Import/Export Event Types";
    }
}
