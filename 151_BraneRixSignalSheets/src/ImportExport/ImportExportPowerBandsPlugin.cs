/*
 * Moves power bands between application settings and an external settings database, where they are
 * stored as one XML string under the "Powerbands" key of the application settings property. The
 * Get…Items methods list the bands by name as children of a non-exportable folder. Export
 * serialises the checked bands into the export database. Import merges checked bands whose names
 * are not already present into the application's list, saves it and assigns it back to settings.
 */
using Lorvitor.ApplicationModel;
using Lorvitor.CommonStrings;
using Lorvitor.CommonStyles.NxMessageBox;
using Lorvitor.ComponentModel;
using Lorvitor.ComponentModel.Constants;
using Lorvitor.TrendViews.InsideTrendView;
using System;
using System.Linq;

namespace BraneRix.SignalSheets.ImportExport
{
    public class ImportExportPowerBandsPlugin : ImportExportSettingsPlugin
    {
        public override string ID
        {
            get
            {
                return "TelmeTec.ImportExportPowerBands";
            }
        }

        public override string Name
        {
            get
            {
                return "Import/Export Power Bands";
            }
        }

        public override SettingsExportNode GetExportableItems(IApplication application)
        {
            var folder = new SettingsExportNode()
            {
                Exportable = false,
                ID = "ExportPowerBands",
                Label = Strings.Powerbands
            };

            // The name serves as both ID and label, and Export matches IDs back to bands
            // case-insensitively.
            foreach (var powerband in application.Settings.Powerbands)
                folder.AddChild(powerband.Name, powerband.Name);

            return folder;
        }

        public override SettingsExportNode GetImportableItems(IData importDatabase)
        {
            var folder = new SettingsExportNode()
            {
                Exportable = false,
                ID = "ImportPowerBands",
                Label = Strings.Powerbands
            };

            // The property is fetched under a fixed user name and renamed to
            // "ApplicationSettings". An empty string is passed as the default for a missing
            // "Powerbands" value.
            var appProperty = SettingsPropertiesManager.GetImportableItems(importDatabase, "Settings", Constants.Settings.UserName);
            appProperty.Name = "ApplicationSettings";
            var powerBands = PowerbandDescription.FromXml(appProperty.GetStringValue("Powerbands", string.Empty));

            foreach (var powerBand in powerBands)
                folder.AddChild(powerBand.Name, powerBand.Name);

            return folder;
        }

        public override void Export(IApplication application, SettingsExportNode nodes, IData exportDatabase)
        {
            var powerBands = nodes.Children.Where(node => node.Checked)
                .Select(node =>
                        application.Settings.Powerbands
                        .FirstOrDefault(x => String.Equals(x.Name, node.ID, StringComparison.OrdinalIgnoreCase)))
                        .Where(x => x != null).ToArray();

            // When nothing is checked or nothing matches, the export database is not written at
            // all.
            if (powerBands.Length == 0)
                return;

            SettingsPropertiesManager.SaveDirect(exportDatabase, "Settings", "ApplicationSettings", "Powerbands",
                    PowerbandDescription.ToXml(powerBands), false);
        }

        public override void Import(IApplication application, SettingsExportNode nodes, IData importDatabase)
        {
            var appProperty = SettingsPropertiesManager.GetImportableItems(importDatabase, "Settings", Constants.Settings.UserName);
            appProperty.Name = "ApplicationSettings";
            var powerBands = PowerbandDescription.FromXml(appProperty.GetStringValue("Powerbands", string.Empty));
            // The merge starts from a copy of the current bands, so existing entries keep their
            // order and imported ones are appended after them.
            var importPowerbands = application.Settings.Powerbands.ToList();

            // If the source yields no bands, the method returns before anything is saved or
            // assigned.
            if (powerBands.Length == 0)
                return;

            // Checked bands whose name already appears in the current list under a
            // case-insensitive comparison are skipped. For example, current ["Alpha"] with "alpha"
            // and "Beta" checked adds only "Beta".
            importPowerbands.AddRange(nodes.Children.Where(node => node.Checked)
                                     .Select(node => powerBands.FirstOrDefault(x => String.Equals(x.Name, node.ID, StringComparison.OrdinalIgnoreCase)))
                                     .Where(x => x != null && importPowerbands.FirstOrDefault(importBand => string.Equals(importBand.Name, x.Name, StringComparison.OrdinalIgnoreCase)) == null));

            // This saves to the application's own settings store, unlike Export's SaveDirect into
            // a given database. Settings then receive the same merged list as an array.
            SettingsPropertiesManager.Save("Settings", "ApplicationSettings", "Powerbands", PowerbandDescription.ToXml(importPowerbands.ToArray()), false);
            application.Settings.Powerbands = importPowerbands.ToArray();
        }
    }
}
