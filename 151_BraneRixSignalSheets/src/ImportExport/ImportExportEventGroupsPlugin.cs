/*
 * Exports and imports event groups. Each group is keyed by its Name, and its Label is shown to the
 * user. Export looks up the checked groups in the application's event collection and saves them to
 * the external database. Import reads groups from that database and saves the checked ones through
 * the EventManager overload that takes no database. It then loads the application's events again,
 * after the save.
 */
using System.Linq;
using Lorvitor.ApplicationModel;
using Lorvitor.CommonStrings;
using Lorvitor.ComponentModel;
using Lorvitor.DataManagementFW.EventTypes;

namespace BraneRix.SignalSheets.ImportExport
{
    public class ImportExportEventGroupsPlugin : ImportExportSettingsPlugin
    {
        public override SettingsExportNode GetExportableItems(IApplication application)
        {
            var rootNode = new SettingsExportNode
            {
                Exportable = false,
                ID = "ExportEventGroups",
                Label = Strings.EventGroups
            };

            foreach (var group in application.Events.Groups)
            {
                // The node ID is the group Name, which Export and Import use as the key into the
                // group collections.
                rootNode.AddChild(group.Name, group.Label, false);
            }
            return rootNode;
        }

        public override SettingsExportNode GetImportableItems(IData importDatabase)
        {
            var eventGroups = EventManager.GetImportableEventGroups(importDatabase);
            var rootNode = new SettingsExportNode
            {
                Exportable = false,
                ID = "ImportEventGroups",
                Label = Strings.EventGroups
            };

            foreach (var eventGroup in eventGroups)
            {
                rootNode.AddChild(eventGroup.Name, eventGroup.Label, false);
            }

            return rootNode;
        }

        public override void Export(IApplication application, SettingsExportNode nodes, IData exportDatabase)
        {
            // Each checked node's ID indexes the application's groups, and any null results are
            // removed before saving.
            var eventGroups = nodes.Children.Where(node => node.Checked)
                .Select(node => application.Events.Groups[node.ID])
                .Where((eventGroup) => eventGroup != null);

            EventManager.SaveEventGroups(eventGroups.ToList(), exportDatabase);
        }

        public override void Import(IApplication application, SettingsExportNode nodes, IData importDatabase)
        {
            var eventGroups = EventManager.GetImportableEventGroups(importDatabase);
            // Unlike the procedure and custom field imports, no check against existing local
            // groups is made here; every checked group found in the file is saved.
            var groups = nodes.Children.Where(node => node.Checked)
                .Select(node => eventGroups[node.ID])
                .Where((eventGroup) => eventGroup != null);
            // Saving comes before Load so that the reload reads the stored groups.
            EventManager.SaveEventGroups(groups.ToList());
            application.Events.Load();
        }

        public override string ID => "TelmeTec.ImportExportGroupsTypes";
        public override string Name => "Import/Export Event Groups";
    }
}
