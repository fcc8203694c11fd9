namespace BraneRix.CommonStrings {
    public partial class Strings {
        
        public static string ExportWarning {
            get {
                return ResourceManager.GetString("ExportWarning", resourceCulture);
            }
        }
        
        public static string Extended {
            get {
                return ResourceManager.GetString("Extended", resourceCulture);
            }
        }
        
        public static string Failed {
            get {
                return ResourceManager.GetString("Failed", resourceCulture);
            }
        }
        
        public static string FAiledToConnectWithAccessPoint {
            get {
                return ResourceManager.GetString("FAiledToConnectWithAccessPoint", resourceCulture);
            }
        }
        
        public static string FailedToConnectWithDevice {
            get {
                return ResourceManager.GetString("FailedToConnectWithDevice", resourceCulture);
            }
        }
        
        public static string FailedToCreateFolder {
            get {
                return ResourceManager.GetString("FailedToCreateFolder", resourceCulture);
            }
        }
        
        public static string FailedToCreateRecording {
            get {
                return ResourceManager.GetString("FailedToCreateRecording", resourceCulture);
            }
        }
        
        public static string FailedToGenerateConfiguration {
            get {
                return ResourceManager.GetString("FailedToGenerateConfiguration", resourceCulture);
            }
        }
        
        public static string FailedToGeneratePatientInfo {
            get {
                return ResourceManager.GetString("FailedToGeneratePatientInfo", resourceCulture);
            }
        }
        
        public static string FailedToInitializeRecordingDevice {
            get {
                return ResourceManager.GetString("FailedToInitializeRecordingDevice", resourceCulture);
            }
        }
        
        public static string FailedToLoadRecording {
            get {
                return ResourceManager.GetString("FailedToLoadRecording", resourceCulture);
            }
        }
        
        public static string FailedToRemoveOldPTTFile {
            get {
                return ResourceManager.GetString("FailedToRemoveOldPTTFile", resourceCulture);
            }
        }
        
        public static string FailedToResetRecordingCaption {
            get {
                return ResourceManager.GetString("FailedToResetRecordingCaption", resourceCulture);
            }
        }
        
        public static string FailedToResetRecordingDescription {
            get {
                return ResourceManager.GetString("FailedToResetRecordingDescription", resourceCulture);
            }
        }
        
        public static string FailedToRestartRecording {
            get {
                return ResourceManager.GetString("FailedToRestartRecording", resourceCulture);
            }
        }
        
        public static string FAiledToSetDeviceTime {
            get {
                return ResourceManager.GetString("FAiledToSetDeviceTime", resourceCulture);
            }
        }
        
        public static string FailedToStartRecording {
            get {
                return ResourceManager.GetString("FailedToStartRecording", resourceCulture);
            }
        }
        
        public static string FailedToStartStreaming {
            get {
                return ResourceManager.GetString("FailedToStartStreaming", resourceCulture);
            }
        }
        
        public static string FailedToStopDevice {
            get {
                return ResourceManager.GetString("FailedToStopDevice", resourceCulture);
            }
        }
        
        public static string FailedToWritepathInfo {
            get {
                return ResourceManager.GetString("FailedToWritepathInfo", resourceCulture);
            }
        }
        
        public static string FailesToAcquireBTAddress {
            get {
                return ResourceManager.GetString("FailesToAcquireBTAddress", resourceCulture);
            }
        }
        
        public static string Failure {
            get {
                return ResourceManager.GetString("Failure", resourceCulture);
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
        
        public static string Field {
            get {
                return ResourceManager.GetString("Field", resourceCulture);
            }
        }
        
        public static string Fields {
            get {
                return ResourceManager.GetString("Fields", resourceCulture);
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
        
        public static string FieldTypeNumber {
            get {
                return ResourceManager.GetString("FieldTypeNumber", resourceCulture);
            }
        }
        
        public static string FieldTypeParagraph {
            get {
                return ResourceManager.GetString("FieldTypeParagraph", resourceCulture);
            }
        }
        
        public static string FieldTypeText {
            get {
                return ResourceManager.GetString("FieldTypeText", resourceCulture);
            }
        }
        
        public static string FileAIsAValidLicenseFile {
            get {
                return ResourceManager.GetString("FileAIsAValidLicenseFile", resourceCulture);
            }
        }
        
        public static string FileAIsUnsigned {
            get {
                return ResourceManager.GetString("FileAIsUnsigned", resourceCulture);
            }
        }
        
        public static string FileFormat {
            get {
                return ResourceManager.GetString("FileFormat", resourceCulture);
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
        
        public static string FileFormat_MITFilter {
            get {
                return ResourceManager.GetString("FileFormat_MITFilter", resourceCulture);
            }
        }
        
        public static string FileIsNotALicenseFile {
            get {
                return ResourceManager.GetString("FileIsNotALicenseFile", resourceCulture);
            }
        }
        
        public static string Files {
            get {
                return ResourceManager.GetString("Files", resourceCulture);
            }
        }
        
        public static string FilesDescription {
            get {
                return ResourceManager.GetString("FilesDescription", resourceCulture);
            }
        }
        
        public static string Filter {
            get {
                return ResourceManager.GetString("Filter", resourceCulture);
            }
        }
        
        public static string FilterCustom {
            get {
                return ResourceManager.GetString("FilterCustom", resourceCulture);
            }
        }
        
        public static string FilteredSignals {
            get {
                return ResourceManager.GetString("FilteredSignals", resourceCulture);
            }
        }
        
        public static string FilterFreqAbove {
            get {
                return ResourceManager.GetString("FilterFreqAbove", resourceCulture);
            }
        }
        
        public static string FilterFreqAboveAndBelow {
            get {
                return ResourceManager.GetString("FilterFreqAboveAndBelow", resourceCulture);
            }
        }
        
        public static string FilterFreqBelow {
            get {
                return ResourceManager.GetString("FilterFreqBelow", resourceCulture);
            }
        }
        
        public static string FilterFrequenciesAboveDescription {
            get {
                return ResourceManager.GetString("FilterFrequenciesAboveDescription", resourceCulture);
            }
        }
        
        public static string FilterFrequenciesAboveDescriptionWithValue {
            get {
                return ResourceManager.GetString("FilterFrequenciesAboveDescriptionWithValue", resourceCulture);
            }
        }
        
        public static string FilterFrequenciesBelowDescription {
            get {
                return ResourceManager.GetString("FilterFrequenciesBelowDescription", resourceCulture);
            }
        }
        
        public static string FilterFrequenciesBelowDescriptionWithVAlue {
            get {
                return ResourceManager.GetString("FilterFrequenciesBelowDescriptionWithVAlue", resourceCulture);
            }
        }
        
        public static string FilterLowFrequency {
            get {
                return ResourceManager.GetString("FilterLowFrequency", resourceCulture);
            }
        }
        
        public static string FilterOther {
            get {
                return ResourceManager.GetString("FilterOther", resourceCulture);
            }
        }
        
        public static string FilterOutsideOfRange {
            get {
                return ResourceManager.GetString("FilterOutsideOfRange", resourceCulture);
            }
        }
        
        public static string FilterPowerlineDescription {
            get {
                return ResourceManager.GetString("FilterPowerlineDescription", resourceCulture);
            }
        }
        
        public static string FilterPowerlineDisturbance {
            get {
                return ResourceManager.GetString("FilterPowerlineDisturbance", resourceCulture);
            }
        }
        
        public static string FilterPresets {
            get {
                return ResourceManager.GetString("FilterPresets", resourceCulture);
            }
        }
        
        public static string FilterResetDescription {
            get {
                return ResourceManager.GetString("FilterResetDescription", resourceCulture);
            }
        }
        
        public static string FilterSignalInverted {
            get {
                return ResourceManager.GetString("FilterSignalInverted", resourceCulture);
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
        
        public static string FirmwareUpdateCheckNow {
            get {
                return ResourceManager.GetString("FirmwareUpdateCheckNow", resourceCulture);
            }
        }
        
        public static string FirstName {
            get {
                return ResourceManager.GetString("FirstName", resourceCulture);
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
        
        public static string Flowgenerator {
            get {
                return ResourceManager.GetString("Flowgenerator", resourceCulture);
            }
        }
        
        public static string FlowLimitation {
            get {
                return ResourceManager.GetString("FlowLimitation", resourceCulture);
            }
        }
        
        public static string FlowLimitationIndex {
            get {
                return ResourceManager.GetString("FlowLimitationIndex", resourceCulture);
            }
        }
        
        public static string FlowVolumeLoops {
            get {
                return ResourceManager.GetString("FlowVolumeLoops", resourceCulture);
            }
        }
        
        public static string FolderDoesNotExist {
            get {
                return ResourceManager.GetString("FolderDoesNotExist", resourceCulture);
            }
        }
        
        public static string FolderDoesNotExistCreateNewOne {
            get {
                return ResourceManager.GetString("FolderDoesNotExistCreateNewOne", resourceCulture);
            }
        }
        
        public static string FolderName {
            get {
                return ResourceManager.GetString("FolderName", resourceCulture);
            }
        }
        
        public static string FolderNameDescription {
            get {
                return ResourceManager.GetString("FolderNameDescription", resourceCulture);
            }
        }
        
        public static string FolderNameExists {
            get {
                return ResourceManager.GetString("FolderNameExists", resourceCulture);
            }
        }
        
        public static string Folders {
            get {
                return ResourceManager.GetString("Folders", resourceCulture);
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
        
        public static string Format {
            get {
                return ResourceManager.GetString("Format", resourceCulture);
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
        
        public static string FormatLabelEpochTime {
            get {
                return ResourceManager.GetString("FormatLabelEpochTime", resourceCulture);
            }
        }
        
        public static string FormatLabelFloatingValue {
            get {
                return ResourceManager.GetString("FormatLabelFloatingValue", resourceCulture);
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
        
        public static string FormatLabelMinutes {
            get {
                return ResourceManager.GetString("FormatLabelMinutes", resourceCulture);
            }
        }
        
        public static string FormatLabelPercentage {
            get {
                return ResourceManager.GetString("FormatLabelPercentage", resourceCulture);
            }
        }
        
        public static string FormatLabelSeconds {
            get {
                return ResourceManager.GetString("FormatLabelSeconds", resourceCulture);
            }
        }
        
        public static string FormatLabelTime {
            get {
                return ResourceManager.GetString("FormatLabelTime", resourceCulture);
            }
        }
        
        public static string FormatMinutes {
            get {
                return ResourceManager.GetString("FormatMinutes", resourceCulture);
            }
        }
        
        public static string FormatPercentage {
            get {
                return ResourceManager.GetString("FormatPercentage", resourceCulture);
            }
        }
        
        public static string FormatSeconds {
            get {
                return ResourceManager.GetString("FormatSeconds", resourceCulture);
            }
        }
        
        public static string FormatTime {
            get {
                return ResourceManager.GetString("FormatTime", resourceCulture);
            }
        }
        
        public static string FormattingBullets {
            get {
                return ResourceManager.GetString("FormattingBullets", resourceCulture);
            }
        }
        
        public static string FormattingToolbar_FormattingToolbar_File {
            get {
                return ResourceManager.GetString("FormattingToolbar_FormattingToolbar_File", resourceCulture);
            }
        }
        
        public static string ForNumberOfNights {
            get {
                return ResourceManager.GetString("ForNumberOfNights", resourceCulture);
            }
        }
        
        public static string FosCamCameraName {
            get {
                return ResourceManager.GetString("FosCamCameraName", resourceCulture);
            }
        }
        
        public static string FoscamWizardTitle {
            get {
                return ResourceManager.GetString("FoscamWizardTitle", resourceCulture);
            }
        }
        
        public static string FotToPageWidth {
            get {
                return ResourceManager.GetString("FotToPageWidth", resourceCulture);
            }
        }
        
        public static string FromDevice {
            get {
                return ResourceManager.GetString("FromDevice", resourceCulture);
            }
        }
        
        public static string FromTo {
            get {
                return ResourceManager.GetString("FromTo", resourceCulture);
            }
        }
        
        public static string FullName {
            get {
                return ResourceManager.GetString("FullName", resourceCulture);
            }
        }
        
        public static string GDT_AbdomenQuality {
            get {
                return ResourceManager.GetString("GDT_AbdomenQuality", resourceCulture);
            }
        }
        
        public static string GDT_AH {
            get {
                return ResourceManager.GetString("GDT_AH", resourceCulture);
            }
        }
        
        public static string GDT_AHCount {
            get {
                return ResourceManager.GetString("GDT_AHCount", resourceCulture);
            }
        }
        
        public static string GDT_AHIndexH {
            get {
                return ResourceManager.GetString("GDT_AHIndexH", resourceCulture);
            }
        }
        
        public static string GDT_AirflowQuality {
            get {
                return ResourceManager.GetString("GDT_AirflowQuality", resourceCulture);
            }
        }
        
        public static string GDT_AllowEditingOfPatientID {
            get {
                return ResourceManager.GetString("GDT_AllowEditingOfPatientID", resourceCulture);
            }
        }
        
        public static string GDT_AllowReviewForAllMessages {
            get {
                return ResourceManager.GetString("GDT_AllowReviewForAllMessages", resourceCulture);
            }
        }
        
        public static string GDT_AllowStartingANew {
            get {
                return ResourceManager.GetString("GDT_AllowStartingANew", resourceCulture);
            }
        }
        
        public static string GDT_ApneaCount {
            get {
                return ResourceManager.GetString("GDT_ApneaCount", resourceCulture);
            }
        }
        
        public static string GDT_ApneaIndexH {
            get {
                return ResourceManager.GetString("GDT_ApneaIndexH", resourceCulture);
            }
        }
        
        public static string GDT_AverageApneaS {
            get {
                return ResourceManager.GetString("GDT_AverageApneaS", resourceCulture);
            }
        }
        
        public static string GDT_AverageDesatDrop {
            get {
                return ResourceManager.GetString("GDT_AverageDesatDrop", resourceCulture);
            }
        }
        
        public static string GDT_AverageDesatS {
            get {
                return ResourceManager.GetString("GDT_AverageDesatS", resourceCulture);
            }
        }
        
        public static string GDT_AverageEventS {
            get {
                return ResourceManager.GetString("GDT_AverageEventS", resourceCulture);
            }
        }
        
        public static string GDT_AverageHypopneaS {
            get {
                return ResourceManager.GetString("GDT_AverageHypopneaS", resourceCulture);
            }
        }
        
        public static string GDT_AverageLowDesat {
            get {
                return ResourceManager.GetString("GDT_AverageLowDesat", resourceCulture);
            }
        }
        
        public static string GDT_AveragePulse {
            get {
                return ResourceManager.GetString("GDT_AveragePulse", resourceCulture);
            }
        }
        
        public static string GDT_AverageSpo2 {
            get {
                return ResourceManager.GetString("GDT_AverageSpo2", resourceCulture);
            }
        }
        
        public static string GDT_BaselineSpo2 {
            get {
                return ResourceManager.GetString("GDT_BaselineSpo2", resourceCulture);
            }
        }
        
        public static string GDT_CharacterSet {
            get {
                return ResourceManager.GetString("GDT_CharacterSet", resourceCulture);
            }
        }
        
        public static string GDT_ClearAllEntries {
            get {
                return ResourceManager.GetString("GDT_ClearAllEntries", resourceCulture);
            }
        }
        
        public static string GDT_CodePage_ANSI {
            get {
                return ResourceManager.GetString("GDT_CodePage_ANSI", resourceCulture);
            }
        }
        
        public static string GDT_CodePage_ASCII {
            get {
                return ResourceManager.GetString("GDT_CodePage_ASCII", resourceCulture);
            }
        }
        
        public static string GDT_CodePage_ASCIIIBM {
            get {
                return ResourceManager.GetString("GDT_CodePage_ASCIIIBM", resourceCulture);
            }
        }
        
        public static string GDT_ConnectDeviceDialog {
            get {
                return ResourceManager.GetString("GDT_ConnectDeviceDialog", resourceCulture);
            }
        }
        
        public static string GDT_DesatIndexH {
            get {
                return ResourceManager.GetString("GDT_DesatIndexH", resourceCulture);
            }
        }
        
        public static string GDT_Desaturations {
            get {
                return ResourceManager.GetString("GDT_Desaturations", resourceCulture);
            }
        }
        
        public static string GDT_DescripbeReport {
            get {
                return ResourceManager.GetString("GDT_DescripbeReport", resourceCulture);
            }
        }
        
        public static string GDT_DeviceAndMethod {
            get {
                return ResourceManager.GetString("GDT_DeviceAndMethod", resourceCulture);
            }
        }
        
        public static string GDT_DoNotExportReports {
            get {
                return ResourceManager.GetString("GDT_DoNotExportReports", resourceCulture);
            }
        }
        
        public static string GDT_DownloadRecording {
            get {
                return ResourceManager.GetString("GDT_DownloadRecording", resourceCulture);
            }
        }
        
        public static string GDT_Edit {
            get {
                return ResourceManager.GetString("GDT_Edit", resourceCulture);
            }
        }
        
        public static string GDT_EnableSenderAndReceiverID {
            get {
                return ResourceManager.GetString("GDT_EnableSenderAndReceiverID", resourceCulture);
            }
        }
        
        public static string GDT_EnablingThisOption {
            get {
                return ResourceManager.GetString("GDT_EnablingThisOption", resourceCulture);
            }
        }
        
        public static string GDT_Error_FileExists {
            get {
                return ResourceManager.GetString("GDT_Error_FileExists", resourceCulture);
            }
        }
        
        public static string GDT_ExportConfiguration {
            get {
                return ResourceManager.GetString("GDT_ExportConfiguration", resourceCulture);
            }
        }
        
        public static string GDT_ExportConfigurationFilter {
            get {
                return ResourceManager.GetString("GDT_ExportConfigurationFilter", resourceCulture);
            }
        }
        
        public static string GDT_ExportFilename {
            get {
                return ResourceManager.GetString("GDT_ExportFilename", resourceCulture);
            }
        }
        
        public static string GDT_ExportFollowingParameters {
            get {
                return ResourceManager.GetString("GDT_ExportFollowingParameters", resourceCulture);
            }
        }
        
        public static string GDT_ExportFollowingTables {
            get {
                return ResourceManager.GetString("GDT_ExportFollowingTables", resourceCulture);
            }
        }
        
        public static string GDT_ExportGDTConfiguration {
            get {
                return ResourceManager.GetString("GDT_ExportGDTConfiguration", resourceCulture);
            }
        }
        
        public static string GDT_ExportInterpretationNotes {
            get {
                return ResourceManager.GetString("GDT_ExportInterpretationNotes", resourceCulture);
            }
        }
        
        public static string GDT_ExportParameters {
            get {
                return ResourceManager.GetString("GDT_ExportParameters", resourceCulture);
            }
        }
        
        public static string GDT_ExportResults {
            get {
                return ResourceManager.GetString("GDT_ExportResults", resourceCulture);
            }
        }
        
        public static string GDT_ExportSuccessful {
            get {
                return ResourceManager.GetString("GDT_ExportSuccessful", resourceCulture);
            }
        }
        
        public static string GDT_ExportTables {
            get {
                return ResourceManager.GetString("GDT_ExportTables", resourceCulture);
            }
        }
        
        public static string GDT_ExportTechnicianComments {
            get {
                return ResourceManager.GetString("GDT_ExportTechnicianComments", resourceCulture);
            }
        }
        
        public static string GDT_ExportToPMs {
            get {
                return ResourceManager.GetString("GDT_ExportToPMs", resourceCulture);
            }
        }
        
        public static string GDT_ExportUnsuccessful {
            get {
                return ResourceManager.GetString("GDT_ExportUnsuccessful", resourceCulture);
            }
        }
        
        public static string GDT_FailedToOpenRecording {
            get {
                return ResourceManager.GetString("GDT_FailedToOpenRecording", resourceCulture);
            }
        }
        
        public static string GDT_FieldMappings {
            get {
                return ResourceManager.GetString("GDT_FieldMappings", resourceCulture);
            }
        }
        
        public static string GDT_FieldName {
            get {
                return ResourceManager.GetString("GDT_FieldName", resourceCulture);
            }
        }
        
        public static string GDT_GDTID {
            get {
                return ResourceManager.GetString("GDT_GDTID", resourceCulture);
            }
        }
        
        public static string GDT_GDTOPtions {
            get {
                return ResourceManager.GetString("GDT_GDTOPtions", resourceCulture);
            }
        }
        
        public static string GDT_HighestPulse {
            get {
                return ResourceManager.GetString("GDT_HighestPulse", resourceCulture);
            }
        }
        
        public static string GDT_HypopneaIndexH {
            get {
                return ResourceManager.GetString("GDT_HypopneaIndexH", resourceCulture);
            }
        }
        
        public static string GDT_ImportConfiguration {
            get {
                return ResourceManager.GetString("GDT_ImportConfiguration", resourceCulture);
            }
        }
        
        public static string GDT_ImportConfigurationFilter {
            get {
                return ResourceManager.GetString("GDT_ImportConfigurationFilter", resourceCulture);
            }
        }
        
        public static string GDT_ImportFilename {
            get {
                return ResourceManager.GetString("GDT_ImportFilename", resourceCulture);
            }
        }
        
        public static string GDT_ImportGDTConfiguration {
            get {
                return ResourceManager.GetString("GDT_ImportGDTConfiguration", resourceCulture);
            }
        }
        
        public static string GDT_ImportingUnsuccessful {
            get {
                return ResourceManager.GetString("GDT_ImportingUnsuccessful", resourceCulture);
            }
        }
        
        public static string GDT_ImportSuccessful {
            get {
                return ResourceManager.GetString("GDT_ImportSuccessful", resourceCulture);
            }
        }
        
        public static string GDT_IndexH {
            get {
                return ResourceManager.GetString("GDT_IndexH", resourceCulture);
            }
        }
        
        public static string GDT_InputFolder {
            get {
                return ResourceManager.GetString("GDT_InputFolder", resourceCulture);
            }
        }
        
        public static string GDT_LargestDesatDrop {
            get {
                return ResourceManager.GetString("GDT_LargestDesatDrop", resourceCulture);
            }
        }
        
        public static string GDT_LongestApneaS {
            get {
                return ResourceManager.GetString("GDT_LongestApneaS", resourceCulture);
            }
        }
        
        public static string GDT_LongestDesatS {
            get {
                return ResourceManager.GetString("GDT_LongestDesatS", resourceCulture);
            }
        }
        
        public static string GDT_LongestEventS {
            get {
                return ResourceManager.GetString("GDT_LongestEventS", resourceCulture);
            }
        }
        
        public static string GDT_LongestHypopneaS {
            get {
                return ResourceManager.GetString("GDT_LongestHypopneaS", resourceCulture);
            }
        }
        
        public static string GDT_LowestDesat {
            get {
                return ResourceManager.GetString("GDT_LowestDesat", resourceCulture);
            }
        }
        
        public static string GDT_LowestPulse {
            get {
                return ResourceManager.GetString("GDT_LowestPulse", resourceCulture);
            }
        }
        
        public static string GDT_LowestSpo2 {
            get {
                return ResourceManager.GetString("GDT_LowestSpo2", resourceCulture);
            }
        }
        
        public static string GDT_MappingOnluMade {
            get {
                return ResourceManager.GetString("GDT_MappingOnluMade", resourceCulture);
            }
        }
        
        public static string GDT_Mappings {
            get {
                return ResourceManager.GetString("GDT_Mappings", resourceCulture);
            }
        }
        
        public static string GDT_MapsTo {
            get {
                return ResourceManager.GetString("GDT_MapsTo", resourceCulture);
            }
        }
        
        public static string GDT_NameAndID {
            get {
                return ResourceManager.GetString("GDT_NameAndID", resourceCulture);
            }
        }
        
        public static string GDT_NewRecording {
            get {
                return ResourceManager.GetString("GDT_NewRecording", resourceCulture);
            }
        }
        
        public static string GDT_NoDeviceFound {
            get {
                return ResourceManager.GetString("GDT_NoDeviceFound", resourceCulture);
            }
        }
        
        public static string GDT_NoValidGDTFiles {
            get {
                return ResourceManager.GetString("GDT_NoValidGDTFiles", resourceCulture);
            }
        }
        
        public static string GDT_LorvitorGDTID {
            get {
                return ResourceManager.GetString("GDT_LorvitorGDTID", resourceCulture);
            }
        }
        
        public static string GDT_OpenRecording {
            get {
                return ResourceManager.GetString("GDT_OpenRecording", resourceCulture);
            }
        }
        
        public static string GDT_OpenRecordingError {
            get {
                return ResourceManager.GetString("GDT_OpenRecordingError", resourceCulture);
            }
        }
        
        public static string GDT_Option_ClearAllEntries {
            get {
                return ResourceManager.GetString("GDT_Option_ClearAllEntries", resourceCulture);
            }
        }
        
        public static string GDT_Option_DownloadRecording {
            get {
                return ResourceManager.GetString("GDT_Option_DownloadRecording", resourceCulture);
            }
        }
        
        public static string GDT_Option_NewRecording {
            get {
                return ResourceManager.GetString("GDT_Option_NewRecording", resourceCulture);
            }
        }
        
        public static string GDT_Option_OpenRecording {
            get {
                return ResourceManager.GetString("GDT_Option_OpenRecording", resourceCulture);
            }
        }
        
        public static string GDT_Option_Options {
            get {
                return ResourceManager.GetString("GDT_Option_Options", resourceCulture);
            }
        }
        
        public static string GDT_Options {
            get {
                return ResourceManager.GetString("GDT_Options", resourceCulture);
            }
        }
        
        public static string GDT_OuputFolder {
            get {
                return ResourceManager.GetString("GDT_OuputFolder", resourceCulture);
            }
        }
        
        public static string GDT_OverwriteExistingConfiguration {
            get {
                return ResourceManager.GetString("GDT_OverwriteExistingConfiguration", resourceCulture);
            }
        }
        
        public static string GDT_OverwriteWarning {
            get {
                return ResourceManager.GetString("GDT_OverwriteWarning", resourceCulture);
            }
        }
        
        public static string GDT_PatientNotFound {
            get {
                return ResourceManager.GetString("GDT_PatientNotFound", resourceCulture);
            }
        }
        
        public static string GDT_PmsGDTID {
            get {
                return ResourceManager.GetString("GDT_PmsGDTID", resourceCulture);
            }
        }
        
        public static string GDT_PublishRecording {
            get {
                return ResourceManager.GetString("GDT_PublishRecording", resourceCulture);
            }
        }
        
        public static string GDT_PublishReportDialog {
            get {
                return ResourceManager.GetString("GDT_PublishReportDialog", resourceCulture);
            }
        }
        
        public static string GDT_RecordingDurationMin {
            get {
                return ResourceManager.GetString("GDT_RecordingDurationMin", resourceCulture);
            }
        }
        
        public static string GDT_RecordingStartMin {
            get {
                return ResourceManager.GetString("GDT_RecordingStartMin", resourceCulture);
            }
        }
        
        public static string GDT_RemoveAllFiles {
            get {
                return ResourceManager.GetString("GDT_RemoveAllFiles", resourceCulture);
            }
        }
        
        public static string GDT_RemoveGDTEntries {
            get {
                return ResourceManager.GetString("GDT_RemoveGDTEntries", resourceCulture);
            }
        }
        
        public static string GDT_RemoveGDTFilesAfterImport {
            get {
                return ResourceManager.GetString("GDT_RemoveGDTFilesAfterImport", resourceCulture);
            }
        }
        
        public static string GDT_ReportArchiveFolder {
            get {
                return ResourceManager.GetString("GDT_ReportArchiveFolder", resourceCulture);
            }
        }
        
        public static string GDT_RespirationSummary {
            get {
                return ResourceManager.GetString("GDT_RespirationSummary", resourceCulture);
            }
        }
        
        public static string GDT_RespirationSummaryNonSupine {
            get {
                return ResourceManager.GetString("GDT_RespirationSummaryNonSupine", resourceCulture);
            }
        }
        
        public static string GDT_RespirationSummarySupine {
            get {
                return ResourceManager.GetString("GDT_RespirationSummarySupine", resourceCulture);
            }
        }
        
        public static string GDT_RespiratoryByPosition {
            get {
                return ResourceManager.GetString("GDT_RespiratoryByPosition", resourceCulture);
            }
        }
        
        public static string GDT_ReviewPatient {
            get {
                return ResourceManager.GetString("GDT_ReviewPatient", resourceCulture);
            }
        }
        
        public static string GDT_ScheduledForReview {
            get {
                return ResourceManager.GetString("GDT_ScheduledForReview", resourceCulture);
            }
        }
    }
}
