namespace BraneRix.CommonStrings {
    public partial class Strings {
        
        public static string BatteryStatus {
            get {
                return ResourceManager.GetString("BatteryStatus", resourceCulture);
            }
        }
        
        public static string BioCalibration {
            get {
                return ResourceManager.GetString("BioCalibration", resourceCulture);
            }
        }
        
        public static string BioCalibrationCheckForRightContext {
            get {
                return ResourceManager.GetString("BioCalibrationCheckForRightContext", resourceCulture);
            }
        }
        
        public static string Bit_rate_ {
            get {
                return ResourceManager.GetString("Bit_rate_", resourceCulture);
            }
        }
        
        public static string BMI {
            get {
                return ResourceManager.GetString("BMI", resourceCulture);
            }
        }
        
        public static string BookmarkDescription {
            get {
                return ResourceManager.GetString("BookmarkDescription", resourceCulture);
            }
        }
        
        public static string Bookmarks {
            get {
                return ResourceManager.GetString("Bookmarks", resourceCulture);
            }
        }
        
        public static string Bookmarks_AddBookmar {
            get {
                return ResourceManager.GetString("Bookmarks_AddBookmar", resourceCulture);
            }
        }
        
        public static string Bookmarks_DeleteBookmarks {
            get {
                return ResourceManager.GetString("Bookmarks_DeleteBookmarks", resourceCulture);
            }
        }
        
        public static string Bookmarks_ErrorCaption {
            get {
                return ResourceManager.GetString("Bookmarks_ErrorCaption", resourceCulture);
            }
        }
        
        public static string Bookmarks_ErrorMessage {
            get {
                return ResourceManager.GetString("Bookmarks_ErrorMessage", resourceCulture);
            }
        }
        
        public static string Bookmarks_GoToBookmark {
            get {
                return ResourceManager.GetString("Bookmarks_GoToBookmark", resourceCulture);
            }
        }
        
        public static string Bookmarks_ShowinReports {
            get {
                return ResourceManager.GetString("Bookmarks_ShowinReports", resourceCulture);
            }
        }
        
        public static string Borders {
            get {
                return ResourceManager.GetString("Borders", resourceCulture);
            }
        }
        
        public static string Both {
            get {
                return ResourceManager.GetString("Both", resourceCulture);
            }
        }
        
        public static string BothLegs {
            get {
                return ResourceManager.GetString("BothLegs", resourceCulture);
            }
        }
        
        public static string bpm {
            get {
                return ResourceManager.GetString("bpm", resourceCulture);
            }
        }
        
        public static string BradycardiaName {
            get {
                return ResourceManager.GetString("BradycardiaName", resourceCulture);
            }
        }
        
        public static string BradyTachyDescription {
            get {
                return ResourceManager.GetString("BradyTachyDescription", resourceCulture);
            }
        }
        
        public static string BradyTachyDetectorname {
            get {
                return ResourceManager.GetString("BradyTachyDetectorname", resourceCulture);
            }
        }
        
        public static string BrowseForDefaultSettings {
            get {
                return ResourceManager.GetString("BrowseForDefaultSettings", resourceCulture);
            }
        }
        
        public static string BrowseForRecordingLibraryDatabase {
            get {
                return ResourceManager.GetString("BrowseForRecordingLibraryDatabase", resourceCulture);
            }
        }
        
        public static string BrowseForSomnologicaWordReports {
            get {
                return ResourceManager.GetString("BrowseForSomnologicaWordReports", resourceCulture);
            }
        }
        
        public static string BrowseForUserSettings {
            get {
                return ResourceManager.GetString("BrowseForUserSettings", resourceCulture);
            }
        }
        
        public static string Bruxism_DetectionThreshold {
            get {
                return ResourceManager.GetString("Bruxism_DetectionThreshold", resourceCulture);
            }
        }
        
        public static string Bruxism_ExcludeMarkersDuringMovement {
            get {
                return ResourceManager.GetString("Bruxism_ExcludeMarkersDuringMovement", resourceCulture);
            }
        }
        
        public static string Bruxism_MaximumDuration {
            get {
                return ResourceManager.GetString("Bruxism_MaximumDuration", resourceCulture);
            }
        }
        
        public static string Bruxism_MaximumInterval {
            get {
                return ResourceManager.GetString("Bruxism_MaximumInterval", resourceCulture);
            }
        }
        
