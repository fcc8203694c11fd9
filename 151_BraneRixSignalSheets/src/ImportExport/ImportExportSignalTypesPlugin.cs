/*
 * Exchanges signal types between the application and an external database, identifying each type
 * by its string form. Export collects the checked types the application still knows into a fresh
 * SignalTypeManager and saves that manager's types to the export database. Import adds checked
 * types that are present in the source but missing locally. It then saves all local types together
 * with their groups.
 */
using Lorvitor.ApplicationModel;
using Lorvitor.CommonStrings;
using Lorvitor.CommonStyles.NxMessageBox;
using Lorvitor.ComponentModel;
using BraneRix.DataEngine.SignalTyping;
using System;
using System.Linq;
using WinF = System.Windows.Forms;

namespace BraneRix.SignalSheets.ImportExport
{
    public class ImportExportSignalTypesPlugin : ImportExportSettingsPlugin
    {
        public override string ID
        {
            get{ return "TelmeTec.ImportExportSignalTypes";}
        }

        public override string Name
        {
            get{ return "Import/Export Signal Types"; }
        }

        public override SettingsExportNode GetExportableItems(IApplication application)
        {
            var types = SignalTypeDataManager.GetExportableSignalTypes();
            var folder = new SettingsExportNode()
            {
                Exportable = false,
                ID = "ExportSignalTypes",
                Label = Strings.SignalTypes
            };
            foreach (var type in types)
                folder.AddChild(type.ToString(), type.ToString());
            return folder;
        }

        public override SettingsExportNode GetImportableItems(IData importDatabase)
        {
            var types = SignalTypeDataManager.GetImportableSignalTypes(importDatabase);
            var folder = new SettingsExportNode()
            {
                Exportable = false,
                ID = "ImportSignalTypes",
                Label = Strings.SignalTypes
            };
            foreach (var type in types)
                folder.AddChild(type.ToString(), type.ToString());
            return folder;
        }

        public override void Export(IApplication application, SettingsExportNode nodes, IData exportDatabase)
        {
            // A separate manager gathers only the chosen types, so an export leaves the
            // application's own type list unchanged.
            var signalTypeManager = new SignalTypeManager();
            foreach (var node in nodes.Children)
            {
                // Checked types that the application no longer finds are skipped.
                if (node.Checked && application.SignalTypes.FindType(node.ID) != null)
                    signalTypeManager.AddType(SignalType.Parse(node.ID));
            }
            SignalTypeDataManager.SaveToExportDb(exportDatabase, signalTypeManager.Types.ToList());
        }

        public override void Import(IApplication application, SettingsExportNode nodes, IData importDatabase)
        {
            var importableSignalTypes = SignalTypeDataManager.GetImportableSignalTypes(importDatabase);

            foreach (var node in nodes.Children)
            {
                // Presence in the source is tested by comparing FullType with the node ID under
                // current-culture, case-insensitive rules. Types the application already has are
                // skipped, so existing definitions are not replaced.
                if (node.Checked && 
                    importableSignalTypes.FirstOrDefault(a => string.Compare(a.FullType, node.ID, StringComparison.CurrentCultureIgnoreCase) == 0) != null &&
                    application.SignalTypes.FindType(node.ID) == null)
                {
                    application.SignalTypes.AddType(SignalType.Parse(node.ID));
                }
            }
            // The whole local type list and its groups are saved once after the loop, even when
            // nothing was added.
            SignalTypeDataManager.Save(application.SignalTypes.Types.ToList(), application.SignalTypes.Groups);
        }
    }
}
