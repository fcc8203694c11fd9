namespace Lorvitor.CommonStrings {
    public partial class Strings {
        
        public static string LoFloPressureLimits {
            get {
                return ResourceManager.GetString("LoFloPressureLimits", resourceCulture);
            }
        }
        
        public static string LoFloPumpLifeExceededMessage {
            get {
                return ResourceManager.GetString("LoFloPumpLifeExceededMessage", resourceCulture);
            }
        }
        
        public static string LoFloPumpLifeExceededTitle {
            get {
                return ResourceManager.GetString("LoFloPumpLifeExceededTitle", resourceCulture);
            }
        }
        
        public static string LoFloSamplingLineDisconnectedMessage {
            get {
                return ResourceManager.GetString("LoFloSamplingLineDisconnectedMessage", resourceCulture);
            }
        }
        
        public static string LoFloSamplingLineDisconnectedTitle {
            get {
                return ResourceManager.GetString("LoFloSamplingLineDisconnectedTitle", resourceCulture);
            }
        }
        
        public static string LoFloSensorFaultyMessage {
            get {
                return ResourceManager.GetString("LoFloSensorFaultyMessage", resourceCulture);
            }
        }
        
        public static string LoFloSensorFaultyTitle {
            get {
                return ResourceManager.GetString("LoFloSensorFaultyTitle", resourceCulture);
            }
        }
        
        public static string LoFloSensorOverTemperatureMessage {
            get {
                return ResourceManager.GetString("LoFloSensorOverTemperatureMessage", resourceCulture);
            }
        }
        
        public static string LoFloSensorOverTemperatureTitle {
            get {
                return ResourceManager.GetString("LoFloSensorOverTemperatureTitle", resourceCulture);
            }
        }
        
        public static string LoFloZeroRequiredMessage {
            get {
                return ResourceManager.GetString("LoFloZeroRequiredMessage", resourceCulture);
            }
        }
        
        public static string LoFloZeroRequiredTitle {
            get {
                return ResourceManager.GetString("LoFloZeroRequiredTitle", resourceCulture);
            }
        }
        
        public static string LogIn {
            get {
                return ResourceManager.GetString("LogIn", resourceCulture);
            }
        }
        
        public static string LogoControlVersion {
            get {
                return ResourceManager.GetString("LogoControlVersion", resourceCulture);
            }
        }
        
        public static string LongestPlateauDuration {
            get {
                return ResourceManager.GetString("LongestPlateauDuration", resourceCulture);
            }
        }
        
        public static string LongestSnoreDuration {
            get {
                return ResourceManager.GetString("LongestSnoreDuration", resourceCulture);
            }
        }
        
        public static string LowestPulseValue {
            get {
                return ResourceManager.GetString("LowestPulseValue", resourceCulture);
            }
        }
        
        public static string LowestSaturationValue {
            get {
                return ResourceManager.GetString("LowestSaturationValue", resourceCulture);
            }
        }
        
        public static string LowHighCondition {
            get {
                return ResourceManager.GetString("LowHighCondition", resourceCulture);
            }
        }
        
        public static string LowValueHigh {
            get {
                return ResourceManager.GetString("LowValueHigh", resourceCulture);
            }
        }
        
        public static string MA {
            get {
                return ResourceManager.GetString("MA", resourceCulture);
            }
        }
        
        public static string MainTypeRequired {
            get {
                return ResourceManager.GetString("MainTypeRequired", resourceCulture);
            }
        }
        
        public static string MakeSureOximeterIsDocked {
            get {
                return ResourceManager.GetString("MakeSureOximeterIsDocked", resourceCulture);
            }
        }
        
        public static string MakeSureOximeterIsTurnedOn {
            get {
                return ResourceManager.GetString("MakeSureOximeterIsTurnedOn", resourceCulture);
            }
        }
        
        public static string ManageDataLocations {
            get {
                return ResourceManager.GetString("ManageDataLocations", resourceCulture);
            }
        }
        
        public static string ManageDeviceProfiles {
            get {
                return ResourceManager.GetString("ManageDeviceProfiles", resourceCulture);
            }
        }
        
        public static string ManageFilterPresets {
            get {
                return ResourceManager.GetString("ManageFilterPresets", resourceCulture);
            }
        }
        
        public static string ManageReports {
            get {
                return ResourceManager.GetString("ManageReports", resourceCulture);
            }
        }
        
        public static string Manual {
            get {
                return ResourceManager.GetString("Manual", resourceCulture);
            }
        }
        
        public static string ManualCancel {
            get {
                return ResourceManager.GetString("ManualCancel", resourceCulture);
            }
        }
        
        public static string ManuallyScored {
            get {
                return ResourceManager.GetString("ManuallyScored", resourceCulture);
            }
        }
        
        public static string ManualTitration {
            get {
                return ResourceManager.GetString("ManualTitration", resourceCulture);
            }
        }
        
        public static string MarkerCouldNotBeAddedToScoring {
            get {
                return ResourceManager.GetString("MarkerCouldNotBeAddedToScoring", resourceCulture);
            }
        }
        
        public static string MarkerCouldNotBeModified {
            get {
                return ResourceManager.GetString("MarkerCouldNotBeModified", resourceCulture);
            }
        }
        
        public static string MarkerCouldNotBeRemovedFromScoring {
            get {
                return ResourceManager.GetString("MarkerCouldNotBeRemovedFromScoring", resourceCulture);
            }
        }
        
        public static string MarkerGroup {
            get {
                return ResourceManager.GetString("MarkerGroup", resourceCulture);
            }
        }
        
        public static string MarkerList {
            get {
                return ResourceManager.GetString("MarkerList", resourceCulture);
            }
        }
        
        public static string MarkerOverview {
            get {
                return ResourceManager.GetString("MarkerOverview", resourceCulture);
            }
        }
        
        public static string MarkerOverviewInfo {
            get {
                return ResourceManager.GetString("MarkerOverviewInfo", resourceCulture);
            }
        }
        
        public static string MarkersGroupLabel {
            get {
                return ResourceManager.GetString("MarkersGroupLabel", resourceCulture);
            }
        }
        
        public static string MarkersOnCurrentSignalCaption {
            get {
                return ResourceManager.GetString("MarkersOnCurrentSignalCaption", resourceCulture);
            }
        }
        
        public static string MarkerTypeClassificationN1 {
            get {
                return ResourceManager.GetString("MarkerTypeClassificationN1", resourceCulture);
            }
        }
        
        public static string MarkerTypeClassificationN2 {
            get {
                return ResourceManager.GetString("MarkerTypeClassificationN2", resourceCulture);
            }
        }
        
        public static string MarkerTypeClassificationN3 {
            get {
                return ResourceManager.GetString("MarkerTypeClassificationN3", resourceCulture);
            }
        }
        
        public static string MarkerTypeClassificationNREM {
            get {
                return ResourceManager.GetString("MarkerTypeClassificationNREM", resourceCulture);
            }
        }
        
        public static string MarkerTypeClassificationREM {
            get {
                return ResourceManager.GetString("MarkerTypeClassificationREM", resourceCulture);
            }
        }
        
        public static string MarkerTypeClassificationWAKE {
            get {
                return ResourceManager.GetString("MarkerTypeClassificationWAKE", resourceCulture);
            }
        }
        
        public static string MasimoRadical7Description {
            get {
                return ResourceManager.GetString("MasimoRadical7Description", resourceCulture);
            }
        }
        
        public static string MaxAPAP {
            get {
                return ResourceManager.GetString("MaxAPAP", resourceCulture);
            }
        }
        
        public static string Maximum_CO2_value {
            get {
                return ResourceManager.GetString("Maximum_CO2_value", resourceCulture);
            }
        }
        
        public static string MaximumDuration {
            get {
                return ResourceManager.GetString("MaximumDuration", resourceCulture);
            }
        }
        
        public static string MaximumNumberOfDisplayedRecordings {
            get {
                return ResourceManager.GetString("MaximumNumberOfDisplayedRecordings", resourceCulture);
            }
        }
        
        public static string MaxMinEPAP {
            get {
                return ResourceManager.GetString("MaxMinEPAP", resourceCulture);
            }
        }
        
        public static string MaxMinPS {
            get {
                return ResourceManager.GetString("MaxMinPS", resourceCulture);
            }
        }
        
        public static string MaxPressure {
            get {
                return ResourceManager.GetString("MaxPressure", resourceCulture);
            }
        }
        
        public static string Medium {
            get {
                return ResourceManager.GetString("Medium", resourceCulture);
            }
        }
        
        public static string MeiaFiles {
            get {
                return ResourceManager.GetString("MeiaFiles", resourceCulture);
            }
        }
        
        public static string MergeRecordings {
            get {
                return ResourceManager.GetString("MergeRecordings", resourceCulture);
            }
        }
        
        public static string MergeRecordingsCaption {
            get {
                return ResourceManager.GetString("MergeRecordingsCaption", resourceCulture);
            }
        }
        
        public static string MergeWithExistingStudy {
            get {
                return ResourceManager.GetString("MergeWithExistingStudy", resourceCulture);
            }
        }
        
        public static string MergeWithExistingStudyDescription {
            get {
                return ResourceManager.GetString("MergeWithExistingStudyDescription", resourceCulture);
            }
        }
        
        public static string MiddleName {
            get {
                return ResourceManager.GetString("MiddleName", resourceCulture);
            }
        }
        
        public static string Mild {
            get {
                return ResourceManager.GetString("Mild", resourceCulture);
            }
        }
        
        public static string Min {
            get {
                return ResourceManager.GetString("Min", resourceCulture);
            }
        }
        
        public static string MinAPAP {
            get {
                return ResourceManager.GetString("MinAPAP", resourceCulture);
            }
        }
        
        public static string MinimumDesatDrop {
            get {
                return ResourceManager.GetString("MinimumDesatDrop", resourceCulture);
            }
        }
        
        public static string MinimumDuration {
            get {
                return ResourceManager.GetString("MinimumDuration", resourceCulture);
            }
        }
        
        public static string MinimumInterval {
            get {
                return ResourceManager.GetString("MinimumInterval", resourceCulture);
            }
        }
        
        public static string MinimumNoOfSnores {
            get {
                return ResourceManager.GetString("MinimumNoOfSnores", resourceCulture);
            }
        }
        
        public static string MinimumPositionDuration {
            get {
                return ResourceManager.GetString("MinimumPositionDuration", resourceCulture);
            }
        }
        
        public static string MinimumUprightAngle {
            get {
                return ResourceManager.GetString("MinimumUprightAngle", resourceCulture);
            }
        }
        
        public static string MinPressure {
            get {
                return ResourceManager.GetString("MinPressure", resourceCulture);
            }
        }
        
        public static string MiscellaneousSettingsGroupName {
            get {
                return ResourceManager.GetString("MiscellaneousSettingsGroupName", resourceCulture);
            }
        }
        
        public static string Mixed {
            get {
                return ResourceManager.GetString("Mixed", resourceCulture);
            }
        }
        
        public static string Moderate {
            get {
                return ResourceManager.GetString("Moderate", resourceCulture);
            }
        }
        
        public static string modified {
            get {
                return ResourceManager.GetString("modified", resourceCulture);
            }
        }
        
        public static string More {
            get {
                return ResourceManager.GetString("More", resourceCulture);
            }
        }
        
        public static string MoreColors {
            get {
                return ResourceManager.GetString("MoreColors", resourceCulture);
            }
        }
        
        public static string MoveMarker {
            get {
                return ResourceManager.GetString("MoveMarker", resourceCulture);
            }
        }
        
        public static string Movement {
            get {
                return ResourceManager.GetString("Movement", resourceCulture);
            }
        }
        
        public static string MovementDescription {
            get {
                return ResourceManager.GetString("MovementDescription", resourceCulture);
            }
        }
        
        public static string MoveSignal {
            get {
                return ResourceManager.GetString("MoveSignal", resourceCulture);
            }
        }
        
        public static string MoveSignalDownInGroup {
            get {
                return ResourceManager.GetString("MoveSignalDownInGroup", resourceCulture);
            }
        }
        
        public static string MoveSignalUpInGroup {
            get {
                return ResourceManager.GetString("MoveSignalUpInGroup", resourceCulture);
            }
        }
        
        public static string MoveTheRecordingsBeweenLocations {
            get {
                return ResourceManager.GetString("MoveTheRecordingsBeweenLocations", resourceCulture);
            }
        }
        
        public static string MoveTheRecordingsQuestion {
            get {
                return ResourceManager.GetString("MoveTheRecordingsQuestion", resourceCulture);
            }
        }
        
        public static string MoveViewDown {
            get {
                return ResourceManager.GetString("MoveViewDown", resourceCulture);
            }
        }
        
        public static string MoveViewUp {
            get {
                return ResourceManager.GetString("MoveViewUp", resourceCulture);
            }
        }
        
        public static string MoveWholeSignalGroup {
            get {
                return ResourceManager.GetString("MoveWholeSignalGroup", resourceCulture);
            }
        }
        
        public static string MovingDataFile {
            get {
                return ResourceManager.GetString("MovingDataFile", resourceCulture);
            }
        }
        
        public static string MuteAudio {
            get {
                return ResourceManager.GetString("MuteAudio", resourceCulture);
            }
        }
        
        public static string MyComputer {
            get {
                return ResourceManager.GetString("MyComputer", resourceCulture);
            }
        }
        
        public static string MyNetworkPlaces {
            get {
                return ResourceManager.GetString("MyNetworkPlaces", resourceCulture);
            }
        }
        
        public static string NA {
            get {
                return ResourceManager.GetString("NA", resourceCulture);
            }
        }
        
        public static string Name {
            get {
                return ResourceManager.GetString("Name", resourceCulture);
            }
        }
        
        public static string NameCantBeEmpty {
            get {
                return ResourceManager.GetString("NameCantBeEmpty", resourceCulture);
            }
        }
        
        public static string NameIsAlreadyInUse {
            get {
                return ResourceManager.GetString("NameIsAlreadyInUse", resourceCulture);
            }
        }
        
        public static string Nap1Period {
            get {
                return ResourceManager.GetString("Nap1Period", resourceCulture);
            }
        }
        
        public static string Nap1PeriodDescription {
            get {
                return ResourceManager.GetString("Nap1PeriodDescription", resourceCulture);
            }
        }
        
        public static string Nap2Period {
            get {
                return ResourceManager.GetString("Nap2Period", resourceCulture);
            }
        }
        
        public static string Nap2PeriodDescription {
            get {
                return ResourceManager.GetString("Nap2PeriodDescription", resourceCulture);
            }
        }
        
        public static string Nap3Period {
            get {
                return ResourceManager.GetString("Nap3Period", resourceCulture);
            }
        }
        
        public static string Nap3PeriodDescription {
            get {
                return ResourceManager.GetString("Nap3PeriodDescription", resourceCulture);
            }
        }
        
        public static string Nap4Period {
            get {
                return ResourceManager.GetString("Nap4Period", resourceCulture);
            }
        }
        
        public static string Nap4PeriodDescription {
            get {
                return ResourceManager.GetString("Nap4PeriodDescription", resourceCulture);
            }
        }
        
        public static string Nap5Period {
            get {
                return ResourceManager.GetString("Nap5Period", resourceCulture);
            }
        }
        
        public static string Nap5PeriodDescription {
            get {
                return ResourceManager.GetString("Nap5PeriodDescription", resourceCulture);
            }
        }
        
        public static string NapStart {
            get {
                return ResourceManager.GetString("NapStart", resourceCulture);
            }
        }
        
        public static string NapStop {
            get {
                return ResourceManager.GetString("NapStop", resourceCulture);
            }
        }
        
        public static string NasalCannula {
            get {
                return ResourceManager.GetString("NasalCannula", resourceCulture);
            }
        }
        
        public static string NegativeIndex {
            get {
                return ResourceManager.GetString("NegativeIndex", resourceCulture);
            }
        }
        
        public static string Network {
            get {
                return ResourceManager.GetString("Network", resourceCulture);
            }
        }
        
        public static string NetworkDrive {
            get {
                return ResourceManager.GetString("NetworkDrive", resourceCulture);
            }
        }
        
        public static string NetworkReportLocationError {
            get {
                return ResourceManager.GetString("NetworkReportLocationError", resourceCulture);
            }
        }
        
        public static string New {
            get {
                return ResourceManager.GetString("New", resourceCulture);
            }
        }
        
        public static string NewDerivedSignal {
            get {
                return ResourceManager.GetString("NewDerivedSignal", resourceCulture);
            }
        }
        
        public static string NewFirmwareAvailable {
            get {
                return ResourceManager.GetString("NewFirmwareAvailable", resourceCulture);
            }
        }
        
        public static string NewFirmwareVersionAvailable {
            get {
                return ResourceManager.GetString("NewFirmwareVersionAvailable", resourceCulture);
            }
        }
        
        public static string NewPeriod {
            get {
                return ResourceManager.GetString("NewPeriod", resourceCulture);
            }
        }
        
        public static string NewReport {
            get {
                return ResourceManager.GetString("NewReport", resourceCulture);
            }
        }
        
        public static string NewRereferencedSignal {
            get {
                return ResourceManager.GetString("NewRereferencedSignal", resourceCulture);
            }
        }
        
        public static string NewScoringMenuHeading {
            get {
                return ResourceManager.GetString("NewScoringMenuHeading", resourceCulture);
            }
        }
        
        public static string NewWorkspaceLayout {
            get {
                return ResourceManager.GetString("NewWorkspaceLayout", resourceCulture);
            }
        }
        
        public static string NineDaysAgo {
            get {
                return ResourceManager.GetString("NineDaysAgo", resourceCulture);
            }
        }
        
        public static string No {
            get {
                return ResourceManager.GetString("No", resourceCulture);
            }
        }
        
        public static string No_EEG_signals_found {
            get {
                return ResourceManager.GetString("No_EEG_signals_found", resourceCulture);
            }
        }
        
        public static string No_EMG_signals_found {
            get {
                return ResourceManager.GetString("No_EMG_signals_found", resourceCulture);
            }
        }
        
        public static string No_USB_Device_Connected {
            get {
                return ResourceManager.GetString("No_USB_Device_Connected", resourceCulture);
            }
        }
        
        public static string NoDataExchangeRecordings {
            get {
                return ResourceManager.GetString("NoDataExchangeRecordings", resourceCulture);
            }
        }
        
        public static string NoDevicesInRecording {
            get {
                return ResourceManager.GetString("NoDevicesInRecording", resourceCulture);
            }
        }
        
        public static string NoDontMoveTheRecordingsBetweenLocations {
            get {
                return ResourceManager.GetString("NoDontMoveTheRecordingsBetweenLocations", resourceCulture);
            }
        }
        
        public static string NoDriveSpace {
            get {
                return ResourceManager.GetString("NoDriveSpace", resourceCulture);
            }
        }
        
        public static string NoFilter {
            get {
                return ResourceManager.GetString("NoFilter", resourceCulture);
            }
        }
        
        public static string NoHighPassFilterHasBeenApplied {
            get {
                return ResourceManager.GetString("NoHighPassFilterHasBeenApplied", resourceCulture);
            }
        }
        
        public static string NoItems {
            get {
                return ResourceManager.GetString("NoItems", resourceCulture);
            }
        }
        
        public static string NoLimit {
            get {
                return ResourceManager.GetString("NoLimit", resourceCulture);
            }
        }
        
        public static string NoMarkerOfTypeAvailable {
            get {
                return ResourceManager.GetString("NoMarkerOfTypeAvailable", resourceCulture);
            }
        }
        
        public static string NoMatchingRecordings {
            get {
                return ResourceManager.GetString("NoMatchingRecordings", resourceCulture);
            }
        }
        
        public static string Non {
            get {
                return ResourceManager.GetString("Non", resourceCulture);
            }
        }
        
        public static string None {
            get {
                return ResourceManager.GetString("None", resourceCulture);
            }
        }
        
        public static string NoneSleepMarkersCaption {
            get {
                return ResourceManager.GetString("NoneSleepMarkersCaption", resourceCulture);
            }
        }
        
        public static string Elratro3150_Description {
            get {
                return ResourceManager.GetString("Elratro3150_Description", resourceCulture);
            }
        }
        
        public static string Elratro3150BLEName {
            get {
                return ResourceManager.GetString("Elratro3150BLEName", resourceCulture);
            }
        }
        
        public static string Elratro3150DetailedDescription {
            get {
                return ResourceManager.GetString("Elratro3150DetailedDescription", resourceCulture);
            }
        }
        
        public static string Elratro3150Name {
            get {
                return ResourceManager.GetString("Elratro3150Name", resourceCulture);
            }
        }
        
        public static string Elratro3150PairingInfo {
            get {
                return ResourceManager.GetString("Elratro3150PairingInfo", resourceCulture);
            }
        }
        
        public static string ElratroRespSense_Description {
            get {
                return ResourceManager.GetString("ElratroRespSense_Description", resourceCulture);
            }
        }
        
        public static string ElratroRespSenseDetailedDescription {
            get {
                return ResourceManager.GetString("ElratroRespSenseDetailedDescription", resourceCulture);
            }
        }
        
        public static string ElratroRespSenseName {
            get {
                return ResourceManager.GetString("ElratroRespSenseName", resourceCulture);
            }
        }
        
        public static string NonSupine {
            get {
                return ResourceManager.GetString("NonSupine", resourceCulture);
            }
        }
        
        public static string NoOnlineRoomsAvailableCaption {
            get {
                return ResourceManager.GetString("NoOnlineRoomsAvailableCaption", resourceCulture);
            }
        }
        
        public static string NoOnlineRoomsAvailableWarning {
            get {
                return ResourceManager.GetString("NoOnlineRoomsAvailableWarning", resourceCulture);
            }
        }
        
        public static string NoRecordingSelected {
            get {
                return ResourceManager.GetString("NoRecordingSelected", resourceCulture);
            }
        }
        
        public static string NoRecordingsInList {
            get {
                return ResourceManager.GetString("NoRecordingsInList", resourceCulture);
            }
        }
        
        public static string NoRecordingsInLocation {
            get {
                return ResourceManager.GetString("NoRecordingsInLocation", resourceCulture);
            }
        }
        
        public static string NoReferencePairFound {
            get {
                return ResourceManager.GetString("NoReferencePairFound", resourceCulture);
            }
        }
        
        public static string NoReportExists {
            get {
                return ResourceManager.GetString("NoReportExists", resourceCulture);
            }
        }
        
        public static string Normal {
            get {
                return ResourceManager.GetString("Normal", resourceCulture);
            }
        }
        
        public static string NoSamples {
            get {
                return ResourceManager.GetString("NoSamples", resourceCulture);
            }
        }
        
        public static string NoScoringsFoundToImport {
            get {
                return ResourceManager.GetString("NoScoringsFoundToImport", resourceCulture);
            }
        }
        
        public static string NoSegmentSelected {
            get {
                return ResourceManager.GetString("NoSegmentSelected", resourceCulture);
            }
        }
        
        public static string NoSheetDisplayed {
            get {
                return ResourceManager.GetString("NoSheetDisplayed", resourceCulture);
            }
        }
        
        public static string NoSignalSelected {
            get {
                return ResourceManager.GetString("NoSignalSelected", resourceCulture);
            }
        }
        
        public static string NoSignalSheetSelected {
            get {
                return ResourceManager.GetString("NoSignalSheetSelected", resourceCulture);
            }
        }
        
        public static string NoSpacesAreAllowedInATag {
            get {
                return ResourceManager.GetString("NoSpacesAreAllowedInATag", resourceCulture);
            }
        }
        
        public static string Not_analyzed {
            get {
                return ResourceManager.GetString("Not_analyzed", resourceCulture);
            }
        }
        
        public static string NotAvailable {
            get {
                return ResourceManager.GetString("NotAvailable", resourceCulture);
            }
        }
        
        public static string NotAValidNumber {
            get {
                return ResourceManager.GetString("NotAValidNumber", resourceCulture);
            }
        }
        
        public static string NotEnoguhRoomToDownload {
            get {
                return ResourceManager.GetString("NotEnoguhRoomToDownload", resourceCulture);
            }
        }
        
        public static string Notes {
            get {
                return ResourceManager.GetString("Notes", resourceCulture);
            }
        }
        
        public static string NotForClinicalUse {
            get {
                return ResourceManager.GetString("NotForClinicalUse", resourceCulture);
            }
        }
        
        public static string NothingToReset {
            get {
                return ResourceManager.GetString("NothingToReset", resourceCulture);
            }
        }
        
        public static string NotifyWhen {
            get {
                return ResourceManager.GetString("NotifyWhen", resourceCulture);
            }
        }
        
        public static string NotInsideAnalysisPeriods {
            get {
                return ResourceManager.GetString("NotInsideAnalysisPeriods", resourceCulture);
            }
        }
        
        public static string LorvitorA1 {
            get {
                return ResourceManager.GetString("LorvitorA1", resourceCulture);
            }
        }
        
        public static string LorvitorA1_AbdomenLabel {
            get {
                return ResourceManager.GetString("LorvitorA1_AbdomenLabel", resourceCulture);
            }
        }
        
        public static string LorvitorA1_Actigraphy {
            get {
                return ResourceManager.GetString("LorvitorA1_Actigraphy", resourceCulture);
            }
        }
        
        public static string LorvitorA1_AudioVolume {
            get {
                return ResourceManager.GetString("LorvitorA1_AudioVolume", resourceCulture);
            }
        }
        
        public static string LorvitorA1_Bluetooth {
            get {
                return ResourceManager.GetString("LorvitorA1_Bluetooth", resourceCulture);
            }
        }
        
        public static string LorvitorA1_Configuration {
            get {
                return ResourceManager.GetString("LorvitorA1_Configuration", resourceCulture);
            }
        }
        
        public static string LorvitorA1_Light {
            get {
                return ResourceManager.GetString("LorvitorA1_Light", resourceCulture);
            }
        }
        
        public static string LorvitorA1_ModifyAndSelectChannels {
            get {
                return ResourceManager.GetString("LorvitorA1_ModifyAndSelectChannels", resourceCulture);
            }
        }
        
        public static string LorvitorA1_Position {
            get {
                return ResourceManager.GetString("LorvitorA1_Position", resourceCulture);
            }
        }
        
        public static string LorvitorA1_RecordingTemplateWizard {
            get {
                return ResourceManager.GetString("LorvitorA1_RecordingTemplateWizard", resourceCulture);
            }
        }
        
        public static string LorvitorA1_SelectRespiratory {
            get {
                return ResourceManager.GetString("LorvitorA1_SelectRespiratory", resourceCulture);
            }
        }
        
        public static string LorvitorA1_ThoraxLabel {
            get {
                return ResourceManager.GetString("LorvitorA1_ThoraxLabel", resourceCulture);
            }
        }
        
        public static string LorvitorA1DeviceProfilePropertiesPageDescription {
            get {
                return ResourceManager.GetString("LorvitorA1DeviceProfilePropertiesPageDescription", resourceCulture);
            }
        }
        
        public static string LorvitorA1S {
            get {
                return ResourceManager.GetString("LorvitorA1S", resourceCulture);
            }
        }
        
        public static string LorvitorA1SAS {
            get {
                return ResourceManager.GetString("LorvitorA1SAS", resourceCulture);
            }
        }
        
        public static string LorvitorA1SASDeviceProfilePropertiesPageDescription {
            get {
                return ResourceManager.GetString("LorvitorA1SASDeviceProfilePropertiesPageDescription", resourceCulture);
            }
        }
        
        public static string LorvitorBodySleepWarningMessageForT3Devices {
            get {
                return ResourceManager.GetString("LorvitorBodySleepWarningMessageForT3Devices", resourceCulture);
            }
        }
        
        public static string LorvitorC1 {
            get {
                return ResourceManager.GetString("LorvitorC1", resourceCulture);
            }
        }
        
        public static string LorvitorC1_RecordingTemplateWizard {
            get {
                return ResourceManager.GetString("LorvitorC1_RecordingTemplateWizard", resourceCulture);
            }
        }
        
        public static string LorvitorC1NotFound {
            get {
                return ResourceManager.GetString("LorvitorC1NotFound", resourceCulture);
            }
        }
        
        public static string LorvitorCloudAuthentication {
            get {
                return ResourceManager.GetString("LorvitorCloudAuthentication", resourceCulture);
            }
        }
        
        public static string LorvitorCloudAuthRequiredPart {
            get {
                return ResourceManager.GetString("LorvitorCloudAuthRequiredPart", resourceCulture);
            }
        }
        
        public static string LorvitorCloudDeviceContainsAStudy {
            get {
                return ResourceManager.GetString("LorvitorCloudDeviceContainsAStudy", resourceCulture);
            }
        }
        
        public static string LorvitorCloudLabel {
            get {
                return ResourceManager.GetString("LorvitorCloudLabel", resourceCulture);
            }
        }
        
        public static string LorvitorCloudRecordingLocation {
            get {
                return ResourceManager.GetString("LorvitorCloudRecordingLocation", resourceCulture);
            }
        }
        
        public static string LorvitorCloudTaskWillOverwriteConfig {
            get {
                return ResourceManager.GetString("LorvitorCloudTaskWillOverwriteConfig", resourceCulture);
            }
        }
        
        public static string LorvitorCloudTaskWillOverwriteConfigCaption {
            get {
                return ResourceManager.GetString("LorvitorCloudTaskWillOverwriteConfigCaption", resourceCulture);
            }
        }
        
        public static string LorvitorDatabase {
            get {
                return ResourceManager.GetString("LorvitorDatabase", resourceCulture);
            }
        }
        
        public static string LorvitorDataFiles {
            get {
                return ResourceManager.GetString("LorvitorDataFiles", resourceCulture);
            }
        }
        
        public static string LorvitorFileExport {
            get {
                return ResourceManager.GetString("LorvitorFileExport", resourceCulture);
            }
        }
        
        public static string LorvitorFileFormat {
            get {
                return ResourceManager.GetString("LorvitorFileFormat", resourceCulture);
            }
        }
        
        public static string LorvitorT3 {
            get {
                return ResourceManager.GetString("LorvitorT3", resourceCulture);
            }
        }
        
        public static string LorvitorT3_Configuration {
            get {
                return ResourceManager.GetString("LorvitorT3_Configuration", resourceCulture);
            }
        }
        
        public static string LorvitorT3_RecordingTemplateWizard {
            get {
                return ResourceManager.GetString("LorvitorT3_RecordingTemplateWizard", resourceCulture);
            }
        }
        
        public static string LorvitorT3S {
            get {
                return ResourceManager.GetString("LorvitorT3S", resourceCulture);
            }
        }
        
        public static string DalbevikAppConnected {
            get {
                return ResourceManager.GetString("DalbevikAppConnected", resourceCulture);
            }
        }
        
        public static string DalbevikAppDisconnected {
            get {
                return ResourceManager.GetString("DalbevikAppDisconnected", resourceCulture);
            }
        }
        
        public static string DalbevikDownloadVersion {
            get {
                return ResourceManager.GetString("DalbevikDownloadVersion", resourceCulture);
            }
        }
        
        public static string DalbevikManual {
            get {
                return ResourceManager.GetString("DalbevikManual", resourceCulture);
            }
        }
        
        public static string NumberOfDaysRangeError {
            get {
                return ResourceManager.GetString("NumberOfDaysRangeError", resourceCulture);
            }
        }
        
        public static string NumberOfParameters {
            get {
                return ResourceManager.GetString("NumberOfParameters", resourceCulture);
            }
        }
        
        public static string NumberOfSamples {
            get {
                return ResourceManager.GetString("NumberOfSamples", resourceCulture);
            }
        }
        
        public static string OA {
            get {
                return ResourceManager.GetString("OA", resourceCulture);
            }
        }
        
        public static string ObstructiveHypopneaCountWithDesatDrop4Description {
            get {
                return ResourceManager.GetString("ObstructiveHypopneaCountWithDesatDrop4Description", resourceCulture);
            }
        }
        
        public static string ObstructiveHypopneaCountWithDesatDrop4Label {
            get {
                return ResourceManager.GetString("ObstructiveHypopneaCountWithDesatDrop4Label", resourceCulture);
            }
        }
        
        public static string OHIInNREMWithDesatDrop4Description {
            get {
                return ResourceManager.GetString("OHIInNREMWithDesatDrop4Description", resourceCulture);
            }
        }
        
        public static string OHIInNREMWithDesatDrop4Label {
            get {
                return ResourceManager.GetString("OHIInNREMWithDesatDrop4Label", resourceCulture);
            }
        }
        
        public static string OHIInREMWithDesatDrop4Description {
            get {
                return ResourceManager.GetString("OHIInREMWithDesatDrop4Description", resourceCulture);
            }
        }
        
        public static string OHIInREMWithDesatDrop4Label {
            get {
                return ResourceManager.GetString("OHIInREMWithDesatDrop4Label", resourceCulture);
            }
        }
        
        public static string OHINonSupineWithDesatDrop4Description {
            get {
                return ResourceManager.GetString("OHINonSupineWithDesatDrop4Description", resourceCulture);
            }
        }
        
        public static string OHINonSupineWithDesatDrop4Label {
            get {
                return ResourceManager.GetString("OHINonSupineWithDesatDrop4Label", resourceCulture);
            }
        }
        
        public static string OHISupineWithDesatDrop4Description {
            get {
                return ResourceManager.GetString("OHISupineWithDesatDrop4Description", resourceCulture);
            }
        }
        
        public static string OHISupineWithDesatDrop4Label {
            get {
                return ResourceManager.GetString("OHISupineWithDesatDrop4Label", resourceCulture);
            }
        }
    }
}
