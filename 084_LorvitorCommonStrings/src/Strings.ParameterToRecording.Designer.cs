namespace Lorvitor.CommonStrings {
    public partial class Strings {
        
        public static string ParameterMethodSignalMinimumValueExample {
            get {
                return ResourceManager.GetString("ParameterMethodSignalMinimumValueExample", resourceCulture);
            }
        }
        
        public static string ParameterMethodSignalMinimumValueLabel {
            get {
                return ResourceManager.GetString("ParameterMethodSignalMinimumValueLabel", resourceCulture);
            }
        }
        
        public static string ParameterMethodSignalStdValueDefinitionFormat {
            get {
                return ResourceManager.GetString("ParameterMethodSignalStdValueDefinitionFormat", resourceCulture);
            }
        }
        
        public static string ParameterMethodSignalStdValueExample {
            get {
                return ResourceManager.GetString("ParameterMethodSignalStdValueExample", resourceCulture);
            }
        }
        
        public static string ParameterMethodSignalStdValueLabel {
            get {
                return ResourceManager.GetString("ParameterMethodSignalStdValueLabel", resourceCulture);
            }
        }
        
        public static string ParameterMethodTotalDurationDefinitionFormat {
            get {
                return ResourceManager.GetString("ParameterMethodTotalDurationDefinitionFormat", resourceCulture);
            }
        }
        
        public static string ParameterMethodTotalDurationExample {
            get {
                return ResourceManager.GetString("ParameterMethodTotalDurationExample", resourceCulture);
            }
        }
        
        public static string ParameterMethodTotalDurationInSignalDefinitionFormat {
            get {
                return ResourceManager.GetString("ParameterMethodTotalDurationInSignalDefinitionFormat", resourceCulture);
            }
        }
        
        public static string ParameterMethodTotalDurationInSignalExample {
            get {
                return ResourceManager.GetString("ParameterMethodTotalDurationInSignalExample", resourceCulture);
            }
        }
        
        public static string ParameterMethodTotalDurationInSignalLabel {
            get {
                return ResourceManager.GetString("ParameterMethodTotalDurationInSignalLabel", resourceCulture);
            }
        }
        
        public static string ParameterMethodTotalDurationInSignalPercentageDefinitionFormat {
            get {
                return ResourceManager.GetString("ParameterMethodTotalDurationInSignalPercentageDefinitionFormat", resourceCulture);
            }
        }
        
        public static string ParameterMethodTotalDurationInSignalPercentageExample {
            get {
                return ResourceManager.GetString("ParameterMethodTotalDurationInSignalPercentageExample", resourceCulture);
            }
        }
        
        public static string ParameterMethodTotalDurationInSignalPercentageLabel {
            get {
                return ResourceManager.GetString("ParameterMethodTotalDurationInSignalPercentageLabel", resourceCulture);
            }
        }
        
        public static string ParameterMethodTotalDurationLabel {
            get {
                return ResourceManager.GetString("ParameterMethodTotalDurationLabel", resourceCulture);
            }
        }
        
        public static string ParameterMethodTotalDurationOfEventsDefinitionFormat {
            get {
                return ResourceManager.GetString("ParameterMethodTotalDurationOfEventsDefinitionFormat", resourceCulture);
            }
        }
        
        public static string ParameterMethodTotalDurationOfEventsExample {
            get {
                return ResourceManager.GetString("ParameterMethodTotalDurationOfEventsExample", resourceCulture);
            }
        }
        
        public static string ParameterMethodTotalDurationOfEventsLabel {
            get {
                return ResourceManager.GetString("ParameterMethodTotalDurationOfEventsLabel", resourceCulture);
            }
        }
        
        public static string Parameters {
            get {
                return ResourceManager.GetString("Parameters", resourceCulture);
            }
        }
        
        public static string ParameterSignals {
            get {
                return ResourceManager.GetString("ParameterSignals", resourceCulture);
            }
        }
        
        public static string ParameterView {
            get {
                return ResourceManager.GetString("ParameterView", resourceCulture);
            }
        }
        
        public static string ParameterViewControlCaption {
            get {
                return ResourceManager.GetString("ParameterViewControlCaption", resourceCulture);
            }
        }
        
        public static string PartNumberBetween {
            get {
                return ResourceManager.GetString("PartNumberBetween", resourceCulture);
            }
        }
        
        public static string Password {
            get {
                return ResourceManager.GetString("Password", resourceCulture);
            }
        }
        
        public static string PasswordsDoNotMatch {
            get {
                return ResourceManager.GetString("PasswordsDoNotMatch", resourceCulture);
            }
        }
        
        public static string Path {
            get {
                return ResourceManager.GetString("Path", resourceCulture);
            }
        }
        
        public static string Patient {
            get {
                return ResourceManager.GetString("Patient", resourceCulture);
            }
        }
        
        public static string PatientAddress {
            get {
                return ResourceManager.GetString("PatientAddress", resourceCulture);
            }
        }
        
        public static string PatientID {
            get {
                return ResourceManager.GetString("PatientID", resourceCulture);
            }
        }
        
        public static string PatientIdDescription {
            get {
                return ResourceManager.GetString("PatientIdDescription", resourceCulture);
            }
        }
        
        public static string PatientInformationLabel {
            get {
                return ResourceManager.GetString("PatientInformationLabel", resourceCulture);
            }
        }
        
        public static string PatientNameDescription {
            get {
                return ResourceManager.GetString("PatientNameDescription", resourceCulture);
            }
        }
        
        public static string PatientNotes {
            get {
                return ResourceManager.GetString("PatientNotes", resourceCulture);
            }
        }
        
        public static string PausedRecording {
            get {
                return ResourceManager.GetString("PausedRecording", resourceCulture);
            }
        }
        
        public static string PerformFactoryResetPrompt {
            get {
                return ResourceManager.GetString("PerformFactoryResetPrompt", resourceCulture);
            }
        }
        
        public static string PerformFactoryResetTitle {
            get {
                return ResourceManager.GetString("PerformFactoryResetTitle", resourceCulture);
            }
        }
        
        public static string Period_ComparisonRelation_AnyToOnset {
            get {
                return ResourceManager.GetString("Period_ComparisonRelation_AnyToOnset", resourceCulture);
            }
        }
        
        public static string Period_ComparisonRelation_EndToOnset {
            get {
                return ResourceManager.GetString("Period_ComparisonRelation_EndToOnset", resourceCulture);
            }
        }
        
        public static string Period_ComparisonRelation_OnsetToOnset {
            get {
                return ResourceManager.GetString("Period_ComparisonRelation_OnsetToOnset", resourceCulture);
            }
        }
        
        public static string PeriodCreationError {
            get {
                return ResourceManager.GetString("PeriodCreationError", resourceCulture);
            }
        }
        
        public static string PeriodCreationErrorCaption {
            get {
                return ResourceManager.GetString("PeriodCreationErrorCaption", resourceCulture);
            }
        }
        
        public static string PeriodGroupNameEmpty {
            get {
                return ResourceManager.GetString("PeriodGroupNameEmpty", resourceCulture);
            }
        }
        
        public static string PeriodicLimbMovementIndex {
            get {
                return ResourceManager.GetString("PeriodicLimbMovementIndex", resourceCulture);
            }
        }
        
        public static string PeriodNameReserved {
            get {
                return ResourceManager.GetString("PeriodNameReserved", resourceCulture);
            }
        }
        
        public static string Periodogram {
            get {
                return ResourceManager.GetString("Periodogram", resourceCulture);
            }
        }
        
        public static string Periods {
            get {
                return ResourceManager.GetString("Periods", resourceCulture);
            }
        }
        
        public static string PerSecond {
            get {
                return ResourceManager.GetString("PerSecond", resourceCulture);
            }
        }
        
        public static string Phasic {
            get {
                return ResourceManager.GetString("Phasic", resourceCulture);
            }
        }
        
        public static string Phone {
            get {
                return ResourceManager.GetString("Phone", resourceCulture);
            }
        }
        
        public static string PinRequired {
            get {
                return ResourceManager.GetString("PinRequired", resourceCulture);
            }
        }
        
        public static string Placement {
            get {
                return ResourceManager.GetString("Placement", resourceCulture);
            }
        }
        
        public static string Please_make_sure_the_recording_has_not_been_downloaded_before_downloading_ {
            get {
                return ResourceManager.GetString("Please_make_sure_the_recording_has_not_been_downloaded_before_downloading_", resourceCulture);
            }
        }
        
        public static string Please_remove_the_sheet_from_the_workspaces_layout_before_deleting_the_sheet {
            get {
                return ResourceManager.GetString("Please_remove_the_sheet_from_the_workspaces_layout_before_deleting_the_sheet", resourceCulture);
            }
        }
        
        public static string Please_resume_the_recording_on_the_same_computer_used_for_the_original_recording_ {
            get {
                return ResourceManager.GetString("Please_resume_the_recording_on_the_same_computer_used_for_the_original_recording_", resourceCulture);
            }
        }
        
        public static string PleaseCheckFilePermissions {
            get {
                return ResourceManager.GetString("PleaseCheckFilePermissions", resourceCulture);
            }
        }
        
        public static string PleaseEnsureAStableInternetBeforeProceeding {
            get {
                return ResourceManager.GetString("PleaseEnsureAStableInternetBeforeProceeding", resourceCulture);
            }
        }
        
        public static string PleaseLogInToOpenTask {
            get {
                return ResourceManager.GetString("PleaseLogInToOpenTask", resourceCulture);
            }
        }
        
        public static string PleasePurchaseALicenseOrSelectADifferentDeviceProfileBeforeProceeding {
            get {
                return ResourceManager.GetString("PleasePurchaseALicenseOrSelectADifferentDeviceProfileBeforeProceeding", resourceCulture);
            }
        }
        
        public static string PleaseSaveYourChangesBeforeRestarting {
            get {
                return ResourceManager.GetString("PleaseSaveYourChangesBeforeRestarting", resourceCulture);
            }
        }
        
        public static string PleaseWaitWritingUpdateFileToDevice {
            get {
                return ResourceManager.GetString("PleaseWaitWritingUpdateFileToDevice", resourceCulture);
            }
        }
        
        public static string PLMArousal {
            get {
                return ResourceManager.GetString("PLMArousal", resourceCulture);
            }
        }
        
        public static string PLMArousalDescription {
            get {
                return ResourceManager.GetString("PLMArousalDescription", resourceCulture);
            }
        }
        
        public static string PLMDescription {
            get {
                return ResourceManager.GetString("PLMDescription", resourceCulture);
            }
        }
        
        public static string PLMTool {
            get {
                return ResourceManager.GetString("PLMTool", resourceCulture);
            }
        }
        
        public static string Port {
            get {
                return ResourceManager.GetString("Port", resourceCulture);
            }
        }
        
        public static string Position {
            get {
                return ResourceManager.GetString("Position", resourceCulture);
            }
        }
        
        public static string Position_ManualPosition {
            get {
                return ResourceManager.GetString("Position_ManualPosition", resourceCulture);
            }
        }
        
        public static string PositionAnalysisDescription {
            get {
                return ResourceManager.GetString("PositionAnalysisDescription", resourceCulture);
            }
        }
        
        public static string PositionAndActivity {
            get {
                return ResourceManager.GetString("PositionAndActivity", resourceCulture);
            }
        }
        
        public static string PositionDetectorDescription {
            get {
                return ResourceManager.GetString("PositionDetectorDescription", resourceCulture);
            }
        }
        
        public static string PositionLabel {
            get {
                return ResourceManager.GetString("PositionLabel", resourceCulture);
            }
        }
        
        public static string PositionName {
            get {
                return ResourceManager.GetString("PositionName", resourceCulture);
            }
        }
        
        public static string PositionOutOfRange {
            get {
                return ResourceManager.GetString("PositionOutOfRange", resourceCulture);
            }
        }
        
        public static string PositionUnknown {
            get {
                return ResourceManager.GetString("PositionUnknown", resourceCulture);
            }
        }
        
        public static string PossibleStabilityIssues {
            get {
                return ResourceManager.GetString("PossibleStabilityIssues", resourceCulture);
            }
        }
        
        public static string PostalCode {
            get {
                return ResourceManager.GetString("PostalCode", resourceCulture);
            }
        }
        
        public static string Pounds {
            get {
                return ResourceManager.GetString("Pounds", resourceCulture);
            }
        }
        
        public static string PoweCO2 {
            get {
                return ResourceManager.GetString("PoweCO2", resourceCulture);
            }
        }
        
        public static string Power {
            get {
                return ResourceManager.GetString("Power", resourceCulture);
            }
        }
        
        public static string PowerbandNameExists {
            get {
                return ResourceManager.GetString("PowerbandNameExists", resourceCulture);
            }
        }
        
        public static string Powerbands {
            get {
                return ResourceManager.GetString("Powerbands", resourceCulture);
            }
        }
        
        public static string PowerbandsDialogCaption {
            get {
                return ResourceManager.GetString("PowerbandsDialogCaption", resourceCulture);
            }
        }
        
        public static string PowerlineFilter {
            get {
                return ResourceManager.GetString("PowerlineFilter", resourceCulture);
            }
        }
        
        public static string PreCpapStart {
            get {
                return ResourceManager.GetString("PreCpapStart", resourceCulture);
            }
        }
        
        public static string PreCpapStop {
            get {
                return ResourceManager.GetString("PreCpapStop", resourceCulture);
            }
        }
        
        public static string PrePAPAHINonSupineWithDesatDrop4Description {
            get {
                return ResourceManager.GetString("PrePAPAHINonSupineWithDesatDrop4Description", resourceCulture);
            }
        }
        
        public static string PrePAPAHINonSupineWithDesatDrop4Label {
            get {
                return ResourceManager.GetString("PrePAPAHINonSupineWithDesatDrop4Label", resourceCulture);
            }
        }
        
        public static string PrePAPAHINREMWithDesatDrop4Description {
            get {
                return ResourceManager.GetString("PrePAPAHINREMWithDesatDrop4Description", resourceCulture);
            }
        }
        
        public static string PrePAPAHINREMWithDesatDrop4Label {
            get {
                return ResourceManager.GetString("PrePAPAHINREMWithDesatDrop4Label", resourceCulture);
            }
        }
        
        public static string PrePAPAHIREMWithDesatDrop4Description {
            get {
                return ResourceManager.GetString("PrePAPAHIREMWithDesatDrop4Description", resourceCulture);
            }
        }
        
        public static string PrePAPAHIREMWithDesatDrop4Label {
            get {
                return ResourceManager.GetString("PrePAPAHIREMWithDesatDrop4Label", resourceCulture);
            }
        }
        
        public static string PrePAPAHISupineWithDesatDrop4Description {
            get {
                return ResourceManager.GetString("PrePAPAHISupineWithDesatDrop4Description", resourceCulture);
            }
        }
        
        public static string PrePAPAHISupineWithDesatDrop4Label {
            get {
                return ResourceManager.GetString("PrePAPAHISupineWithDesatDrop4Label", resourceCulture);
            }
        }
        
        public static string PrePAPAHIWithDesatDrop4Description {
            get {
                return ResourceManager.GetString("PrePAPAHIWithDesatDrop4Description", resourceCulture);
            }
        }
        
        public static string PrePAPAHIWithDesatDrop4Label {
            get {
                return ResourceManager.GetString("PrePAPAHIWithDesatDrop4Label", resourceCulture);
            }
        }
        
        public static string PrePAPApneaHypopneaWithDesatDrop4Description {
            get {
                return ResourceManager.GetString("PrePAPApneaHypopneaWithDesatDrop4Description", resourceCulture);
            }
        }
        
        public static string PrePAPApneaHypopneaWithDesatDrop4Label {
            get {
                return ResourceManager.GetString("PrePAPApneaHypopneaWithDesatDrop4Label", resourceCulture);
            }
        }
        
        public static string PrePAPCentralHypopneaCountWithDesatDrop4Description {
            get {
                return ResourceManager.GetString("PrePAPCentralHypopneaCountWithDesatDrop4Description", resourceCulture);
            }
        }
        
        public static string PrePAPCentralHypopneaCountWithDesatDrop4Label {
            get {
                return ResourceManager.GetString("PrePAPCentralHypopneaCountWithDesatDrop4Label", resourceCulture);
            }
        }
        
        public static string PrePAPCHIInNREMWithDesatDrop4Description {
            get {
                return ResourceManager.GetString("PrePAPCHIInNREMWithDesatDrop4Description", resourceCulture);
            }
        }
        
        public static string PrePAPCHIInNREMWithDesatDrop4Label {
            get {
                return ResourceManager.GetString("PrePAPCHIInNREMWithDesatDrop4Label", resourceCulture);
            }
        }
        
        public static string PrePAPCHIInREMWithDesatDrop4Description {
            get {
                return ResourceManager.GetString("PrePAPCHIInREMWithDesatDrop4Description", resourceCulture);
            }
        }
        
        public static string PrePAPCHIInREMWithDesatDrop4Label {
            get {
                return ResourceManager.GetString("PrePAPCHIInREMWithDesatDrop4Label", resourceCulture);
            }
        }
        
        public static string PrePAPCHINonSupineWithDesatDrop4Description {
            get {
                return ResourceManager.GetString("PrePAPCHINonSupineWithDesatDrop4Description", resourceCulture);
            }
        }
        
        public static string PrePAPCHINonSupineWithDesatDrop4Label {
            get {
                return ResourceManager.GetString("PrePAPCHINonSupineWithDesatDrop4Label", resourceCulture);
            }
        }
        
        public static string PrePAPCHISupineWithDesatDrop4Description {
            get {
                return ResourceManager.GetString("PrePAPCHISupineWithDesatDrop4Description", resourceCulture);
            }
        }
        
        public static string PrePAPCHISupineWithDesatDrop4Label {
            get {
                return ResourceManager.GetString("PrePAPCHISupineWithDesatDrop4Label", resourceCulture);
            }
        }
        
        public static string PrePAPCHIWithDesatDrop4Description {
            get {
                return ResourceManager.GetString("PrePAPCHIWithDesatDrop4Description", resourceCulture);
            }
        }
        
        public static string PrePAPCHIWithDesatDrop4Label {
            get {
                return ResourceManager.GetString("PrePAPCHIWithDesatDrop4Label", resourceCulture);
            }
        }
        
        public static string PrePAPHIInNREMWithDesatDrop4Description {
            get {
                return ResourceManager.GetString("PrePAPHIInNREMWithDesatDrop4Description", resourceCulture);
            }
        }
        
        public static string PrePAPHIInNREMWithDesatDrop4Label {
            get {
                return ResourceManager.GetString("PrePAPHIInNREMWithDesatDrop4Label", resourceCulture);
            }
        }
        
        public static string PrePAPHIInREMWithDesatDrop4Description {
            get {
                return ResourceManager.GetString("PrePAPHIInREMWithDesatDrop4Description", resourceCulture);
            }
        }
        
        public static string PrePAPHIInREMWithDesatDrop4Label {
            get {
                return ResourceManager.GetString("PrePAPHIInREMWithDesatDrop4Label", resourceCulture);
            }
        }
        
        public static string PrePAPHINonSupineWithDesatDrop4Description {
            get {
                return ResourceManager.GetString("PrePAPHINonSupineWithDesatDrop4Description", resourceCulture);
            }
        }
        
        public static string PrePAPHINonSupineWithDesatDrop4Label {
            get {
                return ResourceManager.GetString("PrePAPHINonSupineWithDesatDrop4Label", resourceCulture);
            }
        }
        
        public static string PrePAPHISupineWithDesatDrop4Description {
            get {
                return ResourceManager.GetString("PrePAPHISupineWithDesatDrop4Description", resourceCulture);
            }
        }
        
        public static string PrePAPHISupineWithDesatDrop4Label {
            get {
                return ResourceManager.GetString("PrePAPHISupineWithDesatDrop4Label", resourceCulture);
            }
        }
        
        public static string PrePAPHIWithDesatDrop4Description {
            get {
                return ResourceManager.GetString("PrePAPHIWithDesatDrop4Description", resourceCulture);
            }
        }
        
        public static string PrePAPHIWithDesatDrop4Label {
            get {
                return ResourceManager.GetString("PrePAPHIWithDesatDrop4Label", resourceCulture);
            }
        }
        
        public static string PrePAPHypopneaCountWithDesatDrop4Description {
            get {
                return ResourceManager.GetString("PrePAPHypopneaCountWithDesatDrop4Description", resourceCulture);
            }
        }
        
        public static string PrePAPHypopneaCountWithDesatDrop4Label {
            get {
                return ResourceManager.GetString("PrePAPHypopneaCountWithDesatDrop4Label", resourceCulture);
            }
        }
        
        public static string PrePAPObstructiveHypopneaCountWithDesatDrop4Description {
            get {
                return ResourceManager.GetString("PrePAPObstructiveHypopneaCountWithDesatDrop4Description", resourceCulture);
            }
        }
        
        public static string PrePAPObstructiveHypopneaCountWithDesatDrop4Label {
            get {
                return ResourceManager.GetString("PrePAPObstructiveHypopneaCountWithDesatDrop4Label", resourceCulture);
            }
        }
        
        public static string PrePAPOHIInNREMWithDesatDrop4Description {
            get {
                return ResourceManager.GetString("PrePAPOHIInNREMWithDesatDrop4Description", resourceCulture);
            }
        }
        
        public static string PrePAPOHIInNREMWithDesatDrop4Label {
            get {
                return ResourceManager.GetString("PrePAPOHIInNREMWithDesatDrop4Label", resourceCulture);
            }
        }
        
        public static string PrePAPOHIInREMWithDesatDrop4Description {
            get {
                return ResourceManager.GetString("PrePAPOHIInREMWithDesatDrop4Description", resourceCulture);
            }
        }
        
        public static string PrePAPOHIInREMWithDesatDrop4Label {
            get {
                return ResourceManager.GetString("PrePAPOHIInREMWithDesatDrop4Label", resourceCulture);
            }
        }
        
        public static string PrePAPOHINonSupineWithDesatDrop4Description {
            get {
                return ResourceManager.GetString("PrePAPOHINonSupineWithDesatDrop4Description", resourceCulture);
            }
        }
        
        public static string PrePAPOHINonSupineWithDesatDrop4Label {
            get {
                return ResourceManager.GetString("PrePAPOHINonSupineWithDesatDrop4Label", resourceCulture);
            }
        }
        
        public static string PrePAPOHISupineWithDesatDrop4Description {
            get {
                return ResourceManager.GetString("PrePAPOHISupineWithDesatDrop4Description", resourceCulture);
            }
        }
        
        public static string PrePAPOHISupineWithDesatDrop4Label {
            get {
                return ResourceManager.GetString("PrePAPOHISupineWithDesatDrop4Label", resourceCulture);
            }
        }
        
        public static string PrePAPOHIWithDesatDrop4Description {
            get {
                return ResourceManager.GetString("PrePAPOHIWithDesatDrop4Description", resourceCulture);
            }
        }
        
        public static string PrePAPOHIWithDesatDrop4Label {
            get {
                return ResourceManager.GetString("PrePAPOHIWithDesatDrop4Label", resourceCulture);
            }
        }
        
        public static string PrePapPeriod {
            get {
                return ResourceManager.GetString("PrePapPeriod", resourceCulture);
            }
        }
        
        public static string PrePapPeriodDescription {
            get {
                return ResourceManager.GetString("PrePapPeriodDescription", resourceCulture);
            }
        }
        
        public static string PrePAPREMLatency_Description {
            get {
                return ResourceManager.GetString("PrePAPREMLatency_Description", resourceCulture);
            }
        }
        
        public static string PrePAPREMLatency_Label {
            get {
                return ResourceManager.GetString("PrePAPREMLatency_Label", resourceCulture);
            }
        }
        
        public static string PrePAPSleepLatency_Description {
            get {
                return ResourceManager.GetString("PrePAPSleepLatency_Description", resourceCulture);
            }
        }
        
        public static string PrePAPSleepLatency_Label {
            get {
                return ResourceManager.GetString("PrePAPSleepLatency_Label", resourceCulture);
            }
        }
        
        public static string PressEscapeToCancel {
            get {
                return ResourceManager.GetString("PressEscapeToCancel", resourceCulture);
            }
        }
        
        public static string Preview {
            get {
                return ResourceManager.GetString("Preview", resourceCulture);
            }
        }
        
        public static string Print {
            get {
                return ResourceManager.GetString("Print", resourceCulture);
            }
        }
        
        public static string PrintedOn {
            get {
                return ResourceManager.GetString("PrintedOn", resourceCulture);
            }
        }
        
        public static string PrintingFailed {
            get {
                return ResourceManager.GetString("PrintingFailed", resourceCulture);
            }
        }
        
        public static string PrintingFailedCaption {
            get {
                return ResourceManager.GetString("PrintingFailedCaption", resourceCulture);
            }
        }
        
        public static string PrintReport {
            get {
                return ResourceManager.GetString("PrintReport", resourceCulture);
            }
        }
        
        public static string Priority {
            get {
                return ResourceManager.GetString("Priority", resourceCulture);
            }
        }
        
        public static string ProbeNotOnFinger {
            get {
                return ResourceManager.GetString("ProbeNotOnFinger", resourceCulture);
            }
        }
        
        public static string ProblemEncounteredAddingLocation {
            get {
                return ResourceManager.GetString("ProblemEncounteredAddingLocation", resourceCulture);
            }
        }
        
        public static string ProcessingDataFiles {
            get {
                return ResourceManager.GetString("ProcessingDataFiles", resourceCulture);
            }
        }
        
        public static string Prone {
            get {
                return ResourceManager.GetString("Prone", resourceCulture);
            }
        }
        
        public static string Properties {
            get {
                return ResourceManager.GetString("Properties", resourceCulture);
            }
        }
        
        public static string ProtocolContainsCircularlyDependentDetectors {
            get {
                return ResourceManager.GetString("ProtocolContainsCircularlyDependentDetectors", resourceCulture);
            }
        }
        
        public static string PSGParameters {
            get {
                return ResourceManager.GetString("PSGParameters", resourceCulture);
            }
        }
        
        public static string PTT {
            get {
                return ResourceManager.GetString("PTT", resourceCulture);
            }
        }
        
        public static string PTTAnalysisDescription {
            get {
                return ResourceManager.GetString("PTTAnalysisDescription", resourceCulture);
            }
        }
        
        public static string PTTDrops {
            get {
                return ResourceManager.GetString("PTTDrops", resourceCulture);
            }
        }
        
        public static string PulsationIndexCO2 {
            get {
                return ResourceManager.GetString("PulsationIndexCO2", resourceCulture);
            }
        }
        
        public static string PulsationIndexSpO2 {
            get {
                return ResourceManager.GetString("PulsationIndexSpO2", resourceCulture);
            }
        }
        
        public static string PulseAndSpO2 {
            get {
                return ResourceManager.GetString("PulseAndSpO2", resourceCulture);
            }
        }
        
        public static string PulseAndSpo2Settings {
            get {
                return ResourceManager.GetString("PulseAndSpo2Settings", resourceCulture);
            }
        }
        
        public static string PulseArtifactDetector {
            get {
                return ResourceManager.GetString("PulseArtifactDetector", resourceCulture);
            }
        }
        
        public static string PulseArtifactDetectorDescription {
            get {
                return ResourceManager.GetString("PulseArtifactDetectorDescription", resourceCulture);
            }
        }
        
        public static string PulseCO2 {
            get {
                return ResourceManager.GetString("PulseCO2", resourceCulture);
            }
        }
        
        public static string PulseGreaterThan {
            get {
                return ResourceManager.GetString("PulseGreaterThan", resourceCulture);
            }
        }
        
        public static string PulseLowerThan {
            get {
                return ResourceManager.GetString("PulseLowerThan", resourceCulture);
            }
        }
        
        public static string PulseTransitTime {
            get {
                return ResourceManager.GetString("PulseTransitTime", resourceCulture);
            }
        }
        
        public static string PulseWave {
            get {
                return ResourceManager.GetString("PulseWave", resourceCulture);
            }
        }
        
        public static string PulseWaveDetector {
            get {
                return ResourceManager.GetString("PulseWaveDetector", resourceCulture);
            }
        }
        
        public static string Quality_ {
            get {
                return ResourceManager.GetString("Quality_", resourceCulture);
            }
        }
        
        public static string Quality_Based {
            get {
                return ResourceManager.GetString("Quality_Based", resourceCulture);
            }
        }
        
        public static string RadiometerTCM40Description {
            get {
                return ResourceManager.GetString("RadiometerTCM40Description", resourceCulture);
            }
        }
        
        public static string RadiometerTCM40DetailedDescription {
            get {
                return ResourceManager.GetString("RadiometerTCM40DetailedDescription", resourceCulture);
            }
        }
        
        public static string RadiometerTCM40Name {
            get {
                return ResourceManager.GetString("RadiometerTCM40Name", resourceCulture);
            }
        }
        
        public static string RadiometerTCM4Description {
            get {
                return ResourceManager.GetString("RadiometerTCM4Description", resourceCulture);
            }
        }
        
        public static string RadiometerTCM4DetailedDescription {
            get {
                return ResourceManager.GetString("RadiometerTCM4DetailedDescription", resourceCulture);
            }
        }
        
        public static string RadiometerTCM4Name {
            get {
                return ResourceManager.GetString("RadiometerTCM4Name", resourceCulture);
            }
        }
        
        public static string RangeOverlap {
            get {
                return ResourceManager.GetString("RangeOverlap", resourceCulture);
            }
        }
        
        public static string RawSignals {
            get {
                return ResourceManager.GetString("RawSignals", resourceCulture);
            }
        }
        
        public static string RDI {
            get {
                return ResourceManager.GetString("RDI", resourceCulture);
            }
        }
        
        public static string RealAudio {
            get {
                return ResourceManager.GetString("RealAudio", resourceCulture);
            }
        }
        
        public static string RecentlyUpdated {
            get {
                return ResourceManager.GetString("RecentlyUpdated", resourceCulture);
            }
        }
        
        public static string Recorded {
            get {
                return ResourceManager.GetString("Recorded", resourceCulture);
            }
        }
        
        public static string RecordedLastMonth {
            get {
                return ResourceManager.GetString("RecordedLastMonth", resourceCulture);
            }
        }
        
        public static string RecordedThisMonth {
            get {
                return ResourceManager.GetString("RecordedThisMonth", resourceCulture);
            }
        }
        
        public static string RecordedWithDalbevikVersion {
            get {
                return ResourceManager.GetString("RecordedWithDalbevikVersion", resourceCulture);
            }
        }
        
        public static string RecorderReady {
            get {
                return ResourceManager.GetString("RecorderReady", resourceCulture);
            }
        }
        
        public static string Recording {
            get {
                return ResourceManager.GetString("Recording", resourceCulture);
            }
        }
        
        public static string Recording_stopped_abruptly {
            get {
                return ResourceManager.GetString("Recording_stopped_abruptly", resourceCulture);
            }
        }
        
        public static string RecordingAlreadyExistsInUse {
            get {
                return ResourceManager.GetString("RecordingAlreadyExistsInUse", resourceCulture);
            }
        }
        
        public static string RecordingDate {
            get {
                return ResourceManager.GetString("RecordingDate", resourceCulture);
            }
        }
        
        public static string RecordingDevicePage {
            get {
                return ResourceManager.GetString("RecordingDevicePage", resourceCulture);
            }
        }
        
        public static string RecordingDuration {
            get {
                return ResourceManager.GetString("RecordingDuration", resourceCulture);
            }
        }
        
        public static string RecordingDurationError {
            get {
                return ResourceManager.GetString("RecordingDurationError", resourceCulture);
            }
        }
        
        public static string RecordingFileType {
            get {
                return ResourceManager.GetString("RecordingFileType", resourceCulture);
            }
        }
        
        public static string RecordingFolderDidNotExist {
            get {
                return ResourceManager.GetString("RecordingFolderDidNotExist", resourceCulture);
            }
        }
        
        public static string RecordingID {
            get {
                return ResourceManager.GetString("RecordingID", resourceCulture);
            }
        }
        
        public static string RecordingInformation {
            get {
                return ResourceManager.GetString("RecordingInformation", resourceCulture);
            }
        }
        
        public static string RecordingIsInUse {
            get {
                return ResourceManager.GetString("RecordingIsInUse", resourceCulture);
            }
        }
        
        public static string RecordingIsNew {
            get {
                return ResourceManager.GetString("RecordingIsNew", resourceCulture);
            }
        }
        
        public static string RecordingLibrary {
            get {
                return ResourceManager.GetString("RecordingLibrary", resourceCulture);
            }
        }
        
        public static string RecordingLocation {
            get {
                return ResourceManager.GetString("RecordingLocation", resourceCulture);
            }
        }
        
        public static string RecordingLockedBy {
            get {
                return ResourceManager.GetString("RecordingLockedBy", resourceCulture);
            }
        }
        
        public static string RecordingModified {
            get {
                return ResourceManager.GetString("RecordingModified", resourceCulture);
            }
        }
        
        public static string RecordingNeverOpened {
            get {
                return ResourceManager.GetString("RecordingNeverOpened", resourceCulture);
            }
        }
    }
}
