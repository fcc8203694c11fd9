/*
 * Copies device profiles (recording templates) between the device manager and an exchange database
 * through DeviceProfileLocalSettingsProvider. Export keys its tree by TemplateID and stores each
 * checked template as XML, with its DeviceType in Serial. The import tree is keyed by
 * "Name;Serial", so Import rebuilds that same string to find the row. An imported template whose
 * name is already taken is renamed with a numeric suffix and given a new TemplateID, and all
 * changes are saved once.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Lorvitor.ApplicationModel;
using Lorvitor.ComponentModel;
using Lorvitor.CommonStrings;
using Lorvitor.LocalSettingsProviders;

namespace BraneRix.Devices.ImportExport
{
    public class ImportExportRecordingTemplatesPlugin : ImportExportSettingsPlugin
    {
        public override SettingsExportNode GetExportableItems(IApplication application)
        {
            var result = new SettingsExportNode { Exportable = false, ID = "ExportRecordingTemplates", Label = Strings.DeviceProfiles };

            foreach (var item in application.DeviceManager.Templates.Items)
            {
                result.AddChild(item.TemplateID, item.Name, item.DeviceType, false);
            }

            return result;
        }

        public override SettingsExportNode GetImportableItems(IData importDatabase)
        {
            var databaseItems = DeviceProfileLocalSettingsProvider.GetDeviceProfilesFromExternal(importDatabase);
            var result = new SettingsExportNode { Exportable = false, ID = "ImportRecordingTemplates", Label = Strings.DeviceProfiles };

            foreach (var item in databaseItems)
            {
                // The ID joins name and serial with a semicolon, so Name "Lab" and Serial "42"
                // give "Lab;42"; Import builds the same string to match.
                result.AddChild($"{item.Name};{item.Serial}", item.Name, false);
            }

            return result;
        }

        public override void Export(IApplication application, SettingsExportNode nodes, IData exportDatabase)
        {
            var itemsToExport = new List<RecordingTemplateEntry>();

            foreach (var node in nodes.Children)
            {
                if (node.Checked)
                {
                    // Matched by TemplateID ignoring case; a checked node with no matching
                    // template is skipped.
                    var recordingTemplate = application.DeviceManager.Templates.Items.FirstOrDefault(x => string.Equals(x.TemplateID, node.ID, StringComparison.OrdinalIgnoreCase));

                    if (recordingTemplate != null)
                    {
                        itemsToExport.Add(new RecordingTemplateEntry
                        {
                            Name = node.Label, Serial = recordingTemplate.DeviceType, XML = recordingTemplate.ToXML()
                        });
                        // The mark is set inside the loop, so the export database is marked as
                        // migrated only when at least one template is written.
                        DeviceProfileLocalSettingsProvider.MarkDatabaseAsMigrated(exportDatabase);
                    }
                }
            }

            // This call also runs when the list is empty.
            DeviceProfileLocalSettingsProvider.SaveDeviceProfilesToExternal(exportDatabase, itemsToExport);
        }

        public override void Import(IApplication application, SettingsExportNode nodes, IData importDatabase)
        {
            var databaseItems = DeviceProfileLocalSettingsProvider.GetDeviceProfilesFromExternal(importDatabase);
            foreach (var child in nodes.Children)
            {
                if (child.Checked)
                {
                    var itemToImport = databaseItems.FirstOrDefault(x => string.Equals(child.ID, $"{x.Name};{x.Serial}", StringComparison.OrdinalIgnoreCase));

                    if(itemToImport != null)
                    {
                        var recordingTemplate = RecordingTemplate.FromXml(itemToImport.XML);
                        // The name comes from the node label, not the XML, and the search starts
                        // at counter 0. A free "Lab" stays "Lab"; a taken one becomes "Lab (1)",
                        // then "Lab (2)" and so on.
                        var validName = GetValidRecordingTemplateName(application, child.Label, child.Label, 0);

                        // When the free name differs from the stored one, the template also gets a
                        // fresh GUID as TemplateID. When the names match, the stored TemplateID is
                        // kept.
                        if (!string.Equals(validName, recordingTemplate.Name))
                        {
                            recordingTemplate.Name = validName;
                            recordingTemplate.TemplateID = Guid.NewGuid().ToString();
                        }

                        application.DeviceManager.Templates.Add(recordingTemplate);
                    }
                }
            }

            // Saved once after all checked items are added, even when none were.
            application.DeviceManager.Templates.Save();
        }

        private string GetValidRecordingTemplateName(IApplication application, string name, string originalName, int counter)
        {
            // Looks names up in application.Templates. Each taken name recurses with the next
            // counter, always suffixing originalName, so the recursion depth equals the number of
            // taken candidates.
            var template = application.Templates.FindTemplate(name);
            if (template == null)
                return name;

            counter++;
            return GetValidRecordingTemplateName(application, $"{originalName} ({counter})", originalName, counter);
        }

        public override string ID => "TelmeTec.ImportExportRecordingTemplate";
        public override string Name => "Import/Export Device Profiles";
    }
}