        public static string Bruxism_MinimumDuration {
            get {
                return ResourceManager.GetString("Bruxism_MinimumDuration", resourceCulture);
            }
        }
        
        public static string Bruxism_MinimumInterval {
            get {
                return ResourceManager.GetString("Bruxism_MinimumInterval", resourceCulture);
            }
        }
        
        public static string Bruxism_MinimumNumberOfEvents {
            get {
                return ResourceManager.GetString("Bruxism_MinimumNumberOfEvents", resourceCulture);
            }
        }
        
        public static string Bruxism_Name {
            get {
                return ResourceManager.GetString("Bruxism_Name", resourceCulture);
            }
        }
        
        public static string Bruxism_PhasicAnalysis {
            get {
                return ResourceManager.GetString("Bruxism_PhasicAnalysis", resourceCulture);
            }
        }
        
        public static string Bruxism_TeethGrinding {
            get {
                return ResourceManager.GetString("Bruxism_TeethGrinding", resourceCulture);
            }
        }
        
        public static string Bruxism_TonicAnalysis {
            get {
                return ResourceManager.GetString("Bruxism_TonicAnalysis", resourceCulture);
            }
        }
        
        public static string BruxismReport {
            get {
                return ResourceManager.GetString("BruxismReport", resourceCulture);
            }
        }
        
        public static string BTAddressAcquiredFor {
            get {
                return ResourceManager.GetString("BTAddressAcquiredFor", resourceCulture);
            }
        }
        
        public static string BTAddressNotAvailableForDevice {
            get {
                return ResourceManager.GetString("BTAddressNotAvailableForDevice", resourceCulture);
            }
        }
        
        public static string BulletsAndNumbering {
            get {
                return ResourceManager.GetString("BulletsAndNumbering", resourceCulture);
            }
        }
        
        public static string BulletsDecreaseLevel {
            get {
                return ResourceManager.GetString("BulletsDecreaseLevel", resourceCulture);
            }
        }
        
        public static string BulletsIncreaseLevel {
            get {
                return ResourceManager.GetString("BulletsIncreaseLevel", resourceCulture);
            }
        }
        
        public static string Burst {
            get {
                return ResourceManager.GetString("Burst", resourceCulture);
            }
        }
        
        public static string Button {
            get {
                return ResourceManager.GetString("Button", resourceCulture);
            }
        }
        
        public static string CA {
            get {
                return ResourceManager.GetString("CA", resourceCulture);
            }
        }
        
        public static string CalibratedRIPFlow {
            get {
                return ResourceManager.GetString("CalibratedRIPFlow", resourceCulture);
            }
        }
        
        public static string CalibratedRIPParadoxical {
            get {
                return ResourceManager.GetString("CalibratedRIPParadoxical", resourceCulture);
            }
        }
        
        public static string CalibratedRIPSum {
            get {
                return ResourceManager.GetString("CalibratedRIPSum", resourceCulture);
            }
        }
        
        public static string Camera_Resolution {
            get {
                return ResourceManager.GetString("Camera_Resolution", resourceCulture);
            }
        }
        
        public static string CameraDescription {
            get {
                return ResourceManager.GetString("CameraDescription", resourceCulture);
            }
        }
        
        public static string CameraUIDescription {
            get {
                return ResourceManager.GetString("CameraUIDescription", resourceCulture);
            }
        }
        
        public static string Cancel {
            get {
                return ResourceManager.GetString("Cancel", resourceCulture);
            }
        }
        
        public static string CancelDownload {
            get {
                return ResourceManager.GetString("CancelDownload", resourceCulture);
            }
        }
        
        public static string CancelZoom {
            get {
                return ResourceManager.GetString("CancelZoom", resourceCulture);
            }
        }
        
        public static string CantEditLocationUnlessInAdminMode {
            get {
                return ResourceManager.GetString("CantEditLocationUnlessInAdminMode", resourceCulture);
            }
        }
        
        public static string CantLocateRecordingCaption {
            get {
                return ResourceManager.GetString("CantLocateRecordingCaption", resourceCulture);
            }
        }
        
        public static string CantOpenRecording {
            get {
                return ResourceManager.GetString("CantOpenRecording", resourceCulture);
            }
        }
        
