/*
 * Offers filter presets to a settings import/export workflow. Each Get…Items method builds a
 * non-exportable folder node whose children are keyed by preset name, listing the presets in the
 * running application or in an external database. Export and Import then act only on the children
 * the user has checked. Export writes the chosen presets to the export database with their global
 * flag cleared, then restores the flag. Import adds the chosen presets through the application's
 * filter preference manager, renaming them on a name clash. It then saves and copies the manager's
 * list back into application settings.
 */
using Lorvitor.ApplicationModel;
using Lorvitor.CommonStrings;
using Lorvitor.ComponentModel;
using Lorvitor.LocalSettingsProviders;
using System;
using System.Collections.Generic;
using System.Linq;

namespace BraneRix.SignalSheets.ImportExport
{
    public class ImportExportFilterPresetsPlugin : ImportExportSettingsPlugin
    {
        public override string ID
        {
            get { return "TelmeTec.ImportExportFilterPresets"; }
        }

        public override string Name
        {
            get { return "Import/Export Filter Presets"; }
        }

        public override SettingsExportNode GetExportableItems(IApplication application)
        {
            SettingsExportNode folder = new SettingsExportNode()
            {
                Exportable = false,
                ID = "ExportFilterPresets",
                Label = Strings.FilterPresets
            };

            // Child IDs are preset names, and Export and Import match them back to presets
            // case-insensitively, so the ID has to stay the name rather than the label.
            foreach (FilterPreference preferecnce in application.Settings.FilterPresets)
	        {
                folder.AddChild(preferecnce.Name, preferecnce.Label, false);
	        }

            return folder;
        }

        public override SettingsExportNode GetImportableItems(IData importDatabase)
        {
            // The import list is read from the external database here and read again in Import, so
            // both calls rely on the database holding the same presets between them.
            IList<FilterPreference> availablePreferences = FilterPreferencesLocalSettingsProvider.GetFilterPreferencesFromExternal(importDatabase);
            SettingsExportNode folder = new SettingsExportNode()
            {
                Exportable = false,
                ID = "ImportFilterPresets",
                Label = Strings.FilterPresets
            };

            foreach (var preferecnce in availablePreferences)
            {
                folder.AddChild(preferecnce.Name, preferecnce.Label, false);
            }

            return folder;
        }

        public override void Export(IApplication application, SettingsExportNode nodes, IData exportDatabase)
        {
            // Checked child IDs are resolved against the current presets by case-insensitive name.
            // IDs with no matching preset yield null and are dropped rather than failing the
            // export.
            FilterPreference[] preferences = nodes.Children.Where(node => node.Checked)
                .Select(node => 
                    application.Settings.FilterPresets
                               .FirstOrDefault(x => String.Equals(x.Name, node.ID, StringComparison.OrdinalIgnoreCase)))
                               .Where(p => p != null).ToArray();

            // The original flags are captured by index so the finally block can restore each
            // preset. Both arrays come from the same preferences array, so their indexes line up.
            bool[] wasGlobal = preferences.Select(p => p.IsGlobal).ToArray();
            foreach (var preference in preferences)
                preference.IsGlobal = false;

            // The flags are restored in the finally block, so a failed save still leaves the live
            // presets with their original global setting.
            try
            {
                FilterPreferencesLocalSettingsProvider.SaveFilterPreferencesToExternal(exportDatabase, preferences);
            }
            finally
            {
                for (int i = 0; i < preferences.Length; i++)
                    preferences[i].IsGlobal = wasGlobal[i];
            }
        }

        public override void Import(IApplication application, SettingsExportNode nodes, IData importDatabase)
        {
            IList<FilterPreference> availablePreferences = FilterPreferencesLocalSettingsProvider.GetFilterPreferencesFromExternal(importDatabase);
            IFilterPreferenceManager filterPreferencesManager = application.FilterPreferenceManager;
            foreach (var node in nodes.Children)
            {
                if (node.Checked)
                {
                    var importPreference = availablePreferences.FirstOrDefault(x => String.Equals(node.ID, x.Name, StringComparison.OrdinalIgnoreCase));
                    if (importPreference != null)
                    {
                        // A clash is checked against the manager's full list by case-insensitive
                        // name. Only a preset with a clash is renamed before it is added.
                        var existingPreference = filterPreferencesManager.AllPreferences.FirstOrDefault(x => String.Equals(node.ID, x.Name, StringComparison.OrdinalIgnoreCase));
                        if(existingPreference != null)
                        {
                            // The search starts from the existing name itself. A clash on
                            // "Default" checks "Default", then tries "Default (1)", "Default (2)"
                            // and so on against application.Settings.FilterPresets.
                            importPreference.Name = GetValidPresetName(application, existingPreference.Name, existingPreference.Name, 0);
                        }
                        filterPreferencesManager.Add(importPreference);
                    }
                }
            }

            // Saving after the loop persists all additions at once. The settings array is then
            // refreshed from the manager so both hold the same presets.
            filterPreferencesManager.Save();
            application.Settings.FilterPresets = filterPreferencesManager.AllPreferences.ToArray();
        }

        /// <summary>
        /// Recurses until a name is free in application.Settings.FilterPresets under a
        /// case-insensitive comparison. It always suffixes the original name rather than the
        /// previous candidate, so "A (1)" is followed by "A (2)", not "A (1) (2)".
        /// </summary>
        private string GetValidPresetName(IApplication application, string name, string originalName, int counter)
        {
            var existingPreference = application.Settings.FilterPresets.FirstOrDefault(x => String.Equals(x.Name, name, StringComparison.OrdinalIgnoreCase));

            if (existingPreference == null)
                return name;
            counter++;

            return GetValidPresetName(application, $"{originalName} ({counter})", originalName, counter);
        }
    }
}
