/*
 * Exports and imports non-system sheet templates as TemplateDescription records in an external
 * database. Exportable children are keyed by the template's GUID string and labelled with its
 * name; importable children use the record's Guid and Name. Export converts each checked template
 * found by GUID into a description and writes them all in one call. Import rebuilds each checked
 * record into a template, under a name made unique among existing templates.
 */
using Lorvitor.ApplicationModel;
using Lorvitor.CommonStrings;
using Lorvitor.CommonStyles.NxMessageBox;
using Lorvitor.ComponentModel;
using Lorvitor.ComponentModel.Extensions;

using NxLogger = log4net;

using System;
using System.Collections.Generic;
using System.Linq;
using WinF = System.Windows.Forms;

namespace BraneRix.SignalSheets.ImportExport
{
    public class ImportExportSheetLayoutPlugin : ImportExportSettingsPlugin
    {
        public override string ID
        {
            get { return "TelmeTec.ImportExportSheetTemplates"; }
        }

        public override string Name
        {
            get { return "Import/Export Sheet Tempaltes"; }
        }

        public override SettingsExportNode GetExportableItems(IApplication application)
        {
            var folder = new SettingsExportNode()
            {
                Exportable = false,
                ID = "ExportSheetLayout",
                Label = Strings.Sheet_Layouts
            };

            foreach (var tmeplate in application.Templates.SheetTemplates)
            {
                // System templates are not offered for export.
                if (!tmeplate.IsSystem)
                    folder.AddChild(tmeplate.ID.ToString(), tmeplate.Name);
            }

            return folder;
        }

        public override SettingsExportNode GetImportableItems(IData importDatabase)
        {
            // Reads every stored description. Import reads them again and matches on Guid
            // case-insensitively, so the child ID here has to stay the Guid string.
            var importings = importDatabase.All<TemplateDescription>().ConvertTo<TemplateDescription>();

            var folder = new SettingsExportNode()
            {
                Exportable = false,
                ID = "ImportSheetLayout",
                Label = Strings.Sheet_Layouts
            };

            foreach (var item in importings)
            {
                folder.AddChild(item.Guid, item.Name);
            }

            return folder;
        }

        public override void Export(IApplication application, SettingsExportNode nodes, IData exportDatabase)
        {
            var descriptions = new List<TemplateDescription>();

            foreach (var item in nodes.Children)
            {
                if (item.Checked)
                {
                    // Guid.Parse throws on an ID that is not a GUID string. The IDs built by
                    // GetExportableItems are always GUID strings.
                    var template = application.Templates.FindTemplate(Guid.Parse(item.ID));

                    if (template != null)
                        descriptions.Add(new TemplateDescription(template));
                }
            }

            // All descriptions go out in a single write, which is an empty list when nothing was
            // checked or found.
            exportDatabase.Write(descriptions);
        }

        public override void Import(IApplication application, SettingsExportNode nodes, IData importDatabase)
        {
            var descriptions = importDatabase.All<TemplateDescription>().ConvertTo<TemplateDescription>();

            foreach (var node in nodes.Children)
            {
                if (node.Checked)
                {
                    var description = descriptions.FirstOrDefault(x => String.Equals(node.ID, x.Guid, StringComparison.OrdinalIgnoreCase));
                    if (description != null)
                    {
                        // The name comes from the node label, not the stored description, and is
                        // made unique first. Importing "Main" when "Main" and "Main (1)" already
                        // exist yields "Main (2)".
                        description.Name = GetValidLayoutName(application, node.Label, node.Label, 0);
                        // The template is rebuilt from the stored blob using the sheet plugins
                        // currently loaded by the application.
                        application.Templates.AddTemplate(TemplateDescription.ToTemplate(application.SheetPlugins.Sheets, description.Blob, description.Name));
                    }
                }
            }
        }

        /// <summary>
        /// Recurses with a counter until a name lookup through FindTemplate returns null, always
        /// suffixing the original name rather than the last candidate.
        /// </summary>
        private string GetValidLayoutName(IApplication application, string name, string originalName, int counter)
        {
            var existingTemplate = application.Templates.FindTemplate(name);
            if (existingTemplate == null)
                return name;
            counter++;

            return GetValidLayoutName(application, $"{originalName} ({counter})", originalName, counter);
        }
    }
}