        public static string CantOpenRecordingBecauseInUseElseWhere {
            get {
                return ResourceManager.GetString("CantOpenRecordingBecauseInUseElseWhere", resourceCulture);
            }
        }
        
        public static string CantRemoveRecordings {
            get {
                return ResourceManager.GetString("CantRemoveRecordings", resourceCulture);
            }
        }
        
        public static string CantRemoveSomeRecordings {
            get {
                return ResourceManager.GetString("CantRemoveSomeRecordings", resourceCulture);
            }
        }
        
        public static string CardiaDescription {
            get {
                return ResourceManager.GetString("CardiaDescription", resourceCulture);
            }
        }
        
        public static string Category_MsltMwt {
            get {
                return ResourceManager.GetString("Category_MsltMwt", resourceCulture);
            }
        }
        
        public static string CategoryAasm {
            get {
                return ResourceManager.GetString("CategoryAasm", resourceCulture);
            }
        }
        
        public static string CategoryCardiology {
            get {
                return ResourceManager.GetString("CategoryCardiology", resourceCulture);
            }
        }
        
        public static string CategoryFlowGenerator {
            get {
                return ResourceManager.GetString("CategoryFlowGenerator", resourceCulture);
            }
        }
        
        public static string CategoryGeneral {
            get {
                return ResourceManager.GetString("CategoryGeneral", resourceCulture);
            }
        }
        
        public static string CategoryGraphs {
            get {
                return ResourceManager.GetString("CategoryGraphs", resourceCulture);
            }
        }
        
        public static string CategoryInformation {
            get {
                return ResourceManager.GetString("CategoryInformation", resourceCulture);
            }
        }
        
        public static string CategoryMovement {
            get {
                return ResourceManager.GetString("CategoryMovement", resourceCulture);
            }
        }
        
        public static string CategoryOximeter {
            get {
                return ResourceManager.GetString("CategoryOximeter", resourceCulture);
            }
        }
        
        public static string CategoryPeriodicBreathing {
            get {
                return ResourceManager.GetString("CategoryPeriodicBreathing", resourceCulture);
            }
        }
        
        public static string CategoryRespiration {
            get {
                return ResourceManager.GetString("CategoryRespiration", resourceCulture);
            }
        }
        
        public static string CategoryRespiratory {
            get {
                return ResourceManager.GetString("CategoryRespiratory", resourceCulture);
            }
        }
        
        public static string CategoryScoringComparison {
            get {
                return ResourceManager.GetString("CategoryScoringComparison", resourceCulture);
            }
        }
        
        public static string CategorySleep {
            get {
                return ResourceManager.GetString("CategorySleep", resourceCulture);
            }
        }
        
        public static string CategoryUserAndCompany {
            get {
                return ResourceManager.GetString("CategoryUserAndCompany", resourceCulture);
            }
        }
        
        public static string CategroryInformation {
            get {
                return ResourceManager.GetString("CategroryInformation", resourceCulture);
            }
        }
        
        public static string CategroyGrouping {
            get {
                return ResourceManager.GetString("CategroyGrouping", resourceCulture);
            }
        }
        
        public static string CenterSignal {
            get {
                return ResourceManager.GetString("CenterSignal", resourceCulture);
            }
        }
        
        public static string CenterSignals {
            get {
                return ResourceManager.GetString("CenterSignals", resourceCulture);
            }
        }
        
        public static string Central {
            get {
                return ResourceManager.GetString("Central", resourceCulture);
            }
        }
        
        public static string CentralApnea {
            get {
                return ResourceManager.GetString("CentralApnea", resourceCulture);
            }
        }
        
        public static string CH {
            get {
                return ResourceManager.GetString("CH", resourceCulture);
            }
        }
        
        public static string ChangeHypnogramProperties {
            get {
                return ResourceManager.GetString("ChangeHypnogramProperties", resourceCulture);
            }
        }
        
        public static string ChangeLocationOfSettingsFile {
            get {
                return ResourceManager.GetString("ChangeLocationOfSettingsFile", resourceCulture);
            }
        }
        
        public static string ChangeMarkerLocation {
            get {
                return ResourceManager.GetString("ChangeMarkerLocation", resourceCulture);
            }
        }
        
        public static string ChangeMarkerType {
            get {
                return ResourceManager.GetString("ChangeMarkerType", resourceCulture);
            }
        }
        
