/*
 * Offers biocalibration procedures for export and import, and copies the chosen procedures and
 * their steps between the application's calibration manager and an external settings database. The
 * listing methods build one root node whose children are keyed by procedure name. Export and
 * Import use those names to find the checked procedures again, ignoring case. Steps travel with
 * their procedures. Export gathers them from the manager, and Import takes them from the external
 * database only when the local store lacks them.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Lorvitor.ApplicationModel;
using Lorvitor.CommonStrings;
using Lorvitor.ComponentModel;
using Lorvitor.LocalSettingsProviders;

namespace BraneRix.SignalSheets.ImportExport
{
    public class ImportExportBioCalibrationPlugin : ImportExportSettingsPlugin
    {
        public override SettingsExportNode GetExportableItems(IApplication application)
        {
            BioCalibrationProcedure[] profiles = application.BioCalibrationManager.LoadProcedures();

            var rootNode = new SettingsExportNode
            {
                Exportable = false,
                ID = "ExportBioCalibration",
                Label = Strings.BioCalibration
            };

            foreach (var procedure in profiles)
            {
                // The child ID is the procedure name itself, which Export compares against loaded
                // procedure names with a case-insensitive match.
                rootNode.AddChild(procedure.Name, procedure.Name, false);
            }

            return rootNode;
        }

        public override SettingsExportNode GetImportableItems(IData importDatabase)
        {
            // Procedures are read from the external database, not the application, so the import
            // tree shows only what the file holds.
            var profiles = BioCalLocalSettingsProvider.GetProceduresFromExternal(importDatabase);

            var rootNode = new SettingsExportNode
            {
                Exportable = false,
                ID = "ImportBioCalibration",
                Label = Strings.BioCalibration
            };

            foreach (var profile in profiles)
            {
                rootNode.AddChild(profile.Name, profile.Name, false);
            }

            return rootNode;
        }

        public override void Export(IApplication application, SettingsExportNode nodes, IData exportDatabase)
        {
            var existingProcedures = application.BioCalibrationManager.LoadProcedures();
            // A checked node whose name matches no loaded procedure maps to null and is dropped,
            // so only procedures still present locally are saved.
            var procedures = nodes.Children.Where(node => node.Checked)
                .Select(node => existingProcedures.FirstOrDefault(procedure => string.Equals(node.ID, procedure.Name, StringComparison.OrdinalIgnoreCase))).Where((procedure) => procedure != null)
                .ToList();

            BioCalLocalSettingsProvider.SaveProceduresToExternal(exportDatabase, procedures);

            // build a steps list
            var steps = new List<BioCalibrationStep>();
            // Steps shared by several procedures are written once, matched by ID ignoring case;
            // e.g. procedure A with steps s1,s2 and B with S2,s3 yield s1,s2,s3.
            foreach (var procedure in procedures)
            {
                var procedureSteps = application.BioCalibrationManager.GetStepsForProcedure(procedure);

                foreach (var step in procedureSteps)
                {
                    if (steps.FirstOrDefault(x => string.Equals(x.ID, step.ID, StringComparison.OrdinalIgnoreCase)) == null)
                    {
                        steps.Add(step);
                    }
                }
            }

            BioCalLocalSettingsProvider.SaveStepsToExternal(exportDatabase, steps);
        }

        public override void Import(IApplication application, SettingsExportNode nodes, IData importDatabase)
        {
            var existingProcedures = application.BioCalibrationManager.LoadProcedures();
            var existingSteps = application.BioCalibrationManager.LoadSteps();

            var importProcedures = BioCalLocalSettingsProvider.GetProceduresFromExternal(importDatabase);
            var importSteps = BioCalLocalSettingsProvider.GetStepsFromExternal(importDatabase);

            // After picking the checked procedures from the file, any whose name already exists
            // locally, ignoring case, is filtered out, so a local procedure of the same name is
            // not passed to the manager.
            var procedures = nodes.Children.Where(node => node.Checked)
                .Select(node => importProcedures.FirstOrDefault(procedure => string.Equals(procedure.Name, node.ID, StringComparison.OrdinalIgnoreCase))).Where((procedure) => procedure != null)
                .Where(procedure => existingProcedures.FirstOrDefault(x => string.Equals(x.Name, procedure.Name, StringComparison.OrdinalIgnoreCase)) == null);

            // build a steps list
            var steps = new List<BioCalibrationStep>();
            foreach (var procedure in procedures)
            {
                // For each procedure, step IDs already stored locally are skipped, IDs absent from
                // the file are dropped, and steps collected for an earlier procedure are not added
                // again; e.g. local s1, procedure lists s1,s2,s9, file holds s2 only, giving s2.
                steps.AddRange(procedure.StepIds.Where((id) => existingSteps.FirstOrDefault(x => string.Equals(x.ID, id, StringComparison.OrdinalIgnoreCase)) == null).Select(id => importSteps.FirstOrDefault(x => string.Equals(x.ID, id, StringComparison.OrdinalIgnoreCase))).Where((step) => step != null).Where(step => steps.FirstOrDefault(x => string.Equals(x.ID, step.ID, StringComparison.OrdinalIgnoreCase)) == null));
            }

            application.BioCalibrationManager.AddProceduresAndSteps(procedures, steps);
        }

        public override string ID => "TelmeTec.ImportExportBioCalibration";
        public override string Name => "Import/Export Bio Calibration";
    }
}
