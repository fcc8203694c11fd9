/*
 * Copies recording defaults for each study type between the application's local and global data
 * and a separate settings database. GetExportableItems and GetImportableItems each load the study
 * types from their source and build a root node, itself marked not exportable, with one child per
 * study type. Export and Import reload that same source, keep only the study types whose names
 * match a checked child's ID, and save that subset to the other side. Import then reloads the
 * application's stored defaults into its settings.
 */
using System.Collections.Generic;
using System.Linq;
using BraneRix.ComponentModel;
using BraneRix.CommonStrings;

namespace BraneRix.SignalSheets.ImportExport
{
    /// <summary>
    /// Plugin for ImportExport Recording Defaults
    /// </summary>
    public class ImportExportRecordingDefaultsPlugin : ImportExportSettingsPlugin
    {
        #region IImportExportDefinition Implementations
        #region ID

        /// <summary>
        /// Returns the unique ID for the Plugin
        /// </summary>
        public override string ID
        {
            get { return "TelmeTec.ImportExportRecordingDefaults"; }
        }

        #endregion ID

        #region Name

        /// <summary>
        /// Returns the name of the Plugin
        /// </summary>
        public override string Name
        {
            get { return "Import/Export Recording Defaults"; }
        }

        #endregion Name

        #region Get Exportable Items

        public override SettingsExportNode GetExportableItems(IApplication application)
        {
            var nodes = new SettingsExportNode
            {
                Exportable = false,
                ID = "ExportRecordingDefaults",
                Label =
                    BraneRix.CommonStrings.Strings
                    .ImportExportRecordingDefaultsPlugin_GetExportableItems_Recording_Type_Defaults
            };

            var studyTypes = StudyTypeAndDefaults.Load(application.LocalData, application.GlobalData);
            foreach (var studyType in studyTypes)
            {
                // The StudyType string is passed as both the child's ID and its label, and Export
                // and Import find study types by comparing against node.ID, so the ID must stay
                // the raw study type name.
                nodes.AddChild(studyType.StudyType, studyType.StudyType, false);
            }

            return nodes;
        }

        #endregion Get Exportable Items

        #region Get Importable Items

        public override SettingsExportNode GetImportableItems(IData importDatabase)
        {
            var nodes = new SettingsExportNode
            {
                Exportable = false,
                ID = "ImportRecordingDefaults",
                Label =
                    BraneRix.CommonStrings.Strings
                    .ImportExportRecordingDefaultsPlugin_GetExportableItems_Recording_Type_Defaults
            };

            // An import database is loaded as a single data store, with null where the application
            // passes its global data.
            var studyTypes = StudyTypeAndDefaults.Load(importDatabase, null);
            foreach (var studyType in studyTypes)
            {
                nodes.AddChild(studyType.StudyType, studyType.StudyType, false);
            }

            return nodes;
        }

        #endregion Get Importable Items

        #region Export

        public override void Export(IApplication application, SettingsExportNode nodes, IData exportDatabase)
        {
            var exportedStudyTypes = StudyTypeAndDefaults.Load(application.LocalData, application.GlobalData);

            var studyTypes = new List<StudyTypeAndDefaults>();
            foreach (var node in nodes.Children)
            {
                // Unchecked children are skipped, and a checked ID with no matching study type is
                // dropped without error. If nothing is checked, an empty list is passed to Save.
                if (!node.Checked) continue;
                // The match ignores case, so a child ID of "sleep" selects a study type named
                // "Sleep"; FirstOrDefault takes only the first match.
                var studyType =
                    exportedStudyTypes.FirstOrDefault(
                        x => string.Equals(x.StudyType, node.ID, System.StringComparison.OrdinalIgnoreCase));
                if (studyType != null)
                {
                    studyTypes.Add(studyType);
                }
            }

            // The export database is written with null as the second store, the same shape that
            // GetImportableItems and Import read back with StudyTypeAndDefaults.Load.
            StudyTypeAndDefaults.Save(exportDatabase, null, studyTypes);
        }

        #endregion Export

        #region Import

        public override void Import(IApplication application, SettingsExportNode nodes, IData importDatabase)
        {
            var importedStudyTypes = StudyTypeAndDefaults.Load(importDatabase, null);

            var studyTypes = new List<StudyTypeAndDefaults>();
            foreach (var node in nodes.Children)
            {
                if (!node.Checked) continue;
                var studyType =
                    importedStudyTypes.FirstOrDefault(
                        x => string.Equals(x.StudyType, node.ID, System.StringComparison.OrdinalIgnoreCase));
                if (studyType != null)
                {
                    studyTypes.Add(studyType);
                }
            }

            StudyTypeAndDefaults.Save(application.LocalData, application.GlobalData, studyTypes);

            // The defaults are loaded again after saving, so the in-memory settings come from what
            // is now stored in local and global data, not from the imported subset alone.
            application.Settings.StudyTypes = StudyTypeAndDefaults.Load(application.LocalData, application.GlobalData);
        }

        #endregion Import
        #endregion IImportExportDefinition Implementations
    }
}
