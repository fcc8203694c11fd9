#pragma warning disable 1591

namespace Lorvitor.CommonStrings {
    public partial class Strings {
        public static string VideoREcordingDescription {
            get {
                return ResourceManager.GetString("VideoREcordingDescription", resourceCulture);
            }
        }
        public static string VideoSource {
            get {
                return ResourceManager.GetString("VideoSource", resourceCulture);
            }
        }
        public static string VideoZoom {
            get {
                return ResourceManager.GetString("VideoZoom", resourceCulture);
            }
        }
        public static string VideoZoomDescription {
            get {
                return ResourceManager.GetString("VideoZoomDescription", resourceCulture);
            }
        }
        public static string View {
            get {
                return ResourceManager.GetString("View", resourceCulture);
            }
        }
        public static string ViewedCount {
            get {
                return ResourceManager.GetString("ViewedCount", resourceCulture);
            }
        }
        public static string ViewOtherScorings {
            get {
                return ResourceManager.GetString("ViewOtherScorings", resourceCulture);
            }
        }
        public static string ViewReport {
            get {
                return ResourceManager.GetString("ViewReport", resourceCulture);
            }
        }
        public static string VirtualRecording {
            get {
                return ResourceManager.GetString("VirtualRecording", resourceCulture);
            }
        }
        public static string VirtualRecordingAlreadyExists {
            get {
                return ResourceManager.GetString("VirtualRecordingAlreadyExists", resourceCulture);
            }
        }
        public static string VirtualWizardName {
            get {
                return ResourceManager.GetString("VirtualWizardName", resourceCulture);
            }
        }
        public static string VLink_AllowStartingRecording {
            get {
                return ResourceManager.GetString("VLink_AllowStartingRecording", resourceCulture);
            }
        }
        public static string VLink_AvailableFields {
            get {
                return ResourceManager.GetString("VLink_AvailableFields", resourceCulture);
            }
        }
        public static string VLink_CheckForNewMessages {
            get {
                return ResourceManager.GetString("VLink_CheckForNewMessages", resourceCulture);
            }
        }
        public static string VLink_ClearAllFieldsQuestion {
            get {
                return ResourceManager.GetString("VLink_ClearAllFieldsQuestion", resourceCulture);
            }
        }
        public static string VLink_ClearDatabaseQuestion {
            get {
                return ResourceManager.GetString("VLink_ClearDatabaseQuestion", resourceCulture);
            }
        }
        public static string VLink_ClearFields {
            get {
                return ResourceManager.GetString("VLink_ClearFields", resourceCulture);
            }
        }
        public static string VLink_ClearIntermediateDatabase {
            get {
                return ResourceManager.GetString("VLink_ClearIntermediateDatabase", resourceCulture);
            }
        }
        public static string VLink_ClearSchedule {
            get {
                return ResourceManager.GetString("VLink_ClearSchedule", resourceCulture);
            }
        }
        public static string VLink_Connection {
            get {
                return ResourceManager.GetString("VLink_Connection", resourceCulture);
            }
        }
        public static string VLink_ConnectionString {
            get {
                return ResourceManager.GetString("VLink_ConnectionString", resourceCulture);
            }
        }
        public static string VLink_ConnectionTest {
            get {
                return ResourceManager.GetString("VLink_ConnectionTest", resourceCulture);
            }
        }
        public static string VLink_ConnectionType {
            get {
                return ResourceManager.GetString("VLink_ConnectionType", resourceCulture);
            }
        }
        public static string VLink_ConnectionWasSuccessful {
            get {
                return ResourceManager.GetString("VLink_ConnectionWasSuccessful", resourceCulture);
            }
        }
        public static string VLink_ConnectionWasUnsuccessful {
            get {
                return ResourceManager.GetString("VLink_ConnectionWasUnsuccessful", resourceCulture);
            }
        }
        public static string VLink_Contains {
            get {
                return ResourceManager.GetString("VLink_Contains", resourceCulture);
            }
        }
        public static string VLink_ConvertsTo {
            get {
                return ResourceManager.GetString("VLink_ConvertsTo", resourceCulture);
            }
        }
        public static string VLink_DatabaseError {
            get {
                return ResourceManager.GetString("VLink_DatabaseError", resourceCulture);
            }
        }
        public static string VLink_DatabaseLocation {
            get {
                return ResourceManager.GetString("VLink_DatabaseLocation", resourceCulture);
            }
        }
        public static string VLink_Date1 {
            get {
                return ResourceManager.GetString("VLink_Date1", resourceCulture);
            }
        }
        public static string VLink_Date2 {
            get {
                return ResourceManager.GetString("VLink_Date2", resourceCulture);
            }
        }
        public static string VLink_DBaseConnection {
            get {
                return ResourceManager.GetString("VLink_DBaseConnection", resourceCulture);
            }
        }
        public static string VLink_ExportingVLinkSuccessful {
            get {
                return ResourceManager.GetString("VLink_ExportingVLinkSuccessful", resourceCulture);
            }
        }
        public static string VLink_ExportingVLinkUnsuccessful {
            get {
                return ResourceManager.GetString("VLink_ExportingVLinkUnsuccessful", resourceCulture);
            }
        }
        public static string VLink_ExportVLinkConfiguration {
            get {
                return ResourceManager.GetString("VLink_ExportVLinkConfiguration", resourceCulture);
            }
        }
        public static string VLink_ExportVLinkFilter {
            get {
                return ResourceManager.GetString("VLink_ExportVLinkFilter", resourceCulture);
            }
        }
        public static string VLink_FieldMap {
            get {
                return ResourceManager.GetString("VLink_FieldMap", resourceCulture);
            }
        }
        public static string VLink_FieldMapping {
            get {
                return ResourceManager.GetString("VLink_FieldMapping", resourceCulture);
            }
        }
        public static string VLink_FieldMappingFilter {
            get {
                return ResourceManager.GetString("VLink_FieldMappingFilter", resourceCulture);
            }
        }
        public static string VLink_FileNames {
            get {
                return ResourceManager.GetString("VLink_FileNames", resourceCulture);
            }
        }
        public static string VLink_FilterByColumn {
            get {
                return ResourceManager.GetString("VLink_FilterByColumn", resourceCulture);
            }
        }
        public static string VLink_FolderLocation {
            get {
                return ResourceManager.GetString("VLink_FolderLocation", resourceCulture);
            }
        }
        public static string VLink_ImportFields {
            get {
                return ResourceManager.GetString("VLink_ImportFields", resourceCulture);
            }
        }
        public static string VLink_ImportingVLinkConfigurationSuccessful {
            get {
                return ResourceManager.GetString("VLink_ImportingVLinkConfigurationSuccessful", resourceCulture);
            }
        }
        public static string VLink_ImportingVLinkConfigurationUnsuccessful {
            get {
                return ResourceManager.GetString("VLink_ImportingVLinkConfigurationUnsuccessful", resourceCulture);
            }
        }
        public static string VLink_ImportTo {
            get {
                return ResourceManager.GetString("VLink_ImportTo", resourceCulture);
            }
        }
        public static string VLink_ImportVLinkConfiguration {
            get {
                return ResourceManager.GetString("VLink_ImportVLinkConfiguration", resourceCulture);
            }
        }
        public static string VLink_ImportVLinkFilter {
            get {
                return ResourceManager.GetString("VLink_ImportVLinkFilter", resourceCulture);
            }
        }
        public static string VLink_IncomingData {
            get {
                return ResourceManager.GetString("VLink_IncomingData", resourceCulture);
            }
        }
        public static string VLink_IncomingMessagesDialogTitle {
            get {
                return ResourceManager.GetString("VLink_IncomingMessagesDialogTitle", resourceCulture);
            }
        }
        public static string VLink_InterfaceName {
            get {
                return ResourceManager.GetString("VLink_InterfaceName", resourceCulture);
            }
        }
        public static string VLink_LocateDatabaseFolder {
            get {
                return ResourceManager.GetString("VLink_LocateDatabaseFolder", resourceCulture);
            }
        }
        public static string VLink_LocateOutgoingFolder {
            get {
                return ResourceManager.GetString("VLink_LocateOutgoingFolder", resourceCulture);
            }
        }
        public static string VLink_LocateReportFolder {
            get {
                return ResourceManager.GetString("VLink_LocateReportFolder", resourceCulture);
            }
        }
        public static string VLink_ManageFields {
            get {
                return ResourceManager.GetString("VLink_ManageFields", resourceCulture);
            }
        }
        public static string VLink_MapsTo {
            get {
                return ResourceManager.GetString("VLink_MapsTo", resourceCulture);
            }
        }
        public static string VLink_ODBCConnection {
            get {
                return ResourceManager.GetString("VLink_ODBCConnection", resourceCulture);
            }
        }
        public static string VLink_OpenFieldMappingFile {
            get {
                return ResourceManager.GetString("VLink_OpenFieldMappingFile", resourceCulture);
            }
        }
        public static string VLink_OuputFolder {
            get {
                return ResourceManager.GetString("VLink_OuputFolder", resourceCulture);
            }
        }
        public static string VLink_OutgoingData {
            get {
                return ResourceManager.GetString("VLink_OutgoingData", resourceCulture);
            }
        }
        public static string VLink_OverwriteExisingMappings {
            get {
                return ResourceManager.GetString("VLink_OverwriteExisingMappings", resourceCulture);
            }
        }
        public static string VLink_OverwriteMappings {
            get {
                return ResourceManager.GetString("VLink_OverwriteMappings", resourceCulture);
            }
        }
        public static string VLink_ParametersFileName {
            get {
                return ResourceManager.GetString("VLink_ParametersFileName", resourceCulture);
            }
        }
        public static string VLink_PublishFailed {
            get {
                return ResourceManager.GetString("VLink_PublishFailed", resourceCulture);
            }
        }
        public static string VLink_PublishRecordingDialog {
            get {
                return ResourceManager.GetString("VLink_PublishRecordingDialog", resourceCulture);
            }
        }
        public static string VLink_PublishWhenRecordingClosed {
            get {
                return ResourceManager.GetString("VLink_PublishWhenRecordingClosed", resourceCulture);
            }
        }
        public static string VLink_RecordingHasBeenPublished {
            get {
                return ResourceManager.GetString("VLink_RecordingHasBeenPublished", resourceCulture);
            }
        }
        public static string VLink_RecordingHasBeenPublishedAt {
            get {
                return ResourceManager.GetString("VLink_RecordingHasBeenPublishedAt", resourceCulture);
            }
        }
        public static string VLink_RecordingHasNotBeenPublished {
            get {
                return ResourceManager.GetString("VLink_RecordingHasNotBeenPublished", resourceCulture);
            }
        }
        public static string VLink_ReportLocation {
            get {
                return ResourceManager.GetString("VLink_ReportLocation", resourceCulture);
            }
        }
        public static string VLink_ReportsFileName {
            get {
                return ResourceManager.GetString("VLink_ReportsFileName", resourceCulture);
            }
        }
        public static string VLink_ReviewSubject {
            get {
                return ResourceManager.GetString("VLink_ReviewSubject", resourceCulture);
            }
        }
        public static string VLink_ScheduledForRecording {
            get {
                return ResourceManager.GetString("VLink_ScheduledForRecording", resourceCulture);
            }
        }
        public static string VLink_ScheduledForReview {
            get {
                return ResourceManager.GetString("VLink_ScheduledForReview", resourceCulture);
            }
        }
        public static string VLink_ScheduleNewRecording {
            get {
                return ResourceManager.GetString("VLink_ScheduleNewRecording", resourceCulture);
            }
        }
        public static string VLink_SelectReportsToExport {
            get {
                return ResourceManager.GetString("VLink_SelectReportsToExport", resourceCulture);
            }
        }
        public static string VLink_SelectTable {
            get {
                return ResourceManager.GetString("VLink_SelectTable", resourceCulture);
            }
        }
        public static string VLink_StudyExportSuccessfully {
            get {
                return ResourceManager.GetString("VLink_StudyExportSuccessfully", resourceCulture);
            }
        }
        public static string VLink_ThisActionWill {
            get {
                return ResourceManager.GetString("VLink_ThisActionWill", resourceCulture);
            }
        }
        public static string VLink_UnableToReadFromDatabase {
            get {
                return ResourceManager.GetString("VLink_UnableToReadFromDatabase", resourceCulture);
            }
        }
        public static string VoltageAnalog {
            get {
                return ResourceManager.GetString("VoltageAnalog", resourceCulture);
            }
        }
        public static string VoltageBattery {
            get {
                return ResourceManager.GetString("VoltageBattery", resourceCulture);
            }
        }
        public static string VoltageBluetooth {
            get {
                return ResourceManager.GetString("VoltageBluetooth", resourceCulture);
            }
        }
        public static string VoltageCore {
            get {
                return ResourceManager.GetString("VoltageCore", resourceCulture);
            }
        }
        public static string WaitingForAccessPointToBeReady {
            get {
                return ResourceManager.GetString("WaitingForAccessPointToBeReady", resourceCulture);
            }
        }
        public static string Warning {
            get {
                return ResourceManager.GetString("Warning", resourceCulture);
            }
        }
        public static string WarningRemoveHighPassFilter {
            get {
                return ResourceManager.GetString("WarningRemoveHighPassFilter", resourceCulture);
            }
        }
        public static string WatermarkSettings {
            get {
                return ResourceManager.GetString("WatermarkSettings", resourceCulture);
            }
        }
        public static string WeekAgo {
            get {
                return ResourceManager.GetString("WeekAgo", resourceCulture);
            }
        }
        public static string Weight {
            get {
                return ResourceManager.GetString("Weight", resourceCulture);
            }
        }
        public static string WeightUnit {
            get {
                return ResourceManager.GetString("WeightUnit", resourceCulture);
            }
        }
        public static string WhatIntersectingMarkersShouldBeDeletedCaption {
            get {
                return ResourceManager.GetString("WhatIntersectingMarkersShouldBeDeletedCaption", resourceCulture);
            }
        }
        public static string WholeRecording {
            get {
                return ResourceManager.GetString("WholeRecording", resourceCulture);
            }
        }
        public static string WholeRecordingFromTo {
            get {
                return ResourceManager.GetString("WholeRecordingFromTo", resourceCulture);
            }
        }
        public static string Width {
            get {
                return ResourceManager.GetString("Width", resourceCulture);
            }
        }
        public static string WizardErrirCaption {
            get {
                return ResourceManager.GetString("WizardErrirCaption", resourceCulture);
            }
        }
        public static string WizardError {
            get {
                return ResourceManager.GetString("WizardError", resourceCulture);
            }
        }
        public static string WordFilesFilter {
            get {
                return ResourceManager.GetString("WordFilesFilter", resourceCulture);
            }
        }
        public static string Workspace_CheckWorkspaceCorruption {
            get {
                return ResourceManager.GetString("Workspace_CheckWorkspaceCorruption", resourceCulture);
            }
        }
        public static string Workspace_Layouts {
            get {
                return ResourceManager.GetString("Workspace_Layouts", resourceCulture);
            }
        }
        public static string Workspace_Open_Corrupted_recording_workspace {
            get {
                return ResourceManager.GetString("Workspace_Open_Corrupted_recording_workspace", resourceCulture);
            }
        }
        public static string WorkspaceAppearsToBeCorrupt {
            get {
                return ResourceManager.GetString("WorkspaceAppearsToBeCorrupt", resourceCulture);
            }
        }
        public static string WorkspaceCaption {
            get {
                return ResourceManager.GetString("WorkspaceCaption", resourceCulture);
            }
        }
        public static string WorkspaceRecoveredContent {
            get {
                return ResourceManager.GetString("WorkspaceRecoveredContent", resourceCulture);
            }
        }
        public static string WorkspaceRecoveredTitle {
            get {
                return ResourceManager.GetString("WorkspaceRecoveredTitle", resourceCulture);
            }
        }
        public static string WouldYouLikeToOverwriteFromServer {
            get {
                return ResourceManager.GetString("WouldYouLikeToOverwriteFromServer", resourceCulture);
            }
        }
        public static string WouldYouLikeToRetryDownloadRecording {
            get {
                return ResourceManager.GetString("WouldYouLikeToRetryDownloadRecording", resourceCulture);
            }
        }
        public static string Yes {
            get {
                return ResourceManager.GetString("Yes", resourceCulture);
            }
        }
        public static string YesMoveRecordingsToThisLocation {
            get {
                return ResourceManager.GetString("YesMoveRecordingsToThisLocation", resourceCulture);
            }
        }
        public static string Yesterday {
            get {
                return ResourceManager.GetString("Yesterday", resourceCulture);
            }
        }
        public static string YouHaveChosenToIgnoreShortRecordings {
            get {
                return ResourceManager.GetString("YouHaveChosenToIgnoreShortRecordings", resourceCulture);
            }
        }
        public static string YouNeedAdministrativePrivilegesToUpgradeLicense {
            get {
                return ResourceManager.GetString("YouNeedAdministrativePrivilegesToUpgradeLicense", resourceCulture);
            }
        }
        public static string ZipArchiveData {
            get {
                return ResourceManager.GetString("ZipArchiveData", resourceCulture);
            }
        }
        public static string ZipArchiveWorkspaceData {
            get {
                return ResourceManager.GetString("ZipArchiveWorkspaceData", resourceCulture);
            }
        }
        public static string ZipArchiveWorkspaceFile {
            get {
                return ResourceManager.GetString("ZipArchiveWorkspaceFile", resourceCulture);
            }
        }
        public static string ZoomIn {
            get {
                return ResourceManager.GetString("ZoomIn", resourceCulture);
            }
        }
        public static string ZoomOut {
            get {
                return ResourceManager.GetString("ZoomOut", resourceCulture);
            }
        }
        public static string ZoomToArea {
            get {
                return ResourceManager.GetString("ZoomToArea", resourceCulture);
            }
        }
    }
}
#pragma warning restore 1591
