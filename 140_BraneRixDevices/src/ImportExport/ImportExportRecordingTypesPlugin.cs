/*
 * Moves recording types between RecordingTypeManager and an exchange database via
 * RecordingTypeLocalSettingsProvider. Both trees key nodes by the type's Id as a string, and
 * Export and Import match checked nodes by comparing that string while ignoring case. Import only
 * adds types whose Id is not already present; existing types are left as they are.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Lorvitor.ApplicationModel;
using Lorvitor.CommonStrings;
using Lorvitor.ComponentModel;
using Lorvitor.LocalSettingsProviders;

namespace BraneRix.Devices.ImportExport
{
    public class ImportExportRecordingTypesPlugin : ImportExportSettingsPlugin
    {
        public override SettingsExportNode GetExportableItems(IApplication application)
        {
            var result = new SettingsExportNode {Exportable = false, ID = "ExportRecordingTypes", Label = Strings.RecordingTypes};

            foreach (var item in application.RecordingTypeManager.GetRecordingTypes())
            {
                result.AddChild(item.Id.ToString(), item.Name, string.Empty, false);
            }

            return result;
        }

        public override SettingsExportNode GetImportableItems(IData importDatabase)
        {
            var databaseItems = RecordingTypeLocalSettingsProvider.GetRecordingTypesFromExternal(importDatabase);
            var result = new SettingsExportNode {Exportable = false, ID = "ImportRecordingTypes", Label = Strings.RecordingTypes};

            foreach (var item in databaseItems)
            {
                result.AddChild(item.Id.ToString(), item.Name, false);
            }

            return result;
        }

        public override void Export(IApplication application, SettingsExportNode nodes, IData exportDatabase)
        {
            var itemsToExport = new List<RecordingType>();
            var recordingTypes = application.RecordingTypeManager.GetRecordingTypes();

            foreach (var node in nodes.Children)
            {
                if (node.Checked)
                {
                    // Id is compared by its string form ignoring case, which matches the node ID
                    // written in GetExportableItems.
                    var recordingType = recordingTypes.FirstOrDefault(x => String.Equals(x.Id.ToString(), node.ID, StringComparison.OrdinalIgnoreCase));

                    if (recordingType != null)
                    {
                        itemsToExport.Add(recordingType);
                    }
                }
            }

            // RecordingType objects are passed through as they are, with no separate entry type;
            // an empty list is passed when nothing matches.
            RecordingTypeLocalSettingsProvider.SaveRecordingTypesToExternal(exportDatabase, itemsToExport);
        }

        public override void Import(IApplication application, SettingsExportNode nodes, IData importDatabase)
        {
            // The snapshot is taken before the loop, so types saved during the loop are not in it.
            var recordingTypes = application.RecordingTypeManager.GetRecordingTypes();
            var databaseItems = RecordingTypeLocalSettingsProvider.GetRecordingTypesFromExternal(importDatabase);

            foreach (var child in nodes.Children)
            {
                if (child.Checked)
                {
                    RecordingType recordingType = databaseItems.FirstOrDefault(x => string.Equals(child.ID, x.Id.ToString(), StringComparison.OrdinalIgnoreCase));

                    if (recordingType != null)
                    {
                        // A type whose Id string already exists is skipped, with no rename or
                        // overwrite. Each save goes through SaveRecordingType, and there is no
                        // separate save after the loop.
                        if(!recordingTypes.Any(x => string.Equals(x.Id.ToString(), recordingType.Id.ToString())))
                        {
                            application.RecordingTypeManager.SaveRecordingType(recordingType);
                        }
                    }
                }
            }
        }

        public override string ID => "TelmeTec.ImportExportRecordingType";
        public override string Name => "Import/Export Recording Types";
    }
}
