/*
 * Lists and imports sensors for the settings exchange through SensorsLocalSettingsProvider. The
 * export tree holds only sensors that are not global, keyed by Name and labelled by Label, and the
 * import tree keys database sensors the same way. Import renames each checked sensor so that
 * neither its label nor its derived name collides with an existing sensor, adds it, and saves the
 * sensor list once at the end.
 */
using System;
using System.Linq;
using Lorvitor.ApplicationModel;
using Lorvitor.ComponentModel;
using Lorvitor.CommonStrings;
using Lorvitor.LocalSettingsProviders;

namespace BraneRix.Devices.ImportExport
{
    public partial class ImportExportSensorsPlugin : ImportExportSettingsPlugin
    {
        public override SettingsExportNode GetExportableItems(IApplication application)
        {
            var result = new SettingsExportNode() { Exportable = false, ID = "ExportSensors", Label = Strings.Sensors };

            foreach (var item in application.DeviceManager.Sensors.Items)
            {
                // Global sensors are left out of the exportable list.
                if (!item.IsGlobal)
                {
                    result.AddChild(item.Name, item.Label, false);
                }
            }

            return result;
        }

        public override SettingsExportNode GetImportableItems(IData importDatabase)
        {
            var databaseItems = SensorsLocalSettingsProvider.GetSensorsFromExternal(importDatabase);
            var result = new SettingsExportNode() { Exportable = false, ID = "ImportSensors", Label = Strings.Sensors };

            databaseItems.ToList().ForEach(s => result.AddChild(s.Name, s.Label, false));
            return result;
        }

        public override void Import(IApplication application, SettingsExportNode nodes, IData importDatabase)
        {
            var databaseItems = SensorsLocalSettingsProvider.GetSensorsFromExternal(importDatabase);

            foreach (var child in nodes.Children)
            {
                if (child.Checked)
                {
                    // Matched on the stored Name ignoring case; that Name is the node ID set in
                    // GetImportableItems.
                    ISensor sensorToImport = databaseItems.FirstOrDefault(x => string.Equals(child.ID, x.Name, StringComparison.OrdinalIgnoreCase));

                    if (sensorToImport != null)
                    {
                        // The search starts from the node label with counter 0, so a free "EEG"
                        // stays "EEG" and a taken one becomes "EEG (1)".
                        sensorToImport.Label = GetValidSensorName(application, child.Label, child.Label, 0);
                        // The name is the label with spaces and parentheses removed, so "EEG (1)"
                        // becomes "EEG1"; GetValidSensorName has checked that name is free too.
                        sensorToImport.Name = sensorToImport.Label.Replace(" ", "").Replace("(", "").Replace(")", "");
                        application.DeviceManager.Sensors.Add(sensorToImport);
                    }
                }
            }

            // One save after the loop, even if nothing was added.
            application.DeviceManager.Sensors.Save();
        }

        /// <summary>
        /// Looks up the candidate and its derived name with Find and keeps incrementing the counter, always
        /// building from originalName, until no sensor with that name exists.
        /// </summary>
        private string GetValidSensorName(IApplication application, string name, string originalName, int counter)
        {
            // A candidate is rejected if either form is found: "EEG (1)" fails if either "EEG (1)"
            // or "EEG1" exists, because Import stores the stripped form as Name.
            if (application.DeviceManager.Sensors.Find(name) != null || application.DeviceManager.Sensors.Find(name.Replace(" ", "").Replace("(", "").Replace(")", "")) != null)
            {
                counter++;
                return GetValidSensorName(application, $"{originalName} ({counter})", originalName, counter);
            }

            return name;
        }

        public override string ID => "TelmeTec.ImportExportSensors";
        public override string Name => "Import/Export Sensors";
    }
}