        public static string ChangePeriodogramProperties {
            get {
                return ResourceManager.GetString("ChangePeriodogramProperties", resourceCulture);
            }
        }
        
        public static string ChangePowerbandsProperties {
            get {
                return ResourceManager.GetString("ChangePowerbandsProperties", resourceCulture);
            }
        }
        
        public static string ChangeSignalColor {
            get {
                return ResourceManager.GetString("ChangeSignalColor", resourceCulture);
            }
        }
        
        public static string ChangeStagingHistoryProperties {
            get {
                return ResourceManager.GetString("ChangeStagingHistoryProperties", resourceCulture);
            }
        }
        
        public static string ChangeTimeSpan {
            get {
                return ResourceManager.GetString("ChangeTimeSpan", resourceCulture);
            }
        }
        
        public static string ChangeTo {
            get {
                return ResourceManager.GetString("ChangeTo", resourceCulture);
            }
        }
        
        public static string ChangeToMarker {
            get {
                return ResourceManager.GetString("ChangeToMarker", resourceCulture);
            }
        }
        
        public static string ChangingTheCurrentLanguage {
            get {
                return ResourceManager.GetString("ChangingTheCurrentLanguage", resourceCulture);
            }
        }
        
        public static string ChannelNumber {
            get {
                return ResourceManager.GetString("ChannelNumber", resourceCulture);
            }
        }
        
        public static string ChannelNumberBetween1and9 {
            get {
                return ResourceManager.GetString("ChannelNumberBetween1and9", resourceCulture);
            }
        }
        
        public static string ChannelNumberCaption {
            get {
                return ResourceManager.GetString("ChannelNumberCaption", resourceCulture);
            }
        }
        
        public static string ChannelNumberString {
            get {
                return ResourceManager.GetString("ChannelNumberString", resourceCulture);
            }
        }
        
        public static string Channels {
            get {
                return ResourceManager.GetString("Channels", resourceCulture);
            }
        }
        
        public static string Chart {
            get {
                return ResourceManager.GetString("Chart", resourceCulture);
            }
        }
        
        public static string Charts {
            get {
                return ResourceManager.GetString("Charts", resourceCulture);
            }
        }
        
        public static string CheckForNewRecordings {
            get {
                return ResourceManager.GetString("CheckForNewRecordings", resourceCulture);
            }
        }
        
        public static string CheckIncomingData {
            get {
                return ResourceManager.GetString("CheckIncomingData", resourceCulture);
            }
        }
        
        public static string CheckLocationForNewRecordings {
            get {
                return ResourceManager.GetString("CheckLocationForNewRecordings", resourceCulture);
            }
        }
        
        public static string CheyneStokes {
            get {
                return ResourceManager.GetString("CheyneStokes", resourceCulture);
            }
        }
        
        public static string City {
            get {
                return ResourceManager.GetString("City", resourceCulture);
            }
        }
        
        public static string Claimed {
            get {
                return ResourceManager.GetString("Claimed", resourceCulture);
            }
        }
        
        public static string Clear {
            get {
                return ResourceManager.GetString("Clear", resourceCulture);
            }
        }
        
        public static string ClearScoringMenuHeading {
            get {
                return ResourceManager.GetString("ClearScoringMenuHeading", resourceCulture);
            }
        }
        
        public static string ClearSleepScoring {
            get {
                return ResourceManager.GetString("ClearSleepScoring", resourceCulture);
            }
        }
        
        public static string ClickHereToUpdateSoftware {
            get {
                return ResourceManager.GetString("ClickHereToUpdateSoftware", resourceCulture);
            }
        }
        
        public static string ClickToShowVideo {
            get {
                return ResourceManager.GetString("ClickToShowVideo", resourceCulture);
            }
        }
        
        public static string ClipGroup {
            get {
                return ResourceManager.GetString("ClipGroup", resourceCulture);
            }
        }
        
        public static string ClipSignal {
            get {
                return ResourceManager.GetString("ClipSignal", resourceCulture);
            }
        }
        
        public static string CloneSheet {
            get {
                return ResourceManager.GetString("CloneSheet", resourceCulture);
            }
        }
        
        public static string Close {
            get {
                return ResourceManager.GetString("Close", resourceCulture);
            }
        }
        
