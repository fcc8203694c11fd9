namespace BraneRix.CommonStrings {
    public partial class Strings {
        
        public static string ShowAsBar {
            get {
                return ResourceManager.GetString("ShowAsBar", resourceCulture);
            }
        }
        
        public static string ShowAsBox {
            get {
                return ResourceManager.GetString("ShowAsBox", resourceCulture);
            }
        }
        
        public static string ShowAsLabel {
            get {
                return ResourceManager.GetString("ShowAsLabel", resourceCulture);
            }
        }
        
        public static string ShowAsNote {
            get {
                return ResourceManager.GetString("ShowAsNote", resourceCulture);
            }
        }
        
        public static string ShowingAllMarkers {
            get {
                return ResourceManager.GetString("ShowingAllMarkers", resourceCulture);
            }
        }
        
        public static string ShowInWindowsExplorer {
            get {
                return ResourceManager.GetString("ShowInWindowsExplorer", resourceCulture);
            }
        }
        
        public static string ShowLargeGrid {
            get {
                return ResourceManager.GetString("ShowLargeGrid", resourceCulture);
            }
        }
        
        public static string ShowLegacyOptions {
            get {
                return ResourceManager.GetString("ShowLegacyOptions", resourceCulture);
            }
        }
        
        public static string ShowMinorGrid {
            get {
                return ResourceManager.GetString("ShowMinorGrid", resourceCulture);
            }
        }
        
        public static string ShowReportExportUI {
            get {
                return ResourceManager.GetString("ShowReportExportUI", resourceCulture);
            }
        }
        
        public static string ShowSignalInNewSheet {
            get {
                return ResourceManager.GetString("ShowSignalInNewSheet", resourceCulture);
            }
        }
        
        public static string ShowValues {
            get {
                return ResourceManager.GetString("ShowValues", resourceCulture);
            }
        }
        
        public static string Signal {
            get {
                return ResourceManager.GetString("Signal", resourceCulture);
            }
        }
        
        public static string SignalAliasText {
            get {
                return ResourceManager.GetString("SignalAliasText", resourceCulture);
            }
        }
        
        public static string SignalBaseline {
            get {
                return ResourceManager.GetString("SignalBaseline", resourceCulture);
            }
        }
        
        public static string SignalColor {
            get {
                return ResourceManager.GetString("SignalColor", resourceCulture);
            }
        }
        
        public static string SignalData {
            get {
                return ResourceManager.GetString("SignalData", resourceCulture);
            }
        }
        
        public static string SignalEpochMethodAverageDropDefinitionFormat {
            get {
                return ResourceManager.GetString("SignalEpochMethodAverageDropDefinitionFormat", resourceCulture);
            }
        }
        
        public static string SignalEpochMethodAverageDropExample {
            get {
                return ResourceManager.GetString("SignalEpochMethodAverageDropExample", resourceCulture);
            }
        }
        
        public static string SignalEpochMethodAverageDropLabel {
            get {
                return ResourceManager.GetString("SignalEpochMethodAverageDropLabel", resourceCulture);
            }
        }
        
        public static string SignalEpochMethodAverageMaxDefinitionFormat {
            get {
                return ResourceManager.GetString("SignalEpochMethodAverageMaxDefinitionFormat", resourceCulture);
            }
        }
        
        public static string SignalEpochMethodAverageMaxExample {
            get {
                return ResourceManager.GetString("SignalEpochMethodAverageMaxExample", resourceCulture);
            }
        }
        
        public static string SignalEpochMethodAverageMaxLabel {
            get {
                return ResourceManager.GetString("SignalEpochMethodAverageMaxLabel", resourceCulture);
            }
        }
        
        public static string SignalEpochMethodAverageMinDefinitionFormat {
            get {
                return ResourceManager.GetString("SignalEpochMethodAverageMinDefinitionFormat", resourceCulture);
            }
        }
        
        public static string SignalEpochMethodAverageMinExample {
            get {
                return ResourceManager.GetString("SignalEpochMethodAverageMinExample", resourceCulture);
            }
        }
        
        public static string SignalEpochMethodAverageMinLabel {
            get {
                return ResourceManager.GetString("SignalEpochMethodAverageMinLabel", resourceCulture);
            }
        }
        
        public static string SignalEpochMethodMaxDropDefinitionFormat {
            get {
                return ResourceManager.GetString("SignalEpochMethodMaxDropDefinitionFormat", resourceCulture);
            }
        }
        
        public static string SignalEpochMethodMaxDropExample {
            get {
                return ResourceManager.GetString("SignalEpochMethodMaxDropExample", resourceCulture);
            }
        }
        
        public static string SignalEpochMethodMaxDropLabel {
            get {
                return ResourceManager.GetString("SignalEpochMethodMaxDropLabel", resourceCulture);
            }
        }
        
        public static string SignalEpochMethodMaxMaxDefinitionFormat {
            get {
                return ResourceManager.GetString("SignalEpochMethodMaxMaxDefinitionFormat", resourceCulture);
            }
        }
        
        public static string SignalEpochMethodMaxMaxExample {
            get {
                return ResourceManager.GetString("SignalEpochMethodMaxMaxExample", resourceCulture);
            }
        }
        
        public static string SignalEpochMethodMaxMaxLabel {
            get {
                return ResourceManager.GetString("SignalEpochMethodMaxMaxLabel", resourceCulture);
            }
        }
        
        public static string SignalEpochMethodMaxMinDefinitionFormat {
            get {
                return ResourceManager.GetString("SignalEpochMethodMaxMinDefinitionFormat", resourceCulture);
            }
        }
        
        public static string SignalEpochMethodMaxMinExample {
            get {
                return ResourceManager.GetString("SignalEpochMethodMaxMinExample", resourceCulture);
            }
        }
        
        public static string SignalEpochMethodMaxMinLabel {
            get {
                return ResourceManager.GetString("SignalEpochMethodMaxMinLabel", resourceCulture);
            }
        }
        
        public static string SignalEpochMethodMinDropDefinitionFormat {
            get {
                return ResourceManager.GetString("SignalEpochMethodMinDropDefinitionFormat", resourceCulture);
            }
        }
        
        public static string SignalEpochMethodMinDropExample {
            get {
                return ResourceManager.GetString("SignalEpochMethodMinDropExample", resourceCulture);
            }
        }
        
        public static string SignalEpochMethodMinDropLabel {
            get {
                return ResourceManager.GetString("SignalEpochMethodMinDropLabel", resourceCulture);
            }
        }
        
        public static string SignalEpochMethodMinMaxDefinitionFormat {
            get {
                return ResourceManager.GetString("SignalEpochMethodMinMaxDefinitionFormat", resourceCulture);
            }
        }
        
        public static string SignalEpochMethodMinMaxExample {
            get {
                return ResourceManager.GetString("SignalEpochMethodMinMaxExample", resourceCulture);
            }
        }
        
        public static string SignalEpochMethodMinMaxLabel {
            get {
                return ResourceManager.GetString("SignalEpochMethodMinMaxLabel", resourceCulture);
            }
        }
        
        public static string SignalEpochMethodMinMinDefinitionFormat {
            get {
                return ResourceManager.GetString("SignalEpochMethodMinMinDefinitionFormat", resourceCulture);
            }
        }
        
        public static string SignalEpochMethodMinMinExample {
            get {
                return ResourceManager.GetString("SignalEpochMethodMinMinExample", resourceCulture);
            }
        }
        
        public static string SignalEpochMethodMinMinLabel {
            get {
                return ResourceManager.GetString("SignalEpochMethodMinMinLabel", resourceCulture);
            }
        }
        
        public static string SignalGraph {
            get {
                return ResourceManager.GetString("SignalGraph", resourceCulture);
            }
        }
        
        public static string SignalGroup {
            get {
                return ResourceManager.GetString("SignalGroup", resourceCulture);
            }
        }
        
        public static string SignalGroups {
            get {
                return ResourceManager.GetString("SignalGroups", resourceCulture);
            }
        }
        
        public static string SignalGroupsText {
            get {
                return ResourceManager.GetString("SignalGroupsText", resourceCulture);
            }
        }
        
        public static string SignalInfo {
            get {
                return ResourceManager.GetString("SignalInfo", resourceCulture);
            }
        }
        
        public static string SignalLabel {
            get {
                return ResourceManager.GetString("SignalLabel", resourceCulture);
            }
        }
        
        public static string SignalLabel_C3 {
            get {
                return ResourceManager.GetString("SignalLabel_C3", resourceCulture);
            }
        }
        
        public static string SignalLabel_C4 {
            get {
                return ResourceManager.GetString("SignalLabel_C4", resourceCulture);
            }
        }
        
        public static string SignalLabel_Cheek {
            get {
                return ResourceManager.GetString("SignalLabel_Cheek", resourceCulture);
            }
        }
        
        public static string SignalLabel_ECG {
            get {
                return ResourceManager.GetString("SignalLabel_ECG", resourceCulture);
            }
        }
        
        public static string SignalLabel_EEG {
            get {
                return ResourceManager.GetString("SignalLabel_EEG", resourceCulture);
            }
        }
        
        public static string SignalLabel_EKG {
            get {
                return ResourceManager.GetString("SignalLabel_EKG", resourceCulture);
            }
        }
        
        public static string SignalLabel_EMG {
            get {
                return ResourceManager.GetString("SignalLabel_EMG", resourceCulture);
            }
        }
        
        public static string SignalLabel_EOG {
            get {
                return ResourceManager.GetString("SignalLabel_EOG", resourceCulture);
            }
        }
        
        public static string SignalLabel_InductanceAbdomen {
            get {
                return ResourceManager.GetString("SignalLabel_InductanceAbdomen", resourceCulture);
            }
        }
        
        public static string SignalLabel_InductanceThorax {
            get {
                return ResourceManager.GetString("SignalLabel_InductanceThorax", resourceCulture);
            }
        }
        
        public static string SignalLabel_LegBoth {
            get {
                return ResourceManager.GetString("SignalLabel_LegBoth", resourceCulture);
            }
        }
        
        public static string SignalLabel_LegLeft {
            get {
                return ResourceManager.GetString("SignalLabel_LegLeft", resourceCulture);
            }
        }
        
        public static string SignalLabel_LegRight {
            get {
                return ResourceManager.GetString("SignalLabel_LegRight", resourceCulture);
            }
        }
        
        public static string SignalLabel_Submental {
            get {
                return ResourceManager.GetString("SignalLabel_Submental", resourceCulture);
            }
        }
        
        public static string SignalLabel_Thermocouple {
            get {
                return ResourceManager.GetString("SignalLabel_Thermocouple", resourceCulture);
            }
        }
        
        public static string SignalLabelLeaveBlank {
            get {
                return ResourceManager.GetString("SignalLabelLeaveBlank", resourceCulture);
            }
        }
        
        public static string SignalManagement {
            get {
                return ResourceManager.GetString("SignalManagement", resourceCulture);
            }
        }
        
        public static string SignalName {
            get {
                return ResourceManager.GetString("SignalName", resourceCulture);
            }
        }
        
        public static string SignalNotFound {
            get {
                return ResourceManager.GetString("SignalNotFound", resourceCulture);
            }
        }
        
        public static string SignalOverview {
            get {
                return ResourceManager.GetString("SignalOverview", resourceCulture);
            }
        }
        
        public static string SignalProperties {
            get {
                return ResourceManager.GetString("SignalProperties", resourceCulture);
            }
        }
        
        public static string SignalQuality {
            get {
                return ResourceManager.GetString("SignalQuality", resourceCulture);
            }
        }
        
        public static string Signals {
            get {
                return ResourceManager.GetString("Signals", resourceCulture);
            }
        }
        
        public static string SignalsAndData {
            get {
                return ResourceManager.GetString("SignalsAndData", resourceCulture);
            }
        }
        
        public static string SignalsAvailableSignals {
            get {
                return ResourceManager.GetString("SignalsAvailableSignals", resourceCulture);
            }
        }
        
        public static string SignalsCaption {
            get {
                return ResourceManager.GetString("SignalsCaption", resourceCulture);
            }
        }
        
        public static string SignalsGroupName {
            get {
                return ResourceManager.GetString("SignalsGroupName", resourceCulture);
            }
        }
        
        public static string SignalSheetName {
            get {
                return ResourceManager.GetString("SignalSheetName", resourceCulture);
            }
        }
        
        public static string SignalsSelectedInput {
            get {
                return ResourceManager.GetString("SignalsSelectedInput", resourceCulture);
            }
        }
        
        public static string SignalsToExport {
            get {
                return ResourceManager.GetString("SignalsToExport", resourceCulture);
            }
        }
        
        public static string SignalTemplate {
            get {
                return ResourceManager.GetString("SignalTemplate", resourceCulture);
            }
        }
        
        public static string SignalTemplateExists {
            get {
                return ResourceManager.GetString("SignalTemplateExists", resourceCulture);
            }
        }
        
        public static string SignalTemplateRemoveTemplate {
            get {
                return ResourceManager.GetString("SignalTemplateRemoveTemplate", resourceCulture);
            }
        }
        
        public static string SignalTemplateResetToDefault {
            get {
                return ResourceManager.GetString("SignalTemplateResetToDefault", resourceCulture);
            }
        }
        
        public static string SignalTemplateUpdated {
            get {
                return ResourceManager.GetString("SignalTemplateUpdated", resourceCulture);
            }
        }
        
        public static string SignalType {
            get {
                return ResourceManager.GetString("SignalType", resourceCulture);
            }
        }
        
        public static string SignalTypeLeaveBlank {
            get {
                return ResourceManager.GetString("SignalTypeLeaveBlank", resourceCulture);
            }
        }
        
        public static string SignalTypes {
            get {
                return ResourceManager.GetString("SignalTypes", resourceCulture);
            }
        }
        
        public static string SignalTypesText {
            get {
                return ResourceManager.GetString("SignalTypesText", resourceCulture);
            }
        }
        
        public static string SignalViewName {
            get {
                return ResourceManager.GetString("SignalViewName", resourceCulture);
            }
        }
        
        public static string SignalWindow {
            get {
                return ResourceManager.GetString("SignalWindow", resourceCulture);
            }
        }
        
        public static string SimpleTitleName {
            get {
                return ResourceManager.GetString("SimpleTitleName", resourceCulture);
            }
        }
        
        public static string SineWave {
            get {
                return ResourceManager.GetString("SineWave", resourceCulture);
            }
        }
        
        public static string SingleClickScoring {
            get {
                return ResourceManager.GetString("SingleClickScoring", resourceCulture);
            }
        }
        
        public static string SleepMarkersCaption {
            get {
                return ResourceManager.GetString("SleepMarkersCaption", resourceCulture);
            }
        }
        
        public static string SleepOnsetLatency {
            get {
                return ResourceManager.GetString("SleepOnsetLatency", resourceCulture);
            }
        }
        
        public static string SleepOnsetToEndPeriod {
            get {
                return ResourceManager.GetString("SleepOnsetToEndPeriod", resourceCulture);
            }
        }
        
        public static string SleepOnsetToEndPeriodDescription {
            get {
                return ResourceManager.GetString("SleepOnsetToEndPeriodDescription", resourceCulture);
            }
        }
        
        public static string SleepOnsetToWakePeriod {
            get {
                return ResourceManager.GetString("SleepOnsetToWakePeriod", resourceCulture);
            }
        }
        
        public static string SleepOnsetToWakePeriodDescription {
            get {
                return ResourceManager.GetString("SleepOnsetToWakePeriodDescription", resourceCulture);
            }
        }
        
        public static string SleepPeriod {
            get {
                return ResourceManager.GetString("SleepPeriod", resourceCulture);
            }
        }
        
        public static string SleepPeriodDescription {
            get {
                return ResourceManager.GetString("SleepPeriodDescription", resourceCulture);
            }
        }
        
        public static string SleepScoreArea {
            get {
                return ResourceManager.GetString("SleepScoreArea", resourceCulture);
            }
        }
        
        public static string SleepScoring {
            get {
                return ResourceManager.GetString("SleepScoring", resourceCulture);
            }
        }
        
        public static string SleepStage {
            get {
                return ResourceManager.GetString("SleepStage", resourceCulture);
            }
        }
        
        public static string SleepStaging {
            get {
                return ResourceManager.GetString("SleepStaging", resourceCulture);
            }
        }
        
        public static string SleepStagingHistory {
            get {
                return ResourceManager.GetString("SleepStagingHistory", resourceCulture);
            }
        }
        
        public static string SlowWaveSleepMarkerName {
            get {
                return ResourceManager.GetString("SlowWaveSleepMarkerName", resourceCulture);
            }
        }
        
        public static string Small {
            get {
                return ResourceManager.GetString("Small", resourceCulture);
            }
        }
        
        public static string SmallReportTitle {
            get {
                return ResourceManager.GetString("SmallReportTitle", resourceCulture);
            }
        }
        
        public static string SmartLists {
            get {
                return ResourceManager.GetString("SmartLists", resourceCulture);
            }
        }
        
        public static string SmootTraceDrawing {
            get {
                return ResourceManager.GetString("SmootTraceDrawing", resourceCulture);
            }
        }
        
        public static string Snippets {
            get {
                return ResourceManager.GetString("Snippets", resourceCulture);
            }
        }
        
        public static string SnoreAudio {
            get {
                return ResourceManager.GetString("SnoreAudio", resourceCulture);
            }
        }
        
        public static string SnoringDetector {
            get {
                return ResourceManager.GetString("SnoringDetector", resourceCulture);
            }
        }
        
        public static string SocialSecurity {
            get {
                return ResourceManager.GetString("SocialSecurity", resourceCulture);
            }
        }
        
        public static string Source {
            get {
                return ResourceManager.GetString("Source", resourceCulture);
            }
        }
        
        public static string SourceRecording {
            get {
                return ResourceManager.GetString("SourceRecording", resourceCulture);
            }
        }
        
        public static string SourceToolTipCaption {
            get {
                return ResourceManager.GetString("SourceToolTipCaption", resourceCulture);
            }
        }
        
        public static string SourceTypeString {
            get {
                return ResourceManager.GetString("SourceTypeString", resourceCulture);
            }
        }
        
        public static string Spectrogram {
            get {
                return ResourceManager.GetString("Spectrogram", resourceCulture);
            }
        }
        
        public static string SpectrumExportWizard {
            get {
                return ResourceManager.GetString("SpectrumExportWizard", resourceCulture);
            }
        }
        
        public static string SpectrumSize {
            get {
                return ResourceManager.GetString("SpectrumSize", resourceCulture);
            }
        }
        
        public static string SplitNight {
            get {
                return ResourceManager.GetString("SplitNight", resourceCulture);
            }
        }
        
        public static string SpO2 {
            get {
                return ResourceManager.GetString("SpO2", resourceCulture);
            }
        }
        
        public static string SpO2Average {
            get {
                return ResourceManager.GetString("SpO2Average", resourceCulture);
            }
        }
        
        public static string SpO2CO2 {
            get {
                return ResourceManager.GetString("SpO2CO2", resourceCulture);
            }
        }
        
        public static string SpontArousal {
            get {
                return ResourceManager.GetString("SpontArousal", resourceCulture);
            }
        }
        
        public static string SpreadSheetExportFilter {
            get {
                return ResourceManager.GetString("SpreadSheetExportFilter", resourceCulture);
            }
        }
        
        public static string SquareWave {
            get {
                return ResourceManager.GetString("SquareWave", resourceCulture);
            }
        }
        
        public static string StagingHistory {
            get {
                return ResourceManager.GetString("StagingHistory", resourceCulture);
            }
        }
        
        public static string Standard {
            get {
                return ResourceManager.GetString("Standard", resourceCulture);
            }
        }
        
        public static string StandarduserInterface {
            get {
                return ResourceManager.GetString("StandarduserInterface", resourceCulture);
            }
        }
        
        public static string Start {
            get {
                return ResourceManager.GetString("Start", resourceCulture);
            }
        }
        
        public static string StartaNewRecording {
            get {
                return ResourceManager.GetString("StartaNewRecording", resourceCulture);
            }
        }
        
        public static string StartCalibration {
            get {
                return ResourceManager.GetString("StartCalibration", resourceCulture);
            }
        }
        
        public static string StartDownload {
            get {
                return ResourceManager.GetString("StartDownload", resourceCulture);
            }
        }
        
        public static string Started {
            get {
                return ResourceManager.GetString("Started", resourceCulture);
            }
        }
        
        public static string StartImpedanceCheck {
            get {
                return ResourceManager.GetString("StartImpedanceCheck", resourceCulture);
            }
        }
        
        public static string StartingDevice {
            get {
                return ResourceManager.GetString("StartingDevice", resourceCulture);
            }
        }
        
        public static string StartNewRecording {
            get {
                return ResourceManager.GetString("StartNewRecording", resourceCulture);
            }
        }
        
        public static string StartOnline {
            get {
                return ResourceManager.GetString("StartOnline", resourceCulture);
            }
        }
        
        public static string StartOnlineRecording {
            get {
                return ResourceManager.GetString("StartOnlineRecording", resourceCulture);
            }
        }
        
        public static string StartOnlineRecordingStartTimeWarning {
            get {
                return ResourceManager.GetString("StartOnlineRecordingStartTimeWarning", resourceCulture);
            }
        }
        
        public static string StartOrStopRecording {
            get {
                return ResourceManager.GetString("StartOrStopRecording", resourceCulture);
            }
        }
        
        public static string StartPreview {
            get {
                return ResourceManager.GetString("StartPreview", resourceCulture);
            }
        }
        
        public static string StartRecording {
            get {
                return ResourceManager.GetString("StartRecording", resourceCulture);
            }
        }
        
        public static string StartRecordingInfo {
            get {
                return ResourceManager.GetString("StartRecordingInfo", resourceCulture);
            }
        }
        
        public static string StartsAt {
            get {
                return ResourceManager.GetString("StartsAt", resourceCulture);
            }
        }
        
        public static string StartScoring {
            get {
                return ResourceManager.GetString("StartScoring", resourceCulture);
            }
        }
        
        public static string StartSleepStaging {
            get {
                return ResourceManager.GetString("StartSleepStaging", resourceCulture);
            }
        }
        
        public static string StartTime {
            get {
                return ResourceManager.GetString("StartTime", resourceCulture);
            }
        }
        
        public static string State {
            get {
                return ResourceManager.GetString("State", resourceCulture);
            }
        }
        
        public static string Status {
            get {
                return ResourceManager.GetString("Status", resourceCulture);
            }
        }
        
        public static string StatusBad {
            get {
                return ResourceManager.GetString("StatusBad", resourceCulture);
            }
        }
        
        public static string StatusFair {
            get {
                return ResourceManager.GetString("StatusFair", resourceCulture);
            }
        }
        
        public static string StatusOff {
            get {
                return ResourceManager.GetString("StatusOff", resourceCulture);
            }
        }
        
        public static string StatusRecordingIsDone {
            get {
                return ResourceManager.GetString("StatusRecordingIsDone", resourceCulture);
            }
        }
        
        public static string StatusRecordingIsInvalid {
            get {
                return ResourceManager.GetString("StatusRecordingIsInvalid", resourceCulture);
            }
        }
        
        public static string StatusRecordingIsReviewed {
            get {
                return ResourceManager.GetString("StatusRecordingIsReviewed", resourceCulture);
            }
        }
        
        public static string StatusRecordingIsScored {
            get {
                return ResourceManager.GetString("StatusRecordingIsScored", resourceCulture);
            }
        }
        
        public static string StickyNote {
            get {
                return ResourceManager.GetString("StickyNote", resourceCulture);
            }
        }
        
        public static string StopCalibration {
            get {
                return ResourceManager.GetString("StopCalibration", resourceCulture);
            }
        }
        
        public static string StopCurrentRecording {
            get {
                return ResourceManager.GetString("StopCurrentRecording", resourceCulture);
            }
        }
        
        public static string StopImpedanceCheck {
            get {
                return ResourceManager.GetString("StopImpedanceCheck", resourceCulture);
            }
        }
        
        public static string StoppingPlaybackDevice {
            get {
                return ResourceManager.GetString("StoppingPlaybackDevice", resourceCulture);
            }
        }
        
        public static string StopPreview {
            get {
                return ResourceManager.GetString("StopPreview", resourceCulture);
            }
        }
        
        public static string StopRecording {
            get {
                return ResourceManager.GetString("StopRecording", resourceCulture);
            }
        }
        
        public static string StopRecordingQuestion {
            get {
                return ResourceManager.GetString("StopRecordingQuestion", resourceCulture);
            }
        }
        
        public static string StopScoring {
            get {
                return ResourceManager.GetString("StopScoring", resourceCulture);
            }
        }
        
        public static string StopSleepStaging {
            get {
                return ResourceManager.GetString("StopSleepStaging", resourceCulture);
            }
        }
        
        public static string StopTime {
            get {
                return ResourceManager.GetString("StopTime", resourceCulture);
            }
        }
        
        public static string StretchGroupAxis {
            get {
                return ResourceManager.GetString("StretchGroupAxis", resourceCulture);
            }
        }
        
        public static string StudyAllreadyDownloaded {
            get {
                return ResourceManager.GetString("StudyAllreadyDownloaded", resourceCulture);
            }
        }
        
        public static string StudyAssignedTo {
            get {
                return ResourceManager.GetString("StudyAssignedTo", resourceCulture);
            }
        }
        
        public static string StudyExistisInStudyLibrary {
            get {
                return ResourceManager.GetString("StudyExistisInStudyLibrary", resourceCulture);
            }
        }
        
        public static string StudyLibraryFolderCategory {
            get {
                return ResourceManager.GetString("StudyLibraryFolderCategory", resourceCulture);
            }
        }
        
        public static string StudyLocations {
            get {
                return ResourceManager.GetString("StudyLocations", resourceCulture);
            }
        }
        
        public static string StudyOwner {
            get {
                return ResourceManager.GetString("StudyOwner", resourceCulture);
            }
        }
        
        public static string StudyTypeEEG {
            get {
                return ResourceManager.GetString("StudyTypeEEG", resourceCulture);
            }
        }
        
        public static string StudyTypeMSLT {
            get {
                return ResourceManager.GetString("StudyTypeMSLT", resourceCulture);
            }
        }
        
        public static string StudyTypePolygraph {
            get {
                return ResourceManager.GetString("StudyTypePolygraph", resourceCulture);
            }
        }
        
        public static string StudyTypePSG {
            get {
                return ResourceManager.GetString("StudyTypePSG", resourceCulture);
            }
        }
        
        public static string StudyTypeUnknown {
            get {
                return ResourceManager.GetString("StudyTypeUnknown", resourceCulture);
            }
        }
        
        public static string Styles {
            get {
                return ResourceManager.GetString("Styles", resourceCulture);
            }
        }
        
        public static string Subject {
            get {
                return ResourceManager.GetString("Subject", resourceCulture);
            }
        }
        
        public static string SubjectAddress {
            get {
                return ResourceManager.GetString("SubjectAddress", resourceCulture);
            }
        }
        
        public static string SubjectDescription {
            get {
                return ResourceManager.GetString("SubjectDescription", resourceCulture);
            }
        }
        
        public static string SubjectID {
            get {
                return ResourceManager.GetString("SubjectID", resourceCulture);
            }
        }
        
        public static string SubjectNameDescription {
            get {
                return ResourceManager.GetString("SubjectNameDescription", resourceCulture);
            }
        }
        
        public static string SubjectNotes {
            get {
                return ResourceManager.GetString("SubjectNotes", resourceCulture);
            }
        }
        
        public static string Submental {
            get {
                return ResourceManager.GetString("Submental", resourceCulture);
            }
        }
        
        public static string Success {
            get {
                return ResourceManager.GetString("Success", resourceCulture);
            }
        }
        
        public static string SuggestedScoringName {
            get {
                return ResourceManager.GetString("SuggestedScoringName", resourceCulture);
            }
        }
        
        public static string Summary {
            get {
                return ResourceManager.GetString("Summary", resourceCulture);
            }
        }
        
        public static string Supine {
            get {
                return ResourceManager.GetString("Supine", resourceCulture);
            }
        }
        
        public static string SwitchBetweenHeaderAndFooter {
            get {
                return ResourceManager.GetString("SwitchBetweenHeaderAndFooter", resourceCulture);
            }
        }
        
        public static string SynchronizeDeviceTime {
            get {
                return ResourceManager.GetString("SynchronizeDeviceTime", resourceCulture);
            }
        }
        
        public static string SynchronizeDeviceTimeFailure {
            get {
                return ResourceManager.GetString("SynchronizeDeviceTimeFailure", resourceCulture);
            }
        }
        
        public static string SynchronizeVideo {
            get {
                return ResourceManager.GetString("SynchronizeVideo", resourceCulture);
            }
        }
        
        public static string SyncTimeSheet {
            get {
                return ResourceManager.GetString("SyncTimeSheet", resourceCulture);
            }
        }
        
        public static string SystemUnits {
            get {
                return ResourceManager.GetString("SystemUnits", resourceCulture);
            }
        }
        
        public static string T3DeviceManual {
            get {
                return ResourceManager.GetString("T3DeviceManual", resourceCulture);
            }
        }
        
        public static string TabLabel {
            get {
                return ResourceManager.GetString("TabLabel", resourceCulture);
            }
        }
        
        public static string Table {
            get {
                return ResourceManager.GetString("Table", resourceCulture);
            }
        }
        
        public static string TableCell {
            get {
                return ResourceManager.GetString("TableCell", resourceCulture);
            }
        }
        
        public static string TableCells {
            get {
                return ResourceManager.GetString("TableCells", resourceCulture);
            }
        }
        
        public static string TableColumn {
            get {
                return ResourceManager.GetString("TableColumn", resourceCulture);
            }
        }
        
        public static string TableColumnToLeft {
            get {
                return ResourceManager.GetString("TableColumnToLeft", resourceCulture);
            }
        }
        
        public static string TableDeleteEntireColumn {
            get {
                return ResourceManager.GetString("TableDeleteEntireColumn", resourceCulture);
            }
        }
        
        public static string TableDelteEntireRow {
            get {
                return ResourceManager.GetString("TableDelteEntireRow", resourceCulture);
            }
        }
        
        public static string TableMergeCells {
            get {
                return ResourceManager.GetString("TableMergeCells", resourceCulture);
            }
        }
        
        public static string TableRow {
            get {
                return ResourceManager.GetString("TableRow", resourceCulture);
            }
        }
        
        public static string TableRowBelow {
            get {
                return ResourceManager.GetString("TableRowBelow", resourceCulture);
            }
        }
        
        public static string TableShiftCellsToLeft {
            get {
                return ResourceManager.GetString("TableShiftCellsToLeft", resourceCulture);
            }
        }
        
        public static string TableSplitAbove {
            get {
                return ResourceManager.GetString("TableSplitAbove", resourceCulture);
            }
        }
        
        public static string TableSplitBelow {
            get {
                return ResourceManager.GetString("TableSplitBelow", resourceCulture);
            }
        }
        
        public static string TableSplitCells {
            get {
                return ResourceManager.GetString("TableSplitCells", resourceCulture);
            }
        }
        
        public static string TableSplitTable {
            get {
                return ResourceManager.GetString("TableSplitTable", resourceCulture);
            }
        }
        
        public static string TachycardiaName {
            get {
                return ResourceManager.GetString("TachycardiaName", resourceCulture);
            }
        }
        
        public static string Tags {
            get {
                return ResourceManager.GetString("Tags", resourceCulture);
            }
        }
        
        public static string Task {
            get {
                return ResourceManager.GetString("Task", resourceCulture);
            }
        }
        
        public static string TaskID {
            get {
                return ResourceManager.GetString("TaskID", resourceCulture);
            }
        }
        
        public static string TcCO2 {
            get {
                return ResourceManager.GetString("TcCO2", resourceCulture);
            }
        }
        
        public static string TcO2 {
            get {
                return ResourceManager.GetString("TcO2", resourceCulture);
            }
        }
        
        public static string Technician {
            get {
                return ResourceManager.GetString("Technician", resourceCulture);
            }
        }
        
        public static string TechnicianNotes {
            get {
                return ResourceManager.GetString("TechnicianNotes", resourceCulture);
            }
        }
        
        public static string TeethGrinding {
            get {
                return ResourceManager.GetString("TeethGrinding", resourceCulture);
            }
        }
        
        public static string Temp {
            get {
                return ResourceManager.GetString("Temp", resourceCulture);
            }
        }
        
        public static string TemperatureCO2 {
            get {
                return ResourceManager.GetString("TemperatureCO2", resourceCulture);
            }
        }
        
        public static string Template {
            get {
                return ResourceManager.GetString("Template", resourceCulture);
            }
        }
        
        public static string TemplateNameAllreadyExists {
            get {
                return ResourceManager.GetString("TemplateNameAllreadyExists", resourceCulture);
            }
        }
        
        public static string TemplateNameCanNotBeEmpty {
            get {
                return ResourceManager.GetString("TemplateNameCanNotBeEmpty", resourceCulture);
            }
        }
        
        public static string TemplateProperties {
            get {
                return ResourceManager.GetString("TemplateProperties", resourceCulture);
            }
        }
        
        public static string Templates {
            get {
                return ResourceManager.GetString("Templates", resourceCulture);
            }
        }
    }
}
