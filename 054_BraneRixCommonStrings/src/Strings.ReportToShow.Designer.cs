namespace BraneRix.CommonStrings {
    public partial class Strings {
        
        public static string Report_PressureAverage {
            get {
                return ResourceManager.GetString("Report_PressureAverage", resourceCulture);
            }
        }
        
        public static string Report_Pressuremaximum {
            get {
                return ResourceManager.GetString("Report_Pressuremaximum", resourceCulture);
            }
        }
        
        public static string Report_PressureMedian {
            get {
                return ResourceManager.GetString("Report_PressureMedian", resourceCulture);
            }
        }
        
        public static string Report_ProneTime {
            get {
                return ResourceManager.GetString("Report_ProneTime", resourceCulture);
            }
        }
        
        public static string Report_PulseOximetryCategory {
            get {
                return ResourceManager.GetString("Report_PulseOximetryCategory", resourceCulture);
            }
        }
        
        public static string Report_PulseOximetryName {
            get {
                return ResourceManager.GetString("Report_PulseOximetryName", resourceCulture);
            }
        }
        
        public static string Report_PulseTimeHT {
            get {
                return ResourceManager.GetString("Report_PulseTimeHT", resourceCulture);
            }
        }
        
        public static string Report_PulseTimeLT {
            get {
                return ResourceManager.GetString("Report_PulseTimeLT", resourceCulture);
            }
        }
        
        public static string Report_RecordedAt0StartingAt1 {
            get {
                return ResourceManager.GetString("Report_RecordedAt0StartingAt1", resourceCulture);
            }
        }
        
        public static string Report_RecordingInformationName {
            get {
                return ResourceManager.GetString("Report_RecordingInformationName", resourceCulture);
            }
        }
        
        public static string Report_Ref {
            get {
                return ResourceManager.GetString("Report_Ref", resourceCulture);
            }
        }
        
        public static string Report_ReferenceScoring {
            get {
                return ResourceManager.GetString("Report_ReferenceScoring", resourceCulture);
            }
        }
        
        public static string Report_RERACount {
            get {
                return ResourceManager.GetString("Report_RERACount", resourceCulture);
            }
        }
        
        public static string Report_RERAIndex {
            get {
                return ResourceManager.GetString("Report_RERAIndex", resourceCulture);
            }
        }
        
        public static string Report_RespArousalCount {
            get {
                return ResourceManager.GetString("Report_RespArousalCount", resourceCulture);
            }
        }
        
        public static string Report_RespArousalIndex {
            get {
                return ResourceManager.GetString("Report_RespArousalIndex", resourceCulture);
            }
        }
        
        public static string Report_RespirationByPosition {
            get {
                return ResourceManager.GetString("Report_RespirationByPosition", resourceCulture);
            }
        }
        
        public static string Report_RespirationName {
            get {
                return ResourceManager.GetString("Report_RespirationName", resourceCulture);
            }
        }
        
        public static string Report_RespirationOverviewName {
            get {
                return ResourceManager.GetString("Report_RespirationOverviewName", resourceCulture);
            }
        }
        
        public static string Report_RespirationRate {
            get {
                return ResourceManager.GetString("Report_RespirationRate", resourceCulture);
            }
        }
        
        public static string Report_Respiratory {
            get {
                return ResourceManager.GetString("Report_Respiratory", resourceCulture);
            }
        }
        
        public static string Report_RespiratoryEvents {
            get {
                return ResourceManager.GetString("Report_RespiratoryEvents", resourceCulture);
            }
        }
        
        public static string Report_RightTime {
            get {
                return ResourceManager.GetString("Report_RightTime", resourceCulture);
            }
        }
        
        public static string Report_ScoringName {
            get {
                return ResourceManager.GetString("Report_ScoringName", resourceCulture);
            }
        }
        
        public static string Report_Second {
            get {
                return ResourceManager.GetString("Report_Second", resourceCulture);
            }
        }
        
        public static string Report_ShowCompanyInformation {
            get {
                return ResourceManager.GetString("Report_ShowCompanyInformation", resourceCulture);
            }
        }
        
        public static string Report_ShowInterpNotes {
            get {
                return ResourceManager.GetString("Report_ShowInterpNotes", resourceCulture);
            }
        }
        
        public static string Report_ShowMoreDetailedComparison {
            get {
                return ResourceManager.GetString("Report_ShowMoreDetailedComparison", resourceCulture);
            }
        }
        
        public static string Report_ShowWarning {
            get {
                return ResourceManager.GetString("Report_ShowWarning", resourceCulture);
            }
        }
        
        public static string Report_SleepEfficiency {
            get {
                return ResourceManager.GetString("Report_SleepEfficiency", resourceCulture);
            }
        }
        
        public static string Report_SleepEfficiencyFromOnset {
            get {
                return ResourceManager.GetString("Report_SleepEfficiencyFromOnset", resourceCulture);
            }
        }
        
        public static string Report_SleepSummaryGraph {
            get {
                return ResourceManager.GetString("Report_SleepSummaryGraph", resourceCulture);
            }
        }
        
        public static string Report_SnoreBreaths {
            get {
                return ResourceManager.GetString("Report_SnoreBreaths", resourceCulture);
            }
        }
        
        public static string Report_SnorePeakVolumeHistogram {
            get {
                return ResourceManager.GetString("Report_SnorePeakVolumeHistogram", resourceCulture);
            }
        }
        
        public static string Report_Snores70Percentage {
            get {
                return ResourceManager.GetString("Report_Snores70Percentage", resourceCulture);
            }
        }
        
        public static string Report_Snores80Percentage {
            get {
                return ResourceManager.GetString("Report_Snores80Percentage", resourceCulture);
            }
        }
        
        public static string Report_Snores90Percentage {
            get {
                return ResourceManager.GetString("Report_Snores90Percentage", resourceCulture);
            }
        }
        
        public static string Report_SnoreTrainDurationMinutes {
            get {
                return ResourceManager.GetString("Report_SnoreTrainDurationMinutes", resourceCulture);
            }
        }
        
        public static string Report_SnoreTrainDurationPercent {
            get {
                return ResourceManager.GetString("Report_SnoreTrainDurationPercent", resourceCulture);
            }
        }
        
        public static string Report_Snoring {
            get {
                return ResourceManager.GetString("Report_Snoring", resourceCulture);
            }
        }
        
        public static string Report_SnoringAudio {
            get {
                return ResourceManager.GetString("Report_SnoringAudio", resourceCulture);
            }
        }
        
        public static string Report_SpO2 {
            get {
                return ResourceManager.GetString("Report_SpO2", resourceCulture);
            }
        }
        
        public static string Report_SpO2Below0F0 {
            get {
                return ResourceManager.GetString("Report_SpO2Below0F0", resourceCulture);
            }
        }
        
        public static string Report_SpO2Histogram {
            get {
                return ResourceManager.GetString("Report_SpO2Histogram", resourceCulture);
            }
        }
        
        public static string Report_SpO2Time0F0 {
            get {
                return ResourceManager.GetString("Report_SpO2Time0F0", resourceCulture);
            }
        }
        
        public static string Report_SpontArousalCount {
            get {
                return ResourceManager.GetString("Report_SpontArousalCount", resourceCulture);
            }
        }
        
        public static string Report_SpontArousalIndex {
            get {
                return ResourceManager.GetString("Report_SpontArousalIndex", resourceCulture);
            }
        }
        
        public static string Report_StartEpochNumber {
            get {
                return ResourceManager.GetString("Report_StartEpochNumber", resourceCulture);
            }
        }
        
        public static string Report_Subj {
            get {
                return ResourceManager.GetString("Report_Subj", resourceCulture);
            }
        }
        
        public static string Report_SubjectScoring {
            get {
                return ResourceManager.GetString("Report_SubjectScoring", resourceCulture);
            }
        }
        
        public static string Report_SummaryByPosition {
            get {
                return ResourceManager.GetString("Report_SummaryByPosition", resourceCulture);
            }
        }
        
        public static string Report_Supine {
            get {
                return ResourceManager.GetString("Report_Supine", resourceCulture);
            }
        }
        
        public static string Report_SupineTime {
            get {
                return ResourceManager.GetString("Report_SupineTime", resourceCulture);
            }
        }
        
        public static string Report_TimeAt {
            get {
                return ResourceManager.GetString("Report_TimeAt", resourceCulture);
            }
        }
        
        public static string Report_TimeBelow {
            get {
                return ResourceManager.GetString("Report_TimeBelow", resourceCulture);
            }
        }
        
        public static string Report_Total {
            get {
                return ResourceManager.GetString("Report_Total", resourceCulture);
            }
        }
        
        public static string Report_TotalAnalysisTime {
            get {
                return ResourceManager.GetString("Report_TotalAnalysisTime", resourceCulture);
            }
        }
        
        public static string Report_TotalEpochs {
            get {
                return ResourceManager.GetString("Report_TotalEpochs", resourceCulture);
            }
        }
        
        public static string Report_TotalNumberOfBreaths {
            get {
                return ResourceManager.GetString("Report_TotalNumberOfBreaths", resourceCulture);
            }
        }
        
        public static string Report_TrainSequence {
            get {
                return ResourceManager.GetString("Report_TrainSequence", resourceCulture);
            }
        }
        
        public static string Report_UnknownTime {
            get {
                return ResourceManager.GetString("Report_UnknownTime", resourceCulture);
            }
        }
        
        public static string Report_UprightTime {
            get {
                return ResourceManager.GetString("Report_UprightTime", resourceCulture);
            }
        }
        
        public static string Report_ValidRangeIs50100 {
            get {
                return ResourceManager.GetString("Report_ValidRangeIs50100", resourceCulture);
            }
        }
        
        public static string Report_ValidRangeIsBtween10And200Bpm {
            get {
                return ResourceManager.GetString("Report_ValidRangeIsBtween10And200Bpm", resourceCulture);
            }
        }
        
        public static string Report_WarningThreshold {
            get {
                return ResourceManager.GetString("Report_WarningThreshold", resourceCulture);
            }
        }
        
        public static string ReportEditorName {
            get {
                return ResourceManager.GetString("ReportEditorName", resourceCulture);
            }
        }
        
        public static string ReportExportCaption {
            get {
                return ResourceManager.GetString("ReportExportCaption", resourceCulture);
            }
        }
        
        public static string ReportExportedSuccesfully {
            get {
                return ResourceManager.GetString("ReportExportedSuccesfully", resourceCulture);
            }
        }
        
        public static string ReportFilename {
            get {
                return ResourceManager.GetString("ReportFilename", resourceCulture);
            }
        }
        
        public static string ReportFilesFilter {
            get {
                return ResourceManager.GetString("ReportFilesFilter", resourceCulture);
            }
        }
        
        public static string ReportNameAndLocation {
            get {
                return ResourceManager.GetString("ReportNameAndLocation", resourceCulture);
            }
        }
        
        public static string ReportNameandSaveLocation {
            get {
                return ResourceManager.GetString("ReportNameandSaveLocation", resourceCulture);
            }
        }
        
        public static string ReportNameError1 {
            get {
                return ResourceManager.GetString("ReportNameError1", resourceCulture);
            }
        }
        
        public static string ReportNameError2 {
            get {
                return ResourceManager.GetString("ReportNameError2", resourceCulture);
            }
        }
        
        public static string ReportOptions {
            get {
                return ResourceManager.GetString("ReportOptions", resourceCulture);
            }
        }
        
        public static string ReportParameters {
            get {
                return ResourceManager.GetString("ReportParameters", resourceCulture);
            }
        }
        
        public static string ReportPartName {
            get {
                return ResourceManager.GetString("ReportPartName", resourceCulture);
            }
        }
        
        public static string ReportParts {
            get {
                return ResourceManager.GetString("ReportParts", resourceCulture);
            }
        }
        
        public static string ReportProperties {
            get {
                return ResourceManager.GetString("ReportProperties", resourceCulture);
            }
        }
        
        public static string ReportSectionNotFound {
            get {
                return ResourceManager.GetString("ReportSectionNotFound", resourceCulture);
            }
        }
        
        public static string ReportsNotSaved {
            get {
                return ResourceManager.GetString("ReportsNotSaved", resourceCulture);
            }
        }
        
        public static string ReportTitleSubReport {
            get {
                return ResourceManager.GetString("ReportTitleSubReport", resourceCulture);
            }
        }
        
        public static string ReportViewerName {
            get {
                return ResourceManager.GetString("ReportViewerName", resourceCulture);
            }
        }
        
        public static string RERA {
            get {
                return ResourceManager.GetString("RERA", resourceCulture);
            }
        }
        
        public static string RereferenceDescription {
            get {
                return ResourceManager.GetString("RereferenceDescription", resourceCulture);
            }
        }
        
        public static string RereferenceProperties {
            get {
                return ResourceManager.GetString("RereferenceProperties", resourceCulture);
            }
        }
        
        public static string RescanLocation {
            get {
                return ResourceManager.GetString("RescanLocation", resourceCulture);
            }
        }
        
        public static string ResetColumns {
            get {
                return ResourceManager.GetString("ResetColumns", resourceCulture);
            }
        }
        
        public static string ResetPatientInfoTitle {
            get {
                return ResourceManager.GetString("ResetPatientInfoTitle", resourceCulture);
            }
        }
        
        public static string ResetRecording {
            get {
                return ResourceManager.GetString("ResetRecording", resourceCulture);
            }
        }
        
        public static string ResetRecordingTitle {
            get {
                return ResourceManager.GetString("ResetRecordingTitle", resourceCulture);
            }
        }
        
        public static string ResetToDefaullt {
            get {
                return ResourceManager.GetString("ResetToDefaullt", resourceCulture);
            }
        }
        
        public static string ResetToDefault {
            get {
                return ResourceManager.GetString("ResetToDefault", resourceCulture);
            }
        }
        
        public static string ResetWorkspaceLayout {
            get {
                return ResourceManager.GetString("ResetWorkspaceLayout", resourceCulture);
            }
        }
        
        public static string ResizeMarker {
            get {
                return ResourceManager.GetString("ResizeMarker", resourceCulture);
            }
        }
        
        public static string ResizeSignal {
            get {
                return ResourceManager.GetString("ResizeSignal", resourceCulture);
            }
        }
        
        public static string ResizeSignalGroup {
            get {
                return ResourceManager.GetString("ResizeSignalGroup", resourceCulture);
            }
        }
        
        public static string ResMedEasyCareInterfaceName {
            get {
                return ResourceManager.GetString("ResMedEasyCareInterfaceName", resourceCulture);
            }
        }
        
        public static string ResMedEasyCareOnlineContextMissing {
            get {
                return ResourceManager.GetString("ResMedEasyCareOnlineContextMissing", resourceCulture);
            }
        }
        
        public static string ResMedEasyCarePreferencesMissing {
            get {
                return ResourceManager.GetString("ResMedEasyCarePreferencesMissing", resourceCulture);
            }
        }
        
        public static string ResMedEasyCareStarting {
            get {
                return ResourceManager.GetString("ResMedEasyCareStarting", resourceCulture);
            }
        }
        
        public static string ResMedEasyCareStoppingDevice {
            get {
                return ResourceManager.GetString("ResMedEasyCareStoppingDevice", resourceCulture);
            }
        }
        
        public static string ResMedSerialInterfaceDescription {
            get {
                return ResourceManager.GetString("ResMedSerialInterfaceDescription", resourceCulture);
            }
        }
        
        public static string ResMedSetrialAdapter {
            get {
                return ResourceManager.GetString("ResMedSetrialAdapter", resourceCulture);
            }
        }
        
        public static string ResMedTxLinkName {
            get {
                return ResourceManager.GetString("ResMedTxLinkName", resourceCulture);
            }
        }
        
        public static string Respiratory {
            get {
                return ResourceManager.GetString("Respiratory", resourceCulture);
            }
        }
        
        public static string RespiratoryPhaseDescription {
            get {
                return ResourceManager.GetString("RespiratoryPhaseDescription", resourceCulture);
            }
        }
        
        public static string RespRate {
            get {
                return ResourceManager.GetString("RespRate", resourceCulture);
            }
        }
        
        public static string RestoreDefaults {
            get {
                return ResourceManager.GetString("RestoreDefaults", resourceCulture);
            }
        }
        
        public static string RestorePowerBands {
            get {
                return ResourceManager.GetString("RestorePowerBands", resourceCulture);
            }
        }
        
        public static string RestorePowerBandsCaption {
            get {
                return ResourceManager.GetString("RestorePowerBandsCaption", resourceCulture);
            }
        }
        
        public static string RestPeriodDurationM {
            get {
                return ResourceManager.GetString("RestPeriodDurationM", resourceCulture);
            }
        }
        
        public static string RetryReportGeneration {
            get {
                return ResourceManager.GetString("RetryReportGeneration", resourceCulture);
            }
        }
        
        public static string RevertAllToDefault {
            get {
                return ResourceManager.GetString("RevertAllToDefault", resourceCulture);
            }
        }
        
        public static string RevertChanges {
            get {
                return ResourceManager.GetString("RevertChanges", resourceCulture);
            }
        }
        
        public static string RevertSettings {
            get {
                return ResourceManager.GetString("RevertSettings", resourceCulture);
            }
        }
        
        public static string RevertSheetLayout {
            get {
                return ResourceManager.GetString("RevertSheetLayout", resourceCulture);
            }
        }
        
        public static string RevertToDefault {
            get {
                return ResourceManager.GetString("RevertToDefault", resourceCulture);
            }
        }
        
        public static string RevertToTemplate {
            get {
                return ResourceManager.GetString("RevertToTemplate", resourceCulture);
            }
        }
        
        public static string Revision {
            get {
                return ResourceManager.GetString("Revision", resourceCulture);
            }
        }
        
        public static string Right {
            get {
                return ResourceManager.GetString("Right", resourceCulture);
            }
        }
        
        public static string RightClickToAddSignal {
            get {
                return ResourceManager.GetString("RightClickToAddSignal", resourceCulture);
            }
        }
        
        public static string RIPBelts {
            get {
                return ResourceManager.GetString("RIPBelts", resourceCulture);
            }
        }
        
        public static string RipDetector {
            get {
                return ResourceManager.GetString("RipDetector", resourceCulture);
            }
        }
        
        public static string RipDetectorDescription {
            get {
                return ResourceManager.GetString("RipDetectorDescription", resourceCulture);
            }
        }
        
        public static string RiskIndicator {
            get {
                return ResourceManager.GetString("RiskIndicator", resourceCulture);
            }
        }
        
        public static string RowAbove {
            get {
                return ResourceManager.GetString("RowAbove", resourceCulture);
            }
        }
        
        public static string Rows {
            get {
                return ResourceManager.GetString("Rows", resourceCulture);
            }
        }
        
        public static string RtfMessageHeader {
            get {
                return ResourceManager.GetString("RtfMessageHeader", resourceCulture);
            }
        }
        
        public static string RtfSubReportName {
            get {
                return ResourceManager.GetString("RtfSubReportName", resourceCulture);
            }
        }
        
        public static string Rule_AssociatedRuleDescription {
            get {
                return ResourceManager.GetString("Rule_AssociatedRuleDescription", resourceCulture);
            }
        }
        
        public static string Rule_AssociatedRuleName {
            get {
                return ResourceManager.GetString("Rule_AssociatedRuleName", resourceCulture);
            }
        }
        
        public static string Rule_ExcludeRelatedRuleDescription {
            get {
                return ResourceManager.GetString("Rule_ExcludeRelatedRuleDescription", resourceCulture);
            }
        }
        
        public static string Rule_ExcludeRelatedRuleDescriptionOnSameSignal {
            get {
                return ResourceManager.GetString("Rule_ExcludeRelatedRuleDescriptionOnSameSignal", resourceCulture);
            }
        }
        
        public static string Rule_ExcludeRelatedRuleName {
            get {
                return ResourceManager.GetString("Rule_ExcludeRelatedRuleName", resourceCulture);
            }
        }
        
        public static string Rule_LinkedRuleDescription {
            get {
                return ResourceManager.GetString("Rule_LinkedRuleDescription", resourceCulture);
            }
        }
        
        public static string Rule_LinkedRuleName {
            get {
                return ResourceManager.GetString("Rule_LinkedRuleName", resourceCulture);
            }
        }
        
        public static string Rule_PeriodicRuleDescription {
            get {
                return ResourceManager.GetString("Rule_PeriodicRuleDescription", resourceCulture);
            }
        }
        
        public static string Rule_PeriodicRuleDescriptionMin {
            get {
                return ResourceManager.GetString("Rule_PeriodicRuleDescriptionMin", resourceCulture);
            }
        }
        
        public static string Rule_PeriodicRuleName {
            get {
                return ResourceManager.GetString("Rule_PeriodicRuleName", resourceCulture);
            }
        }
        
        public static string Running {
            get {
                return ResourceManager.GetString("Running", resourceCulture);
            }
        }
        
        public static string RunsOnTrialUntil {
            get {
                return ResourceManager.GetString("RunsOnTrialUntil", resourceCulture);
            }
        }
        
        public static string RunsOnVersionFromA {
            get {
                return ResourceManager.GetString("RunsOnVersionFromA", resourceCulture);
            }
        }
        
        public static string RunsOnVersionFromAInvalid {
            get {
                return ResourceManager.GetString("RunsOnVersionFromAInvalid", resourceCulture);
            }
        }
        
        public static string RunsOnVersionFromAUpUntilB {
            get {
                return ResourceManager.GetString("RunsOnVersionFromAUpUntilB", resourceCulture);
            }
        }
        
        public static string RunsOnVersionFromAUpUntilBInvalid {
            get {
                return ResourceManager.GetString("RunsOnVersionFromAUpUntilBInvalid", resourceCulture);
            }
        }
        
        public static string RunsOnVersionLowerThanB {
            get {
                return ResourceManager.GetString("RunsOnVersionLowerThanB", resourceCulture);
            }
        }
        
        public static string RunsOnVersionsLowerThanBInvalid {
            get {
                return ResourceManager.GetString("RunsOnVersionsLowerThanBInvalid", resourceCulture);
            }
        }
        
        public static string SamplingRate {
            get {
                return ResourceManager.GetString("SamplingRate", resourceCulture);
            }
        }
        
        public static string SamplingRateString {
            get {
                return ResourceManager.GetString("SamplingRateString", resourceCulture);
            }
        }
        
        public static string SaturationLowerThan {
            get {
                return ResourceManager.GetString("SaturationLowerThan", resourceCulture);
            }
        }
        
        public static string Save {
            get {
                return ResourceManager.GetString("Save", resourceCulture);
            }
        }
        
        public static string SaveAs {
            get {
                return ResourceManager.GetString("SaveAs", resourceCulture);
            }
        }
        
        public static string SaveAsMenuHeading {
            get {
                return ResourceManager.GetString("SaveAsMenuHeading", resourceCulture);
            }
        }
        
        public static string SaveChangesTo {
            get {
                return ResourceManager.GetString("SaveChangesTo", resourceCulture);
            }
        }
        
        public static string SaveCurrentLayout {
            get {
                return ResourceManager.GetString("SaveCurrentLayout", resourceCulture);
            }
        }
        
        public static string SaveErrorCaption {
            get {
                return ResourceManager.GetString("SaveErrorCaption", resourceCulture);
            }
        }
        
        public static string SaveLocation {
            get {
                return ResourceManager.GetString("SaveLocation", resourceCulture);
            }
        }
        
        public static string SaveLocationError {
            get {
                return ResourceManager.GetString("SaveLocationError", resourceCulture);
            }
        }
        
        public static string SaveScoringMenuHeading {
            get {
                return ResourceManager.GetString("SaveScoringMenuHeading", resourceCulture);
            }
        }
        
        public static string SaveToLocationDescription {
            get {
                return ResourceManager.GetString("SaveToLocationDescription", resourceCulture);
            }
        }
        
        public static string SaveToRecordingFolder {
            get {
                return ResourceManager.GetString("SaveToRecordingFolder", resourceCulture);
            }
        }
        
        public static string SaveWorkspaceLayoutAs {
            get {
                return ResourceManager.GetString("SaveWorkspaceLayoutAs", resourceCulture);
            }
        }
        
        public static string ScaleSignal {
            get {
                return ResourceManager.GetString("ScaleSignal", resourceCulture);
            }
        }
        
        public static string ScaleSignalGroup {
            get {
                return ResourceManager.GetString("ScaleSignalGroup", resourceCulture);
            }
        }
        
        public static string ScaleToFit {
            get {
                return ResourceManager.GetString("ScaleToFit", resourceCulture);
            }
        }
        
        public static string ScanForDevices {
            get {
                return ResourceManager.GetString("ScanForDevices", resourceCulture);
            }
        }
        
        public static string ScoreInvalidData {
            get {
                return ResourceManager.GetString("ScoreInvalidData", resourceCulture);
            }
        }
        
        public static string ScoreMarker {
            get {
                return ResourceManager.GetString("ScoreMarker", resourceCulture);
            }
        }
        
        public static string ScoreRecording {
            get {
                return ResourceManager.GetString("ScoreRecording", resourceCulture);
            }
        }
        
        public static string ScoreSleep {
            get {
                return ResourceManager.GetString("ScoreSleep", resourceCulture);
            }
        }
        
        public static string ScoringAlreadyExistsOverwriteQuestion {
            get {
                return ResourceManager.GetString("ScoringAlreadyExistsOverwriteQuestion", resourceCulture);
            }
        }
        
        public static string ScoringDeleted {
            get {
                return ResourceManager.GetString("ScoringDeleted", resourceCulture);
            }
        }
        
        public static string ScoringEvents {
            get {
                return ResourceManager.GetString("ScoringEvents", resourceCulture);
            }
        }
        
        public static string ScoringGroupSaved {
            get {
                return ResourceManager.GetString("ScoringGroupSaved", resourceCulture);
            }
        }
        
        public static string ScoringImport {
            get {
                return ResourceManager.GetString("ScoringImport", resourceCulture);
            }
        }
        
        public static string ScoringName {
            get {
                return ResourceManager.GetString("ScoringName", resourceCulture);
            }
        }
        
        public static string ScoringNameDescription {
            get {
                return ResourceManager.GetString("ScoringNameDescription", resourceCulture);
            }
        }
        
        public static string ScoringNameFormat {
            get {
                return ResourceManager.GetString("ScoringNameFormat", resourceCulture);
            }
        }
        
        public static string Scorings {
            get {
                return ResourceManager.GetString("Scorings", resourceCulture);
            }
        }
        
        public static string ScreenRecording {
            get {
                return ResourceManager.GetString("ScreenRecording", resourceCulture);
            }
        }
        
        public static string SearchFor {
            get {
                return ResourceManager.GetString("SearchFor", resourceCulture);
            }
        }
        
        public static string Searching {
            get {
                return ResourceManager.GetString("Searching", resourceCulture);
            }
        }
        
        public static string Second {
            get {
                return ResourceManager.GetString("Second", resourceCulture);
            }
        }
        
        public static string seconds {
            get {
                return ResourceManager.GetString("seconds", resourceCulture);
            }
        }
        
        public static string SecondSignal {
            get {
                return ResourceManager.GetString("SecondSignal", resourceCulture);
            }
        }
        
        public static string Security {
            get {
                return ResourceManager.GetString("Security", resourceCulture);
            }
        }
        
        public static string Select {
            get {
                return ResourceManager.GetString("Select", resourceCulture);
            }
        }
        
        public static string SelectChannels {
            get {
                return ResourceManager.GetString("SelectChannels", resourceCulture);
            }
        }
        
        public static string SelectDevice {
            get {
                return ResourceManager.GetString("SelectDevice", resourceCulture);
            }
        }
        
        public static string SelectDuration {
            get {
                return ResourceManager.GetString("SelectDuration", resourceCulture);
            }
        }
        
        public static string SelectedInputSignalDescription {
            get {
                return ResourceManager.GetString("SelectedInputSignalDescription", resourceCulture);
            }
        }
        
        public static string SelectEpoch0 {
            get {
                return ResourceManager.GetString("SelectEpoch0", resourceCulture);
            }
        }
        
        public static string SelectFile {
            get {
                return ResourceManager.GetString("SelectFile", resourceCulture);
            }
        }
        
        public static string SelectFolder {
            get {
                return ResourceManager.GetString("SelectFolder", resourceCulture);
            }
        }
        
        public static string SelectFolderToScanForVideoFiles {
            get {
                return ResourceManager.GetString("SelectFolderToScanForVideoFiles", resourceCulture);
            }
        }
        
        public static string SelectInputSignalCaption {
            get {
                return ResourceManager.GetString("SelectInputSignalCaption", resourceCulture);
            }
        }
        
        public static string SelectInputSignalTitle {
            get {
                return ResourceManager.GetString("SelectInputSignalTitle", resourceCulture);
            }
        }
        
        public static string SelectionTitle {
            get {
                return ResourceManager.GetString("SelectionTitle", resourceCulture);
            }
        }
        
        public static string SelectOutputDirectory {
            get {
                return ResourceManager.GetString("SelectOutputDirectory", resourceCulture);
            }
        }
        
        public static string SelectOutputFile {
            get {
                return ResourceManager.GetString("SelectOutputFile", resourceCulture);
            }
        }
        
        public static string SelectRecordingTemplate {
            get {
                return ResourceManager.GetString("SelectRecordingTemplate", resourceCulture);
            }
        }
        
        public static string SelectRecordingToPlayBack {
            get {
                return ResourceManager.GetString("SelectRecordingToPlayBack", resourceCulture);
            }
        }
        
        public static string SelectScoringFileToImport {
            get {
                return ResourceManager.GetString("SelectScoringFileToImport", resourceCulture);
            }
        }
        
        public static string SelectValue {
            get {
                return ResourceManager.GetString("SelectValue", resourceCulture);
            }
        }
        
        public static string SensorOff {
            get {
                return ResourceManager.GetString("SensorOff", resourceCulture);
            }
        }
        
        public static string Sensors {
            get {
                return ResourceManager.GetString("Sensors", resourceCulture);
            }
        }
        
        public static string SenTecSDMDescription {
            get {
                return ResourceManager.GetString("SenTecSDMDescription", resourceCulture);
            }
        }
        
        public static string SentecSDMName {
            get {
                return ResourceManager.GetString("SentecSDMName", resourceCulture);
            }
        }
        
        public static string SenTecSDMOnlineDescription {
            get {
                return ResourceManager.GetString("SenTecSDMOnlineDescription", resourceCulture);
            }
        }
        
        public static string SentecSDMOnlineName {
            get {
                return ResourceManager.GetString("SentecSDMOnlineName", resourceCulture);
            }
        }
        
        public static string SeperatorValuesWithSemiColon {
            get {
                return ResourceManager.GetString("SeperatorValuesWithSemiColon", resourceCulture);
            }
        }
        
        public static string SerialDevices {
            get {
                return ResourceManager.GetString("SerialDevices", resourceCulture);
            }
        }
        
        public static string Services {
            get {
                return ResourceManager.GetString("Services", resourceCulture);
            }
        }
        
        public static string Session {
            get {
                return ResourceManager.GetString("Session", resourceCulture);
            }
        }
        
        public static string Sessions {
            get {
                return ResourceManager.GetString("Sessions", resourceCulture);
            }
        }
        
        public static string SetAsSignalTemplate {
            get {
                return ResourceManager.GetString("SetAsSignalTemplate", resourceCulture);
            }
        }
        
        public static string SetPressure {
            get {
                return ResourceManager.GetString("SetPressure", resourceCulture);
            }
        }
        
        public static string Settings {
            get {
                return ResourceManager.GetString("Settings", resourceCulture);
            }
        }
        
        public static string SettingsLocation {
            get {
                return ResourceManager.GetString("SettingsLocation", resourceCulture);
            }
        }
        
        public static string SettingsRestoreFailure {
            get {
                return ResourceManager.GetString("SettingsRestoreFailure", resourceCulture);
            }
        }
        
        public static string Severe {
            get {
                return ResourceManager.GetString("Severe", resourceCulture);
            }
        }
        
        public static string SharedLocationCantBeDeleted {
            get {
                return ResourceManager.GetString("SharedLocationCantBeDeleted", resourceCulture);
            }
        }
        
        public static string SheertProperties {
            get {
                return ResourceManager.GetString("SheertProperties", resourceCulture);
            }
        }
        
        public static string Sheet_Layouts {
            get {
                return ResourceManager.GetString("Sheet_Layouts", resourceCulture);
            }
        }
        
        public static string SheetBookmarks {
            get {
                return ResourceManager.GetString("SheetBookmarks", resourceCulture);
            }
        }
        
        public static string SheetName {
            get {
                return ResourceManager.GetString("SheetName", resourceCulture);
            }
        }
        
        public static string SheetProperties {
            get {
                return ResourceManager.GetString("SheetProperties", resourceCulture);
            }
        }
        
        public static string Sheets {
            get {
                return ResourceManager.GetString("Sheets", resourceCulture);
            }
        }
        
        public static string ShiftSignal {
            get {
                return ResourceManager.GetString("ShiftSignal", resourceCulture);
            }
        }
        
        public static string Shortest {
            get {
                return ResourceManager.GetString("Shortest", resourceCulture);
            }
        }
        
        public static string ShowA1DeviceManual {
            get {
                return ResourceManager.GetString("ShowA1DeviceManual", resourceCulture);
            }
        }
    }
}