        public static string CloseSettingsError {
            get {
                return ResourceManager.GetString("CloseSettingsError", resourceCulture);
            }
        }
        
        public static string CloseSettingsErrorCaption {
            get {
                return ResourceManager.GetString("CloseSettingsErrorCaption", resourceCulture);
            }
        }
        
        public static string ClosingWorkspace {
            get {
                return ResourceManager.GetString("ClosingWorkspace", resourceCulture);
            }
        }
        
        public static string cloud_Download {
            get {
                return ResourceManager.GetString("cloud_Download", resourceCulture);
            }
        }
        
        public static string cloud_Logout {
            get {
                return ResourceManager.GetString("cloud_Logout", resourceCulture);
            }
        }
        
        public static string cloud_uploadRecording {
            get {
                return ResourceManager.GetString("cloud_uploadRecording", resourceCulture);
            }
        }
        
        public static string Collapse {
            get {
                return ResourceManager.GetString("Collapse", resourceCulture);
            }
        }
        
        public static string ColorMapBlackWhite {
            get {
                return ResourceManager.GetString("ColorMapBlackWhite", resourceCulture);
            }
        }
        
        public static string ColorMapBurnout {
            get {
                return ResourceManager.GetString("ColorMapBurnout", resourceCulture);
            }
        }
        
        public static string ColorMapHighContrast {
            get {
                return ResourceManager.GetString("ColorMapHighContrast", resourceCulture);
            }
        }
        
        public static string ColorMapWhiteBlack {
            get {
                return ResourceManager.GetString("ColorMapWhiteBlack", resourceCulture);
            }
        }
        
        public static string ColumnModified {
            get {
                return ResourceManager.GetString("ColumnModified", resourceCulture);
            }
        }
        
        public static string ColumnName {
            get {
                return ResourceManager.GetString("ColumnName", resourceCulture);
            }
        }
        
        public static string Columns {
            get {
                return ResourceManager.GetString("Columns", resourceCulture);
            }
        }
        
        public static string ColumnToRight {
            get {
                return ResourceManager.GetString("ColumnToRight", resourceCulture);
            }
        }
        
        public static string CompanyInformation {
            get {
                return ResourceManager.GetString("CompanyInformation", resourceCulture);
            }
        }
        
        public static string Comparison_DialogTitle {
            get {
                return ResourceManager.GetString("Comparison_DialogTitle", resourceCulture);
            }
        }
        
        public static string Comparison_SelectReferenceScoring {
            get {
                return ResourceManager.GetString("Comparison_SelectReferenceScoring", resourceCulture);
            }
        }
        
        public static string Comparison_SelectSubjectScoring {
            get {
                return ResourceManager.GetString("Comparison_SelectSubjectScoring", resourceCulture);
            }
        }
        
        public static string ConditionAndInEventsPeriod {
            get {
                return ResourceManager.GetString("ConditionAndInEventsPeriod", resourceCulture);
            }
        }
        
        public static string ConditionAndInNamedPeriod {
            get {
                return ResourceManager.GetString("ConditionAndInNamedPeriod", resourceCulture);
            }
        }
        
        public static string ConditionDoesNotOverlap {
            get {
                return ResourceManager.GetString("ConditionDoesNotOverlap", resourceCulture);
            }
        }
        
        public static string ConditionDropAtLeast {
            get {
                return ResourceManager.GetString("ConditionDropAtLeast", resourceCulture);
            }
        }
        
        public static string ConditionDropGreaterThan {
            get {
                return ResourceManager.GetString("ConditionDropGreaterThan", resourceCulture);
            }
        }
        
        public static string ConditionDropLessThan {
            get {
                return ResourceManager.GetString("ConditionDropLessThan", resourceCulture);
            }
        }
        
        public static string ConditionDropUpTo {
            get {
                return ResourceManager.GetString("ConditionDropUpTo", resourceCulture);
            }
        }
        
        public static string ConditionEndsIn {
            get {
                return ResourceManager.GetString("ConditionEndsIn", resourceCulture);
            }
        }
        
        public static string ConditionIsFollowedBy {
            get {
                return ResourceManager.GetString("ConditionIsFollowedBy", resourceCulture);
            }
        }
        
        public static string ConditionIsNear {
            get {
                return ResourceManager.GetString("ConditionIsNear", resourceCulture);
            }
        }
        
