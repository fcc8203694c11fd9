/*
 * Transfers report parameters between the application's parameter collection and an external
 * settings database. Both item lists use the parameter name as ID and label. Export keeps only
 * checked names that resolve to custom workspace parameters and saves them as DTOs. Import adds
 * checked parameters from the source that have no parameter of the same name in the application
 * yet.
 */
using Lorvitor.ApplicationModel;
using Lorvitor.CommonStrings;
using Lorvitor.ComponentModel;
using Lorvitor.LocalSettingsProviders;
using Lorvitor.ParameterLibrary;
using Lorvitor.ParameterLibrary.Models;
using System;
using System.Linq;
using WinF = System.Windows.Forms;

namespace BraneRix.SignalSheets.ImportExport
{
    public class ImportExportReportParametersPlugin : ImportExportSettingsPlugin
    {
        const string parametersTableName = "parameters_parameter";

        public override string ID
        {
            get { return "TelmeTec.ImportExportReportParameters"; }
        }

        public override string Name
        {
            get { return "Import/Export Report Parameters"; }
        }

        public override SettingsExportNode GetExportableItems(IApplication application)
        {
            var folder = new SettingsExportNode()
            {
                Exportable = false,
                ID = "ExportReportParameters",
                Label = Strings.ReportParameters
            };

            foreach (var p in application.Parameters.GetExportableItems())
            {
                folder.AddChild(p.Name.Value, p.Name.Value);
            }

            return folder;
        }

        public override SettingsExportNode GetImportableItems(IData importDatabase)
        {
            var parameters = ParameterLocalSettingsProvider.GetParametersFromExternal(importDatabase);

            var folder = new SettingsExportNode()
            {
                Exportable = false,
                ID = "ImportReportParameters",
                Label = Strings.ReportParameters
            };

            foreach (var p in parameters)
            {
                folder.AddChild(p.Name, p.Name);
            }

            return folder;
        }

        public override void Export(IApplication application, SettingsExportNode nodes, IData exportDatabase)
        {
            // Names that resolve to null, or to a parameter that is not a
            // CustomWorkspaceParameter, are filtered out. Only the wrapped parameters of custom
            // ones reach the export.
            var parameters = nodes.Children
                                  .Where(node => node.Checked)
                                  .Select(node => application.Parameters.GetByName(node.ID))
                                  .Where(x => x != null)
                                  .OfType<CustomWorkspaceParameter>()
                                  .Select(x => x.Parameter).ToList();



            // Unlike the power band export, this call runs even when no parameter survives the
            // filters.
            ParameterLocalSettingsProvider.SaveParametersToExternal(exportDatabase, parameters.Select(p => p.ToDto()));
        }

        public override void Import(IApplication application, SettingsExportNode nodes, IData importDatabase)
        {
            var reportParameters = ParameterLocalSettingsProvider.GetParametersFromExternal(importDatabase);

            // Checked names the application already knows are skipped first, so existing
            // parameters are not overwritten. The remaining names are matched to source parameters
            // with an ordinal, case-sensitive comparison, and unmatched names are dropped.
            var importableNodes = nodes.Children.Where(node => node.Checked)
                                       .Where(node => application.Parameters.GetByName(node.ID) == null)
                                       .Select(x => reportParameters.FirstOrDefault(para => string.Equals(x.ID, para.Name)))
                                       .Where(x => x != null)
                                       .ToList();

            foreach (var node in importableNodes)
                application.Parameters.SaveParameter(new CustomParameter(node), null);
        }
    }
}
