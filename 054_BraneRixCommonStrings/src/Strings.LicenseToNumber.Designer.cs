namespace BraneRix.CommonStrings {
    /// <summary>
    ///   A strongly-typed resource class, for looking up localized strings, etc.
    /// </summary>
    public partial class Strings {

        public static string LicenseIdentifier {
            get {
                return ResourceManager.GetString("LicenseIdentifier", resourceCulture);
            }
        }

        public static string LicensesTheFollowingAssemblies {
            get {
                return ResourceManager.GetString("LicensesTheFollowingAssemblies", resourceCulture);
            }
        }

        public static string LicenseUpgraded {
            get {
                return ResourceManager.GetString("LicenseUpgraded", resourceCulture);
            }
        }

        public static string Light {
            get {
                return ResourceManager.GetString("Light", resourceCulture);
            }
        }

        public static string LightDarkIndicator {
            get {
                return ResourceManager.GetString("LightDarkIndicator", resourceCulture);
            }
        }

        public static string LightsOff {
            get {
                return ResourceManager.GetString("LightsOff", resourceCulture);
            }
        }

        public static string LightsOffPeriod {
            get {
                return ResourceManager.GetString("LightsOffPeriod", resourceCulture);
            }
        }

        public static string LightsOffPeriodDescription {
            get {
                return ResourceManager.GetString("LightsOffPeriodDescription", resourceCulture);
            }
        }

        public static string LightsOn {
            get {
                return ResourceManager.GetString("LightsOn", resourceCulture);
            }
        }

        public static string LimbMovementDetector {
            get {
                return ResourceManager.GetString("LimbMovementDetector", resourceCulture);
            }
        }

        public static string LimbMovementDetectorName {
            get {
                return ResourceManager.GetString("LimbMovementDetectorName", resourceCulture);
            }
        }

        public static string LimbMovementIndex {
            get {
                return ResourceManager.GetString("LimbMovementIndex", resourceCulture);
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

        public static string LinkToScreenTime1 {
            get {
                return ResourceManager.GetString("LinkToScreenTime1", resourceCulture);
            }
        }

        public static string ListViewColumns {
            get {
                return ResourceManager.GetString("ListViewColumns", resourceCulture);
            }
        }

        public static string LMArousal {
            get {
                return ResourceManager.GetString("LMArousal", resourceCulture);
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

        public static string LoadDocument {
            get {
                return ResourceManager.GetString("LoadDocument", resourceCulture);
            }
        }

        public static string Loading {
            get {
                return ResourceManager.GetString("Loading", resourceCulture);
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

        public static string LoadingWorkspace {
            get {
                return ResourceManager.GetString("LoadingWorkspace", resourceCulture);
            }
        }

        public static string LoadRecording {
            get {
                return ResourceManager.GetString("LoadRecording", resourceCulture);
            }
        }

        public static string LoadRecordingFailed {
            get {
                return ResourceManager.GetString("LoadRecordingFailed", resourceCulture);
            }
        }

        public static string LoadREcordingFailedCaption {
            get {
                return ResourceManager.GetString("LoadREcordingFailedCaption", resourceCulture);
            }
        }

        public static string LocateAFolderContainingStudyToAdd {
            get {
                return ResourceManager.GetString("LocateAFolderContainingStudyToAdd", resourceCulture);
            }
        }

        public static string LocateREcordingFolder {
            get {
                return ResourceManager.GetString("LocateREcordingFolder", resourceCulture);
            }
        }

        public static string Location {
            get {
                return ResourceManager.GetString("Location", resourceCulture);
            }
        }

        public static string LocationPageDescription {
            get {
                return ResourceManager.GetString("LocationPageDescription", resourceCulture);
            }
        }

        public static string Locked {
            get {
                return ResourceManager.GetString("Locked", resourceCulture);
            }
        }

        public static string LockLayout {
            get {
                return ResourceManager.GetString("LockLayout", resourceCulture);
            }
        }

        public static string LoggingintoDevice {
            get {
                return ResourceManager.GetString("LoggingintoDevice", resourceCulture);
            }
        }

        public static string LogoControlVersion {
            get {
                return ResourceManager.GetString("LogoControlVersion", resourceCulture);
            }
        }

        public static string Longest {
            get {
                return ResourceManager.GetString("Longest", resourceCulture);
            }
        }

        public static string Lowest {
            get {
                return ResourceManager.GetString("Lowest", resourceCulture);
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

        public static string MACACount {
            get {
                return ResourceManager.GetString("MACACount", resourceCulture);
            }
        }

        public static string MACount {
            get {
                return ResourceManager.GetString("MACount", resourceCulture);
            }
        }

        public static string MakeSureBatteryIsInsertedIntoTheDevice {
            get {
                return ResourceManager.GetString("MakeSureBatteryIsInsertedIntoTheDevice", resourceCulture);
            }
        }

        public static string ManageBlueGigaAccessPoint {
            get {
                return ResourceManager.GetString("ManageBlueGigaAccessPoint", resourceCulture);
            }
        }

        public static string ManageBluetoothDevices {
            get {
                return ResourceManager.GetString("ManageBluetoothDevices", resourceCulture);
            }
        }

        public static string ManageDataLocations {
            get {
                return ResourceManager.GetString("ManageDataLocations", resourceCulture);
            }
        }

        public static string ManageDEviceDots {
            get {
                return ResourceManager.GetString("ManageDEviceDots", resourceCulture);
            }
        }

        public static string ManageDevicePresets {
            get {
                return ResourceManager.GetString("ManageDevicePresets", resourceCulture);
            }
        }

        public static string ManageDeviceTemplates {
            get {
                return ResourceManager.GetString("ManageDeviceTemplates", resourceCulture);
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

        public static string ManageSensors {
            get {
                return ResourceManager.GetString("ManageSensors", resourceCulture);
            }
        }

        public static string Manual {
            get {
                return ResourceManager.GetString("Manual", resourceCulture);
            }
        }

        public static string ManuallyScored {
            get {
                return ResourceManager.GetString("ManuallyScored", resourceCulture);
            }
        }

        public static string MappingsEditor {
            get {
                return ResourceManager.GetString("MappingsEditor", resourceCulture);
            }
        }

        public static string Marker {
            get {
                return ResourceManager.GetString("Marker", resourceCulture);
            }
        }

        public static string MarkerAliasText {
            get {
                return ResourceManager.GetString("MarkerAliasText", resourceCulture);
            }
        }

        public static string MarkerBarGraph {
            get {
                return ResourceManager.GetString("MarkerBarGraph", resourceCulture);
            }
        }

        public static string MarkerBarViewName {
            get {
                return ResourceManager.GetString("MarkerBarViewName", resourceCulture);
            }
        }

        public static string MarkerGraph {
            get {
                return ResourceManager.GetString("MarkerGraph", resourceCulture);
            }
        }

        public static string MarkerGroup {
            get {
                return ResourceManager.GetString("MarkerGroup", resourceCulture);
            }
        }

        public static string MarkerGroups {
            get {
                return ResourceManager.GetString("MarkerGroups", resourceCulture);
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

        public static string MarkerPlotName {
            get {
                return ResourceManager.GetString("MarkerPlotName", resourceCulture);
            }
        }

        public static string Markers {
            get {
                return ResourceManager.GetString("Markers", resourceCulture);
            }
        }

        public static string MarkersOnCurrentSignalCaption {
            get {
                return ResourceManager.GetString("MarkersOnCurrentSignalCaption", resourceCulture);
            }
        }

        public static string MarkerTableName {
            get {
                return ResourceManager.GetString("MarkerTableName", resourceCulture);
            }
        }

        public static string MarkerViewName {
            get {
                return ResourceManager.GetString("MarkerViewName", resourceCulture);
            }
        }

        public static string MaskPressure {
            get {
                return ResourceManager.GetString("MaskPressure", resourceCulture);
            }
        }

        public static string Max {
            get {
                return ResourceManager.GetString("Max", resourceCulture);
            }
        }

        public static string MaximumAllowedSamplingRateIsInvalid {
            get {
                return ResourceManager.GetString("MaximumAllowedSamplingRateIsInvalid", resourceCulture);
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

        public static string MH {
            get {
                return ResourceManager.GetString("MH", resourceCulture);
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

        public static string Minimal {
            get {
                return ResourceManager.GetString("Minimal", resourceCulture);
            }
        }

        public static string MinimalUserInterface {
            get {
                return ResourceManager.GetString("MinimalUserInterface", resourceCulture);
            }
        }

        public static string MinimumAllowedSamplingRateIsInvalid {
            get {
                return ResourceManager.GetString("MinimumAllowedSamplingRateIsInvalid", resourceCulture);
            }
        }

        public static string Minutes {
            get {
                return ResourceManager.GetString("Minutes", resourceCulture);
            }
        }

        public static string minutes_abbreviation {
            get {
                return ResourceManager.GetString("minutes_abbreviation", resourceCulture);
            }
        }

        public static string MiscellaneousSettingsGroupName {
            get {
                return ResourceManager.GetString("MiscellaneousSettingsGroupName", resourceCulture);
            }
        }

        public static string MissingReportSection {
            get {
                return ResourceManager.GetString("MissingReportSection", resourceCulture);
            }
        }

        public static string MITExportName {
            get {
                return ResourceManager.GetString("MITExportName", resourceCulture);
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

        public static string Modified1 {
            get {
                return ResourceManager.GetString("Modified1", resourceCulture);
            }
        }

        public static string ModifiedInBraces {
            get {
                return ResourceManager.GetString("ModifiedInBraces", resourceCulture);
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

        public static string MovementDescription {
            get {
                return ResourceManager.GetString("MovementDescription", resourceCulture);
            }
        }

        public static string MovementMarkerName {
            get {
                return ResourceManager.GetString("MovementMarkerName", resourceCulture);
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

        public static string NameAlreadyExists {
            get {
                return ResourceManager.GetString("NameAlreadyExists", resourceCulture);
            }
        }

        public static string NameAlreadyUsed {
            get {
                return ResourceManager.GetString("NameAlreadyUsed", resourceCulture);
            }
        }

        public static string NameCantBeEmpty {
            get {
                return ResourceManager.GetString("NameCantBeEmpty", resourceCulture);
            }
        }

        public static string NameIsAldreadyInUse {
            get {
                return ResourceManager.GetString("NameIsAldreadyInUse", resourceCulture);
            }
        }

        public static string NameIsInUse {
            get {
                return ResourceManager.GetString("NameIsInUse", resourceCulture);
            }
        }

        public static string NameIsNoUnique {
            get {
                return ResourceManager.GetString("NameIsNoUnique", resourceCulture);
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

        public static string NewDeviceSoftwareAvailable {
            get {
                return ResourceManager.GetString("NewDeviceSoftwareAvailable", resourceCulture);
            }
        }

        public static string NewEtCO2Device {
            get {
                return ResourceManager.GetString("NewEtCO2Device", resourceCulture);
            }
        }

        public static string NewFirmwareVersionAvailable {
            get {
                return ResourceManager.GetString("NewFirmwareVersionAvailable", resourceCulture);
            }
        }

        public static string NewMarkerGroup {
            get {
                return ResourceManager.GetString("NewMarkerGroup", resourceCulture);
            }
        }

        public static string NewOverviewTemplate {
            get {
                return ResourceManager.GetString("NewOverviewTemplate", resourceCulture);
            }
        }

        public static string NewPeriod {
            get {
                return ResourceManager.GetString("NewPeriod", resourceCulture);
            }
        }

        public static string NewPeriodCaption {
            get {
                return ResourceManager.GetString("NewPeriodCaption", resourceCulture);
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

        public static string NewSignalTemplate {
            get {
                return ResourceManager.GetString("NewSignalTemplate", resourceCulture);
            }
        }

        public static string NewWorkspaceLayout {
            get {
                return ResourceManager.GetString("NewWorkspaceLayout", resourceCulture);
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

        public static string NoArchiveLocation {
            get {
                return ResourceManager.GetString("NoArchiveLocation", resourceCulture);
            }
        }

        public static string NoDataExchangeRecordings {
            get {
                return ResourceManager.GetString("NoDataExchangeRecordings", resourceCulture);
            }
        }

        public static string NoDescription {
            get {
                return ResourceManager.GetString("NoDescription", resourceCulture);
            }
        }

        public static string NodeSignalProperties {
            get {
                return ResourceManager.GetString("NodeSignalProperties", resourceCulture);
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

        public static string NoFriendlynameFoundForDevice {
            get {
                return ResourceManager.GetString("NoFriendlynameFoundForDevice", resourceCulture);
            }
        }

        public static string NoItems {
            get {
                return ResourceManager.GetString("NoItems", resourceCulture);
            }
        }

        public static string NoLicenseFileSelected {
            get {
                return ResourceManager.GetString("NoLicenseFileSelected", resourceCulture);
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

        public static string NoMarkers {
            get {
                return ResourceManager.GetString("NoMarkers", resourceCulture);
            }
        }

        public static string NoMatchingRecordings {
            get {
                return ResourceManager.GetString("NoMatchingRecordings", resourceCulture);
            }
        }

        public static string NoMatchingRecordingsOnServer {
            get {
                return ResourceManager.GetString("NoMatchingRecordingsOnServer", resourceCulture);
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

        public static string Elratro3150_Name {
            get {
                return ResourceManager.GetString("Elratro3150_Name", resourceCulture);
            }
        }

        public static string Elratro3150Name {
            get {
                return ResourceManager.GetString("Elratro3150Name", resourceCulture);
            }
        }

        public static string Elratro4100_Description {
            get {
                return ResourceManager.GetString("Elratro4100_Description", resourceCulture);
            }
        }

        public static string Elratro4100_Name {
            get {
                return ResourceManager.GetString("Elratro4100_Name", resourceCulture);
            }
        }

        public static string Elratro4100Name {
            get {
                return ResourceManager.GetString("Elratro4100Name", resourceCulture);
            }
        }

        public static string ElratroRespSense_Description {
            get {
                return ResourceManager.GetString("ElratroRespSense_Description", resourceCulture);
            }
        }

        public static string ElratroRespSense_Name {
            get {
                return ResourceManager.GetString("ElratroRespSense_Name", resourceCulture);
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

        public static string NoOximeterSelectedCaption {
            get {
                return ResourceManager.GetString("NoOximeterSelectedCaption", resourceCulture);
            }
        }

        public static string NoOximeterSelectedMessage {
            get {
                return ResourceManager.GetString("NoOximeterSelectedMessage", resourceCulture);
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

        public static string NoRecordingTemnpaltesSupported {
            get {
                return ResourceManager.GetString("NoRecordingTemnpaltesSupported", resourceCulture);
            }
        }

        public static string NoReferencePairFound {
            get {
                return ResourceManager.GetString("NoReferencePairFound", resourceCulture);
            }
        }

        public static string Normal {
            get {
                return ResourceManager.GetString("Normal", resourceCulture);
            }
        }

        public static string NormalBreath {
            get {
                return ResourceManager.GetString("NormalBreath", resourceCulture);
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

        public static string NoSelectedDevice {
            get {
                return ResourceManager.GetString("NoSelectedDevice", resourceCulture);
            }
        }

        public static string NoSelectionOrInvalidBluetoothAddress {
            get {
                return ResourceManager.GetString("NoSelectionOrInvalidBluetoothAddress", resourceCulture);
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

        public static string NoStagingMarkers {
            get {
                return ResourceManager.GetString("NoStagingMarkers", resourceCulture);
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

        public static string NotEnoguhRoomToDownloadQuestion {
            get {
                return ResourceManager.GetString("NotEnoguhRoomToDownloadQuestion", resourceCulture);
            }
        }

        public static string Notes {
            get {
                return ResourceManager.GetString("Notes", resourceCulture);
            }
        }

        public static string Notes1 {
            get {
                return ResourceManager.GetString("Notes1", resourceCulture);
            }
        }

        public static string NotesSheet {
            get {
                return ResourceManager.GetString("NotesSheet", resourceCulture);
            }
        }

        public static string NotesTitle {
            get {
                return ResourceManager.GetString("NotesTitle", resourceCulture);
            }
        }

        public static string NothingToReset {
            get {
                return ResourceManager.GetString("NothingToReset", resourceCulture);
            }
        }

        public static string NotInsideAnalysisPeriods {
            get {
                return ResourceManager.GetString("NotInsideAnalysisPeriods", resourceCulture);
            }
        }

        public static string NoUpdatesAvailableOnlineContent {
            get {
                return ResourceManager.GetString("NoUpdatesAvailableOnlineContent", resourceCulture);
            }
        }

        public static string NoUpdatesAvailableOnlineTitle {
            get {
                return ResourceManager.GetString("NoUpdatesAvailableOnlineTitle", resourceCulture);
            }
        }

        public static string NoVideoFileSelected {
            get {
                return ResourceManager.GetString("NoVideoFileSelected", resourceCulture);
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

        public static string LorvitorA1_ConfigurationDescription {
            get {
                return ResourceManager.GetString("LorvitorA1_ConfigurationDescription", resourceCulture);
            }
        }

        public static string LorvitorA1_ConfigurationWizard {
            get {
                return ResourceManager.GetString("LorvitorA1_ConfigurationWizard", resourceCulture);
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

        public static string LorvitorA1Ambulatory {
            get {
                return ResourceManager.GetString("LorvitorA1Ambulatory", resourceCulture);
            }
        }

        public static string LorvitorA1Online {
            get {
                return ResourceManager.GetString("LorvitorA1Online", resourceCulture);
            }
        }

        public static string LorvitorAux {
            get {
                return ResourceManager.GetString("LorvitorAux", resourceCulture);
            }
        }

        public static string LorvitorAuxDescription {
            get {
                return ResourceManager.GetString("LorvitorAuxDescription", resourceCulture);
            }
        }

        public static string LorvitorDatabase {
            get {
                return ResourceManager.GetString("LorvitorDatabase", resourceCulture);
            }
        }

        public static string LorvitorT3 {
            get {
                return ResourceManager.GetString("LorvitorT3", resourceCulture);
            }
        }

        public static string LorvitorT3_ConfigurationDescription {
            get {
                return ResourceManager.GetString("LorvitorT3_ConfigurationDescription", resourceCulture);
            }
        }

        public static string LorvitorT3_RecordingTemplateWizard {
            get {
                return ResourceManager.GetString("LorvitorT3_RecordingTemplateWizard", resourceCulture);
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
    }
}