        public static string ConditionIsNotFollowedBy {
            get {
                return ResourceManager.GetString("ConditionIsNotFollowedBy", resourceCulture);
            }
        }
        
        public static string ConditionIsNotNear {
            get {
                return ResourceManager.GetString("ConditionIsNotNear", resourceCulture);
            }
        }
        
        public static string ConditionIsNotPrecededBy {
            get {
                return ResourceManager.GetString("ConditionIsNotPrecededBy", resourceCulture);
            }
        }
        
        public static string ConditionIsPrecededBy {
            get {
                return ResourceManager.GetString("ConditionIsPrecededBy", resourceCulture);
            }
        }
        
        public static string ConditionMarkerSignalValueAbove {
            get {
                return ResourceManager.GetString("ConditionMarkerSignalValueAbove", resourceCulture);
            }
        }
        
        public static string ConditionMarkerSignalValueBelow {
            get {
                return ResourceManager.GetString("ConditionMarkerSignalValueBelow", resourceCulture);
            }
        }
        
        public static string ConditionMarkerSignalValueEqualOrAbove {
            get {
                return ResourceManager.GetString("ConditionMarkerSignalValueEqualOrAbove", resourceCulture);
            }
        }
        
        public static string ConditionMarkerSignalValueUpTo {
            get {
                return ResourceManager.GetString("ConditionMarkerSignalValueUpTo", resourceCulture);
            }
        }
        
        public static string ConditionMaxValueAtLeast {
            get {
                return ResourceManager.GetString("ConditionMaxValueAtLeast", resourceCulture);
            }
        }
        
        public static string ConditionMaxValueGreaterThan {
            get {
                return ResourceManager.GetString("ConditionMaxValueGreaterThan", resourceCulture);
            }
        }
        
        public static string ConditionMaxValueLessThan {
            get {
                return ResourceManager.GetString("ConditionMaxValueLessThan", resourceCulture);
            }
        }
        
        public static string ConditionMaxValueUpTo {
            get {
                return ResourceManager.GetString("ConditionMaxValueUpTo", resourceCulture);
            }
        }
        
        public static string ConditionMinValueAtLeast {
            get {
                return ResourceManager.GetString("ConditionMinValueAtLeast", resourceCulture);
            }
        }
        
        public static string ConditionMinValueGreaterThan {
            get {
                return ResourceManager.GetString("ConditionMinValueGreaterThan", resourceCulture);
            }
        }
        
        public static string ConditionMinValueLessThan {
            get {
                return ResourceManager.GetString("ConditionMinValueLessThan", resourceCulture);
            }
        }
        
        public static string ConditionMinValueUpTo {
            get {
                return ResourceManager.GetString("ConditionMinValueUpTo", resourceCulture);
            }
        }
        
        public static string ConditionOnSignal {
            get {
                return ResourceManager.GetString("ConditionOnSignal", resourceCulture);
            }
        }
        
        public static string ConditionOverlaps {
            get {
                return ResourceManager.GetString("ConditionOverlaps", resourceCulture);
            }
        }
        
        public static string ConditionPeriodOverlaps {
            get {
                return ResourceManager.GetString("ConditionPeriodOverlaps", resourceCulture);
            }
        }
        
        public static string ConditionSignalOutsideEvents {
            get {
                return ResourceManager.GetString("ConditionSignalOutsideEvents", resourceCulture);
            }
        }
        
        public static string ConditionSignalValueAbove {
            get {
                return ResourceManager.GetString("ConditionSignalValueAbove", resourceCulture);
            }
        }
        
        public static string ConditionSignalValueBelow {
            get {
                return ResourceManager.GetString("ConditionSignalValueBelow", resourceCulture);
            }
        }
        
        public static string ConditionSignalValueEqualOrAbove {
            get {
                return ResourceManager.GetString("ConditionSignalValueEqualOrAbove", resourceCulture);
            }
        }
        
        public static string ConditionSignalValueUpTo {
            get {
                return ResourceManager.GetString("ConditionSignalValueUpTo", resourceCulture);
            }
        }
        
        public static string ConditionSignalWithinEvents {
            get {
                return ResourceManager.GetString("ConditionSignalWithinEvents", resourceCulture);
            }
        }
        
