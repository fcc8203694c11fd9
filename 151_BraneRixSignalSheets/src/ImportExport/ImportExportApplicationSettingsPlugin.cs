/*
 * Lets the user choose groups of application settings to carry between installations. A fixed
 * table maps each display group to the setting names it covers. GetExportableItems and
 * GetImportableItems turn that table into a tree of selectable group nodes, and Export and Import
 * map the checked nodes back to setting names through the same table. Export copies the chosen
 * values from the current user's saved settings into an export database. Import copies them from
 * an import database over the saved settings, saves them and then tells the application to reload.
 */
using Lorvitor.ApplicationModel;
using Lorvitor.CommonStrings;
using Lorvitor.ComponentModel;
using System;
using System.Collections.Generic;
using System.Linq;

namespace BraneRix.SignalSheets.ImportExport {
    public class ImportExportApplicationSettingsPlugin : ImportExportSettingsPlugin {
        /// <summary>
        /// Keys are localized group labels that also serve as node IDs, and values are the setting
        /// names handled when that group is checked; a setting absent from every array is never
        /// exported or imported here.
        /// </summary>
        private static readonly Dictionary<String, String[]> SettingsToExport = new Dictionary<String, String[]> {
            {  Strings.AutoSave, new [] {"AutoSaveInterval", "AutoSaveActive"} },
            {  Strings.DefaultEpochDuration, new [] {"DefaultEpochSize"} },
            {  Strings.SystemUnits, new [] {"UnitSystem", "SetPaperSize", "PaperSize"} },
            {  Strings.PowerlineFilter, new[] {"PowerLineFrequency"} },
            {  Strings.CompanyInformation, new[] { "CompanyAddress", "CompanyEmail", "CompanyName", "CompanyWebSite" } },
            {  Strings.ReportNameandSaveLocation, new[] {"Report.Header.UpperLeft", "Report.Header.LowerLeft", "Report.Footer.UpperLeft", "Report.Footer.UpperCenter", "Report.Footer.UpperRight", "Report.Footer.LowerLeft", "Report.Footer.LowerRight", "Report.Filename", "Report.SaveLocation", "Report.SaveToRecordingLocation", "Report.ShowExportUI" } },
            {  Strings.DeviceOptions, new[] {"T3.SynchronizeTime", "T3.IgnoreSmallSegments", "T3.IgnoreDuration", "T3.AudioGain"} },
            {  Strings.WatermarkSettings, new[] { "WatermarkLocation", "WatermarkOpacity" } },
            {  Strings.EventVisibility, new[] { "EventVisibility", "WakeCriticalMarkers" } }
        };

        /// <summary>
        /// Offers every group in the table whether or not its settings currently exist; the root is
        /// not exportable and only holds the children.
        /// </summary>
        public override SettingsExportNode GetExportableItems(IApplication application) {
            var root = new SettingsExportNode {
                Exportable = false,
                ID = "ExportApplicationSettings",
                Label = Strings.ApplicationSettings
            };

            foreach (var key in SettingsToExport.Keys) {
                // The node ID is the table key, which Export and Import depend on to look the
                // group back up.
                root.AddChild(key, key, false);
            }

            return root;
        }

        public override SettingsExportNode GetImportableItems(IData importDatabase) {
            
            var importProps = SettingsPropertiesManager.GetImportableItems(importDatabase, "Settings", Constants.Settings.UserName);
            importProps.Name = "ApplicationSettings";

            var root = new SettingsExportNode {
                Exportable = false,
                ID = "ImportApplicationSettings",
                Label = Strings.ApplicationSettings
            };

            var importKeys = importProps.GetKeys();
            var importedNodes = new List<String>();

            // Each stored setting name is compared case-insensitively against every group, so a
            // group appears once at least one of its names is present; an import holding only
            // PaperSize still shows the system units group.
            foreach (var key in importKeys) {
                var nodeToCreate = String.Empty;

                // The scan does not stop at a match, so if a name were listed in two groups the
                // later group would be chosen.
                foreach (var settingsNode in SettingsToExport) {
                    if (!string.IsNullOrEmpty(settingsNode.Value.FirstOrDefault(x => string.Equals(key, x, StringComparison.OrdinalIgnoreCase))))
                    {
                        nodeToCreate = settingsNode.Key;
                    }
                }

                // importedNodes stops a group from being added twice when several of its settings
                // are present.
                if (!string.IsNullOrEmpty(nodeToCreate) && !importedNodes.Contains(nodeToCreate)) {
                    root.AddChild(nodeToCreate, nodeToCreate, false);
                    importedNodes.Add(nodeToCreate);
                }
            }


            return root;
        }

        public override void Export(IApplication application, SettingsExportNode nodes, IData exportDatabase) {

            // get all of the things we want to export
            List<String> exportKeys = new List<string>();

            foreach (var node in nodes.Children) {
                if (!node.Checked)
                    continue;

                if (SettingsToExport.ContainsKey(node.ID))
                    exportKeys.AddRange(SettingsToExport[node.ID]);
            }

            // dont save if nothing was selected
            if (exportKeys.Count == 0)
                return;

            // Values are read from the saved settings store, not from the running application
            // object.
            var oldProps = SettingsPropertiesManager.Load("Settings", Constants.Settings.UserName);
            oldProps.Name = "ApplicationSettings";

            // The new container gets only the selected names that have a stored value; names with
            // no value are left out rather than written empty.
            var exportProps = new SettingsProperties("Settings", Constants.Settings.UserName);
            exportProps.Name = "ApplicationSettings";
            // add the keys we want to export
            foreach (var k in exportKeys.Where(oldProps.ValueExists))
                exportProps.SetValue(k, oldProps.GetValue(k));

            SettingsPropertiesManager.SaveToExportDataBase(exportDatabase, exportProps);
        }

        public override void Import(IApplication application, SettingsExportNode nodes, IData importDatabase) {

            // The current saved settings receive the imported values, so settings in unselected
            // groups keep their present values.
            var importProps = SettingsPropertiesManager.GetImportableItems(importDatabase, "Settings", Constants.Settings.UserName);
            importProps.Name = "ApplicationSettings";
            var props = SettingsPropertiesManager.Load("Settings", Constants.Settings.UserName);
            props.Name = "ApplicationSettings";

            // restore the keys we want to from the old settings
            foreach (var k in nodes.Children.Where(node => node.Checked).Where(node => SettingsToExport.ContainsKey(node.ID)).SelectMany(node => SettingsToExport[node.ID]).Where(importKeys => importProps.ValueExists(importKeys))) {
                // Only names from checked groups that also have a value in the import database are
                // copied.
                props.SetValue(k, importProps.GetValue(k));
            }

            // Saving comes before RestoreSettings so that the application reloads the values just
            // written.
            SettingsPropertiesManager.Save(props);
            
            application.Settings.RestoreSettings();
        }

        public override string ID {
            get { return "TelmeTec.ImportExportApplicationSettingsPlugin"; }
        }

        public override string Name {
            get { return "Import/Export Application Settings"; }
        }
    }
}
