/*
 * Lets the settings import/export feature move signal groups between the application and an
 * external data store. Both item listings build a root node that cannot itself be exported, with
 * one child per group whose ID is the group name and whose label is the group label. Export and
 * Import later walk those children, look up each checked one by that name, and write the result to
 * the export store or to local signal-type storage.
 */
using Lorvitor.ApplicationModel;
using Lorvitor.CommonStrings;
using Lorvitor.ComponentModel;
using Lorvitor.LocalSettingsProviders;
using Lorvitor.ParameterLibrary;
using Lorvitor.SignalProcessing;
using BraneRix.DataEngine.SignalTyping;
using System.Linq;
using System.Windows.Forms;

namespace BraneRix.SignalSheets.ImportExport
{
    public class ImportExportSignalGroupsPlugin : ImportExportSettingsPlugin
    {
        public override string ID
        {
            get
            {
                return "TelmeTec.ImportExportSignalGroups";
            }
        }

        public override string Name
        {
            get
            {
                return "Import/Export Signal Groups";
            }
        }

        public override SettingsExportNode GetExportableItems(IApplication application)
        {
            SettingsExportNode rootNode = new SettingsExportNode
            {
                Exportable = false,
                ID = "ExportSignalGroups",
                Label = Strings.SignalGroups
            };

            foreach (ISignalGroup group in application.SignalTypes.Groups)
            {
                // The child ID carries the group name so Export and Import can find the group
                // again with Find.
                SettingsExportNode exportableGroup = rootNode.AddChild(group.Name, group.Label, false);
            }

            return rootNode;
        }

        public override SettingsExportNode GetImportableItems(IData importDatabase)
        {
            ISignalGroups groups = SignalTypeDataManager.GetImportableGroups(importDatabase);

            SettingsExportNode rootNode = new SettingsExportNode
            {
                Exportable = false,
                ID = "ImportSignalGroups",
                Label = Strings.SignalGroups
            };

            foreach (ISignalGroup group in groups)
            {
                SettingsExportNode exportableGroup = rootNode.AddChild(group.Name, group.Label, false);
            }

            return rootNode;
        }

        public override void Export(IApplication application, SettingsExportNode nodes, IData exportDatabase)
        {
            SignalGroups groups = new SignalGroups();

            // Unchecked nodes and names no longer found in the application are skipped, so the
            // saved set can be smaller than the list that was shown.
            foreach (SettingsExportNode node in nodes.Children)
            {
                if (node.Checked)
                {
                    ISignalGroup group = application.SignalTypes.Groups.Find(node.ID);

                    if (group != null)
                        groups.Add(group);
                }
            }

            SignalTypeDataManager.SaveToExportDb(exportDatabase, groups);
        }

        public override void Import(IApplication application, SettingsExportNode nodes, IData importDatabase)
        {
            ISignalGroups importableGroups = SignalTypeDataManager.GetImportableGroups(importDatabase);

            foreach (SettingsExportNode node in nodes.Children)
            {
                if (node.Checked)
                {
                    ISignalGroup importableGroup = importableGroups.Find(node.ID);

                    // A group whose name already exists in the application is not added, so the
                    // local copy is kept instead of the imported one.
                    if (importableGroup != null && application.SignalTypes.Groups.Find(node.ID) is null)
                    { 
                            application.SignalTypes.Groups.Add(importableGroup);
                    }
                }
            }

            // Saves all current types and groups even when nothing was added.
            SignalTypeDataManager.Save(application.SignalTypes.Types.ToList(), application.SignalTypes.Groups);
        }
    }
}