        public static string ConditionStartsIn {
            get {
                return ResourceManager.GetString("ConditionStartsIn", resourceCulture);
            }
        }
        
        public static string Confidence {
            get {
                return ResourceManager.GetString("Confidence", resourceCulture);
            }
        }
        
        public static string Config_DownloadStudyDeviceConnected {
            get {
                return ResourceManager.GetString("Config_DownloadStudyDeviceConnected", resourceCulture);
            }
        }
        
        public static string Config_DownloadStudyNoDevice {
            get {
                return ResourceManager.GetString("Config_DownloadStudyNoDevice", resourceCulture);
            }
        }
        
        public static string Config_DownloadStudyNoDevice1 {
            get {
                return ResourceManager.GetString("Config_DownloadStudyNoDevice1", resourceCulture);
            }
        }
        
        public static string Config_StartNewStudyDeviceConnected {
            get {
                return ResourceManager.GetString("Config_StartNewStudyDeviceConnected", resourceCulture);
            }
        }
        
        public static string Config_StartNewStudyNoDevice {
            get {
                return ResourceManager.GetString("Config_StartNewStudyNoDevice", resourceCulture);
            }
        }
        
        public static string Config_StartNewStudyNoDevice1 {
            get {
                return ResourceManager.GetString("Config_StartNewStudyNoDevice1", resourceCulture);
            }
        }
        
        public static string Configuration {
            get {
                return ResourceManager.GetString("Configuration", resourceCulture);
            }
        }
        
        public static string ConfigureDevice {
            get {
                return ResourceManager.GetString("ConfigureDevice", resourceCulture);
            }
        }
        
        public static string Confirmation {
            get {
                return ResourceManager.GetString("Confirmation", resourceCulture);
            }
        }
        
        public static string ConfirmChanges {
            get {
                return ResourceManager.GetString("ConfirmChanges", resourceCulture);
            }
        }
        
        public static string ConnectingWithDeviceAttempts {
            get {
                return ResourceManager.GetString("ConnectingWithDeviceAttempts", resourceCulture);
            }
        }
        
        public static string ConnectionEstablishedWith {
            get {
                return ResourceManager.GetString("ConnectionEstablishedWith", resourceCulture);
            }
        }
        
        public static string Constant_bit_rate {
            get {
                return ResourceManager.GetString("Constant_bit_rate", resourceCulture);
            }
        }
        
        public static string ContactingServer {
            get {
                return ResourceManager.GetString("ContactingServer", resourceCulture);
            }
        }
        
        public static string ContinueWithExistingRecording {
            get {
                return ResourceManager.GetString("ContinueWithExistingRecording", resourceCulture);
            }
        }
        
        public static string Copy {
            get {
                return ResourceManager.GetString("Copy", resourceCulture);
            }
        }
        
        public static string CopyData {
            get {
                return ResourceManager.GetString("CopyData", resourceCulture);
            }
        }
        
        public static string CopyImage {
            get {
                return ResourceManager.GetString("CopyImage", resourceCulture);
            }
        }
        
        public static string CopyingFile {
            get {
                return ResourceManager.GetString("CopyingFile", resourceCulture);
            }
        }
        
        public static string CopyingFiles {
            get {
                return ResourceManager.GetString("CopyingFiles", resourceCulture);
            }
        }
        
        public static string CopyrightStatement {
            get {
                return ResourceManager.GetString("CopyrightStatement", resourceCulture);
            }
        }
        
        public static string CopySheetAsImage {
            get {
                return ResourceManager.GetString("CopySheetAsImage", resourceCulture);
            }
        }
        
        public static string CopyZipFile {
            get {
                return ResourceManager.GetString("CopyZipFile", resourceCulture);
            }
        }
        
        public static string CorruptWorkspace {
            get {
                return ResourceManager.GetString("CorruptWorkspace", resourceCulture);
            }
        }
        
        public static string CouldNotImportScorings {
            get {
                return ResourceManager.GetString("CouldNotImportScorings", resourceCulture);
            }
        }
        
        public static string CouldLorvitorExportError {
            get {
                return ResourceManager.GetString("CouldLorvitorExportError", resourceCulture);
            }
        }
        
        public static string Count {
            get {
                return ResourceManager.GetString("Count", resourceCulture);
            }
        }
        
