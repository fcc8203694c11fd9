namespace BraneRix.CommonStrings {
    /// <summary>
    ///   A strongly-typed resource class, for looking up localized strings, etc.
    /// </summary>
    public partial class Strings {
        
        /// <summary>
        ///   Looks up a localized string similar to Select table.
        /// </summary>
        public static string VLink_SelectTable {
            get {
                return ResourceManager.GetString("VLink_SelectTable", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to The recording has been exported to a V-Link Study.
        /// </summary>
        public static string VLink_StudyExportSuccessfully {
            get {
                return ResourceManager.GetString("VLink_StudyExportSuccessfully", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Test connection.
        /// </summary>
        public static string VLink_TestConnection {
            get {
                return ResourceManager.GetString("VLink_TestConnection", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to This action will replace the current study in the database.
        /// It cannot be undone!.
        /// </summary>
        public static string VLink_ThisActionWill {
            get {
                return ResourceManager.GetString("VLink_ThisActionWill", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Unable to read from database..
        /// </summary>
        public static string VLink_UnableToReadFromDatabase {
            get {
                return ResourceManager.GetString("VLink_UnableToReadFromDatabase", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Waiting for.
        /// </summary>
        public static string WaitingFor {
            get {
                return ResourceManager.GetString("WaitingFor", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Wake.
        /// </summary>
        public static string WakeMarkerName {
            get {
                return ResourceManager.GetString("WakeMarkerName", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Warning.
        /// </summary>
        public static string Warning {
            get {
                return ResourceManager.GetString("Warning", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Weight.
        /// </summary>
        public static string Weight {
            get {
                return ResourceManager.GetString("Weight", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Weight Unit.
        /// </summary>
        public static string WeightUnit {
            get {
                return ResourceManager.GetString("WeightUnit", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to What intersecting markers should be deleted?.
        /// </summary>
        public static string WhatIntersectingMarkersShouldBeDeletedCaption {
            get {
                return ResourceManager.GetString("WhatIntersectingMarkersShouldBeDeletedCaption", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Whole recording.
        /// </summary>
        public static string WholeRecording {
            get {
                return ResourceManager.GetString("WholeRecording", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to {0} from {1} to {2}.
        /// </summary>
        public static string WholeRecordingFromTo {
            get {
                return ResourceManager.GetString("WholeRecordingFromTo", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Whole study.
        /// </summary>
        public static string WholeStudy {
            get {
                return ResourceManager.GetString("WholeStudy", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Width.
        /// </summary>
        public static string Width {
            get {
                return ResourceManager.GetString("Width", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Wizard error.
        /// </summary>
        public static string WizardErrirCaption {
            get {
                return ResourceManager.GetString("WizardErrirCaption", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to An error occured during the execution of this action.
        ///
        ///No file has been created.
        ///
        ///Please consult the log file: 
        ///{0}.
        /// </summary>
        public static string WizardError {
            get {
                return ResourceManager.GetString("WizardError", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Word files (*.docx)|*.docx.
        /// </summary>
        public static string WordFilesFilter {
            get {
                return ResourceManager.GetString("WordFilesFilter", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Workspace.
        /// </summary>
        public static string Workspace {
            get {
                return ResourceManager.GetString("Workspace", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Workspace layouts.
        /// </summary>
        public static string Workspace_Layouts {
            get {
                return ResourceManager.GetString("Workspace_Layouts", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to The studies could not be restored from the saved workspace file. The workspace file is damaged..
        /// </summary>
        public static string WorkspaceAppearsToBeCorrupt {
            get {
                return ResourceManager.GetString("WorkspaceAppearsToBeCorrupt", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Clipped Workspace {0}.
        /// </summary>
        public static string WorkspaceCaption {
            get {
                return ResourceManager.GetString("WorkspaceCaption", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Workspace layout as loaded.
        /// </summary>
        public static string WorkspaceLayoutAsLoaded {
            get {
                return ResourceManager.GetString("WorkspaceLayoutAsLoaded", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to The studies, which are contained in the seelcted workspace file {0} have been recovered..
        /// </summary>
        public static string WorkspaceRecoveredContent {
            get {
                return ResourceManager.GetString("WorkspaceRecoveredContent", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Recovered contents.
        /// </summary>
        public static string WorkspaceRecoveredTitle {
            get {
                return ResourceManager.GetString("WorkspaceRecoveredTitle", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to X-Axis.
        /// </summary>
        public static string XAxis {
            get {
                return ResourceManager.GetString("XAxis", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Y-Axis.
        /// </summary>
        public static string YAxis {
            get {
                return ResourceManager.GetString("YAxis", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Yes.
        /// </summary>
        public static string Yes {
            get {
                return ResourceManager.GetString("Yes", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Yes, move recordings to this location.
        /// </summary>
        public static string YesMoveRecordingsToThisLocation {
            get {
                return ResourceManager.GetString("YesMoveRecordingsToThisLocation", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to You need administrative privileges to upgrade the license..
        /// </summary>
        public static string YouNeedAdministrativePrivilegesToUpgradeLicense {
            get {
                return ResourceManager.GetString("YouNeedAdministrativePrivilegesToUpgradeLicense", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Z-Axis.
        /// </summary>
        public static string ZAxis {
            get {
                return ResourceManager.GetString("ZAxis", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Zip archives (*.zip)|*.zip.
        /// </summary>
        public static string ZipArchiveData {
            get {
                return ResourceManager.GetString("ZipArchiveData", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Workspace data (*.worx)|*.worx.
        /// </summary>
        public static string ZipArchiveWorkspaceData {
            get {
                return ResourceManager.GetString("ZipArchiveWorkspaceData", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Zipped workspace file (*.zip)|*.zip.
        /// </summary>
        public static string ZipArchiveWorkspaceFile {
            get {
                return ResourceManager.GetString("ZipArchiveWorkspaceFile", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Zoom in.
        /// </summary>
        public static string ZoomIn {
            get {
                return ResourceManager.GetString("ZoomIn", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Zoom out.
        /// </summary>
        public static string ZoomOut {
            get {
                return ResourceManager.GetString("ZoomOut", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Zoom To Area.
        /// </summary>
        public static string ZoomToArea {
            get {
                return ResourceManager.GetString("ZoomToArea", resourceCulture);
            }
        }
    }
}
