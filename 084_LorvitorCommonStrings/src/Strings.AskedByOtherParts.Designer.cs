// The names that other parts ask of Lorvitor.CommonStrings.Strings and the part lacked, in the generated style
// of the files beside it; their texts are in Strings.resx.
namespace Lorvitor.CommonStrings {
    
    public partial class Strings {
        
        public static string ARSpectrum {
            get {
                return ResourceManager.GetString("ARSpectrum", resourceCulture);
            }
        }
        
        public static string Analysis_LimbMovements_PeriodicLimbMovement {
            get {
                return ResourceManager.GetString("Analysis_LimbMovements_PeriodicLimbMovement", resourceCulture);
            }
        }
        
        public static string AnyToOnset {
            get {
                return ResourceManager.GetString("AnyToOnset", resourceCulture);
            }
        }
        
        public static string AnyToOnsetDescription {
            get {
                return ResourceManager.GetString("AnyToOnsetDescription", resourceCulture);
            }
        }
        
        public static string AreYouSureYouWantToDeleteLocation {
            get {
                return ResourceManager.GetString("AreYouSureYouWantToDeleteLocation", resourceCulture);
            }
        }
        
        public static string AreYouSureYouWantToDeleteRecordings {
            get {
                return ResourceManager.GetString("AreYouSureYouWantToDeleteRecordings", resourceCulture);
            }
        }
        
        public static string AreYouSureYouWantToDeleteTheFolder {
            get {
                return ResourceManager.GetString("AreYouSureYouWantToDeleteTheFolder", resourceCulture);
            }
        }
        
        public static string AreYouSureYouWantToDeleteThisParameter {
            get {
                return ResourceManager.GetString("AreYouSureYouWantToDeleteThisParameter", resourceCulture);
            }
        }
        
        public static string AreYouSureYouWantToMoveToThisnLocations {
            get {
                return ResourceManager.GetString("AreYouSureYouWantToMoveToThisnLocations", resourceCulture);
            }
        }
        
        public static string ArousalDetector {
            get {
                return ResourceManager.GetString("ArousalDetector", resourceCulture);
            }
        }
        
        public static string ArousalToSpontaneous {
            get {
                return ResourceManager.GetString("ArousalToSpontaneous", resourceCulture);
            }
        }
        
        public static string ArousalTool {
            get {
                return ResourceManager.GetString("ArousalTool", resourceCulture);
            }
        }
        
        public static string ArousalToolDescriptionText {
            get {
                return ResourceManager.GetString("ArousalToolDescriptionText", resourceCulture);
            }
        }
        
        public static string Arousals {
            get {
                return ResourceManager.GetString("Arousals", resourceCulture);
            }
        }
        
        public static string Arrange {
            get {
                return ResourceManager.GetString("Arrange", resourceCulture);
            }
        }
        
        public static string ArrangeSignals {
            get {
                return ResourceManager.GetString("ArrangeSignals", resourceCulture);
            }
        }
        
        public static string AsLoaded {
            get {
                return ResourceManager.GetString("AsLoaded", resourceCulture);
            }
        }
        
        public static string AsOnDevice {
            get {
                return ResourceManager.GetString("AsOnDevice", resourceCulture);
            }
        }
        
        public static string AssosicatedWith {
            get {
                return ResourceManager.GetString("AssosicatedWith", resourceCulture);
            }
        }
        
        public static string AtTimeForDuration {
            get {
                return ResourceManager.GetString("AtTimeForDuration", resourceCulture);
            }
        }
        
        public static string Attachments {
            get {
                return ResourceManager.GetString("Attachments", resourceCulture);
            }
        }
        
        public static string AudioAndVideoHighQuality {
            get {
                return ResourceManager.GetString("AudioAndVideoHighQuality", resourceCulture);
            }
        }
        
        public static string AudioAndVideoLowQuality {
            get {
                return ResourceManager.GetString("AudioAndVideoLowQuality", resourceCulture);
            }
        }
        
        public static string AudioChannelNumber {
            get {
                return ResourceManager.GetString("AudioChannelNumber", resourceCulture);
            }
        }
        
        public static string AudioSpectrum {
            get {
                return ResourceManager.GetString("AudioSpectrum", resourceCulture);
            }
        }
        
        public static string AuditClearedScoring {
            get {
                return ResourceManager.GetString("AuditClearedScoring", resourceCulture);
            }
        }
        
        public static string AuditCreatedScoring {
            get {
                return ResourceManager.GetString("AuditCreatedScoring", resourceCulture);
            }
        }
        
        public static string AuditDeletedScoring {
            get {
                return ResourceManager.GetString("AuditDeletedScoring", resourceCulture);
            }
        }
        
        public static string AuditRecordingOpened {
            get {
                return ResourceManager.GetString("AuditRecordingOpened", resourceCulture);
            }
        }
        
        public static string AuditSavedScoring {
            get {
                return ResourceManager.GetString("AuditSavedScoring", resourceCulture);
            }
        }
        
        public static string AuditSavedScoringAs {
            get {
                return ResourceManager.GetString("AuditSavedScoringAs", resourceCulture);
            }
        }
        
        public static string AutoArrange {
            get {
                return ResourceManager.GetString("AutoArrange", resourceCulture);
            }
        }
        
        public static string AutoArrangeSignals {
            get {
                return ResourceManager.GetString("AutoArrangeSignals", resourceCulture);
            }
        }
        
        public static string AutoSave {
            get {
                return ResourceManager.GetString("AutoSave", resourceCulture);
            }
        }
        
        public static string AutoSaveRangeInterval {
            get {
                return ResourceManager.GetString("AutoSaveRangeInterval", resourceCulture);
            }
        }
        
        public static string AutoScaleReset {
            get {
                return ResourceManager.GetString("AutoScaleReset", resourceCulture);
            }
        }
        
        public static string AverageDB {
            get {
                return ResourceManager.GetString("AverageDB", resourceCulture);
            }
        }
        
        public static string AverageDBExplained {
            get {
                return ResourceManager.GetString("AverageDBExplained", resourceCulture);
            }
        }
        
        public static string Average_CO2_value {
            get {
                return ResourceManager.GetString("Average_CO2_value", resourceCulture);
            }
        }
        
        public static string AxisFormatterName {
            get {
                return ResourceManager.GetString("AxisFormatterName", resourceCulture);
            }
        }
        
        public static string Axis_High {
            get {
                return ResourceManager.GetString("Axis_High", resourceCulture);
            }
        }
        
        public static string Axis_Low {
            get {
                return ResourceManager.GetString("Axis_Low", resourceCulture);
            }
        }
        
        public static string BDA {
            get {
                return ResourceManager.GetString("BDA", resourceCulture);
            }
        }
        
        public static string BMI {
            get {
                return ResourceManager.GetString("BMI", resourceCulture);
            }
        }
        
        public static string BTAddressAcquiredFor {
            get {
                return ResourceManager.GetString("BTAddressAcquiredFor", resourceCulture);
            }
        }
        
        public static string Basic__license {
            get {
                return ResourceManager.GetString("Basic__license", resourceCulture);
            }
        }
        
        public static string BatteryLow {
            get {
                return ResourceManager.GetString("BatteryLow", resourceCulture);
            }
        }
        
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
        
        public static string BioCalibration_FailedToInitializeSettings {
            get {
                return ResourceManager.GetString("BioCalibration_FailedToInitializeSettings", resourceCulture);
            }
        }
        
        public static string Bit_rate_ {
            get {
                return ResourceManager.GetString("Bit_rate_", resourceCulture);
            }
        }
        
        public static string Bluetooth {
            get {
                return ResourceManager.GetString("Bluetooth", resourceCulture);
            }
        }
        
        public static string BodySleepDetectorName {
            get {
                return ResourceManager.GetString("BodySleepDetectorName", resourceCulture);
            }
        }
        
        public static string BodySleepNotAvailable {
            get {
                return ResourceManager.GetString("BodySleepNotAvailable", resourceCulture);
            }
        }
        
        public static string BodySleepNotAvailableTitle {
            get {
                return ResourceManager.GetString("BodySleepNotAvailableTitle", resourceCulture);
            }
        }
        
        public static string BoldWeightName {
            get {
                return ResourceManager.GetString("BoldWeightName", resourceCulture);
            }
        }
        
        public static string Bookmarks {
            get {
                return ResourceManager.GetString("Bookmarks", resourceCulture);
            }
        }
        
        public static string BothAbbreviation {
            get {
                return ResourceManager.GetString("BothAbbreviation", resourceCulture);
            }
        }
        