        public static string CPAPSequence {
            get {
                return ResourceManager.GetString("CPAPSequence", resourceCulture);
            }
        }
        
        public static string Created {
            get {
                return ResourceManager.GetString("Created", resourceCulture);
            }
        }
        
        public static string CreateFolder {
            get {
                return ResourceManager.GetString("CreateFolder", resourceCulture);
            }
        }
        
        public static string CreateTemplate {
            get {
                return ResourceManager.GetString("CreateTemplate", resourceCulture);
            }
        }
        
        public static string CustomFieldProperty {
            get {
                return ResourceManager.GetString("CustomFieldProperty", resourceCulture);
            }
        }
        
        public static string CustomFields {
            get {
                return ResourceManager.GetString("CustomFields", resourceCulture);
            }
        }
        
        public static string CustomizedFieldLabel {
            get {
                return ResourceManager.GetString("CustomizedFieldLabel", resourceCulture);
            }
        }
        
        public static string CustomPatientFields {
            get {
                return ResourceManager.GetString("CustomPatientFields", resourceCulture);
            }
        }
        
        public static string CustomPowerBand {
            get {
                return ResourceManager.GetString("CustomPowerBand", resourceCulture);
            }
        }
        
        public static string CustomStudySets {
            get {
                return ResourceManager.GetString("CustomStudySets", resourceCulture);
            }
        }
        
        public static string CutOffFrequency {
            get {
                return ResourceManager.GetString("CutOffFrequency", resourceCulture);
            }
        }
        
        public static string CyclesPerSecond {
            get {
                return ResourceManager.GetString("CyclesPerSecond", resourceCulture);
            }
        }
        
        public static string Dark {
            get {
                return ResourceManager.GetString("Dark", resourceCulture);
            }
        }
        
        public static string DataControlConnectionNotAvailable {
            get {
                return ResourceManager.GetString("DataControlConnectionNotAvailable", resourceCulture);
            }
        }
        
        public static string DataExchange {
            get {
                return ResourceManager.GetString("DataExchange", resourceCulture);
            }
        }
        
        public static string DataExchangeProtocol0 {
            get {
                return ResourceManager.GetString("DataExchangeProtocol0", resourceCulture);
            }
        }
        
        public static string DataExhange {
            get {
                return ResourceManager.GetString("DataExhange", resourceCulture);
            }
        }
        
        public static string DataLocationError {
            get {
                return ResourceManager.GetString("DataLocationError", resourceCulture);
            }
        }
        
        public static string DataLocations {
            get {
                return ResourceManager.GetString("DataLocations", resourceCulture);
            }
        }
        
        public static string DateOfBirth {
            get {
                return ResourceManager.GetString("DateOfBirth", resourceCulture);
            }
        }
        
        public static string DateScheduled {
            get {
                return ResourceManager.GetString("DateScheduled", resourceCulture);
            }
        }
        
        public static string Day {
            get {
                return ResourceManager.GetString("Day", resourceCulture);
            }
        }
        
        public static string day_lc {
            get {
                return ResourceManager.GetString("day_lc", resourceCulture);
            }
        }
        
        public static string DC {
            get {
                return ResourceManager.GetString("DC", resourceCulture);
            }
        }
        
        public static string DecreaseHeightBy {
            get {
                return ResourceManager.GetString("DecreaseHeightBy", resourceCulture);
            }
        }
        
        public static string Default {
            get {
                return ResourceManager.GetString("Default", resourceCulture);
            }
        }
        
        public static string DefaultColor {
            get {
                return ResourceManager.GetString("DefaultColor", resourceCulture);
            }
        }
        
        public static string DefaultEpochDuration {
            get {
                return ResourceManager.GetString("DefaultEpochDuration", resourceCulture);
            }
        }
        
        public static string DefaultEvent {
            get {
                return ResourceManager.GetString("DefaultEvent", resourceCulture);
            }
        }
        
        public static string DefaultRecordingsLocation {
            get {
                return ResourceManager.GetString("DefaultRecordingsLocation", resourceCulture);
            }
        }
        
        public static string DefaultSettings {
            get {
                return ResourceManager.GetString("DefaultSettings", resourceCulture);
            }
        }
        
        public static string DefaultSettingsReadError {
            get {
                return ResourceManager.GetString("DefaultSettingsReadError", resourceCulture);
            }
        }
    }
}
