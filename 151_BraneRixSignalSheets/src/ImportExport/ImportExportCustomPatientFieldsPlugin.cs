/*
 * Lets the user export and import custom patient field templates, keyed by their property ID.
 * Export lists only non-system templates from the application's custom field set and writes the
 * checked ones to the external database. Import reads every template stored in that database. It
 * adds only those whose property ID the application does not already know.
 */
using System.Linq;
using Lorvitor.ApplicationModel;
using Lorvitor.CommonStrings;
using Lorvitor.ComponentModel;
using Lorvitor.ComponentModel.Extensions;

namespace BraneRix.SignalSheets.ImportExport
{
    public class ImportExportCustomPatientFieldsPlugin : ImportExportSettingsPlugin
    {
        public override SettingsExportNode GetExportableItems(IApplication application)
        {
            var rootNode = new SettingsExportNode
            {
                Exportable = false,
                ID = "ExportCustomPatientFields",
                Label = Strings.CustomFields
            };

            // System templates are left out, so only user-defined fields can be picked for export.
            foreach (var template in application.RecordingIndexer.CustomFields.AllFieldTemplates().Where(x => !x.IsSystem))
            {
                rootNode.AddChild(template.PropertyID, template.Label, false);
            }

            return rootNode;
        }

        public override SettingsExportNode GetImportableItems(IData importDatabase)
        {
            var rootNode = new SettingsExportNode
            {
                Exportable = false,
                ID = "ImportCustomPatientFields",
                Label = Strings.CustomFields
            };

            // No system filter is applied here; every template stored in the import database is
            // listed.
            foreach (var template in importDatabase.All<PatientFieldTemplate>().ConvertTo<PatientFieldTemplate>())
            {
                rootNode.AddChild(template.PropertyID, template.Label, false);
            }

            return rootNode;
        }

        public override void Export(IApplication application, SettingsExportNode nodes, IData exportDatabase)
        {
            // Checked node IDs are property IDs; templates not found are dropped, and OfType keeps
            // only PatientFieldTemplate instances for writing.
            var customFields = nodes.Children.Where(node => node.Checked)
                .Select(node => application.RecordingIndexer.CustomFields.FindTemplate(node.ID))
                .Where(customField => customField != null)
                .OfType<PatientFieldTemplate>();

            exportDatabase.Write(customFields);
        }

        public override void Import(IApplication application, SettingsExportNode nodes, IData importDatabase)
        {
            var importFields = importDatabase.All<PatientFieldTemplate>().ConvertTo<PatientFieldTemplate>();
            // Checked nodes are matched to file templates by property ID ignoring case, then any
            // template that FindTemplate already returns locally is skipped, so existing fields
            // are left as they are.
            var fields = nodes.Children.Where(node => node.Checked)
                .Select(node => importFields.FirstOrDefault(x => string.Equals(x.PropertyID, node.ID, System.StringComparison.OrdinalIgnoreCase)))
                .Where(x => x != null).Where(x => application.RecordingIndexer.CustomFields.FindTemplate(x.PropertyID) == null);

            foreach (var field in fields)
            {
                application.RecordingIndexer.CustomFields.AddFieldTemplate(field);
            }
        }

        public override string ID => "TelmeTec.ImportExportCustomPatientFieldsPlugin";
        public override string Name => "Import/Export Custom patient Fields";
    }
}