        public static string Bpm {
            get {
                return ResourceManager.GetString("Bpm", resourceCulture);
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
        
        public static string BradycardiaName {
            get {
                return ResourceManager.GetString("BradycardiaName", resourceCulture);
            }
        }
        
        public static string BrarovanWorkspace {
            get {
                return ResourceManager.GetString("BrarovanWorkspace", resourceCulture);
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
        
        public static string Bruxism_Name {
            get {
                return ResourceManager.GetString("Bruxism_Name", resourceCulture);
            }
        }
        
        public static string Bruxism_TeethGrinding {
            get {
                return ResourceManager.GetString("Bruxism_TeethGrinding", resourceCulture);
            }
        }
        
        public static string BufferSize {
            get {
                return ResourceManager.GetString("BufferSize", resourceCulture);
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
        
        public static string C1Description {
            get {
                return ResourceManager.GetString("C1Description", resourceCulture);
            }
        }
        
        public static string C1FirmwareUpgradeAvailable {
            get {
                return ResourceManager.GetString("C1FirmwareUpgradeAvailable", resourceCulture);
            }
        }
        
        public static string C1FirmwareUpgradeDefinition {
            get {
                return ResourceManager.GetString("C1FirmwareUpgradeDefinition", resourceCulture);
            }
        }
        
        public static string C1FirmwareUpgradeNeeded {
            get {
                return ResourceManager.GetString("C1FirmwareUpgradeNeeded", resourceCulture);
            }
        }
        
        public static string C1GeneralChannel {
            get {
                return ResourceManager.GetString("C1GeneralChannel", resourceCulture);
            }
        }
        
        public static string C1SerialPort {
            get {
                return ResourceManager.GetString("C1SerialPort", resourceCulture);
            }
        }
        
        public static string C1SuccessfullyReset {
            get {
                return ResourceManager.GetString("C1SuccessfullyReset", resourceCulture);
            }
        }
        
        public static string CA {
            get {
                return ResourceManager.GetString("CA", resourceCulture);
            }
        }
        
        public static string CAI {
            get {
                return ResourceManager.GetString("CAI", resourceCulture);
            }
        }
        
        public static string CPAP {
            get {
                return ResourceManager.GetString("CPAP", resourceCulture);
            }
        }
        
        public static string CalibratedRIPFlow {
            get {
                return ResourceManager.GetString("CalibratedRIPFlow", resourceCulture);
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
        
        public static string Cancel {
            get {
                return ResourceManager.GetString("Cancel", resourceCulture);
            }
        }
        
        public static string CancelRecording {
            get {
                return ResourceManager.GetString("CancelRecording", resourceCulture);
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
        
        public static string CardiaDescription {
            get {
                return ResourceManager.GetString("CardiaDescription", resourceCulture);
            }
        }
        
        public static string CategoryCardiology {
            get {
                return ResourceManager.GetString("CategoryCardiology", resourceCulture);
            }
        }
        
        public static string CategoryCustom {
            get {
                return ResourceManager.GetString("CategoryCustom", resourceCulture);
            }
        }
        
        public static string CategoryPTT {
            get {
                return ResourceManager.GetString("CategoryPTT", resourceCulture);
            }
        }
        
        public static string CategoryPeriodicBreathing {
            get {
                return ResourceManager.GetString("CategoryPeriodicBreathing", resourceCulture);
            }
        }
        
        public static string CategorySleep {
            get {
                return ResourceManager.GetString("CategorySleep", resourceCulture);
            }
        }
        
        public static string Category_MsltMwt {
            get {
                return ResourceManager.GetString("Category_MsltMwt", resourceCulture);
            }
        }
        
        public static string CenterSignals {
            get {
                return ResourceManager.GetString("CenterSignals", resourceCulture);
            }
        }
        
        public static string Centimeter {
            get {
                return ResourceManager.GetString("Centimeter", resourceCulture);
            }
        }
        
        public static string ChangeARSpectrumProperties {
            get {
                return ResourceManager.GetString("ChangeARSpectrumProperties", resourceCulture);
            }
        }
        
        public static string ChangeHypnodensityProperties {
            get {
                return ResourceManager.GetString("ChangeHypnodensityProperties", resourceCulture);
            }
        }
        
        public static string ChangeHypnogramProperties {
            get {
                return ResourceManager.GetString("ChangeHypnogramProperties", resourceCulture);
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
        
        public static string ChangeSleepTypesProperties {
            get {
                return ResourceManager.GetString("ChangeSleepTypesProperties", resourceCulture);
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
        
        public static string ChannelNumber {
            get {
                return ResourceManager.GetString("ChannelNumber", resourceCulture);
            }
        }
        
        public static string Channel_ {
            get {
                return ResourceManager.GetString("Channel_", resourceCulture);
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
        
        public static string CircularStatInputBufferSizeExceptions {
            get {
                return ResourceManager.GetString("CircularStatInputBufferSizeExceptions", resourceCulture);
            }
        }
        
        public static string City {
            get {
                return ResourceManager.GetString("City", resourceCulture);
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
        
        public static string ClickToEditTags {
            get {
                return ResourceManager.GetString("ClickToEditTags", resourceCulture);
            }
        }
        
        public static string ClickToShowVideo {
            get {
                return ResourceManager.GetString("ClickToShowVideo", resourceCulture);
            }
        }
        
        public static string ClinicalAdminDalbevikSettings {
            get {
                return ResourceManager.GetString("ClinicalAdminDalbevikSettings", resourceCulture);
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
        
        public static string CloseRecordingOpeningAgain {
            get {
                return ResourceManager.GetString("CloseRecordingOpeningAgain", resourceCulture);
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
        
        public static string ClosingRecordingWhileAnalysisRunning {
            get {
                return ResourceManager.GetString("ClosingRecordingWhileAnalysisRunning", resourceCulture);
            }
        }
        
        public static string CloudSettingsFailedToGetSettings {
            get {
                return ResourceManager.GetString("CloudSettingsFailedToGetSettings", resourceCulture);
            }
        }
        
        public static string CloudSettingsFailedToSaveSettings {
            get {
                return ResourceManager.GetString("CloudSettingsFailedToSaveSettings", resourceCulture);
            }
        }
        
        public static string CloudUserClearedScoring {
            get {
                return ResourceManager.GetString("CloudUserClearedScoring", resourceCulture);
            }
        }
        
        public static string CloudUserJoinedScoring {
            get {
                return ResourceManager.GetString("CloudUserJoinedScoring", resourceCulture);
            }
        }
        
        public static string ColorCodedAHI {
            get {
                return ResourceManager.GetString("ColorCodedAHI", resourceCulture);
            }
        }
        
        public static string ColorCodedAHI4Percent {
            get {
                return ResourceManager.GetString("ColorCodedAHI4Percent", resourceCulture);
            }
        }
        
        public static string ColorCodedODI {
            get {
                return ResourceManager.GetString("ColorCodedODI", resourceCulture);
            }
        }
        
        public static string ColorCodedPLMSIndex {
            get {
                return ResourceManager.GetString("ColorCodedPLMSIndex", resourceCulture);
            }
        }
        
        public static string ColorCodedSnoringLabelIndex {
            get {
                return ResourceManager.GetString("ColorCodedSnoringLabelIndex", resourceCulture);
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
        
        public static string CompanyInformation {
            get {
                return ResourceManager.GetString("CompanyInformation", resourceCulture);
            }
        }
        
        public static string Compression_ {
            get {
                return ResourceManager.GetString("Compression_", resourceCulture);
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
        
        public static string ConfigDirectory {
            get {
                return ResourceManager.GetString("ConfigDirectory", resourceCulture);
            }
        }
        
        public static string ConfirmDeviceFormatQuestion {
            get {
                return ResourceManager.GetString("ConfirmDeviceFormatQuestion", resourceCulture);
            }
        }
        
        public static string Confirmation {
            get {
                return ResourceManager.GetString("Confirmation", resourceCulture);
            }
        }
        
        public static string ConnectingToDevice {
            get {
                return ResourceManager.GetString("ConnectingToDevice", resourceCulture);
            }
        }
        
        public static string ConnectionErrorSaving {
            get {
                return ResourceManager.GetString("ConnectionErrorSaving", resourceCulture);
            }
        }
        
        public static string ConnectionLost {
            get {
                return ResourceManager.GetString("ConnectionLost", resourceCulture);
            }
        }
        
        public static string ConnectionRestored {
            get {
                return ResourceManager.GetString("ConnectionRestored", resourceCulture);
            }
        }
        
        public static string Constant_bit_rate {
            get {
                return ResourceManager.GetString("Constant_bit_rate", resourceCulture);
            }
        }
        
        public static string ContinueRecording {
            get {
                return ResourceManager.GetString("ContinueRecording", resourceCulture);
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
        
        public static string CopySheetAsImage {
            get {
                return ResourceManager.GetString("CopySheetAsImage", resourceCulture);
            }
        }
        
        public static string CorruptWorkspace {
            get {
                return ResourceManager.GetString("CorruptWorkspace", resourceCulture);
            }
        }
        
        public static string CouldNotConnectToDevice {
            get {
                return ResourceManager.GetString("CouldNotConnectToDevice", resourceCulture);
            }
        }
        
        public static string CouldNotImportScorings {
            get {
                return ResourceManager.GetString("CouldNotImportScorings", resourceCulture);
            }
        }
        
        public static string CouldNotRemoveDetectorResults {
            get {
                return ResourceManager.GetString("CouldNotRemoveDetectorResults", resourceCulture);
            }
        }
        
        public static string CouldNotRemoveDetectorResultsCaption {
            get {
                return ResourceManager.GetString("CouldNotRemoveDetectorResultsCaption", resourceCulture);
            }
        }
        
        public static string CreateTemplate {
            get {
                return ResourceManager.GetString("CreateTemplate", resourceCulture);
            }
        }
        
        public static string CredentialsNotValidTryAgain {
            get {
                return ResourceManager.GetString("CredentialsNotValidTryAgain", resourceCulture);
            }
        }
        
        public static string CumulativePapPressure {
            get {
                return ResourceManager.GetString("CumulativePapPressure", resourceCulture);
            }
        }
        
        public static string CumulativeTimeArrayArgumentName {
            get {
                return ResourceManager.GetString("CumulativeTimeArrayArgumentName", resourceCulture);
            }
        }
        
        public static string CurrentDateNotValid {
            get {
                return ResourceManager.GetString("CurrentDateNotValid", resourceCulture);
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
        
        public static string CustomLicenseDescription {
            get {
                return ResourceManager.GetString("CustomLicenseDescription", resourceCulture);
            }
        }
        
        public static string CustomLicenseLabel {
            get {
                return ResourceManager.GetString("CustomLicenseLabel", resourceCulture);
            }
        }
        
        public static string CyclesPerSecond {
            get {
                return ResourceManager.GetString("CyclesPerSecond", resourceCulture);
            }
        }
        
        public static string DC {
            get {
                return ResourceManager.GetString("DC", resourceCulture);
            }
        }
        
        public static string DCChannelsLicensed {
            get {
                return ResourceManager.GetString("DCChannelsLicensed", resourceCulture);
            }
        }
        
        public static string DCChannelsNotLicensed {
            get {
                return ResourceManager.GetString("DCChannelsNotLicensed", resourceCulture);
            }
        }
        
        public static string DCLicensed {
            get {
                return ResourceManager.GetString("DCLicensed", resourceCulture);
            }
        }
        
        public static string Dark {
            get {
                return ResourceManager.GetString("Dark", resourceCulture);
            }
        }
        
        public static string DataExchange {
            get {
                return ResourceManager.GetString("DataExchange", resourceCulture);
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
        
        public static string Day {
            get {
                return ResourceManager.GetString("Day", resourceCulture);
            }
        }
        
        public static string Day_1d__of__2_2t {
            get {
                return ResourceManager.GetString("Day_1d__of__2_2t", resourceCulture);
            }
        }
        
        public static string Default {
            get {
                return ResourceManager.GetString("Default", resourceCulture);
            }
        }
        
        public static string DefaultChannelNumber {
            get {
                return ResourceManager.GetString("DefaultChannelNumber", resourceCulture);
            }
        }
        
        public static string DefaultEpochDuration {
            get {
                return ResourceManager.GetString("DefaultEpochDuration", resourceCulture);
            }
        }
        
        public static string DefaultRecordingsLocation {
            get {
                return ResourceManager.GetString("DefaultRecordingsLocation", resourceCulture);
            }
        }
        
        public static string DefaultSettingsReadError {
            get {
                return ResourceManager.GetString("DefaultSettingsReadError", resourceCulture);
            }
        }
        
        public static string DefaultValue {
            get {
                return ResourceManager.GetString("DefaultValue", resourceCulture);
            }
        }
        
        public static string Default_Duration {
            get {
                return ResourceManager.GetString("Default_Duration", resourceCulture);
            }
        }
        
        public static string DeletaAllIntersectingSleepMarkersDescription {
            get {
                return ResourceManager.GetString("DeletaAllIntersectingSleepMarkersDescription", resourceCulture);
            }
        }
        
        public static string Delete {
            get {
                return ResourceManager.GetString("Delete", resourceCulture);
            }
        }
        
        public static string DeleteActiveScoring {
            get {
                return ResourceManager.GetString("DeleteActiveScoring", resourceCulture);
            }
        }
        
        public static string DeleteCurrentLayout {
            get {
                return ResourceManager.GetString("DeleteCurrentLayout", resourceCulture);
            }
        }
        
        public static string DeleteDeviceProfile {
            get {
                return ResourceManager.GetString("DeleteDeviceProfile", resourceCulture);
            }
        }
        
        public static string DeleteDeviceProfileQuestion {
            get {
                return ResourceManager.GetString("DeleteDeviceProfileQuestion", resourceCulture);
            }
        }
        
        public static string DeleteField {
            get {
                return ResourceManager.GetString("DeleteField", resourceCulture);
            }
        }
        
        public static string DeleteFolder {
            get {
                return ResourceManager.GetString("DeleteFolder", resourceCulture);
            }
        }
        
        public static string DeleteIntersectingMarkersOnSignalDescription {
            get {
                return ResourceManager.GetString("DeleteIntersectingMarkersOnSignalDescription", resourceCulture);
            }
        }
        
        public static string DeleteLocationQuestion {
            get {
                return ResourceManager.GetString("DeleteLocationQuestion", resourceCulture);
            }
        }
        
        public static string DeleteMarkersCaption {
            get {
                return ResourceManager.GetString("DeleteMarkersCaption", resourceCulture);
            }
        }
        
        public static string DeleteNoneSleepMarkersDescription {
            get {
                return ResourceManager.GetString("DeleteNoneSleepMarkersDescription", resourceCulture);
            }
        }
        
        public static string DeleteNote {
            get {
                return ResourceManager.GetString("DeleteNote", resourceCulture);
            }
        }
        
        public static string DeletePeriod {
            get {
                return ResourceManager.GetString("DeletePeriod", resourceCulture);
            }
        }
        
        public static string DeleteRecordingType {
            get {
                return ResourceManager.GetString("DeleteRecordingType", resourceCulture);
            }
        }
        
        public static string DeleteRecordingTypeQuestion {
            get {
                return ResourceManager.GetString("DeleteRecordingTypeQuestion", resourceCulture);
            }
        }
        
        public static string DeleteRecordingsQuestion {
            get {
                return ResourceManager.GetString("DeleteRecordingsQuestion", resourceCulture);
            }
        }
        
        public static string DeleteRoom {
            get {
                return ResourceManager.GetString("DeleteRoom", resourceCulture);
            }
        }
        
        public static string DeleteRoomQuestion {
            get {
                return ResourceManager.GetString("DeleteRoomQuestion", resourceCulture);
            }
        }
        
        public static string DeleteSelectedTechnicianNote {
            get {
                return ResourceManager.GetString("DeleteSelectedTechnicianNote", resourceCulture);
            }
        }
        
        public static string DeleteSensor {
            get {
                return ResourceManager.GetString("DeleteSensor", resourceCulture);
            }
        }
        
        public static string DeleteSensorQuestion {
            get {
                return ResourceManager.GetString("DeleteSensorQuestion", resourceCulture);
            }
        }
        
        public static string DeleteTemplate {
            get {
                return ResourceManager.GetString("DeleteTemplate", resourceCulture);
            }
        }
        
        public static string DeleteTemplateCaption {
            get {
                return ResourceManager.GetString("DeleteTemplateCaption", resourceCulture);
            }
        }
        
        public static string Delete_Sheet {
            get {
                return ResourceManager.GetString("Delete_Sheet", resourceCulture);
            }
        }
        
        public static string DerivedFailure {
            get {
                return ResourceManager.GetString("DerivedFailure", resourceCulture);
            }
        }
        
        public static string DerivedInputSignal {
            get {
                return ResourceManager.GetString("DerivedInputSignal", resourceCulture);
            }
        }
        
        public static string DerivedInputSignalDescription {
            get {
                return ResourceManager.GetString("DerivedInputSignalDescription", resourceCulture);
            }
        }
        
        public static string DerivedSignalFailure {
            get {
                return ResourceManager.GetString("DerivedSignalFailure", resourceCulture);
            }
        }
        
        public static string DerivedSignals {
            get {
                return ResourceManager.GetString("DerivedSignals", resourceCulture);
            }
        }
        
        public static string DerivedType {
            get {
                return ResourceManager.GetString("DerivedType", resourceCulture);
            }
        }
        
        public static string DerivedTypeDescription {
            get {
                return ResourceManager.GetString("DerivedTypeDescription", resourceCulture);
            }
        }
        
        public static string Desat {
            get {
                return ResourceManager.GetString("Desat", resourceCulture);
            }
        }
        
        public static string DesatCount {
            get {
                return ResourceManager.GetString("DesatCount", resourceCulture);
            }
        }
        
        public static string DesatDescription {
            get {
                return ResourceManager.GetString("DesatDescription", resourceCulture);
            }
        }
        
        public static string Desaturation {
            get {
                return ResourceManager.GetString("Desaturation", resourceCulture);
            }
        }
        
        public static string DesaturationDetectorDescription {
            get {
                return ResourceManager.GetString("DesaturationDetectorDescription", resourceCulture);
            }
        }
        
        public static string DescreaseScale {
            get {
                return ResourceManager.GetString("DescreaseScale", resourceCulture);
            }
        }
        
        public static string Description {
            get {
                return ResourceManager.GetString("Description", resourceCulture);
            }
        }
        
        public static string Description_AverageSleepLatencyOfAllNaps {
            get {
                return ResourceManager.GetString("Description_AverageSleepLatencyOfAllNaps", resourceCulture);
            }
        }
        
        public static string Description_MSLT_AverageSleepLatencyOfAllNaps {
            get {
                return ResourceManager.GetString("Description_MSLT_AverageSleepLatencyOfAllNaps", resourceCulture);
            }
        }
        
        public static string Description_MSLT_Nap1_SleepLatency {
            get {
                return ResourceManager.GetString("Description_MSLT_Nap1_SleepLatency", resourceCulture);
            }
        }
        
        public static string Description_MSLT_Nap2_SleepLatency {
            get {
                return ResourceManager.GetString("Description_MSLT_Nap2_SleepLatency", resourceCulture);
            }
        }
        
        public static string Description_MSLT_Nap3_SleepLatency {
            get {
                return ResourceManager.GetString("Description_MSLT_Nap3_SleepLatency", resourceCulture);
            }
        }
        
        public static string Description_MSLT_Nap4_SleepLatency {
            get {
                return ResourceManager.GetString("Description_MSLT_Nap4_SleepLatency", resourceCulture);
            }
        }
        
        public static string Description_MSLT_Nap5_SleepLatency {
            get {
                return ResourceManager.GetString("Description_MSLT_Nap5_SleepLatency", resourceCulture);
            }
        }
        
        public static string Description_MWT_AverageSleepLatencyOfAllNaps {
            get {
                return ResourceManager.GetString("Description_MWT_AverageSleepLatencyOfAllNaps", resourceCulture);
            }
        }
        
        public static string Description_MWT_Nap1_SleepLatency {
            get {
                return ResourceManager.GetString("Description_MWT_Nap1_SleepLatency", resourceCulture);
            }
        }
        
        public static string Description_MWT_Nap2_SleepLatency {
            get {
                return ResourceManager.GetString("Description_MWT_Nap2_SleepLatency", resourceCulture);
            }
        }
        
        public static string Description_MWT_Nap3_SleepLatency {
            get {
                return ResourceManager.GetString("Description_MWT_Nap3_SleepLatency", resourceCulture);
            }
        }
        
        public static string Description_MWT_Nap4_SleepLatency {
            get {
                return ResourceManager.GetString("Description_MWT_Nap4_SleepLatency", resourceCulture);
            }
        }
        
        public static string Description_NumberOfNapsWithStageRemSleep {
            get {
                return ResourceManager.GetString("Description_NumberOfNapsWithStageRemSleep", resourceCulture);
            }
        }
        
        public static string Description_NumberOfSleepOnsetRNaps {
            get {
                return ResourceManager.GetString("Description_NumberOfSleepOnsetRNaps", resourceCulture);
            }
        }
        
        public static string Desktop {
            get {
                return ResourceManager.GetString("Desktop", resourceCulture);
            }
        }
        
        public static string DetectorApneaHypopnea {
            get {
                return ResourceManager.GetString("DetectorApneaHypopnea", resourceCulture);
            }
        }
        
        public static string Device {
            get {
                return ResourceManager.GetString("Device", resourceCulture);
            }
        }
        
        public static string DeviceAlreadyExists {
            get {
                return ResourceManager.GetString("DeviceAlreadyExists", resourceCulture);
            }
        }
        
        public static string DeviceAlreadyInRoom {
            get {
                return ResourceManager.GetString("DeviceAlreadyInRoom", resourceCulture);
            }
        }
        
        public static string DeviceAlreadyInRoomQuestion {
            get {
                return ResourceManager.GetString("DeviceAlreadyInRoomQuestion", resourceCulture);
            }
        }
        
        public static string DeviceCanNotBeConfiguredBecauseOfWrongDate {
            get {
                return ResourceManager.GetString("DeviceCanNotBeConfiguredBecauseOfWrongDate", resourceCulture);
            }
        }
        
        public static string DeviceCannotConnectToAnotherDevice {
            get {
                return ResourceManager.GetString("DeviceCannotConnectToAnotherDevice", resourceCulture);
            }
        }
        
        public static string DeviceChannel_Label_AdcChannel {
            get {
                return ResourceManager.GetString("DeviceChannel_Label_AdcChannel", resourceCulture);
            }
        }
        
        public static string DeviceChannel_Name_AdcChannel {
            get {
                return ResourceManager.GetString("DeviceChannel_Name_AdcChannel", resourceCulture);
            }
        }
        
        public static string DeviceChannel_Type_AdcChannel {
            get {
                return ResourceManager.GetString("DeviceChannel_Type_AdcChannel", resourceCulture);
            }
        }
        
        public static string DeviceChannel_Unit_AdcChannel {
            get {
                return ResourceManager.GetString("DeviceChannel_Unit_AdcChannel", resourceCulture);
            }
        }
        
        public static string DeviceConfigureFailed {
            get {
                return ResourceManager.GetString("DeviceConfigureFailed", resourceCulture);
            }
        }
        
        public static string DeviceConfigured {
            get {
                return ResourceManager.GetString("DeviceConfigured", resourceCulture);
            }
        }
        
        public static string DeviceConnected {
            get {
                return ResourceManager.GetString("DeviceConnected", resourceCulture);
            }
        }
        
        public static string DeviceConnectedToAnotherMessage {
            get {
                return ResourceManager.GetString("DeviceConnectedToAnotherMessage", resourceCulture);
            }
        }
        
        public static string DeviceCurrent {
            get {
                return ResourceManager.GetString("DeviceCurrent", resourceCulture);
            }
        }
        
        public static string DeviceDisconnected {
            get {
                return ResourceManager.GetString("DeviceDisconnected", resourceCulture);
            }
        }
        
        public static string DeviceFirmwareWillBeUpgraded {
            get {
                return ResourceManager.GetString("DeviceFirmwareWillBeUpgraded", resourceCulture);
            }
        }
        
        public static string DeviceID {
            get {
                return ResourceManager.GetString("DeviceID", resourceCulture);
            }
        }
        
        public static string DeviceIsCorrupted {
            get {
                return ResourceManager.GetString("DeviceIsCorrupted", resourceCulture);
            }
        }
        
        public static string DeviceListenerErrorList {
            get {
                return ResourceManager.GetString("DeviceListenerErrorList", resourceCulture);
            }
        }
        
        public static string DeviceLog {
            get {
                return ResourceManager.GetString("DeviceLog", resourceCulture);
            }
        }
        
        public static string DeviceManuals {
            get {
                return ResourceManager.GetString("DeviceManuals", resourceCulture);
            }
        }
        
        public static string DeviceName {
            get {
                return ResourceManager.GetString("DeviceName", resourceCulture);
            }
        }
        
        public static string DeviceNeedsFormattingMessage {
            get {
                return ResourceManager.GetString("DeviceNeedsFormattingMessage", resourceCulture);
            }
        }
        
        public static string DeviceNeedsFormattingTitle {
            get {
                return ResourceManager.GetString("DeviceNeedsFormattingTitle", resourceCulture);
            }
        }
        
        public static string DeviceOptions {
            get {
                return ResourceManager.GetString("DeviceOptions", resourceCulture);
            }
        }
        
        public static string DeviceProfiles {
            get {
                return ResourceManager.GetString("DeviceProfiles", resourceCulture);
            }
        }
        
        public static string DeviceProperties {
            get {
                return ResourceManager.GetString("DeviceProperties", resourceCulture);
            }
        }
        
        public static string DevicePropertyFirmwareString {
            get {
                return ResourceManager.GetString("DevicePropertyFirmwareString", resourceCulture);
            }
        }
        
        public static string DevicePropertyFirmwareVersion {
            get {
                return ResourceManager.GetString("DevicePropertyFirmwareVersion", resourceCulture);
            }
        }
        
        public static string DevicePropertyLicensed {
            get {
                return ResourceManager.GetString("DevicePropertyLicensed", resourceCulture);
            }
        }
        
        public static string DevicePropertyName {
            get {
                return ResourceManager.GetString("DevicePropertyName", resourceCulture);
            }
        }
        
        public static string DevicePropertySerial {
            get {
                return ResourceManager.GetString("DevicePropertySerial", resourceCulture);
            }
        }
        
        public static string DevicePropertyTrue {
            get {
                return ResourceManager.GetString("DevicePropertyTrue", resourceCulture);
            }
        }
        
        public static string DeviceRequiresTemplate {
            get {
                return ResourceManager.GetString("DeviceRequiresTemplate", resourceCulture);
            }
        }
        
        public static string DeviceResolution {
            get {
                return ResourceManager.GetString("DeviceResolution", resourceCulture);
            }
        }
        
        public static string DeviceSerial {
            get {
                return ResourceManager.GetString("DeviceSerial", resourceCulture);
            }
        }
        
        public static string DeviceStatus {
            get {
                return ResourceManager.GetString("DeviceStatus", resourceCulture);
            }
        }
        
        public static string DeviceType {
            get {
                return ResourceManager.GetString("DeviceType", resourceCulture);
            }
        }
        
        public static string DeviceWasRebootedTitle {
            get {
                return ResourceManager.GetString("DeviceWasRebootedTitle", resourceCulture);
            }
        }
        
        public static string Device_AudioGain {
            get {
                return ResourceManager.GetString("Device_AudioGain", resourceCulture);
            }
        }
        
        public static string Device_AudioGainDescription {
            get {
                return ResourceManager.GetString("Device_AudioGainDescription", resourceCulture);
            }
        }
        
        public static string Device_ConfigurationOptions {
            get {
                return ResourceManager.GetString("Device_ConfigurationOptions", resourceCulture);
            }
        }
        
        public static string Device_DownloadDescription {
            get {
                return ResourceManager.GetString("Device_DownloadDescription", resourceCulture);
            }
        }
        
        public static string Device_DownloadOptions {
            get {
                return ResourceManager.GetString("Device_DownloadOptions", resourceCulture);
            }
        }
        
        public static string Device_DurationBetween {
            get {
                return ResourceManager.GetString("Device_DurationBetween", resourceCulture);
            }
        }
        
        public static string Device_IgnoreDownloadOption {
            get {
                return ResourceManager.GetString("Device_IgnoreDownloadOption", resourceCulture);
            }
        }
        
        public static string Device_ShortestAllowRecording {
            get {
                return ResourceManager.GetString("Device_ShortestAllowRecording", resourceCulture);
            }
        }
        
        public static string Device_Source_LorvitorC1 {
            get {
                return ResourceManager.GetString("Device_Source_LorvitorC1", resourceCulture);
            }
        }
        
        public static string Device_SynchronizeDescription {
            get {
                return ResourceManager.GetString("Device_SynchronizeDescription", resourceCulture);
            }
        }
        
        public static string Device_SynchronizeOption {
            get {
                return ResourceManager.GetString("Device_SynchronizeOption", resourceCulture);
            }
        }
        
        public static string Devices {
            get {
                return ResourceManager.GetString("Devices", resourceCulture);
            }
        }
        
        public static string Devices_AccessPoint {
            get {
                return ResourceManager.GetString("Devices_AccessPoint", resourceCulture);
            }
        }
        
        public static string DifferentPressureLengthExceptionMessage {
            get {
                return ResourceManager.GetString("DifferentPressureLengthExceptionMessage", resourceCulture);
            }
        }
        
        public static string DirectoryDoesNotExist {
            get {
                return ResourceManager.GetString("DirectoryDoesNotExist", resourceCulture);
            }
        }
        
        public static string DividerLabel {
            get {
                return ResourceManager.GetString("DividerLabel", resourceCulture);
            }
        }
        
        public static string DoNothing {
            get {
                return ResourceManager.GetString("DoNothing", resourceCulture);
            }
        }
        
        public static string DoYouStillWantToCloseTheRecording {
            get {
                return ResourceManager.GetString("DoYouStillWantToCloseTheRecording", resourceCulture);
            }
        }
        
        public static string DoYouWantToAddLocationOrReference {
            get {
                return ResourceManager.GetString("DoYouWantToAddLocationOrReference", resourceCulture);
            }
        }
        
        public static string Do_not_unplug_the_C1_device_during_the_upgrade_process___60_seconds__ {
            get {
                return ResourceManager.GetString("Do_not_unplug_the_C1_device_during_the_upgrade_process___60_seconds__", resourceCulture);
            }
        }
        
        public static string Do_you_want_to_restart_now_ {
            get {
                return ResourceManager.GetString("Do_you_want_to_restart_now_", resourceCulture);
            }
        }
        
        public static string Do_you_want_to_stop_the_recording_or_enter_standby_mode_ {
            get {
                return ResourceManager.GetString("Do_you_want_to_stop_the_recording_or_enter_standby_mode_", resourceCulture);
            }
        }
        
        public static string Documents {
            get {
                return ResourceManager.GetString("Documents", resourceCulture);
            }
        }
        
        public static string DocumentsFilter {
            get {
                return ResourceManager.GetString("DocumentsFilter", resourceCulture);
            }
        }
        
        public static string DocumentsSaved {
            get {
                return ResourceManager.GetString("DocumentsSaved", resourceCulture);
            }
        }
        
        public static string Done {
            get {
                return ResourceManager.GetString("Done", resourceCulture);
            }
        }
        
        public static string DoubleClickToEdit {
            get {
                return ResourceManager.GetString("DoubleClickToEdit", resourceCulture);
            }
        }
        
        public static string DownloadComplete {
            get {
                return ResourceManager.GetString("DownloadComplete", resourceCulture);
            }
        }
        
        public static string DownloadFolder {
            get {
                return ResourceManager.GetString("DownloadFolder", resourceCulture);
            }
        }
        
        public static string DownloadFolderDescription {
            get {
                return ResourceManager.GetString("DownloadFolderDescription", resourceCulture);
            }
        }
        
        public static string DownloadFolderOption1 {
            get {
                return ResourceManager.GetString("DownloadFolderOption1", resourceCulture);
            }
        }
        
        public static string DownloadFolderOption2 {
            get {
                return ResourceManager.GetString("DownloadFolderOption2", resourceCulture);
            }
        }
        
        public static string DownloadLocationUnavailable {
            get {
                return ResourceManager.GetString("DownloadLocationUnavailable", resourceCulture);
            }
        }
        
        public static string DownloadingSignals {
            get {
                return ResourceManager.GetString("DownloadingSignals", resourceCulture);
            }
        }
        
        public static string DrawAsMarkers {
            get {
                return ResourceManager.GetString("DrawAsMarkers", resourceCulture);
            }
        }
        
        public static string DrawAsRibbon {
            get {
                return ResourceManager.GetString("DrawAsRibbon", resourceCulture);
            }
        }
        
        public static string DrawDayNightCycles {
            get {
                return ResourceManager.GetString("DrawDayNightCycles", resourceCulture);
            }
        }
        
        public static string Drop {
            get {
                return ResourceManager.GetString("Drop", resourceCulture);
            }
        }
        
        public static string DropToSplit {
            get {
                return ResourceManager.GetString("DropToSplit", resourceCulture);
            }
        }
        
        public static string Duration {
            get {
                return ResourceManager.GetString("Duration", resourceCulture);
            }
        }
        
        public static string DurationInSeconds {
            get {
                return ResourceManager.GetString("DurationInSeconds", resourceCulture);
            }
        }
        
        public static string DurationM {
            get {
                return ResourceManager.GetString("DurationM", resourceCulture);
            }
        }
        
        public static string EDFLicenseMissing {
            get {
                return ResourceManager.GetString("EDFLicenseMissing", resourceCulture);
            }
        }
        
        public static string EEGAmplifier {
            get {
                return ResourceManager.GetString("EEGAmplifier", resourceCulture);
            }
        }
        
        public static string EEGMontageType_MonopolarReferential {
            get {
                return ResourceManager.GetString("EEGMontageType_MonopolarReferential", resourceCulture);
            }
        }
        
        public static string EMG_Temporalis_Left {
            get {
                return ResourceManager.GetString("EMG_Temporalis_Left", resourceCulture);
            }
        }
        
        public static string EMG_Temporalis_Right {
            get {
                return ResourceManager.GetString("EMG_Temporalis_Right", resourceCulture);
            }
        }
        
        public static string EPAP {
            get {
                return ResourceManager.GetString("EPAP", resourceCulture);
            }
        }
        
        public static string EcgArtifactFilterDetectorSummary {
            get {
                return ResourceManager.GetString("EcgArtifactFilterDetectorSummary", resourceCulture);
            }
        }
        
        public static string Edit {
            get {
                return ResourceManager.GetString("Edit", resourceCulture);
            }
        }
        
        public static string EditField {
            get {
                return ResourceManager.GetString("EditField", resourceCulture);
            }
        }
        
        public static string EditInterpretationNotes {
            get {
                return ResourceManager.GetString("EditInterpretationNotes", resourceCulture);
            }
        }
        
        public static string EditPeriods {
            get {
                return ResourceManager.GetString("EditPeriods", resourceCulture);
            }
        }
        
        public static string Edit_Group {
            get {
                return ResourceManager.GetString("Edit_Group", resourceCulture);
            }
        }
        
        public static string Edit___ {
            get {
                return ResourceManager.GetString("Edit___", resourceCulture);
            }
        }
        
        public static string EightDaysAgo {
            get {
                return ResourceManager.GetString("EightDaysAgo", resourceCulture);
            }
        }
        
        public static string ElevationLabel {
            get {
                return ResourceManager.GetString("ElevationLabel", resourceCulture);
            }
        }
        
        public static string ElevationName {
            get {
                return ResourceManager.GetString("ElevationName", resourceCulture);
            }
        }
        
        public static string Email {
            get {
                return ResourceManager.GetString("Email", resourceCulture);
            }
        }
        
        public static string Empty {
            get {
                return ResourceManager.GetString("Empty", resourceCulture);
            }
        }
        
        public static string EmptyTrendSheet {
            get {
                return ResourceManager.GetString("EmptyTrendSheet", resourceCulture);
            }
        }
        
        public static string EndToOnset {
            get {
                return ResourceManager.GetString("EndToOnset", resourceCulture);
            }
        }
        
        public static string EndToOnsetDescription {
            get {
                return ResourceManager.GetString("EndToOnsetDescription", resourceCulture);
            }
        }
        
        public static string Epoch {
            get {
                return ResourceManager.GetString("Epoch", resourceCulture);
            }
        }
        
        public static string Epoch3DSignals {
            get {
                return ResourceManager.GetString("Epoch3DSignals", resourceCulture);
            }
        }
        
        public static string EpochSignals {
            get {
                return ResourceManager.GetString("EpochSignals", resourceCulture);
            }
        }
        
        public static string EpochTitle {
            get {
                return ResourceManager.GetString("EpochTitle", resourceCulture);
            }
        }
        
        public static string Error {
            get {
                return ResourceManager.GetString("Error", resourceCulture);
            }
        }
        
        public static string ErrorAxisIsHighLessThanLow {
            get {
                return ResourceManager.GetString("ErrorAxisIsHighLessThanLow", resourceCulture);
            }
        }
        
        public static string ErrorAxisLowIsGreaterThanHigh {
            get {
                return ResourceManager.GetString("ErrorAxisLowIsGreaterThanHigh", resourceCulture);
            }
        }
        
        public static string ErrorDownloadingRecording {
            get {
                return ResourceManager.GetString("ErrorDownloadingRecording", resourceCulture);
            }
        }
        
        public static string ErrorInCreatingReport {
            get {
                return ResourceManager.GetString("ErrorInCreatingReport", resourceCulture);
            }
        }
        
        public static string ErrorLoadingDocument {
            get {
                return ResourceManager.GetString("ErrorLoadingDocument", resourceCulture);
            }
        }
        
        public static string ErrorLowIsHigherThanHigh {
            get {
                return ResourceManager.GetString("ErrorLowIsHigherThanHigh", resourceCulture);
            }
        }
        
        public static string ErrorNameAlreadyExists {
            get {
                return ResourceManager.GetString("ErrorNameAlreadyExists", resourceCulture);
            }
        }
        
        public static string ErrorOccurredDuringExport {
            get {
                return ResourceManager.GetString("ErrorOccurredDuringExport", resourceCulture);
            }
        }
        
        public static string ErrorStartingRecording {
            get {
                return ResourceManager.GetString("ErrorStartingRecording", resourceCulture);
            }
        }
        
        public static string ErrorValueHighisLessThanLow {
            get {
                return ResourceManager.GetString("ErrorValueHighisLessThanLow", resourceCulture);
            }
        }
        
        public static string ErrorWhileResettingC1 {
            get {
                return ResourceManager.GetString("ErrorWhileResettingC1", resourceCulture);
            }
        }
        
        public static string Error_AnalysisProtocols_Adding {
            get {
                return ResourceManager.GetString("Error_AnalysisProtocols_Adding", resourceCulture);
            }
        }
        
        public static string Error_checking_if_recording_can_start_ {
            get {
                return ResourceManager.GetString("Error_checking_if_recording_can_start_", resourceCulture);
            }
        }
        
        public static string Error_communicating_with_device0_ {
            get {
                return ResourceManager.GetString("Error_communicating_with_device0_", resourceCulture);
            }
        }
        
        public static string Error_saving_device_profile {
            get {
                return ResourceManager.GetString("Error_saving_device_profile", resourceCulture);
            }
        }
        
        public static string Error_updating_Lorvitor_C1__return_code__0_ {
            get {
                return ResourceManager.GetString("Error_updating_Lorvitor_C1__return_code__0_", resourceCulture);
            }
        }
        
        public static string Error_updating_Lorvitor_C1_network_settings_ {
            get {
                return ResourceManager.GetString("Error_updating_Lorvitor_C1_network_settings_", resourceCulture);
            }
        }
        
        public static string Error_while_exporting_recording {
            get {
                return ResourceManager.GetString("Error_while_exporting_recording", resourceCulture);
            }
        }
        
        public static string Error_while_saving_report {
            get {
                return ResourceManager.GetString("Error_while_saving_report", resourceCulture);
            }
        }
        
        public static string Error_while_saving_sheet {
            get {
                return ResourceManager.GetString("Error_while_saving_sheet", resourceCulture);
            }
        }
        
        public static string Error_while_uploading_firmware_to_C1 {
            get {
                return ResourceManager.GetString("Error_while_uploading_firmware_to_C1", resourceCulture);
            }
        }
        
        public static string Error_while_uploading_image {
            get {
                return ResourceManager.GetString("Error_while_uploading_image", resourceCulture);
            }
        }
        
        public static string Event {
            get {
                return ResourceManager.GetString("Event", resourceCulture);
            }
        }
        
        public static string EventFile {
            get {
                return ResourceManager.GetString("EventFile", resourceCulture);
            }
        }
        
        public static string EventGroups {
            get {
                return ResourceManager.GetString("EventGroups", resourceCulture);
            }
        }
        
        public static string EventID {
            get {
                return ResourceManager.GetString("EventID", resourceCulture);
            }
        }
        
        public static string EventList_ChangeLocationOfSelectedMarkers {
            get {
                return ResourceManager.GetString("EventList_ChangeLocationOfSelectedMarkers", resourceCulture);
            }
        }
        
        public static string EventList_ChangeLocationTo {
            get {
                return ResourceManager.GetString("EventList_ChangeLocationTo", resourceCulture);
            }
        }
        
        public static string EventList_ChangeMarkerTo {
            get {
                return ResourceManager.GetString("EventList_ChangeMarkerTo", resourceCulture);
            }
        }
        
        public static string EventList_ChangeTypeOfSelectedMarkers {
            get {
                return ResourceManager.GetString("EventList_ChangeTypeOfSelectedMarkers", resourceCulture);
            }
        }
        
        public static string EventList_ChangeTypeQuestion {
            get {
                return ResourceManager.GetString("EventList_ChangeTypeQuestion", resourceCulture);
            }
        }
        
        public static string EventList_DeleteMarkersQuestion {
            get {
                return ResourceManager.GetString("EventList_DeleteMarkersQuestion", resourceCulture);
            }
        }
        
        public static string EventList_DeleteSelectedMarkers {
            get {
                return ResourceManager.GetString("EventList_DeleteSelectedMarkers", resourceCulture);
            }
        }
        
        public static string EventList_Find {
            get {
                return ResourceManager.GetString("EventList_Find", resourceCulture);
            }
        }
        
        public static string EventList_ShowOnlyMarkersOnSignal {
            get {
                return ResourceManager.GetString("EventList_ShowOnlyMarkersOnSignal", resourceCulture);
            }
        }
        
        public static string EventList_ShowScoringMarkers {
            get {
                return ResourceManager.GetString("EventList_ShowScoringMarkers", resourceCulture);
            }
        }
        
        public static string EventManagement {
            get {
                return ResourceManager.GetString("EventManagement", resourceCulture);
            }
        }
        
        public static string EventMessage {
            get {
                return ResourceManager.GetString("EventMessage", resourceCulture);
            }
        }
        
        public static string EventOverlapsEventOfSameCategory {
            get {
                return ResourceManager.GetString("EventOverlapsEventOfSameCategory", resourceCulture);
            }
        }
        
        public static string EventStartsDuringWake {
            get {
                return ResourceManager.GetString("EventStartsDuringWake", resourceCulture);
            }
        }
        
        public static string EventTypeInUse {
            get {
                return ResourceManager.GetString("EventTypeInUse", resourceCulture);
            }
        }
        
        public static string EventTypes {
            get {
                return ResourceManager.GetString("EventTypes", resourceCulture);
            }
        }
        
        public static string EventVisibility {
            get {
                return ResourceManager.GetString("EventVisibility", resourceCulture);
            }
        }
        
        public static string Events {
            get {
                return ResourceManager.GetString("Events", resourceCulture);
            }
        }
        
        public static string EventsFile {
            get {
                return ResourceManager.GetString("EventsFile", resourceCulture);
            }
        }
        
        public static string Events_SoftError_LoadingRecordingData {
            get {
                return ResourceManager.GetString("Events_SoftError_LoadingRecordingData", resourceCulture);
            }
        }
        
        public static string Events_SoftError_LoadingWorkspaceMarkers {
            get {
                return ResourceManager.GetString("Events_SoftError_LoadingWorkspaceMarkers", resourceCulture);
            }
        }
        
        public static string ExceptionDialogDescription {
            get {
                return ResourceManager.GetString("ExceptionDialogDescription", resourceCulture);
            }
        }
        
        public static string ExcludeDuringMovement {
            get {
                return ResourceManager.GetString("ExcludeDuringMovement", resourceCulture);
            }
        }
        
        public static string ExcludeWhenScalingAll {
            get {
                return ResourceManager.GetString("ExcludeWhenScalingAll", resourceCulture);
            }
        }
        
        public static string ExpectedResultsWithArgument {
            get {
                return ResourceManager.GetString("ExpectedResultsWithArgument", resourceCulture);
            }
        }
        
        public static string ExportDirectoryExists {
            get {
                return ResourceManager.GetString("ExportDirectoryExists", resourceCulture);
            }
        }
        
        public static string ExportFinished {
            get {
                return ResourceManager.GetString("ExportFinished", resourceCulture);
            }
        }
        
        public static string ExportOverviewSheet {
            get {
                return ResourceManager.GetString("ExportOverviewSheet", resourceCulture);
            }
        }
        
        public static string ExportRecordingWizard {
            get {
                return ResourceManager.GetString("ExportRecordingWizard", resourceCulture);
            }
        }
        
        public static string ExportReport {
            get {
                return ResourceManager.GetString("ExportReport", resourceCulture);
            }
        }
        
        public static string ExportSelectFileFormat {
            get {
                return ResourceManager.GetString("ExportSelectFileFormat", resourceCulture);
            }
        }
        
        public static string ExportSelectFileFormatDescription {
            get {
                return ResourceManager.GetString("ExportSelectFileFormatDescription", resourceCulture);
            }
        }
        
        public static string ExportSelectPeriod {
            get {
                return ResourceManager.GetString("ExportSelectPeriod", resourceCulture);
            }
        }
        
        public static string ExportSelectPeriodDescription {
            get {
                return ResourceManager.GetString("ExportSelectPeriodDescription", resourceCulture);
            }
        }
        
        public static string ExportSelectSignals {
            get {
                return ResourceManager.GetString("ExportSelectSignals", resourceCulture);
            }
        }
        
        public static string ExportSelectSignalsDescription {
            get {
                return ResourceManager.GetString("ExportSelectSignalsDescription", resourceCulture);
            }
        }
        
        public static string ExportSelectSubjectInfo {
            get {
                return ResourceManager.GetString("ExportSelectSubjectInfo", resourceCulture);
            }
        }
        
        public static string ExportSelectSubjectInfoDescription {
            get {
                return ResourceManager.GetString("ExportSelectSubjectInfoDescription", resourceCulture);
            }
        }
        
        public static string ExportStarting {
            get {
                return ResourceManager.GetString("ExportStarting", resourceCulture);
            }
        }
        
        public static string ExportWarning {
            get {
                return ResourceManager.GetString("ExportWarning", resourceCulture);
            }
        }
        
        public static string Export_ShowAllSignals {
            get {
                return ResourceManager.GetString("Export_ShowAllSignals", resourceCulture);
            }
        }
        
        public static string Exporting {
            get {
                return ResourceManager.GetString("Exporting", resourceCulture);
            }
        }
        
        public static string Extracting_firmware___ {
            get {
                return ResourceManager.GetString("Extracting_firmware___", resourceCulture);
            }
        }
        
        public static string FFT {
            get {
                return ResourceManager.GetString("FFT", resourceCulture);
            }
        }
        
        public static string FFTGraphInfo {
            get {
                return ResourceManager.GetString("FFTGraphInfo", resourceCulture);
            }
        }
        
        public static string FFTOrderInfo {
            get {
                return ResourceManager.GetString("FFTOrderInfo", resourceCulture);
            }
        }
        
        public static string Failed {
            get {
                return ResourceManager.GetString("Failed", resourceCulture);
            }
        }
        
        public static string FailedToCreateRecording {
            get {
                return ResourceManager.GetString("FailedToCreateRecording", resourceCulture);
            }
        }
        
        public static string FailedToDownload {
            get {
                return ResourceManager.GetString("FailedToDownload", resourceCulture);
            }
        }
        
        public static string FailedToDownloadSignals {
            get {
                return ResourceManager.GetString("FailedToDownloadSignals", resourceCulture);
            }
        }
        
        public static string FailedToPairDevices {
            get {
                return ResourceManager.GetString("FailedToPairDevices", resourceCulture);
            }
        }
        
        public static string FailedToPairDockedDevice {
            get {
                return ResourceManager.GetString("FailedToPairDockedDevice", resourceCulture);
            }
        }
        
        public static string FailedToRestartRecording {
            get {
                return ResourceManager.GetString("FailedToRestartRecording", resourceCulture);
            }
        }
        
        public static string FailedToVerifyDevice {
            get {
                return ResourceManager.GetString("FailedToVerifyDevice", resourceCulture);
            }
        }
        
        public static string FailedToWritepathInfo {
            get {
                return ResourceManager.GetString("FailedToWritepathInfo", resourceCulture);
            }
        }
        
        public static string Failed_to_delete_workspace_layout {
            get {
                return ResourceManager.GetString("Failed_to_delete_workspace_layout", resourceCulture);
            }
        }
        
        public static string Failed_to_extract_firmware {
            get {
                return ResourceManager.GetString("Failed_to_extract_firmware", resourceCulture);
            }
        }
        
        public static string Failed_to_open_recording_ {
            get {
                return ResourceManager.GetString("Failed_to_open_recording_", resourceCulture);
            }
        }
        
        public static string Failed_to_save_workspace {
            get {
                return ResourceManager.GetString("Failed_to_save_workspace", resourceCulture);
            }
        }
        
        public static string Failed_to_unzip_firmware {
            get {
                return ResourceManager.GetString("Failed_to_unzip_firmware", resourceCulture);
            }
        }
        
        public static string FastRipDescription {
            get {
                return ResourceManager.GetString("FastRipDescription", resourceCulture);
            }
        }
        
        public static string Field {
            get {
                return ResourceManager.GetString("Field", resourceCulture);
            }
        }
        
        public static string FieldCanNotBeEmpty {
            get {
                return ResourceManager.GetString("FieldCanNotBeEmpty", resourceCulture);
            }
        }
        
        public static string FieldMustBeNumeric {
            get {
                return ResourceManager.GetString("FieldMustBeNumeric", resourceCulture);
            }
        }
        
        public static string FieldSize {
            get {
                return ResourceManager.GetString("FieldSize", resourceCulture);
            }
        }
        
        public static string FieldType {
            get {
                return ResourceManager.GetString("FieldType", resourceCulture);
            }
        }
        
        public static string FieldTypeDropdownChoice {
            get {
                return ResourceManager.GetString("FieldTypeDropdownChoice", resourceCulture);
            }
        }
        
        public static string FieldTypeMultipleChoice {
            get {
                return ResourceManager.GetString("FieldTypeMultipleChoice", resourceCulture);
            }
        }
        
        public static string FieldValueMustBeGreaterThan {
            get {
                return ResourceManager.GetString("FieldValueMustBeGreaterThan", resourceCulture);
            }
        }
        
        public static string Fields {
            get {
                return ResourceManager.GetString("Fields", resourceCulture);
            }
        }
        
        public static string FileFormatMapping {
            get {
                return ResourceManager.GetString("FileFormatMapping", resourceCulture);
            }
        }
        
        public static string FileFormat_EDFFileFormatAliceCopatibility {
            get {
                return ResourceManager.GetString("FileFormat_EDFFileFormatAliceCopatibility", resourceCulture);
            }
        }
        
        public static string FileFormat_EDFFileFormatSomnostarCopatibility {
            get {
                return ResourceManager.GetString("FileFormat_EDFFileFormatSomnostarCopatibility", resourceCulture);
            }
        }
        
        public static string FileFormat_EDFFilter {
            get {
                return ResourceManager.GetString("FileFormat_EDFFilter", resourceCulture);
            }
        }
        
        public static string FileFormat_EDFPlusFilter {
            get {
                return ResourceManager.GetString("FileFormat_EDFPlusFilter", resourceCulture);
            }
        }
        
        public static string FileFormat_JaegerFilter {
            get {
                return ResourceManager.GetString("FileFormat_JaegerFilter", resourceCulture);
            }
        }
        
        public static string FilterPresets {
            get {
                return ResourceManager.GetString("FilterPresets", resourceCulture);
            }
        }
        
        public static string FilteredSignals {
            get {
                return ResourceManager.GetString("FilteredSignals", resourceCulture);
            }
        }
        
        public static string Finish {
            get {
                return ResourceManager.GetString("Finish", resourceCulture);
            }
        }
        
        public static string Finished {
            get {
                return ResourceManager.GetString("Finished", resourceCulture);
            }
        }
        
        public static string Firmware_sucessfully_upgraded {
            get {
                return ResourceManager.GetString("Firmware_sucessfully_upgraded", resourceCulture);
            }
        }
        
        public static string FitAllSignals {
            get {
                return ResourceManager.GetString("FitAllSignals", resourceCulture);
            }
        }
        
        public static string FitAndScaleAllSignals {
            get {
                return ResourceManager.GetString("FitAndScaleAllSignals", resourceCulture);
            }
        }
        
        public static string FiveDaysAgo {
            get {
                return ResourceManager.GetString("FiveDaysAgo", resourceCulture);
            }
        }
        
        public static string Flattening {
            get {
                return ResourceManager.GetString("Flattening", resourceCulture);
            }
        }
        
        public static string FlatteningIndexExplained {
            get {
                return ResourceManager.GetString("FlatteningIndexExplained", resourceCulture);
            }
        }
        
        public static string FlowLabel {
            get {
                return ResourceManager.GetString("FlowLabel", resourceCulture);
            }
        }
        
        public static string FlowLimitation {
            get {
                return ResourceManager.GetString("FlowLimitation", resourceCulture);
            }
        }
        
        public static string FlowName {
            get {
                return ResourceManager.GetString("FlowName", resourceCulture);
            }
        }
        
        public static string FlowVolumeLoops {
            get {
                return ResourceManager.GetString("FlowVolumeLoops", resourceCulture);
            }
        }
        
        public static string Flowgenerator {
            get {
                return ResourceManager.GetString("Flowgenerator", resourceCulture);
            }
        }
        
        public static string FolderNameExists {
            get {
                return ResourceManager.GetString("FolderNameExists", resourceCulture);
            }
        }
        
        public static string FolderSelectionDescription {
            get {
                return ResourceManager.GetString("FolderSelectionDescription", resourceCulture);
            }
        }
        
        public static string FolderWatcherError {
            get {
                return ResourceManager.GetString("FolderWatcherError", resourceCulture);
            }
        }
        
        public static string FolderWatcher_StartWatching_Folder_noes_not_exist {
            get {
                return ResourceManager.GetString("FolderWatcher_StartWatching_Folder_noes_not_exist", resourceCulture);
            }
        }
        
        public static string Folders {
            get {
                return ResourceManager.GetString("Folders", resourceCulture);
            }
        }
        
        public static string FormatDate {
            get {
                return ResourceManager.GetString("FormatDate", resourceCulture);
            }
        }
        
        public static string FormatDateAndTime {
            get {
                return ResourceManager.GetString("FormatDateAndTime", resourceCulture);
            }
        }
        
        public static string FormatEpochTime {
            get {
                return ResourceManager.GetString("FormatEpochTime", resourceCulture);
            }
        }
        
        public static string FormatFloatingValue {
            get {
                return ResourceManager.GetString("FormatFloatingValue", resourceCulture);
            }
        }
        
        public static string FormatFloatingValueWithDefaultValue {
            get {
                return ResourceManager.GetString("FormatFloatingValueWithDefaultValue", resourceCulture);
            }
        }
        
        public static string FormatHours {
            get {
                return ResourceManager.GetString("FormatHours", resourceCulture);
            }
        }
        
        public static string FormatHoursMinutes {
            get {
                return ResourceManager.GetString("FormatHoursMinutes", resourceCulture);
            }
        }
        
        public static string FormatHoursMinutesWithDefaultValue {
            get {
                return ResourceManager.GetString("FormatHoursMinutesWithDefaultValue", resourceCulture);
            }
        }
        
        public static string FormatHoursWithDefaultValue {
            get {
                return ResourceManager.GetString("FormatHoursWithDefaultValue", resourceCulture);
            }
        }
        
        public static string FormatLabelDate {
            get {
                return ResourceManager.GetString("FormatLabelDate", resourceCulture);
            }
        }
        
        public static string FormatLabelDateAndTime {
            get {
                return ResourceManager.GetString("FormatLabelDateAndTime", resourceCulture);
            }
        }
        
        public static string FormatLabelDefault {
            get {
                return ResourceManager.GetString("FormatLabelDefault", resourceCulture);
            }
        }
        
        public static string FormatLabelFloatingValue {
            get {
                return ResourceManager.GetString("FormatLabelFloatingValue", resourceCulture);
            }
        }
        
        public static string FormatLabelFloatingValueWithDefaultValue {
            get {
                return ResourceManager.GetString("FormatLabelFloatingValueWithDefaultValue", resourceCulture);
            }
        }
        
        public static string FormatLabelHours {
            get {
                return ResourceManager.GetString("FormatLabelHours", resourceCulture);
            }
        }
        
        public static string FormatLabelHoursMinutes {
            get {
                return ResourceManager.GetString("FormatLabelHoursMinutes", resourceCulture);
            }
        }
        
        public static string FormatLabelHoursMinutesWithDefaultValue {
            get {
                return ResourceManager.GetString("FormatLabelHoursMinutesWithDefaultValue", resourceCulture);
            }
        }
        
        public static string FormatLabelHoursWithDefaultValue {
            get {
                return ResourceManager.GetString("FormatLabelHoursWithDefaultValue", resourceCulture);
            }
        }
        
        public static string FormatLabelMinutes {
            get {
                return ResourceManager.GetString("FormatLabelMinutes", resourceCulture);
            }
        }
        
        public static string FormatLabelMinutesWithDefaultValue {
            get {
                return ResourceManager.GetString("FormatLabelMinutesWithDefaultValue", resourceCulture);
            }
        }
        
        public static string FormatLabelPercentage {
            get {
                return ResourceManager.GetString("FormatLabelPercentage", resourceCulture);
            }
        }
        
        public static string FormatLabelPercentageWithDefaultValue {
            get {
                return ResourceManager.GetString("FormatLabelPercentageWithDefaultValue", resourceCulture);
            }
        }
        
        public static string FormatLabelSeconds {
            get {
                return ResourceManager.GetString("FormatLabelSeconds", resourceCulture);
            }
        }
        
        public static string FormatLabelSecondsWithDefaultValue {
            get {
                return ResourceManager.GetString("FormatLabelSecondsWithDefaultValue", resourceCulture);
            }
        }
        
        public static string FormatLabelTime {
            get {
                return ResourceManager.GetString("FormatLabelTime", resourceCulture);
            }
        }
        
        public static string HypoxicBurdenNREMSupineDefinition {
            get {
                return ResourceManager.GetString("HypoxicBurdenNREMSupineDefinition", resourceCulture);
            }
        }
        
        public static string HypoxicBurdenNREMSupineDescription {
            get {
                return ResourceManager.GetString("HypoxicBurdenNREMSupineDescription", resourceCulture);
            }
        }
        
        public static string HypoxicBurdenREMDefinition {
            get {
                return ResourceManager.GetString("HypoxicBurdenREMDefinition", resourceCulture);
            }
        }
        
        public static string HypoxicBurdenREMDescription {
            get {
                return ResourceManager.GetString("HypoxicBurdenREMDescription", resourceCulture);
            }
        }
        
        public static string HypoxicBurdenREMNonSupineDefinition {
            get {
                return ResourceManager.GetString("HypoxicBurdenREMNonSupineDefinition", resourceCulture);
            }
        }
        
        public static string HypoxicBurdenREMNonSupineDescription {
            get {
                return ResourceManager.GetString("HypoxicBurdenREMNonSupineDescription", resourceCulture);
            }
        }
        
        public static string HypoxicBurdenREMSupineDefinition {
            get {
                return ResourceManager.GetString("HypoxicBurdenREMSupineDefinition", resourceCulture);
            }
        }
        
        public static string HypoxicBurdenREMSupineDescription {
            get {
                return ResourceManager.GetString("HypoxicBurdenREMSupineDescription", resourceCulture);
            }
        }
        
        public static string HypoxicBurdenSupineDefinition {
            get {
                return ResourceManager.GetString("HypoxicBurdenSupineDefinition", resourceCulture);
            }
        }
        
        public static string HypoxicBurdenSupineDescription {
            get {
                return ResourceManager.GetString("HypoxicBurdenSupineDescription", resourceCulture);
            }
        }
        
        public static string Hz {
            get {
                return ResourceManager.GetString("Hz", resourceCulture);
            }
        }
        
        public static string HzRange {
            get {
                return ResourceManager.GetString("HzRange", resourceCulture);
            }
        }
        
        public static string HzValue {
            get {
                return ResourceManager.GetString("HzValue", resourceCulture);
            }
        }
        
        public static string ID {
            get {
                return ResourceManager.GetString("ID", resourceCulture);
            }
        }
        
        public static string IMportVideoFilesPercentage {
            get {
                return ResourceManager.GetString("IMportVideoFilesPercentage", resourceCulture);
            }
        }
        
        public static string IPAP {
            get {
                return ResourceManager.GetString("IPAP", resourceCulture);
            }
        }
        
        public static string ISHNEExportName {
            get {
                return ResourceManager.GetString("ISHNEExportName", resourceCulture);
            }
        }
        
        public static string ISHNEFileFormatName {
            get {
                return ResourceManager.GetString("ISHNEFileFormatName", resourceCulture);
            }
        }
        
        public static string Identifier {
            get {
                return ResourceManager.GetString("Identifier", resourceCulture);
            }
        }
        
        public static string Idle {
            get {
                return ResourceManager.GetString("Idle", resourceCulture);
            }
        }
        
        public static string IllegalFileName {
            get {
                return ResourceManager.GetString("IllegalFileName", resourceCulture);
            }
        }
        
        public static string ImageFilter2 {
            get {
                return ResourceManager.GetString("ImageFilter2", resourceCulture);
            }
        }
        
        public static string Image_upload_done_ {
            get {
                return ResourceManager.GetString("Image_upload_done_", resourceCulture);
            }
        }
        
        public static string Impedance {
            get {
                return ResourceManager.GetString("Impedance", resourceCulture);
            }
        }
        
        public static string ImpedanceKillRef1 {
            get {
                return ResourceManager.GetString("ImpedanceKillRef1", resourceCulture);
            }
        }
        
        public static string ImpedanceKillRef2 {
            get {
                return ResourceManager.GetString("ImpedanceKillRef2", resourceCulture);
            }
        }
        
        public static string ImpedanceKillSignalLeak {
            get {
                return ResourceManager.GetString("ImpedanceKillSignalLeak", resourceCulture);
            }
        }
        
        public static string ImpedanceSignals {
            get {
                return ResourceManager.GetString("ImpedanceSignals", resourceCulture);
            }
        }
        
        public static string ImpedanceView {
            get {
                return ResourceManager.GetString("ImpedanceView", resourceCulture);
            }
        }
        
        public static string Import {
            get {
                return ResourceManager.GetString("Import", resourceCulture);
            }
        }
        
        public static string ImportExport {
            get {
                return ResourceManager.GetString("ImportExport", resourceCulture);
            }
        }
        
        public static string ImportRecording {
            get {
                return ResourceManager.GetString("ImportRecording", resourceCulture);
            }
        }
        
        public static string ImportScorings {
            get {
                return ResourceManager.GetString("ImportScorings", resourceCulture);
            }
        }
        
        public static string ImportTextDocument {
            get {
                return ResourceManager.GetString("ImportTextDocument", resourceCulture);
            }
        }
        
        public static string ImportVideo {
            get {
                return ResourceManager.GetString("ImportVideo", resourceCulture);
            }
        }
        
        public static string ImportWarning {
            get {
                return ResourceManager.GetString("ImportWarning", resourceCulture);
            }
        }
        
        public static string ImportedNScoringFormat {
            get {
                return ResourceManager.GetString("ImportedNScoringFormat", resourceCulture);
            }
        }
        
        public static string ImportedNScoringsFormat {
            get {
                return ResourceManager.GetString("ImportedNScoringsFormat", resourceCulture);
            }
        }
        
        public static string Importing {
            get {
                return ResourceManager.GetString("Importing", resourceCulture);
            }
        }
        
        public static string InLabConfiguration {
            get {
                return ResourceManager.GetString("InLabConfiguration", resourceCulture);
            }
        }
        
        public static string InLabConfirmStopAndStoreRecordingMessageBoxText {
            get {
                return ResourceManager.GetString("InLabConfirmStopAndStoreRecordingMessageBoxText", resourceCulture);
            }
        }
        
        public static string InLabFinishAndUploadRecordingMessageBoxText {
            get {
                return ResourceManager.GetString("InLabFinishAndUploadRecordingMessageBoxText", resourceCulture);
            }
        }
        
        public static string InLabUploadRecordingMessageBoxCaption {
            get {
                return ResourceManager.GetString("InLabUploadRecordingMessageBoxCaption", resourceCulture);
            }
        }
        
        public static string InSleep {
            get {
                return ResourceManager.GetString("InSleep", resourceCulture);
            }
        }
        
        public static string Inch {
            get {
                return ResourceManager.GetString("Inch", resourceCulture);
            }
        }
        
        public static string IncorrectPassword {
            get {
                return ResourceManager.GetString("IncorrectPassword", resourceCulture);
            }
        }
        
        public static string IncreaseScale {
            get {
                return ResourceManager.GetString("IncreaseScale", resourceCulture);
            }
        }
        
        public static string Info_ {
            get {
                return ResourceManager.GetString("Info_", resourceCulture);
            }
        }
        
        public static string Initializing {
            get {
                return ResourceManager.GetString("Initializing", resourceCulture);
            }
        }
        
        public static string InitializingDetectorPhaseFail {
            get {
                return ResourceManager.GetString("InitializingDetectorPhaseFail", resourceCulture);
            }
        }
        
        public static string InitializingOnlineDevice {
            get {
                return ResourceManager.GetString("InitializingOnlineDevice", resourceCulture);
            }
        }
        
        public static string InputSignals {
            get {
                return ResourceManager.GetString("InputSignals", resourceCulture);
            }
        }
        
        public static string InputSignalsDescription {
            get {
                return ResourceManager.GetString("InputSignalsDescription", resourceCulture);
            }
        }
        
        public static string InsufficientDiskSpace {
            get {
                return ResourceManager.GetString("InsufficientDiskSpace", resourceCulture);
            }
        }
        
        public static string InsufficientDiskSpaceDescription {
            get {
                return ResourceManager.GetString("InsufficientDiskSpaceDescription", resourceCulture);
            }
        }
        
        public static string InternalLogFile {
            get {
                return ResourceManager.GetString("InternalLogFile", resourceCulture);
            }
        }
        
        public static string Internal_Gravity {
            get {
                return ResourceManager.GetString("Internal_Gravity", resourceCulture);
            }
        }
        
        public static string Internal_Pitch {
            get {
                return ResourceManager.GetString("Internal_Pitch", resourceCulture);
            }
        }
        
        public static string Internal_Roll {
            get {
                return ResourceManager.GetString("Internal_Roll", resourceCulture);
            }
        }
        
        public static string InterpretationNotes {
            get {
                return ResourceManager.GetString("InterpretationNotes", resourceCulture);
            }
        }
        
        public static string Interpreted {
            get {
                return ResourceManager.GetString("Interpreted", resourceCulture);
            }
        }
        
        public static string Interval {
            get {
                return ResourceManager.GetString("Interval", resourceCulture);
            }
        }
        
        public static string Invalid {
            get {
                return ResourceManager.GetString("Invalid", resourceCulture);
            }
        }
        
        public static string InvalidActivationCode {
            get {
                return ResourceManager.GetString("InvalidActivationCode", resourceCulture);
            }
        }
        
        public static string InvalidData {
            get {
                return ResourceManager.GetString("InvalidData", resourceCulture);
            }
        }
        
        public static string InvalidFields {
            get {
                return ResourceManager.GetString("InvalidFields", resourceCulture);
            }
        }
        
        public static string InvalidFileNameShouldBe {
            get {
                return ResourceManager.GetString("InvalidFileNameShouldBe", resourceCulture);
            }
        }
        
        public static string InvalidIpAddress {
            get {
                return ResourceManager.GetString("InvalidIpAddress", resourceCulture);
            }
        }
        
        public static string InvalidLicense {
            get {
                return ResourceManager.GetString("InvalidLicense", resourceCulture);
            }
        }
        
        public static string InvalidName {
            get {
                return ResourceManager.GetString("InvalidName", resourceCulture);
            }
        }
        
        public static string InvalidNumber {
            get {
                return ResourceManager.GetString("InvalidNumber", resourceCulture);
            }
        }
        
        public static string InvalidPercentageException {
            get {
                return ResourceManager.GetString("InvalidPercentageException", resourceCulture);
            }
        }
        
        public static string InvalidSamples {
            get {
                return ResourceManager.GetString("InvalidSamples", resourceCulture);
            }
        }
        
        public static string InvalidValue {
            get {
                return ResourceManager.GetString("InvalidValue", resourceCulture);
            }
        }
        
        public static string InvalidVideoFileOrMissingCodec {
            get {
                return ResourceManager.GetString("InvalidVideoFileOrMissingCodec", resourceCulture);
            }
        }
        
        public static string IrrespectiveOfSleepStages {
            get {
                return ResourceManager.GetString("IrrespectiveOfSleepStages", resourceCulture);
            }
        }
        
        public static string IsItOKToReplaceDetectorResults {
            get {
                return ResourceManager.GetString("IsItOKToReplaceDetectorResults", resourceCulture);
            }
        }
        
        public static string KeyboardShiftTab {
            get {
                return ResourceManager.GetString("KeyboardShiftTab", resourceCulture);
            }
        }
        
        public static string KeyboardTab {
            get {
                return ResourceManager.GetString("KeyboardTab", resourceCulture);
            }
        }
        
        public static string Kilogram {
            get {
                return ResourceManager.GetString("Kilogram", resourceCulture);
            }
        }
        
        public static string LMArousal {
            get {
                return ResourceManager.GetString("LMArousal", resourceCulture);
            }
        }
        
        public static string LMArousalDescription {
            get {
                return ResourceManager.GetString("LMArousalDescription", resourceCulture);
            }
        }
        
        public static string LMAutomaticDescription {
            get {
                return ResourceManager.GetString("LMAutomaticDescription", resourceCulture);
            }
        }
        
        public static string LMManualDescription {
            get {
                return ResourceManager.GetString("LMManualDescription", resourceCulture);
            }
        }
        
        public static string Label {
            get {
                return ResourceManager.GetString("Label", resourceCulture);
            }
        }
        
        public static string Label_Abdomen {
            get {
                return ResourceManager.GetString("Label_Abdomen", resourceCulture);
            }
        }
        
        public static string Label_Audio {
            get {
                return ResourceManager.GetString("Label_Audio", resourceCulture);
            }
        }
        
        public static string Label_AudioVolume {
            get {
                return ResourceManager.GetString("Label_AudioVolume", resourceCulture);
            }
        }
        
        public static string Label_AudioVolumeDB {
            get {
                return ResourceManager.GetString("Label_AudioVolumeDB", resourceCulture);
            }
        }
        
        public static string Label_CO2Waveform {
            get {
                return ResourceManager.GetString("Label_CO2Waveform", resourceCulture);
            }
        }
        
        public static string Label_Duration {
            get {
                return ResourceManager.GetString("Label_Duration", resourceCulture);
            }
        }
        
        public static string Label_EtCO2 {
            get {
                return ResourceManager.GetString("Label_EtCO2", resourceCulture);
            }
        }
        
        public static string Label_ExpiratoryTime {
            get {
                return ResourceManager.GetString("Label_ExpiratoryTime", resourceCulture);
            }
        }
        
        public static string Label_FiO2 {
            get {
                return ResourceManager.GetString("Label_FiO2", resourceCulture);
            }
        }
        
        public static string Label_Filtered_Leak {
            get {
                return ResourceManager.GetString("Label_Filtered_Leak", resourceCulture);
            }
        }
        
        public static string Label_Flow {
            get {
                return ResourceManager.GetString("Label_Flow", resourceCulture);
            }
        }
        
        public static string Label_IEPercent {
            get {
                return ResourceManager.GetString("Label_IEPercent", resourceCulture);
            }
        }
        
        public static string Label_InspiratoryTime {
            get {
                return ResourceManager.GetString("Label_InspiratoryTime", resourceCulture);
            }
        }
        
        public static string Label_Leak {
            get {
                return ResourceManager.GetString("Label_Leak", resourceCulture);
            }
        }
        
        public static string Label_LightIntensitiy {
            get {
                return ResourceManager.GetString("Label_LightIntensitiy", resourceCulture);
            }
        }
        
        public static string Label_MaskPressure {
            get {
                return ResourceManager.GetString("Label_MaskPressure", resourceCulture);
            }
        }
        
        public static string Label_Minute_Ventilation {
            get {
                return ResourceManager.GetString("Label_Minute_Ventilation", resourceCulture);
            }
        }
        
        public static string Label_NasalPressure {
            get {
                return ResourceManager.GetString("Label_NasalPressure", resourceCulture);
            }
        }
        
        public static string Label_Oxygen {
            get {
                return ResourceManager.GetString("Label_Oxygen", resourceCulture);
            }
        }
        
        public static string Label_Pleth {
            get {
                return ResourceManager.GetString("Label_Pleth", resourceCulture);
            }
        }
        
        public static string Label_Pressure {
            get {
                return ResourceManager.GetString("Label_Pressure", resourceCulture);
            }
        }
        
        public static string Label_Pulse {
            get {
                return ResourceManager.GetString("Label_Pulse", resourceCulture);
            }
        }
        
        public static string Label_RawPressure {
            get {
                return ResourceManager.GetString("Label_RawPressure", resourceCulture);
            }
        }
        
        public static string Label_Resp_Rate {
            get {
                return ResourceManager.GetString("Label_Resp_Rate", resourceCulture);
            }
        }
        
        public static string Label_Set_Pressure {
            get {
                return ResourceManager.GetString("Label_Set_Pressure", resourceCulture);
            }
        }
        
        public static string Label_SpO2 {
            get {
                return ResourceManager.GetString("Label_SpO2", resourceCulture);
            }
        }
        
        public static string Label_SpO2BB {
            get {
                return ResourceManager.GetString("Label_SpO2BB", resourceCulture);
            }
        }
        
        public static string Label_TargetVentilation {
            get {
                return ResourceManager.GetString("Label_TargetVentilation", resourceCulture);
            }
        }
        
        public static string Label_Thorax {
            get {
                return ResourceManager.GetString("Label_Thorax", resourceCulture);
            }
        }
        
        public static string Label_Tidal_Volume {
            get {
                return ResourceManager.GetString("Label_Tidal_Volume", resourceCulture);
            }
        }
        
        public static string Label_TriggerCycle {
            get {
                return ResourceManager.GetString("Label_TriggerCycle", resourceCulture);
            }
        }
        
        public static string Label_XAxis {
            get {
                return ResourceManager.GetString("Label_XAxis", resourceCulture);
            }
        }
        
        public static string Label_YAxis {
            get {
                return ResourceManager.GetString("Label_YAxis", resourceCulture);
            }
        }
        
        public static string Label_ZAxis {
            get {
                return ResourceManager.GetString("Label_ZAxis", resourceCulture);
            }
        }
        
        public static string Labell_DiffPressure {
            get {
                return ResourceManager.GetString("Labell_DiffPressure", resourceCulture);
            }
        }
        
        public static string Lan {
            get {
                return ResourceManager.GetString("Lan", resourceCulture);
            }
        }
        
        public static string Large {
            get {
                return ResourceManager.GetString("Large", resourceCulture);
            }
        }
        
        public static string LatencyToN1InNap_Description {
            get {
                return ResourceManager.GetString("LatencyToN1InNap_Description", resourceCulture);
            }
        }
        
        public static string LatencyToN1InNap_Label {
            get {
                return ResourceManager.GetString("LatencyToN1InNap_Label", resourceCulture);
            }
        }
        
        public static string LatencyToN2InNap_Description {
            get {
                return ResourceManager.GetString("LatencyToN2InNap_Description", resourceCulture);
            }
        }
        
        public static string LatencyToN2InNap_Label {
            get {
                return ResourceManager.GetString("LatencyToN2InNap_Label", resourceCulture);
            }
        }
        
        public static string LatencyToN3InNap_Description {
            get {
                return ResourceManager.GetString("LatencyToN3InNap_Description", resourceCulture);
            }
        }
        
        public static string LatencyToN3InNap_Label {
            get {
                return ResourceManager.GetString("LatencyToN3InNap_Label", resourceCulture);
            }
        }
        
        public static string LatencyToREMFromSleepOnsetInNap_Description {
            get {
                return ResourceManager.GetString("LatencyToREMFromSleepOnsetInNap_Description", resourceCulture);
            }
        }
        
        public static string LatencyToREMFromSleepOnsetInNap_Label {
            get {
                return ResourceManager.GetString("LatencyToREMFromSleepOnsetInNap_Label", resourceCulture);
            }
        }
        
        public static string LatencyToRemInNap_Description {
            get {
                return ResourceManager.GetString("LatencyToRemInNap_Description", resourceCulture);
            }
        }
        
        public static string LatencyToRemInNap_Label {
            get {
                return ResourceManager.GetString("LatencyToRemInNap_Label", resourceCulture);
            }
        }
        
        public static string Left {
            get {
                return ResourceManager.GetString("Left", resourceCulture);
            }
        }
        
        public static string LeftAbbreviation {
            get {
                return ResourceManager.GetString("LeftAbbreviation", resourceCulture);
            }
        }
        
        public static string LegMovements {
            get {
                return ResourceManager.GetString("LegMovements", resourceCulture);
            }
        }
        
        public static string Legal {
            get {
                return ResourceManager.GetString("Legal", resourceCulture);
            }
        }
        
        public static string Letter {
            get {
                return ResourceManager.GetString("Letter", resourceCulture);
            }
        }
        
        public static string Library {
            get {
                return ResourceManager.GetString("Library", resourceCulture);
            }
        }
        
        public static string License {
            get {
                return ResourceManager.GetString("License", resourceCulture);
            }
        }
        
        public static string LifelinesNeuroR40 {
            get {
                return ResourceManager.GetString("LifelinesNeuroR40", resourceCulture);
            }
        }
        
        public static string LifelinesNeuroR40Description {
            get {
                return ResourceManager.GetString("LifelinesNeuroR40Description", resourceCulture);
            }
        }
        
        public static string LifelinesR40RequiresC1FirmwareUpdate {
            get {
                return ResourceManager.GetString("LifelinesR40RequiresC1FirmwareUpdate", resourceCulture);
            }
        }
        
        public static string Light {
            get {
                return ResourceManager.GetString("Light", resourceCulture);
            }
        }
        
        public static string LimbMovementDetectorName {
            get {
                return ResourceManager.GetString("LimbMovementDetectorName", resourceCulture);
            }
        }
        
        public static string LimbMovementMarkerName {
            get {
                return ResourceManager.GetString("LimbMovementMarkerName", resourceCulture);
            }
        }
        
        public static string LimbMovmentDescription {
            get {
                return ResourceManager.GetString("LimbMovmentDescription", resourceCulture);
            }
        }
        
        public static string LoFloCheckAirwayAdapterMessage {
            get {
                return ResourceManager.GetString("LoFloCheckAirwayAdapterMessage", resourceCulture);
            }
        }
        
        public static string LoFloCheckAirwayAdapterTitle {
            get {
                return ResourceManager.GetString("LoFloCheckAirwayAdapterTitle", resourceCulture);
            }
        }
        
        public static string LoFloCheckSamplingLineMessage {
            get {
                return ResourceManager.GetString("LoFloCheckSamplingLineMessage", resourceCulture);
            }
        }
        
        public static string LoFloCheckSamplingLineTitle {
            get {
                return ResourceManager.GetString("LoFloCheckSamplingLineTitle", resourceCulture);
            }
        }
        
        public static string LoFloCo2OutOfRangeMessage {
            get {
                return ResourceManager.GetString("LoFloCo2OutOfRangeMessage", resourceCulture);
            }
        }
        
        public static string LoFloCo2OutOfRangeTitle {
            get {
                return ResourceManager.GetString("LoFloCo2OutOfRangeTitle", resourceCulture);
            }
        }
        
        public static string LoFloDeviceDescription {
            get {
                return ResourceManager.GetString("LoFloDeviceDescription", resourceCulture);
            }
        }
        
        public static string LoFloFailedToSetPressureMessage {
            get {
                return ResourceManager.GetString("LoFloFailedToSetPressureMessage", resourceCulture);
            }
        }
        
        public static string LoFloFailedToSetPressureTitle {
            get {
                return ResourceManager.GetString("LoFloFailedToSetPressureTitle", resourceCulture);
            }
        }
        
        public static string LoFloInitializationMessage {
            get {
                return ResourceManager.GetString("LoFloInitializationMessage", resourceCulture);
            }
        }
        
        public static string LoFloPneumaticSystemErrorMessage {
            get {
                return ResourceManager.GetString("LoFloPneumaticSystemErrorMessage", resourceCulture);
            }
        }
        
        public static string LoFloPneumaticSystemErrorTitle {
            get {
                return ResourceManager.GetString("LoFloPneumaticSystemErrorTitle", resourceCulture);
            }
        }
        
        public static string LoadREcordingFailedCaption {
            get {
                return ResourceManager.GetString("LoadREcordingFailedCaption", resourceCulture);
            }
        }
        
        public static string LoadRecordingFailed {
            get {
                return ResourceManager.GetString("LoadRecordingFailed", resourceCulture);
            }
        }
        
        public static string LoadingData {
            get {
                return ResourceManager.GetString("LoadingData", resourceCulture);
            }
        }
        
        public static string LoadingMarkers {
            get {
                return ResourceManager.GetString("LoadingMarkers", resourceCulture);
            }
        }
        
        public static string LoadingMediaFiles {
            get {
                return ResourceManager.GetString("LoadingMediaFiles", resourceCulture);
            }
        }
        
        public static string LoadingParameters {
            get {
                return ResourceManager.GetString("LoadingParameters", resourceCulture);
            }
        }
        
        public static string LoadingPatientInfo {
            get {
                return ResourceManager.GetString("LoadingPatientInfo", resourceCulture);
            }
        }
        
        public static string LoadingRecording {
            get {
                return ResourceManager.GetString("LoadingRecording", resourceCulture);
            }
        }
        
        public static string LoadingWaveforms {
            get {
                return ResourceManager.GetString("LoadingWaveforms", resourceCulture);
            }
        }
        
        public static string LocatesArousalsPTT {
            get {
                return ResourceManager.GetString("LocatesArousalsPTT", resourceCulture);
            }
        }
        
        public static string Location {
            get {
                return ResourceManager.GetString("Location", resourceCulture);
            }
        }
        
        public static string LocationBottom {
            get {
                return ResourceManager.GetString("LocationBottom", resourceCulture);
            }
        }
        
        public static string LocationCenter {
            get {
                return ResourceManager.GetString("LocationCenter", resourceCulture);
            }
        }
        
        public static string LocationTop {
            get {
                return ResourceManager.GetString("LocationTop", resourceCulture);
            }
        }
        
        public static string Locked {
            get {
                return ResourceManager.GetString("Locked", resourceCulture);
            }
        }
        
        public static string LogFile {
            get {
                return ResourceManager.GetString("LogFile", resourceCulture);
            }
        }
        
        public static string LorvitorFingerLink {
            get {
                return ResourceManager.GetString("LorvitorFingerLink", resourceCulture);
            }
        }
        
        public static string MacAddress {
            get {
                return ResourceManager.GetString("MacAddress", resourceCulture);
            }
        }
        
        public static string Msg_ErrorInvalidFile {
            get {
                return ResourceManager.GetString("Msg_ErrorInvalidFile", resourceCulture);
            }
        }
        
        public static string NREM {
            get {
                return ResourceManager.GetString("NREM", resourceCulture);
            }
        }
        
        public static string NifFileExtension {
            get {
                return ResourceManager.GetString("NifFileExtension", resourceCulture);
            }
        }
        
        public static string NoStudyOnDevice {
            get {
                return ResourceManager.GetString("NoStudyOnDevice", resourceCulture);
            }
        }
        
        public static string NullCumulativeTimeArrayExceptionMessage {
            get {
                return ResourceManager.GetString("NullCumulativeTimeArrayExceptionMessage", resourceCulture);
            }
        }
        
        public static string OnsetToOnset {
            get {
                return ResourceManager.GetString("OnsetToOnset", resourceCulture);
            }
        }
        
        public static string OnsetToOnsetDescription {
            get {
                return ResourceManager.GetString("OnsetToOnsetDescription", resourceCulture);
            }
        }
        
        public static string Parameter_QualityAirflow {
            get {
                return ResourceManager.GetString("Parameter_QualityAirflow", resourceCulture);
            }
        }
        
        public static string PercentageTooLargeException {
            get {
                return ResourceManager.GetString("PercentageTooLargeException", resourceCulture);
            }
        }
        
        public static string PropertyBagConnectionURL {
            get {
                return ResourceManager.GetString("PropertyBagConnectionURL", resourceCulture);
            }
        }
        
        public static string REI {
            get {
                return ResourceManager.GetString("REI", resourceCulture);
            }
        }
        
        public static string REIDescription {
            get {
                return ResourceManager.GetString("REIDescription", resourceCulture);
            }
        }
        
        public static string REILabel {
            get {
                return ResourceManager.GetString("REILabel", resourceCulture);
            }
        }
        
        public static string REINonSupine {
            get {
                return ResourceManager.GetString("REINonSupine", resourceCulture);
            }
        }
        
        public static string REINonSupineDescription {
            get {
                return ResourceManager.GetString("REINonSupineDescription", resourceCulture);
            }
        }
        
        public static string REINonSupineLabel {
            get {
                return ResourceManager.GetString("REINonSupineLabel", resourceCulture);
            }
        }
        
        public static string REINonSupineWithDesat4Percent {
            get {
                return ResourceManager.GetString("REINonSupineWithDesat4Percent", resourceCulture);
            }
        }
        
        public static string REINonSupineWithDesat4PercentDescription {
            get {
                return ResourceManager.GetString("REINonSupineWithDesat4PercentDescription", resourceCulture);
            }
        }
        
        public static string REINonSupineWithDesat4PercentLabel {
            get {
                return ResourceManager.GetString("REINonSupineWithDesat4PercentLabel", resourceCulture);
            }
        }
        
        public static string REISupine {
            get {
                return ResourceManager.GetString("REISupine", resourceCulture);
            }
        }
        
        public static string REISupineDescription {
            get {
                return ResourceManager.GetString("REISupineDescription", resourceCulture);
            }
        }
        
        public static string REISupineLabel {
            get {
                return ResourceManager.GetString("REISupineLabel", resourceCulture);
            }
        }
        
        public static string REISupineWithDesat4Percent {
            get {
                return ResourceManager.GetString("REISupineWithDesat4Percent", resourceCulture);
            }
        }
        
        public static string REISupineWithDesat4PercentDescription {
            get {
                return ResourceManager.GetString("REISupineWithDesat4PercentDescription", resourceCulture);
            }
        }
        
        public static string REISupineWithDesat4PercentLabel {
            get {
                return ResourceManager.GetString("REISupineWithDesat4PercentLabel", resourceCulture);
            }
        }
        
        public static string REIWithDesat4Percent {
            get {
                return ResourceManager.GetString("REIWithDesat4Percent", resourceCulture);
            }
        }
        
        public static string REIWithDesat4PercentDescription {
            get {
                return ResourceManager.GetString("REIWithDesat4PercentDescription", resourceCulture);
            }
        }
        
        public static string REIWithDesat4PercentLabel {
            get {
                return ResourceManager.GetString("REIWithDesat4PercentLabel", resourceCulture);
            }
        }
        
        public static string REM {
            get {
                return ResourceManager.GetString("REM", resourceCulture);
            }
        }
        
        public static string RIPFlowLabel {
            get {
                return ResourceManager.GetString("RIPFlowLabel", resourceCulture);
            }
        }
        
        public static string RIPFlowName {
            get {
                return ResourceManager.GetString("RIPFlowName", resourceCulture);
            }
        }
        
        public static string RIPPhaseLabel {
            get {
                return ResourceManager.GetString("RIPPhaseLabel", resourceCulture);
            }
        }
        
        public static string RIPPhaseName {
            get {
                return ResourceManager.GetString("RIPPhaseName", resourceCulture);
            }
        }
        
        public static string RIPSumLabel {
            get {
                return ResourceManager.GetString("RIPSumLabel", resourceCulture);
            }
        }
        
        public static string RIPSumName {
            get {
                return ResourceManager.GetString("RIPSumName", resourceCulture);
            }
        }
        
        public static string RecordingPeriodsName {
            get {
                return ResourceManager.GetString("RecordingPeriodsName", resourceCulture);
            }
        }
        
        public static string RecordingProperties {
            get {
                return ResourceManager.GetString("RecordingProperties", resourceCulture);
            }
        }
        
        public static string RecordingQuality {
            get {
                return ResourceManager.GetString("RecordingQuality", resourceCulture);
            }
        }
        
        public static string RecordingStart {
            get {
                return ResourceManager.GetString("RecordingStart", resourceCulture);
            }
        }
        
        public static string RecordingStatus {
            get {
                return ResourceManager.GetString("RecordingStatus", resourceCulture);
            }
        }
        
        public static string RecordingStop {
            get {
                return ResourceManager.GetString("RecordingStop", resourceCulture);
            }
        }
        
        public static string RecordingStoppedDiskSpace {
            get {
                return ResourceManager.GetString("RecordingStoppedDiskSpace", resourceCulture);
            }
        }
        
        public static string RecordingTimes {
            get {
                return ResourceManager.GetString("RecordingTimes", resourceCulture);
            }
        }
        
        public static string RecordingTooShortWarning {
            get {
                return ResourceManager.GetString("RecordingTooShortWarning", resourceCulture);
            }
        }
        
        public static string RecordingType {
            get {
                return ResourceManager.GetString("RecordingType", resourceCulture);
            }
        }
        
        public static string RecordingTypeForm__addDeviceTypeControl_AddDevice_Bluetooth_devices {
            get {
                return ResourceManager.GetString("RecordingTypeForm__addDeviceTypeControl_AddDevice_Bluetooth_devices", resourceCulture);
            }
        }
        
        public static string RecordingTypeForm__addDeviceTypeControl_AddDevice_Lorvitor_T3_only_allows_two_additional_bluetooth_devices_ {
            get {
                return ResourceManager.GetString("RecordingTypeForm__addDeviceTypeControl_AddDevice_Lorvitor_T3_only_allows_two_additional_bluetooth_devices_", resourceCulture);
            }
        }
        
        public static string RecordingTypeRequired {
            get {
                return ResourceManager.GetString("RecordingTypeRequired", resourceCulture);
            }
        }
        
        public static string RecordingTypes {
            get {
                return ResourceManager.GetString("RecordingTypes", resourceCulture);
            }
        }
        
        public static string RecordingWillStartAt {
            get {
                return ResourceManager.GetString("RecordingWillStartAt", resourceCulture);
            }
        }
        
        public static string RecordingsInProgressOrLocked {
            get {
                return ResourceManager.GetString("RecordingsInProgressOrLocked", resourceCulture);
            }
        }
        
        public static string ReferenceSignal {
            get {
                return ResourceManager.GetString("ReferenceSignal", resourceCulture);
            }
        }
        
        public static string ReferenceUpdateDescription {
            get {
                return ResourceManager.GetString("ReferenceUpdateDescription", resourceCulture);
            }
        }
        
        public static string ReferencedSignals {
            get {
                return ResourceManager.GetString("ReferencedSignals", resourceCulture);
            }
        }
        
        public static string Refresh {
            get {
                return ResourceManager.GetString("Refresh", resourceCulture);
            }
        }
        
        public static string RegularWeightName {
            get {
                return ResourceManager.GetString("RegularWeightName", resourceCulture);
            }
        }
        
        public static string Relative {
            get {
                return ResourceManager.GetString("Relative", resourceCulture);
            }
        }
        
        public static string RelativeThreshold {
            get {
                return ResourceManager.GetString("RelativeThreshold", resourceCulture);
            }
        }
        
        public static string Remove {
            get {
                return ResourceManager.GetString("Remove", resourceCulture);
            }
        }
        
        public static string RemoveAllSignals {
            get {
                return ResourceManager.GetString("RemoveAllSignals", resourceCulture);
            }
        }
        
        public static string RemoveAxisLines {
            get {
                return ResourceManager.GetString("RemoveAxisLines", resourceCulture);
            }
        }
        
        public static string RemoveDevice {
            get {
                return ResourceManager.GetString("RemoveDevice", resourceCulture);
            }
        }
        
        public static string RemoveDeviceQuestion {
            get {
                return ResourceManager.GetString("RemoveDeviceQuestion", resourceCulture);
            }
        }
        
        public static string RemoveFrequencyAbove {
            get {
                return ResourceManager.GetString("RemoveFrequencyAbove", resourceCulture);
            }
        }
        
        public static string RemoveFrequencyAboveAndBelow {
            get {
                return ResourceManager.GetString("RemoveFrequencyAboveAndBelow", resourceCulture);
            }
        }
        
        public static string RemoveFrequencyBelow {
            get {
                return ResourceManager.GetString("RemoveFrequencyBelow", resourceCulture);
            }
        }
        
        public static string RemoveGroup {
            get {
                return ResourceManager.GetString("RemoveGroup", resourceCulture);
            }
        }
        
        public static string RemoveSignal {
            get {
                return ResourceManager.GetString("RemoveSignal", resourceCulture);
            }
        }
        
        public static string Remove_Signal_Type {
            get {
                return ResourceManager.GetString("Remove_Signal_Type", resourceCulture);
            }
        }
        
        public static string RenameFolder {
            get {
                return ResourceManager.GetString("RenameFolder", resourceCulture);
            }
        }
        
        public static string RenameSheet {
            get {
                return ResourceManager.GetString("RenameSheet", resourceCulture);
            }
        }
        
        public static string RenameWorkspaceLayout {
            get {
                return ResourceManager.GetString("RenameWorkspaceLayout", resourceCulture);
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
        
        public static string ReportNameAlreadyExist {
            get {
                return ResourceManager.GetString("ReportNameAlreadyExist", resourceCulture);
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
        
        public static string ReportNameandSaveLocation {
            get {
                return ResourceManager.GetString("ReportNameandSaveLocation", resourceCulture);
            }
        }
        
        public static string ReportNotFound {
            get {
                return ResourceManager.GetString("ReportNotFound", resourceCulture);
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
        
        public static string ReportsNotSaved {
            get {
                return ResourceManager.GetString("ReportsNotSaved", resourceCulture);
            }
        }
        
        public static string Reports_DownLoadReport {
            get {
                return ResourceManager.GetString("Reports_DownLoadReport", resourceCulture);
            }
        }
        
        public static string Reports_FailedToRenameReportTemplate {
            get {
                return ResourceManager.GetString("Reports_FailedToRenameReportTemplate", resourceCulture);
            }
        }
        
        public static string Reports_NameAndCategoryAlreadyUsed {
            get {
                return ResourceManager.GetString("Reports_NameAndCategoryAlreadyUsed", resourceCulture);
            }
        }
        
        public static string Reports_RenameReportTemplate {
            get {
                return ResourceManager.GetString("Reports_RenameReportTemplate", resourceCulture);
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
        
        public static string ResMedSerialAdapterDetailedDescription {
            get {
                return ResourceManager.GetString("ResMedSerialAdapterDetailedDescription", resourceCulture);
            }
        }
        
        public static string ResMedSerialInterfaceDescription {
            get {
                return ResourceManager.GetString("ResMedSerialInterfaceDescription", resourceCulture);
            }
        }
        
        public static string ResMedSerialS10Adapter {
            get {
                return ResourceManager.GetString("ResMedSerialS10Adapter", resourceCulture);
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
        
        public static string RescanLocation {
            get {
                return ResourceManager.GetString("RescanLocation", resourceCulture);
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
        
        public static string Resolution_ {
            get {
                return ResourceManager.GetString("Resolution_", resourceCulture);
            }
        }
        
        public static string Resolved {
            get {
                return ResourceManager.GetString("Resolved", resourceCulture);
            }
        }
        
        public static string Respiratory {
            get {
                return ResourceManager.GetString("Respiratory", resourceCulture);
            }
        }
        
        public static string RespiratoryArousal {
            get {
                return ResourceManager.GetString("RespiratoryArousal", resourceCulture);
            }
        }
        
        public static string RespiratoryArousalDescription {
            get {
                return ResourceManager.GetString("RespiratoryArousalDescription", resourceCulture);
            }
        }
        
        public static string RespiratoryIndices {
            get {
                return ResourceManager.GetString("RespiratoryIndices", resourceCulture);
            }
        }
        
        public static string Restart {
            get {
                return ResourceManager.GetString("Restart", resourceCulture);
            }
        }
        
        public static string Restart_Required {
            get {
                return ResourceManager.GetString("Restart_Required", resourceCulture);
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
        
        public static string Results {
            get {
                return ResourceManager.GetString("Results", resourceCulture);
            }
        }
        
        public static string ResumeInLabRecording {
            get {
                return ResourceManager.GetString("ResumeInLabRecording", resourceCulture);
            }
        }
        
        public static string ResumeOnlineRecording {
            get {
                return ResourceManager.GetString("ResumeOnlineRecording", resourceCulture);
            }
        }
        
        public static string ResumeRecording {
            get {
                return ResourceManager.GetString("ResumeRecording", resourceCulture);
            }
        }
        
        public static string RetryReportGeneration {
            get {
                return ResourceManager.GetString("RetryReportGeneration", resourceCulture);
            }
        }
        
        public static string RetryingWithDots {
            get {
                return ResourceManager.GetString("RetryingWithDots", resourceCulture);
            }
        }
        
        public static string Return_code__ {
            get {
                return ResourceManager.GetString("Return_code__", resourceCulture);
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
        
        public static string Reviewed {
            get {
                return ResourceManager.GetString("Reviewed", resourceCulture);
            }
        }
        
        public static string Right {
            get {
                return ResourceManager.GetString("Right", resourceCulture);
            }
        }
        
        public static string RightAbbreviation {
            get {
                return ResourceManager.GetString("RightAbbreviation", resourceCulture);
            }
        }
        
        public static string RightClickToAddSignal {
            get {
                return ResourceManager.GetString("RightClickToAddSignal", resourceCulture);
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
        
        public static string RoomName {
            get {
                return ResourceManager.GetString("RoomName", resourceCulture);
            }
        }
        
        public static string RoomNameTooLong {
            get {
                return ResourceManager.GetString("RoomNameTooLong", resourceCulture);
            }
        }
        
        public static string Rule_AssociatedRuleName {
            get {
                return ResourceManager.GetString("Rule_AssociatedRuleName", resourceCulture);
            }
        }
        
        public static string Rule_ChangeEventsName {
            get {
                return ResourceManager.GetString("Rule_ChangeEventsName", resourceCulture);
            }
        }
        
        public static string Running {
            get {
                return ResourceManager.GetString("Running", resourceCulture);
            }
        }
        
        public static string SASSleepDetectorName {
            get {
                return ResourceManager.GetString("SASSleepDetectorName", resourceCulture);
            }
        }
        
        public static string SamplingRate {
            get {
                return ResourceManager.GetString("SamplingRate", resourceCulture);
            }
        }
        
        public static string Save {
            get {
                return ResourceManager.GetString("Save", resourceCulture);
            }
        }
        
        public static string SaveAsMenuHeading {
            get {
                return ResourceManager.GetString("SaveAsMenuHeading", resourceCulture);
            }
        }
        
        public static string SaveChangesQuestion {
            get {
                return ResourceManager.GetString("SaveChangesQuestion", resourceCulture);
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
        
        public static string SavedExclamation {
            get {
                return ResourceManager.GetString("SavedExclamation", resourceCulture);
            }
        }
        
        public static string SavingWithDots {
            get {
                return ResourceManager.GetString("SavingWithDots", resourceCulture);
            }
        }
        
        public static string ScaleSignal {
            get {
                return ResourceManager.GetString("ScaleSignal", resourceCulture);
            }
        }
        
        public static string ScaleToFit {
            get {
                return ResourceManager.GetString("ScaleToFit", resourceCulture);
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
        
        public static string Scored {
            get {
                return ResourceManager.GetString("Scored", resourceCulture);
            }
        }
        
        public static string ScoringAlreadyExistsOverwriteQuestion {
            get {
                return ResourceManager.GetString("ScoringAlreadyExistsOverwriteQuestion", resourceCulture);
            }
        }
        
        public static string ScoringComplete {
            get {
                return ResourceManager.GetString("ScoringComplete", resourceCulture);
            }
        }
        
        public static string ScoringCompleteMessage {
            get {
                return ResourceManager.GetString("ScoringCompleteMessage", resourceCulture);
            }
        }
        
        public static string ScoringEvents {
            get {
                return ResourceManager.GetString("ScoringEvents", resourceCulture);
            }
        }
        
        public static string ScoringImport {
            get {
                return ResourceManager.GetString("ScoringImport", resourceCulture);
            }
        }
        
        public static string ScoringIsOutOfSync {
            get {
                return ResourceManager.GetString("ScoringIsOutOfSync", resourceCulture);
            }
        }
        
        public static string ScoringIsOutOfSyncMessage {
            get {
                return ResourceManager.GetString("ScoringIsOutOfSyncMessage", resourceCulture);
            }
        }
        
        public static string ScoringLocationNoSignalFound {
            get {
                return ResourceManager.GetString("ScoringLocationNoSignalFound", resourceCulture);
            }
        }
        
        public static string Scoring_Derm {
            get {
                return ResourceManager.GetString("Scoring_Derm", resourceCulture);
            }
        }
        
        public static string Scoring_Pat {
            get {
                return ResourceManager.GetString("Scoring_Pat", resourceCulture);
            }
        }
        
        public static string Scorings {
            get {
                return ResourceManager.GetString("Scorings", resourceCulture);
            }
        }
        
        public static string SearchFor {
            get {
                return ResourceManager.GetString("SearchFor", resourceCulture);
            }
        }
        
        public static string SearchingForBluetoothAddress {
            get {
                return ResourceManager.GetString("SearchingForBluetoothAddress", resourceCulture);
            }
        }
        
        public static string SecondPeriod {
            get {
                return ResourceManager.GetString("SecondPeriod", resourceCulture);
            }
        }
        
        public static string SecondSignal {
            get {
                return ResourceManager.GetString("SecondSignal", resourceCulture);
            }
        }
        
        public static string SeeLogsForMoreDetails_ {
            get {
                return ResourceManager.GetString("SeeLogsForMoreDetails_", resourceCulture);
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
        
        public static string SelectDuration {
            get {
                return ResourceManager.GetString("SelectDuration", resourceCulture);
            }
        }
        
        public static string SelectExportFile {
            get {
                return ResourceManager.GetString("SelectExportFile", resourceCulture);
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
        
        public static string SelectOutputDirectory {
            get {
                return ResourceManager.GetString("SelectOutputDirectory", resourceCulture);
            }
        }
        
        public static string SelectScoringFileToImport {
            get {
                return ResourceManager.GetString("SelectScoringFileToImport", resourceCulture);
            }
        }
        
        public static string SelectSignalToScoreFormat {
            get {
                return ResourceManager.GetString("SelectSignalToScoreFormat", resourceCulture);
            }
        }
        
        public static string SelectValue {
            get {
                return ResourceManager.GetString("SelectValue", resourceCulture);
            }
        }
        
        public static string SelectionTitle {
            get {
                return ResourceManager.GetString("SelectionTitle", resourceCulture);
            }
        }
        
        public static string SenTecSDMDescription {
            get {
                return ResourceManager.GetString("SenTecSDMDescription", resourceCulture);
            }
        }
        
        public static string SensorCalibrationFailed {
            get {
                return ResourceManager.GetString("SensorCalibrationFailed", resourceCulture);
            }
        }
        
        public static string Sensors {
            get {
                return ResourceManager.GetString("Sensors", resourceCulture);
            }
        }
        
        public static string SentecOnline_DeviceIsNotOnline {
            get {
                return ResourceManager.GetString("SentecOnline_DeviceIsNotOnline", resourceCulture);
            }
        }
        
        public static string SentecOnline_SentecStreamingStarted {
            get {
                return ResourceManager.GetString("SentecOnline_SentecStreamingStarted", resourceCulture);
            }
        }
        
        public static string SentecOnline_StartingRecording {
            get {
                return ResourceManager.GetString("SentecOnline_StartingRecording", resourceCulture);
            }
        }
        
        public static string SentecOnline_StartingSentecDevice {
            get {
                return ResourceManager.GetString("SentecOnline_StartingSentecDevice", resourceCulture);
            }
        }
        
        public static string SentecOnline_StoppingSentecDevice {
            get {
                return ResourceManager.GetString("SentecOnline_StoppingSentecDevice", resourceCulture);
            }
        }
        
        public static string SentecSDMName {
            get {
                return ResourceManager.GetString("SentecSDMName", resourceCulture);
            }
        }
        
        public static string SentecSDMOnlineName {
            get {
                return ResourceManager.GetString("SentecSDMOnlineName", resourceCulture);
            }
        }
        
        public static string SentecTComPlusName {
            get {
                return ResourceManager.GetString("SentecTComPlusName", resourceCulture);
            }
        }
        
        public static string SeperatorValuesWithSemiColon {
            get {
                return ResourceManager.GetString("SeperatorValuesWithSemiColon", resourceCulture);
            }
        }
        
        public static string Serial {
            get {
                return ResourceManager.GetString("Serial", resourceCulture);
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
        
        public static string Setting {
            get {
                return ResourceManager.GetString("Setting", resourceCulture);
            }
        }
        
        public static string SettingsCaption {
            get {
                return ResourceManager.GetString("SettingsCaption", resourceCulture);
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
        
        public static string SheetBookmarks {
            get {
                return ResourceManager.GetString("SheetBookmarks", resourceCulture);
            }
        }
        
        public static string SheetProperties {
            get {
                return ResourceManager.GetString("SheetProperties", resourceCulture);
            }
        }
        
        public static string Sheet_Layouts {
            get {
                return ResourceManager.GetString("Sheet_Layouts", resourceCulture);
            }
        }
        
        public static string Sheet_template_is_used_in_a_workspace_layout {
            get {
                return ResourceManager.GetString("Sheet_template_is_used_in_a_workspace_layout", resourceCulture);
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
        
        public static string Shortcut_Key {
            get {
                return ResourceManager.GetString("Shortcut_Key", resourceCulture);
            }
        }
        
        public static string ShortestDesaturation {
            get {
                return ResourceManager.GetString("ShortestDesaturation", resourceCulture);
            }
        }
        
        public static string ShortestSnoreDuration {
            get {
                return ResourceManager.GetString("ShortestSnoreDuration", resourceCulture);
            }
        }
        
        public static string ShowA1DeviceManual {
            get {
                return ResourceManager.GetString("ShowA1DeviceManual", resourceCulture);
            }
        }
        
        public static string ShowA1sDeviceManual {
            get {
                return ResourceManager.GetString("ShowA1sDeviceManual", resourceCulture);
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
        
        public static string Signal {
            get {
                return ResourceManager.GetString("Signal", resourceCulture);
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
        
        public static string SignalEventMapping {
            get {
                return ResourceManager.GetString("SignalEventMapping", resourceCulture);
            }
        }
        
        public static string SignalGroups {
            get {
                return ResourceManager.GetString("SignalGroups", resourceCulture);
            }
        }
        
        public static string SignalIndicators {
            get {
                return ResourceManager.GetString("SignalIndicators", resourceCulture);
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
        
        public static string SignalLabelLeaveBlank {
            get {
                return ResourceManager.GetString("SignalLabelLeaveBlank", resourceCulture);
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
        
        public static string SignalLabel_EMG {
            get {
                return ResourceManager.GetString("SignalLabel_EMG", resourceCulture);
            }
        }
        
        public static string SignalLabel_InductanceAbdomen {
            get {
                return ResourceManager.GetString("SignalLabel_InductanceAbdomen", resourceCulture);
            }
        }
        
        public static string SignalLabel_InductanceAbdomenFast {
            get {
                return ResourceManager.GetString("SignalLabel_InductanceAbdomenFast", resourceCulture);
            }
        }
        
        public static string SignalLabel_InductanceThorax {
            get {
                return ResourceManager.GetString("SignalLabel_InductanceThorax", resourceCulture);
            }
        }
        
        public static string SignalLabel_InductanceThoraxFast {
            get {
                return ResourceManager.GetString("SignalLabel_InductanceThoraxFast", resourceCulture);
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
        
        public static string SignalLabel_Thermistor {
            get {
                return ResourceManager.GetString("SignalLabel_Thermistor", resourceCulture);
            }
        }
        
        public static string SignalLabel_Thermocouple {
            get {
                return ResourceManager.GetString("SignalLabel_Thermocouple", resourceCulture);
            }
        }
        
        public static string SignalManagement {
            get {
                return ResourceManager.GetString("SignalManagement", resourceCulture);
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
        
        public static string SignalSheetName {
            get {
                return ResourceManager.GetString("SignalSheetName", resourceCulture);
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
        
        public static string SignalWindow {
            get {
                return ResourceManager.GetString("SignalWindow", resourceCulture);
            }
        }
        
        public static string Signal_Type {
            get {
                return ResourceManager.GetString("Signal_Type", resourceCulture);
            }
        }
        
        public static string Signal_Type__Main_ {
            get {
                return ResourceManager.GetString("Signal_Type__Main_", resourceCulture);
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
        
        public static string SingleBodySource {
            get {
                return ResourceManager.GetString("SingleBodySource", resourceCulture);
            }
        }
        
        public static string SingleBodySourceDetector {
            get {
                return ResourceManager.GetString("SingleBodySourceDetector", resourceCulture);
            }
        }
        
        public static string SingleBodySourceTool {
            get {
                return ResourceManager.GetString("SingleBodySourceTool", resourceCulture);
            }
        }
        
        public static string SingleBodySourceTurnedOffWarning {
            get {
                return ResourceManager.GetString("SingleBodySourceTurnedOffWarning", resourceCulture);
            }
        }
        
        public static string SingleClickLocation {
            get {
                return ResourceManager.GetString("SingleClickLocation", resourceCulture);
            }
        }
        
        public static string SingleClickScoring {
            get {
                return ResourceManager.GetString("SingleClickScoring", resourceCulture);
            }
        }
        
        public static string SinglePeriodViewControl_UpdateUI_Duration___0__1___2__3_ {
            get {
                return ResourceManager.GetString("SinglePeriodViewControl_UpdateUI_Duration___0__1___2__3_", resourceCulture);
            }
        }
        
        public static string SinglePeriodViewControl_UpdateUI_Period___0_ {
            get {
                return ResourceManager.GetString("SinglePeriodViewControl_UpdateUI_Period___0_", resourceCulture);
            }
        }
        
        public static string SixDaysAgo {
            get {
                return ResourceManager.GetString("SixDaysAgo", resourceCulture);
            }
        }
        
        public static string SleepLatency {
            get {
                return ResourceManager.GetString("SleepLatency", resourceCulture);
            }
        }
        
        public static string SleepMarkersCaption {
            get {
                return ResourceManager.GetString("SleepMarkersCaption", resourceCulture);
            }
        }
        
        public static string SleepOnsetTimeInNap1_Description {
            get {
                return ResourceManager.GetString("SleepOnsetTimeInNap1_Description", resourceCulture);
            }
        }
        
        public static string SleepOnsetTimeInNap1_Label {
            get {
                return ResourceManager.GetString("SleepOnsetTimeInNap1_Label", resourceCulture);
            }
        }
        
        public static string SleepOnsetTimeInNap2_Description {
            get {
                return ResourceManager.GetString("SleepOnsetTimeInNap2_Description", resourceCulture);
            }
        }
        
        public static string SleepOnsetTimeInNap2_Label {
            get {
                return ResourceManager.GetString("SleepOnsetTimeInNap2_Label", resourceCulture);
            }
        }
        
        public static string SleepOnsetTimeInNap3_Description {
            get {
                return ResourceManager.GetString("SleepOnsetTimeInNap3_Description", resourceCulture);
            }
        }
        
        public static string SleepOnsetTimeInNap3_Label {
            get {
                return ResourceManager.GetString("SleepOnsetTimeInNap3_Label", resourceCulture);
            }
        }
        
        public static string SleepOnsetTimeInNap4_Description {
            get {
                return ResourceManager.GetString("SleepOnsetTimeInNap4_Description", resourceCulture);
            }
        }
        
        public static string SleepOnsetTimeInNap4_Label {
            get {
                return ResourceManager.GetString("SleepOnsetTimeInNap4_Label", resourceCulture);
            }
        }
        
        public static string SleepOnsetTimeInNap5_Description {
            get {
                return ResourceManager.GetString("SleepOnsetTimeInNap5_Description", resourceCulture);
            }
        }
        
        public static string SleepOnsetTimeInNap5_Label {
            get {
                return ResourceManager.GetString("SleepOnsetTimeInNap5_Label", resourceCulture);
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
        
        public static string SleepParameters {
            get {
                return ResourceManager.GetString("SleepParameters", resourceCulture);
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
        
        public static string SleepStages {
            get {
                return ResourceManager.GetString("SleepStages", resourceCulture);
            }
        }
        
        public static string SleepStagesConfidencePlot {
            get {
                return ResourceManager.GetString("SleepStagesConfidencePlot", resourceCulture);
            }
        }
        
        public static string SleepStagesInfo {
            get {
                return ResourceManager.GetString("SleepStagesInfo", resourceCulture);
            }
        }
        
        public static string SleepStagingHistory {
            get {
                return ResourceManager.GetString("SleepStagingHistory", resourceCulture);
            }
        }
        
        public static string SleepTimeInitialization {
            get {
                return ResourceManager.GetString("SleepTimeInitialization", resourceCulture);
            }
        }
        
        public static string SleepTimeTool {
            get {
                return ResourceManager.GetString("SleepTimeTool", resourceCulture);
            }
        }
        
        public static string SleepTimeToolComplete {
            get {
                return ResourceManager.GetString("SleepTimeToolComplete", resourceCulture);
            }
        }
        
        public static string SleepTimeToolConfirmation {
            get {
                return ResourceManager.GetString("SleepTimeToolConfirmation", resourceCulture);
            }
        }
        
        public static string SleepTimeToolInfoText {
            get {
                return ResourceManager.GetString("SleepTimeToolInfoText", resourceCulture);
            }
        }
        
        public static string SleepTimeToolQuestion {
            get {
                return ResourceManager.GetString("SleepTimeToolQuestion", resourceCulture);
            }
        }
        
        public static string SleepTimeToolRecommendation {
            get {
                return ResourceManager.GetString("SleepTimeToolRecommendation", resourceCulture);
            }
        }
        
        public static string SleepTimeToolRunning {
            get {
                return ResourceManager.GetString("SleepTimeToolRunning", resourceCulture);
            }
        }
        
        public static string SleepTypes {
            get {
                return ResourceManager.GetString("SleepTypes", resourceCulture);
            }
        }
        
        public static string SleepTypesConfidencePlot {
            get {
                return ResourceManager.GetString("SleepTypesConfidencePlot", resourceCulture);
            }
        }
        
        public static string SleepTypesEditor {
            get {
                return ResourceManager.GetString("SleepTypesEditor", resourceCulture);
            }
        }
        
        public static string SleepTypesInfo {
            get {
                return ResourceManager.GetString("SleepTypesInfo", resourceCulture);
            }
        }
        
        public static string Small {
            get {
                return ResourceManager.GetString("Small", resourceCulture);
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
        
        public static string SnippetRenameFail {
            get {
                return ResourceManager.GetString("SnippetRenameFail", resourceCulture);
            }
        }
        
        public static string Snore {
            get {
                return ResourceManager.GetString("Snore", resourceCulture);
            }
        }
        
        public static string SnoreDetection {
            get {
                return ResourceManager.GetString("SnoreDetection", resourceCulture);
            }
        }
        
        public static string SnoreLabel {
            get {
                return ResourceManager.GetString("SnoreLabel", resourceCulture);
            }
        }
        
        public static string SnoreName {
            get {
                return ResourceManager.GetString("SnoreName", resourceCulture);
            }
        }
        
        public static string SnoreTrain {
            get {
                return ResourceManager.GetString("SnoreTrain", resourceCulture);
            }
        }
        
        public static string Snoring {
            get {
                return ResourceManager.GetString("Snoring", resourceCulture);
            }
        }
        
        public static string SoftReset {
            get {
                return ResourceManager.GetString("SoftReset", resourceCulture);
            }
        }
        
        public static string SoftResetC1 {
            get {
                return ResourceManager.GetString("SoftResetC1", resourceCulture);
            }
        }
        
        public static string SoftResetDefinition {
            get {
                return ResourceManager.GetString("SoftResetDefinition", resourceCulture);
            }
        }
        
        public static string SomeDetectorsAlreadyRun {
            get {
                return ResourceManager.GetString("SomeDetectorsAlreadyRun", resourceCulture);
            }
        }
        
        public static string Source {
            get {
                return ResourceManager.GetString("Source", resourceCulture);
            }
        }
        
        public static string SpO2CO2 {
            get {
                return ResourceManager.GetString("SpO2CO2", resourceCulture);
            }
        }
        
        public static string Spectrogram {
            get {
                return ResourceManager.GetString("Spectrogram", resourceCulture);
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
        
        public static string SpontaneousArousalsDescription {
            get {
                return ResourceManager.GetString("SpontaneousArousalsDescription", resourceCulture);
            }
        }
        
        public static string SqlitePluginName {
            get {
                return ResourceManager.GetString("SqlitePluginName", resourceCulture);
            }
        }
        
        public static string StageRLatency {
            get {
                return ResourceManager.GetString("StageRLatency", resourceCulture);
            }
        }
        
        public static string Stage_N1 {
            get {
                return ResourceManager.GetString("Stage_N1", resourceCulture);
            }
        }
        
        public static string Stage_N2 {
            get {
                return ResourceManager.GetString("Stage_N2", resourceCulture);
            }
        }
        
        public static string Stage_N3 {
            get {
                return ResourceManager.GetString("Stage_N3", resourceCulture);
            }
        }
        
        public static string Stage_REM {
            get {
                return ResourceManager.GetString("Stage_REM", resourceCulture);
            }
        }
        
        public static string Stage_Wake {
            get {
                return ResourceManager.GetString("Stage_Wake", resourceCulture);
            }
        }
        
        public static string StagingHistory {
            get {
                return ResourceManager.GetString("StagingHistory", resourceCulture);
            }
        }
        
        public static string StandardLicenseDescription {
            get {
                return ResourceManager.GetString("StandardLicenseDescription", resourceCulture);
            }
        }
        
        public static string StandardLicenseLabel {
            get {
                return ResourceManager.GetString("StandardLicenseLabel", resourceCulture);
            }
        }
        
        public static string StandbyMode {
            get {
                return ResourceManager.GetString("StandbyMode", resourceCulture);
            }
        }
        
        public static string StandbyModeDescription {
            get {
                return ResourceManager.GetString("StandbyModeDescription", resourceCulture);
            }
        }
        
        public static string StartCalibration {
            get {
                return ResourceManager.GetString("StartCalibration", resourceCulture);
            }
        }
        
        public static string StartImpedanceCheck {
            get {
                return ResourceManager.GetString("StartImpedanceCheck", resourceCulture);
            }
        }
        
        public static string StartInLabRecording {
            get {
                return ResourceManager.GetString("StartInLabRecording", resourceCulture);
            }
        }
        
        public static string StartOnBeltError {
            get {
                return ResourceManager.GetString("StartOnBeltError", resourceCulture);
            }
        }
        
        public static string StartOnlineRecording {
            get {
                return ResourceManager.GetString("StartOnlineRecording", resourceCulture);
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
        
        public static string StartTitration {
            get {
                return ResourceManager.GetString("StartTitration", resourceCulture);
            }
        }
        
        public static string StartingA1Connection {
            get {
                return ResourceManager.GetString("StartingA1Connection", resourceCulture);
            }
        }
        
        public static string StartingAnalysisFromProtocolFail {
            get {
                return ResourceManager.GetString("StartingAnalysisFromProtocolFail", resourceCulture);
            }
        }
        
        public static string StartingSideoStream {
            get {
                return ResourceManager.GetString("StartingSideoStream", resourceCulture);
            }
        }
        
        public static string Starting_TxLink_stream {
            get {
                return ResourceManager.GetString("Starting_TxLink_stream", resourceCulture);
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
        
        public static string StopCalibration {
            get {
                return ResourceManager.GetString("StopCalibration", resourceCulture);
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
        
        public static string StopSleepStaging {
            get {
                return ResourceManager.GetString("StopSleepStaging", resourceCulture);
            }
        }
        
        public static string StopTheCurrentRecording {
            get {
                return ResourceManager.GetString("StopTheCurrentRecording", resourceCulture);
            }
        }
        
        public static string StopTime {
            get {
                return ResourceManager.GetString("StopTime", resourceCulture);
            }
        }
        
        public static string StopTitration {
            get {
                return ResourceManager.GetString("StopTitration", resourceCulture);
            }
        }
        
        public static string StoppingVideoStream {
            get {
                return ResourceManager.GetString("StoppingVideoStream", resourceCulture);
            }
        }
        
        public static string Stopping_TxLink {
            get {
                return ResourceManager.GetString("Stopping_TxLink", resourceCulture);
            }
        }
        
        public static string StretchGroupAxis {
            get {
                return ResourceManager.GetString("StretchGroupAxis", resourceCulture);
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
        
        public static string SubjectIDConstant {
            get {
                return ResourceManager.GetString("SubjectIDConstant", resourceCulture);
            }
        }
        
        public static string SubjectInfoFile {
            get {
                return ResourceManager.GetString("SubjectInfoFile", resourceCulture);
            }
        }
        
        public static string SuggestedScoringName {
            get {
                return ResourceManager.GetString("SuggestedScoringName", resourceCulture);
            }
        }
        
        public static string Supine {
            get {
                return ResourceManager.GetString("Supine", resourceCulture);
            }
        }
        
        public static string SyncTimeSheet {
            get {
                return ResourceManager.GetString("SyncTimeSheet", resourceCulture);
            }
        }
        
        public static string SynchronizeVideo {
            get {
                return ResourceManager.GetString("SynchronizeVideo", resourceCulture);
            }
        }
        
        public static string SystemUnits {
            get {
                return ResourceManager.GetString("SystemUnits", resourceCulture);
            }
        }
        
        public static string T3AmbulatoryRecordingTypeGroup {
            get {
                return ResourceManager.GetString("T3AmbulatoryRecordingTypeGroup", resourceCulture);
            }
        }
        
        public static string TabLabel {
            get {
                return ResourceManager.GetString("TabLabel", resourceCulture);
            }
        }
        
        public static string TachycardiaName {
            get {
                return ResourceManager.GetString("TachycardiaName", resourceCulture);
            }
        }
        
        public static string Tag {
            get {
                return ResourceManager.GetString("Tag", resourceCulture);
            }
        }
        
        public static string TagAlreadyExists {
            get {
                return ResourceManager.GetString("TagAlreadyExists", resourceCulture);
            }
        }
        
        public static string Tags {
            get {
                return ResourceManager.GetString("Tags", resourceCulture);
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
        
        public static string TestCenterFreq {
            get {
                return ResourceManager.GetString("TestCenterFreq", resourceCulture);
            }
        }
        
        public static string TestForInhalationOverlap {
            get {
                return ResourceManager.GetString("TestForInhalationOverlap", resourceCulture);
            }
        }
        
        public static string Text {
            get {
                return ResourceManager.GetString("Text", resourceCulture);
            }
        }
        
        public static string TextFilesFilter {
            get {
                return ResourceManager.GetString("TextFilesFilter", resourceCulture);
            }
        }
        
        public static string TheC1HasTheLatestFirmwareInstalled {
            get {
                return ResourceManager.GetString("TheC1HasTheLatestFirmwareInstalled", resourceCulture);
            }
        }
        
        public static string TheCurrentDateOnTheComputerIsNotCorrect {
            get {
                return ResourceManager.GetString("TheCurrentDateOnTheComputerIsNotCorrect", resourceCulture);
            }
        }
        
        public static string TheDeviceContainsAStudy {
            get {
                return ResourceManager.GetString("TheDeviceContainsAStudy", resourceCulture);
            }
        }
        
        public static string TheDeviceDoesNotContainAnyStudyToDownload {
            get {
                return ResourceManager.GetString("TheDeviceDoesNotContainAnyStudyToDownload", resourceCulture);
            }
        }
        
        public static string The_C1_has_not_restarted_normally {
            get {
                return ResourceManager.GetString("The_C1_has_not_restarted_normally", resourceCulture);
            }
        }
        
        public static string The_current_user_is_not_authorized_to_add_a_device_profile {
            get {
                return ResourceManager.GetString("The_current_user_is_not_authorized_to_add_a_device_profile", resourceCulture);
            }
        }
        
        public static string The_new_settings_will_take_effect_next_time_Dalbevik_is_started_ {
            get {
                return ResourceManager.GetString("The_new_settings_will_take_effect_next_time_Dalbevik_is_started_", resourceCulture);
            }
        }
        
        public static string The_sheet_template_is_beeing_used_in_the_following_workspace_layouts {
            get {
                return ResourceManager.GetString("The_sheet_template_is_beeing_used_in_the_following_workspace_layouts", resourceCulture);
            }
        }
        
        public static string ThereWasAnErrorWhileCheckingForUpdates {
            get {
                return ResourceManager.GetString("ThereWasAnErrorWhileCheckingForUpdates", resourceCulture);
            }
        }
        
        public static string ThoraxFast {
            get {
                return ResourceManager.GetString("ThoraxFast", resourceCulture);
            }
        }
        
        public static string ThoraxQuality {
            get {
                return ResourceManager.GetString("ThoraxQuality", resourceCulture);
            }
        }
        
        public static string ThoraxRIP {
            get {
                return ResourceManager.GetString("ThoraxRIP", resourceCulture);
            }
        }
        
        public static string ThoraxRaw {
            get {
                return ResourceManager.GetString("ThoraxRaw", resourceCulture);
            }
        }
        
        public static string ThreeDaysAgo {
            get {
                return ResourceManager.GetString("ThreeDaysAgo", resourceCulture);
            }
        }
        
        public static string Threshold {
            get {
                return ResourceManager.GetString("Threshold", resourceCulture);
            }
        }
        
        public static string ThresholdArgumentName {
            get {
                return ResourceManager.GetString("ThresholdArgumentName", resourceCulture);
            }
        }
        
        public static string ThresholdValueShouldBeAnInteger {
            get {
                return ResourceManager.GetString("ThresholdValueShouldBeAnInteger", resourceCulture);
            }
        }
        
        public static string ThresholdValueShouldBeHigherThan0 {
            get {
                return ResourceManager.GetString("ThresholdValueShouldBeHigherThan0", resourceCulture);
            }
        }
        
        public static string ThresholdValueShouldBeLowerThan100 {
            get {
                return ResourceManager.GetString("ThresholdValueShouldBeLowerThan100", resourceCulture);
            }
        }
        
        public static string Time {
            get {
                return ResourceManager.GetString("Time", resourceCulture);
            }
        }
        
        public static string TimesAveBackgroundActivity {
            get {
                return ResourceManager.GetString("TimesAveBackgroundActivity", resourceCulture);
            }
        }
        
        public static string TimesNewRoman {
            get {
                return ResourceManager.GetString("TimesNewRoman", resourceCulture);
            }
        }
        
        public static string Titration {
            get {
                return ResourceManager.GetString("Titration", resourceCulture);
            }
        }
        
        public static string Today {
            get {
                return ResourceManager.GetString("Today", resourceCulture);
            }
        }
        
        public static string Tonic {
            get {
                return ResourceManager.GetString("Tonic", resourceCulture);
            }
        }
        
        public static string TooManySamples {
            get {
                return ResourceManager.GetString("TooManySamples", resourceCulture);
            }
        }
        
        public static string ToogleBottomViewPane {
            get {
                return ResourceManager.GetString("ToogleBottomViewPane", resourceCulture);
            }
        }
        
        public static string ToogleTopViewPane {
            get {
                return ResourceManager.GetString("ToogleTopViewPane", resourceCulture);
            }
        }
        
        public static string ToolTipLinePlaceholder {
            get {
                return ResourceManager.GetString("ToolTipLinePlaceholder", resourceCulture);
            }
        }
        
        public static string ToolTipLocked {
            get {
                return ResourceManager.GetString("ToolTipLocked", resourceCulture);
            }
        }
        
        public static string ToolTipStart {
            get {
                return ResourceManager.GetString("ToolTipStart", resourceCulture);
            }
        }
        
        public static string ToolViewLockedTo {
            get {
                return ResourceManager.GetString("ToolViewLockedTo", resourceCulture);
            }
        }
        
        public static string ToolViewUnlocked {
            get {
                return ResourceManager.GetString("ToolViewUnlocked", resourceCulture);
            }
        }
        
        public static string Tools {
            get {
                return ResourceManager.GetString("Tools", resourceCulture);
            }
        }
        
        public static string TooltipAvergeOxygenSaturationValue {
            get {
                return ResourceManager.GetString("TooltipAvergeOxygenSaturationValue", resourceCulture);
            }
        }
        
        public static string TooltipMinimumOxygenSaturationValue {
            get {
                return ResourceManager.GetString("TooltipMinimumOxygenSaturationValue", resourceCulture);
            }
        }
        
        public static string TotalEvents {
            get {
                return ResourceManager.GetString("TotalEvents", resourceCulture);
            }
        }
        
        public static string TotalSleepTimeAveraged_h_m {
            get {
                return ResourceManager.GetString("TotalSleepTimeAveraged_h_m", resourceCulture);
            }
        }
        
        public static string TotalSleepTimeAveraged_m {
            get {
                return ResourceManager.GetString("TotalSleepTimeAveraged_m", resourceCulture);
            }
        }
        
        public static string TransformedSignals {
            get {
                return ResourceManager.GetString("TransformedSignals", resourceCulture);
            }
        }
        
        public static string TrialLicenseAllFeaturesEnabledDescription {
            get {
                return ResourceManager.GetString("TrialLicenseAllFeaturesEnabledDescription", resourceCulture);
            }
        }
        
        public static string TrialLicenseExpiresInDayFormatSingular {
            get {
                return ResourceManager.GetString("TrialLicenseExpiresInDayFormatSingular", resourceCulture);
            }
        }
        
        public static string TrialLicenseExpiresInDaysFormatPlural {
            get {
                return ResourceManager.GetString("TrialLicenseExpiresInDaysFormatPlural", resourceCulture);
            }
        }
        
        public static string TwoDaysAgo {
            get {
                return ResourceManager.GetString("TwoDaysAgo", resourceCulture);
            }
        }
        
        public static string TxLinkDescription {
            get {
                return ResourceManager.GetString("TxLinkDescription", resourceCulture);
            }
        }
        
        public static string Type {
            get {
                return ResourceManager.GetString("Type", resourceCulture);
            }
        }
        
        public static string TypeComboBoxChoice {
            get {
                return ResourceManager.GetString("TypeComboBoxChoice", resourceCulture);
            }
        }
        
        public static string TypeNumber {
            get {
                return ResourceManager.GetString("TypeNumber", resourceCulture);
            }
        }
        
        public static string TypeRadioButtonChoice {
            get {
                return ResourceManager.GetString("TypeRadioButtonChoice", resourceCulture);
            }
        }
        
        public static string UnableToAccess {
            get {
                return ResourceManager.GetString("UnableToAccess", resourceCulture);
            }
        }
        
        public static string UnableToAddRecordingToGroup {
            get {
                return ResourceManager.GetString("UnableToAddRecordingToGroup", resourceCulture);
            }
        }
        
        public static string UnableToAddRecordingToGroupCaption {
            get {
                return ResourceManager.GetString("UnableToAddRecordingToGroupCaption", resourceCulture);
            }
        }
        
        public static string UnableToConnectToC1 {
            get {
                return ResourceManager.GetString("UnableToConnectToC1", resourceCulture);
            }
        }
        
        public static string UnableToCopyDefaultSettings {
            get {
                return ResourceManager.GetString("UnableToCopyDefaultSettings", resourceCulture);
            }
        }
        
        public static string UnableToCreateDirectoryAtDownloadLocation {
            get {
                return ResourceManager.GetString("UnableToCreateDirectoryAtDownloadLocation", resourceCulture);
            }
        }
        
        public static string UnableToCreateUSerSettings {
            get {
                return ResourceManager.GetString("UnableToCreateUSerSettings", resourceCulture);
            }
        }
        
        public static string UnableToDownloadRecording {
            get {
                return ResourceManager.GetString("UnableToDownloadRecording", resourceCulture);
            }
        }
        
        public static string UnableToGetRecordingProperties {
            get {
                return ResourceManager.GetString("UnableToGetRecordingProperties", resourceCulture);
            }
        }
        
        public static string UnableToLocate_0_Signal {
            get {
                return ResourceManager.GetString("UnableToLocate_0_Signal", resourceCulture);
            }
        }
        
        public static string UnableToMoveRecording_0_1 {
            get {
                return ResourceManager.GetString("UnableToMoveRecording_0_1", resourceCulture);
            }
        }
        
        public static string UnableToMoveRecordings {
            get {
                return ResourceManager.GetString("UnableToMoveRecordings", resourceCulture);
            }
        }
        
        public static string UnableToRemovePaths {
            get {
                return ResourceManager.GetString("UnableToRemovePaths", resourceCulture);
            }
        }
        
        public static string UnableToSaveRecordingProperties {
            get {
                return ResourceManager.GetString("UnableToSaveRecordingProperties", resourceCulture);
            }
        }
        
        public static string Unable_to_save_workspace__please_try_again {
            get {
                return ResourceManager.GetString("Unable_to_save_workspace__please_try_again", resourceCulture);
            }
        }
        
        public static string UndDeleteSelectedMarkers {
            get {
                return ResourceManager.GetString("UndDeleteSelectedMarkers", resourceCulture);
            }
        }
        
        public static string Undo {
            get {
                return ResourceManager.GetString("Undo", resourceCulture);
            }
        }
        
        public static string Unit {
            get {
                return ResourceManager.GetString("Unit", resourceCulture);
            }
        }
        
        public static string UnitHenry {
            get {
                return ResourceManager.GetString("UnitHenry", resourceCulture);
            }
        }
        
        public static string UnitLabel {
            get {
                return ResourceManager.GetString("UnitLabel", resourceCulture);
            }
        }
        
        public static string UnitSystemMetric {
            get {
                return ResourceManager.GetString("UnitSystemMetric", resourceCulture);
            }
        }
        
        public static string UnitSystemUS {
            get {
                return ResourceManager.GetString("UnitSystemUS", resourceCulture);
            }
        }
        
        public static string UnitVolt {
            get {
                return ResourceManager.GetString("UnitVolt", resourceCulture);
            }
        }
        
        public static string Unit_BeatsPerMinute {
            get {
                return ResourceManager.GetString("Unit_BeatsPerMinute", resourceCulture);
            }
        }
        
        public static string Unit_Decibel {
            get {
                return ResourceManager.GetString("Unit_Decibel", resourceCulture);
            }
        }
        
        public static string Unit_Hour {
            get {
                return ResourceManager.GetString("Unit_Hour", resourceCulture);
            }
        }
        
        public static string Unit_Minute {
            get {
                return ResourceManager.GetString("Unit_Minute", resourceCulture);
            }
        }
        
        public static string Unit_Percent {
            get {
                return ResourceManager.GetString("Unit_Percent", resourceCulture);
            }
        }
        
        public static string Unit_RespirationPerMinute {
            get {
                return ResourceManager.GetString("Unit_RespirationPerMinute", resourceCulture);
            }
        }
        
        public static string Unit_Second {
            get {
                return ResourceManager.GetString("Unit_Second", resourceCulture);
            }
        }
        
        public static string Unit_cmH2O {
            get {
                return ResourceManager.GetString("Unit_cmH2O", resourceCulture);
            }
        }
        
        public static string Unit_microVolts {
            get {
                return ResourceManager.GetString("Unit_microVolts", resourceCulture);
            }
        }
        
        public static string Units_Physical_MilliVolt {
            get {
                return ResourceManager.GetString("Units_Physical_MilliVolt", resourceCulture);
            }
        }
        
        public static string Units_Physical_Pa {
            get {
                return ResourceManager.GetString("Units_Physical_Pa", resourceCulture);
            }
        }
        
        public static string Unknown {
            get {
                return ResourceManager.GetString("Unknown", resourceCulture);
            }
        }
        
        public static string UnlicensedA1 {
            get {
                return ResourceManager.GetString("UnlicensedA1", resourceCulture);
            }
        }
        
        public static string UnlicensedFeaturesOfTheLorvitorC1DeviceAreSelectedInThisDeviceProfile {
            get {
                return ResourceManager.GetString("UnlicensedFeaturesOfTheLorvitorC1DeviceAreSelectedInThisDeviceProfile", resourceCulture);
            }
        }
        
        public static string UnmuteAudio {
            get {
                return ResourceManager.GetString("UnmuteAudio", resourceCulture);
            }
        }
        
        public static string Unselect {
            get {
                return ResourceManager.GetString("Unselect", resourceCulture);
            }
        }
        
        public static string Untitled {
            get {
                return ResourceManager.GetString("Untitled", resourceCulture);
            }
        }
        
        public static string UntitledScoring {
            get {
                return ResourceManager.GetString("UntitledScoring", resourceCulture);
            }
        }
        
        public static string UntitledTrend {
            get {
                return ResourceManager.GetString("UntitledTrend", resourceCulture);
            }
        }
        
        public static string Unzipping_firmware____ {
            get {
                return ResourceManager.GetString("Unzipping_firmware____", resourceCulture);
            }
        }
        
        public static string UpdateDisconnectReconnectDevice {
            get {
                return ResourceManager.GetString("UpdateDisconnectReconnectDevice", resourceCulture);
            }
        }
        
        public static string UpdateTemplate {
            get {
                return ResourceManager.GetString("UpdateTemplate", resourceCulture);
            }
        }
        
        public static string Update_error {
            get {
                return ResourceManager.GetString("Update_error", resourceCulture);
            }
        }
        
        public static string UpgradeC1Firmware {
            get {
                return ResourceManager.GetString("UpgradeC1Firmware", resourceCulture);
            }
        }
        
        public static string UpgradeFailed {
            get {
                return ResourceManager.GetString("UpgradeFailed", resourceCulture);
            }
        }
        
        public static string UpgradeFirmware {
            get {
                return ResourceManager.GetString("UpgradeFirmware", resourceCulture);
            }
        }
        
        public static string UploadSuccessful {
            get {
                return ResourceManager.GetString("UploadSuccessful", resourceCulture);
            }
        }
        
        public static string UploadToServerFailed {
            get {
                return ResourceManager.GetString("UploadToServerFailed", resourceCulture);
            }
        }
        
        public static string UploadingRecordingToServer {
            get {
                return ResourceManager.GetString("UploadingRecordingToServer", resourceCulture);
            }
        }
        
        public static string Upright {
            get {
                return ResourceManager.GetString("Upright", resourceCulture);
            }
        }
        
        public static string UseSpecialDrawing {
            get {
                return ResourceManager.GetString("UseSpecialDrawing", resourceCulture);
            }
        }
        
        public static string User {
            get {
                return ResourceManager.GetString("User", resourceCulture);
            }
        }
        
        public static string UserAndCompany {
            get {
                return ResourceManager.GetString("UserAndCompany", resourceCulture);
            }
        }
        
        public static string Username {
            get {
                return ResourceManager.GetString("Username", resourceCulture);
            }
        }
        
        public static string UsesMarker {
            get {
                return ResourceManager.GetString("UsesMarker", resourceCulture);
            }
        }
        
        public static string VBR_fixed_ {
            get {
                return ResourceManager.GetString("VBR_fixed_", resourceCulture);
            }
        }
        
        public static string VBR_peak_ {
            get {
                return ResourceManager.GetString("VBR_peak_", resourceCulture);
            }
        }
        
        public static string VBR_quality_ {
            get {
                return ResourceManager.GetString("VBR_quality_", resourceCulture);
            }
        }
        
        public static string ValidLicenseNotFoundLorvitor {
            get {
                return ResourceManager.GetString("ValidLicenseNotFoundLorvitor", resourceCulture);
            }
        }
        
        public static string Validation {
            get {
                return ResourceManager.GetString("Validation", resourceCulture);
            }
        }
        
        public static string Value {
            get {
                return ResourceManager.GetString("Value", resourceCulture);
            }
        }
        
        public static string ValueB {
            get {
                return ResourceManager.GetString("ValueB", resourceCulture);
            }
        }
        
        public static string ValueForMarker {
            get {
                return ResourceManager.GetString("ValueForMarker", resourceCulture);
            }
        }
        
        public static string ValueRangeError {
            get {
                return ResourceManager.GetString("ValueRangeError", resourceCulture);
            }
        }
        
        public static string ValuesWithSameNameAreGrouped {
            get {
                return ResourceManager.GetString("ValuesWithSameNameAreGrouped", resourceCulture);
            }
        }
        
        public static string Variable_bit_rate {
            get {
                return ResourceManager.GetString("Variable_bit_rate", resourceCulture);
            }
        }
        
        public static string Verify_that_upgrade_is_applied_by_observing_that_LED_alternates_green_amber__once_upgrade_is_complete_green_LED_will_blink_ {
            get {
                return ResourceManager.GetString("Verify_that_upgrade_is_applied_by_observing_that_LED_alternates_green_amber__once_upgrade_is_complete_green_LED_will_blink_", resourceCulture);
            }
        }
        
        public static string Version {
            get {
                return ResourceManager.GetString("Version", resourceCulture);
            }
        }
        
        public static string Video {
            get {
                return ResourceManager.GetString("Video", resourceCulture);
            }
        }
        
        public static string VideoActivity {
            get {
                return ResourceManager.GetString("VideoActivity", resourceCulture);
            }
        }
        
        public static string VideoAudioDescription {
            get {
                return ResourceManager.GetString("VideoAudioDescription", resourceCulture);
            }
        }
        
        public static string VideoCamera {
            get {
                return ResourceManager.GetString("VideoCamera", resourceCulture);
            }
        }
        
        public static string VideoChannels {
            get {
                return ResourceManager.GetString("VideoChannels", resourceCulture);
            }
        }
        
        public static string VideoChannelsDescription {
            get {
                return ResourceManager.GetString("VideoChannelsDescription", resourceCulture);
            }
        }
        
        public static string VideoDevice {
            get {
                return ResourceManager.GetString("VideoDevice", resourceCulture);
            }
        }
        
        public static string VideoDownloadComplete {
            get {
                return ResourceManager.GetString("VideoDownloadComplete", resourceCulture);
            }
        }
        
        public static string VideoDownloadFailed {
            get {
                return ResourceManager.GetString("VideoDownloadFailed", resourceCulture);
            }
        }
        
        public static string VideoDownloadStarted {
            get {
                return ResourceManager.GetString("VideoDownloadStarted", resourceCulture);
            }
        }
        
        public static string VideoFileSize1 {
            get {
                return ResourceManager.GetString("VideoFileSize1", resourceCulture);
            }
        }
        
        public static string VideoFileSize2 {
            get {
                return ResourceManager.GetString("VideoFileSize2", resourceCulture);
            }
        }
        
        public static string VideoImportWarning {
            get {
                return ResourceManager.GetString("VideoImportWarning", resourceCulture);
            }
        }
        
        public static string VideoImportWarningCaption {
            get {
                return ResourceManager.GetString("VideoImportWarningCaption", resourceCulture);
            }
        }
        
        public static string VideoMirror {
            get {
                return ResourceManager.GetString("VideoMirror", resourceCulture);
            }
        }
        
        public static string VideoMirrorDescription {
            get {
                return ResourceManager.GetString("VideoMirrorDescription", resourceCulture);
            }
        }
        
        public static string VideoPlayer {
            get {
                return ResourceManager.GetString("VideoPlayer", resourceCulture);
            }
        }
        
        public static string VideoProfiles {
            get {
                return ResourceManager.GetString("VideoProfiles", resourceCulture);
            }
        }
        
        public static string VideoProperties {
            get {
                return ResourceManager.GetString("VideoProperties", resourceCulture);
            }
        }
        
        public static string VideoPropertiesDescription {
            get {
                return ResourceManager.GetString("VideoPropertiesDescription", resourceCulture);
            }
        }
        
        public static string VideoRecording {
            get {
                return ResourceManager.GetString("VideoRecording", resourceCulture);
            }
        }
        
        public static string Video_ {
            get {
                return ResourceManager.GetString("Video_", resourceCulture);
            }
        }
        
        public static string WindowsRecycleBin {
            get {
                return ResourceManager.GetString("WindowsRecycleBin", resourceCulture);
            }
        }
        
        public static string WindowsSystemVolumeInfo {
            get {
                return ResourceManager.GetString("WindowsSystemVolumeInfo", resourceCulture);
            }
        }
        
        public static string days {
            get {
                return ResourceManager.GetString("days", resourceCulture);
            }
        }
        
        public static string sec {
            get {
                return ResourceManager.GetString("sec", resourceCulture);
            }
        }
        
        public static string seconds {
            get {
                return ResourceManager.GetString("seconds", resourceCulture);
            }
        }
        
        public static string PlethChannel {
            get {
                return ResourceManager.GetString("PlethChannel", resourceCulture);
            }
        }
        
        public static string PulseWaveThresholdingSignalChannel {
            get {
                return ResourceManager.GetString("PulseWaveThresholdingSignalChannel", resourceCulture);
            }
        }
        
        public static string PlethSignalTypeChannel {
            get {
                return ResourceManager.GetString("PlethSignalTypeChannel", resourceCulture);
            }
        }
        
        public static string MinimumDropSetting {
            get {
                return ResourceManager.GetString("MinimumDropSetting", resourceCulture);
            }
        }
        
        public static string MinimumRecoverySetting {
            get {
                return ResourceManager.GetString("MinimumRecoverySetting", resourceCulture);
            }
        }
        
        public static string MinimumEventDurationSetting {
            get {
                return ResourceManager.GetString("MinimumEventDurationSetting", resourceCulture);
            }
        }
        
        public static string MaximumEventDurationSetting {
            get {
                return ResourceManager.GetString("MaximumEventDurationSetting", resourceCulture);
            }
        }
        
        public static string MaximunmPulseWaveDurationSetting {
            get {
                return ResourceManager.GetString("MaximunmPulseWaveDurationSetting", resourceCulture);
            }
        }
        
        public static string MinimumIntervalBetweenPulseWavesSetting {
            get {
                return ResourceManager.GetString("MinimumIntervalBetweenPulseWavesSetting", resourceCulture);
            }
        }
        
        public static string ExcludeDuringMovementSetting {
            get {
                return ResourceManager.GetString("ExcludeDuringMovementSetting", resourceCulture);
            }
        }
    }
}
