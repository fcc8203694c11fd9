namespace BraneRix.CommonStrings {
    using System;
    
    
    public partial class Strings {
        
        /// <summary>
        ///   Looks up a localized string similar to Number of events used for the parameter:.
        /// </summary>
        public static string NumberOfParameters {
            get {
                return ResourceManager.GetString("NumberOfParameters", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Number of Samples.
        /// </summary>
        public static string NumberOfSamples {
            get {
                return ResourceManager.GetString("NumberOfSamples", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to OA.
        /// </summary>
        public static string OA {
            get {
                return ResourceManager.GetString("OA", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Offline.
        /// </summary>
        public static string Offline {
            get {
                return ResourceManager.GetString("Offline", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to OH.
        /// </summary>
        public static string OH {
            get {
                return ResourceManager.GetString("OH", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to OK.
        /// </summary>
        public static string OK {
            get {
                return ResourceManager.GetString("OK", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Online.
        /// </summary>
        public static string online {
            get {
                return ResourceManager.GetString("online", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Low {0} available disk space.\nTherefore a recording can only last {1}.\nTime of the recording is shorter:\nFor safety a recording can only last until time {2}.\n\nDo you want to continue anyway?.
        /// </summary>
        public static string OnlineAvailableDiskSpaceWarning {
            get {
                return ResourceManager.GetString("OnlineAvailableDiskSpaceWarning", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Warning.
        /// </summary>
        public static string OnlineAvailableDiskSpaceWarningCaption {
            get {
                return ResourceManager.GetString("OnlineAvailableDiskSpaceWarningCaption", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Online Help.
        /// </summary>
        public static string OnlineHelp {
            get {
                return ResourceManager.GetString("OnlineHelp", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Online recorder.
        /// </summary>
        public static string OnlineRecorder {
            get {
                return ResourceManager.GetString("OnlineRecorder", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Online recording error.
        /// </summary>
        public static string OnlineRecordingError {
            get {
                return ResourceManager.GetString("OnlineRecordingError", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Online Tutorials.
        /// </summary>
        public static string OnlineTutorials {
            get {
                return ResourceManager.GetString("OnlineTutorials", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Updates available.
        /// </summary>
        public static string OnlineUpdatesAvailable {
            get {
                return ResourceManager.GetString("OnlineUpdatesAvailable", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Warning.
        /// </summary>
        public static string OnlineWarning {
            get {
                return ResourceManager.GetString("OnlineWarning", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Open.
        /// </summary>
        public static string Open {
            get {
                return ResourceManager.GetString("Open", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Open Documents Folder.
        /// </summary>
        public static string OpenDocumentsFolder {
            get {
                return ResourceManager.GetString("OpenDocumentsFolder", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Open Existing Study....
        /// </summary>
        public static string OpenExistingStudy {
            get {
                return ResourceManager.GetString("OpenExistingStudy", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Open Existing Study From Library....
        /// </summary>
        public static string OpenExistingStudyFromLibrary {
            get {
                return ResourceManager.GetString("OpenExistingStudyFromLibrary", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Open in MS Word.
        /// </summary>
        public static string OpenInWord {
            get {
                return ResourceManager.GetString("OpenInWord", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Open recording ....
        /// </summary>
        public static string OpenRecording {
            get {
                return ResourceManager.GetString("OpenRecording", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Open Virtual Recording.
        /// </summary>
        public static string OpenVirtualRecording {
            get {
                return ResourceManager.GetString("OpenVirtualRecording", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Optimal Pressure Period:.
        /// </summary>
        public static string OptimalPeriod {
            get {
                return ResourceManager.GetString("OptimalPeriod", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Start and Stop sets the Optimal Pressure Period, period utilized for the Pressure Analysis.&lt;nl /&gt; The formula for Optimal Pressure: (Optimal Pressure Period/PAP Period)*Pressure-IC value (CPAP end pressure during initial titration).
        /// </summary>
        public static string OptimalPeriodDescription {
            get {
                return ResourceManager.GetString("OptimalPeriodDescription", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Start:.
        /// </summary>
        public static string OptimalStart {
            get {
                return ResourceManager.GetString("OptimalStart", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Stop:.
        /// </summary>
        public static string OptimalStop {
            get {
                return ResourceManager.GetString("OptimalStop", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Optional.
        /// </summary>
        public static string Optional {
            get {
                return ResourceManager.GetString("Optional", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Options.
        /// </summary>
        public static string Options {
            get {
                return ResourceManager.GetString("Options", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Available Options.
        /// </summary>
        public static string Options_AvailableOptions {
            get {
                return ResourceManager.GetString("Options_AvailableOptions", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Device Properties.
        /// </summary>
        public static string Options_DeviceProperties {
            get {
                return ResourceManager.GetString("Options_DeviceProperties", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Device Type.
        /// </summary>
        public static string Options_DeviceType {
            get {
                return ResourceManager.GetString("Options_DeviceType", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Device Firmware.
        /// </summary>
        public static string Options_DeviceVersion {
            get {
                return ResourceManager.GetString("Options_DeviceVersion", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to EtCO2 Type and Serial Number.
        /// </summary>
        public static string Options_EtCo2Serial {
            get {
                return ResourceManager.GetString("Options_EtCo2Serial", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Firmware Version.
        /// </summary>
        public static string Options_FirmwareVersion {
            get {
                return ResourceManager.GetString("Options_FirmwareVersion", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Header Logo.
        /// </summary>
        public static string Options_HeaderLogo {
            get {
                return ResourceManager.GetString("Options_HeaderLogo", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Image Files (*.BMP;*.GIF;*.PNG;*.JPG;*.JPEG;*.TIF;*.TIFF).
        /// </summary>
        public static string Options_ImageFilesBMP {
            get {
                return ResourceManager.GetString("Options_ImageFilesBMP", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Lower Left.
        /// </summary>
        public static string Options_LowerLeft {
            get {
                return ResourceManager.GetString("Options_LowerLeft", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Lower Right.
        /// </summary>
        public static string Options_LowerRight {
            get {
                return ResourceManager.GetString("Options_LowerRight", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Minimum Duration.
        /// </summary>
        public static string Options_MinimumDuration {
            get {
                return ResourceManager.GetString("Options_MinimumDuration", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to If the minimum valid period in a 30 seconds epoch is less that the set value, the recording will be marked as invalid (when recording loaded) - e.g. sleep efficiency will also be set to zero.
        /// </summary>
        public static string Options_MinimumValidDurationDescription {
            get {
                return ResourceManager.GetString("Options_MinimumValidDurationDescription", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Oximeter Type and Serial Number.
        /// </summary>
        public static string Options_OximeterSerial {
            get {
                return ResourceManager.GetString("Options_OximeterSerial", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Recording Device.
        /// </summary>
        public static string Options_RecordingDevice {
            get {
                return ResourceManager.GetString("Options_RecordingDevice", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Report Footer.
        /// </summary>
        public static string Options_ReportFooter {
            get {
                return ResourceManager.GetString("Options_ReportFooter", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Report Header.
        /// </summary>
        public static string Options_ReportHeader {
            get {
                return ResourceManager.GetString("Options_ReportHeader", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Serial Number.
        /// </summary>
        public static string Options_SerialNumber {
            get {
                return ResourceManager.GetString("Options_SerialNumber", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Upper Center.
        /// </summary>
        public static string Options_UpperCenter {
            get {
                return ResourceManager.GetString("Options_UpperCenter", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Upper Left.
        /// </summary>
        public static string Options_UpperLeft {
            get {
                return ResourceManager.GetString("Options_UpperLeft", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Upper Right.
        /// </summary>
        public static string Options_UpperRight {
            get {
                return ResourceManager.GetString("Options_UpperRight", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Valid Analysis Regions.
        /// </summary>
        public static string Options_VAlidAnalysisRegions {
            get {
                return ResourceManager.GetString("Options_VAlidAnalysisRegions", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to option(s).
        /// </summary>
        public static string OptionsGroup {
            get {
                return ResourceManager.GetString("OptionsGroup", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Option Values.
        /// </summary>
        public static string OptionValues {
            get {
                return ResourceManager.GetString("OptionValues", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to or.
        /// </summary>
        public static string or {
            get {
                return ResourceManager.GetString("or", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Other Device.
        /// </summary>
        public static string OtherDevice {
            get {
                return ResourceManager.GetString("OtherDevice", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Other Devices.
        /// </summary>
        public static string OtherDevices {
            get {
                return ResourceManager.GetString("OtherDevices", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Other Documents.
        /// </summary>
        public static string OtherDocuments {
            get {
                return ResourceManager.GetString("OtherDocuments", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Overlap Time:.
        /// </summary>
        public static string OverlapInfo {
            get {
                return ResourceManager.GetString("OverlapInfo", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Override current period settings.
        /// </summary>
        public static string OverrideCurrentPeriodSettings {
            get {
                return ResourceManager.GetString("OverrideCurrentPeriodSettings", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Override Existing PTT Signal.
        /// </summary>
        public static string OverrideExistingPTTSignal {
            get {
                return ResourceManager.GetString("OverrideExistingPTTSignal", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Override Existing Study.
        /// </summary>
        public static string OverrideExistingStudy {
            get {
                return ResourceManager.GetString("OverrideExistingStudy", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Overwrite Signal....
        /// </summary>
        public static string OverrideSignal {
            get {
                return ResourceManager.GetString("OverrideSignal", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Overview.
        /// </summary>
        public static string Overview {
            get {
                return ResourceManager.GetString("Overview", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Overview bookmarks are all bookmarks that appear on the overview plot.
        /// </summary>
        public static string OverviewBookmarks {
            get {
                return ResourceManager.GetString("OverviewBookmarks", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Overview.
        /// </summary>
        public static string OverviewSheetName {
            get {
                return ResourceManager.GetString("OverviewSheetName", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Overview template is updated.
        /// </summary>
        public static string OverviewTemplateUpdated {
            get {
                return ResourceManager.GetString("OverviewTemplateUpdated", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Oximeter.
        /// </summary>
        public static string Oximeter {
            get {
                return ResourceManager.GetString("Oximeter", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Oximeter Sensor Fault.
        /// </summary>
        public static string Oximeter_Sensor_Fault {
            get {
                return ResourceManager.GetString("Oximeter_Sensor_Fault", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Oximeter Serial Number.
        /// </summary>
        public static string OximeterID {
            get {
                return ResourceManager.GetString("OximeterID", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Oximeter Quality.
        /// </summary>
        public static string OximeterQuality {
            get {
                return ResourceManager.GetString("OximeterQuality", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Oximetry.
        /// </summary>
        public static string Oximetry {
            get {
                return ResourceManager.GetString("Oximetry", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Oximetry.
        /// </summary>
        public static string Oximetry1 {
            get {
                return ResourceManager.GetString("Oximetry1", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to The Oxygenation Analysis Markers identify and calculates oxygenation events in the recording.
        /// </summary>
        public static string OxygenationAnalysisDescription {
            get {
                return ResourceManager.GetString("OxygenationAnalysisDescription", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to The Oxygen Detector - identifies desaturations in the Oximeter SpO2 signal.
        /// </summary>
        public static string OxygenationDetectorDescription {
            get {
                return ResourceManager.GetString("OxygenationDetectorDescription", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Desaturation.
        /// </summary>
        public static string OxygenationMarkerName {
            get {
                return ResourceManager.GetString("OxygenationMarkerName", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Oxygen Desaturation Index (number of clear desaturations per hour of sleep).
        /// </summary>
        public static string OxygenDesaturationIndex {
            get {
                return ResourceManager.GetString("OxygenDesaturationIndex", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Page Break.
        /// </summary>
        public static string PageBreakName {
            get {
                return ResourceManager.GetString("PageBreakName", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Page Format.
        /// </summary>
        public static string PageFormat {
            get {
                return ResourceManager.GetString("PageFormat", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Page Setup.
        /// </summary>
        public static string PageSetup {
            get {
                return ResourceManager.GetString("PageSetup", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Panes View.
        /// </summary>
        public static string PanesView {
            get {
                return ResourceManager.GetString("PanesView", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Single Pane View.
        /// </summary>
        public static string PanesViewLayout {
            get {
                return ResourceManager.GetString("PanesViewLayout", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to CPAP.
        /// </summary>
        public static string PAP {
            get {
                return ResourceManager.GetString("PAP", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to CPAP Period:.
        /// </summary>
        public static string PapPeriod {
            get {
                return ResourceManager.GetString("PapPeriod", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Start and Stop sets PAP-period, the period utilized for the Pressure Analysis.&lt;nl /&gt; The start time of the PAP Period is updated with position change if &apos;Position&apos; is selected within the PAP Settings &apos;Pressure Sequence Alignment&apos;.
        /// </summary>
        public static string PapPeriodDescription {
            get {
                return ResourceManager.GetString("PapPeriodDescription", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Start:.
        /// </summary>
        public static string PapStart {
            get {
                return ResourceManager.GetString("PapStart", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Stop:.
        /// </summary>
        public static string PapStop {
            get {
                return ResourceManager.GetString("PapStop", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to PAP Summary or Sequence.
        /// </summary>
        public static string PapSummaryOrSequence {
            get {
                return ResourceManager.GetString("PapSummaryOrSequence", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to The Paradoxical Breathing Marker calculates the (average) % paradoxical breathing movement of chest and abdomen.
        /// </summary>
        public static string ParadoxicalBreathingAnalysisDescription {
            get {
                return ResourceManager.GetString("ParadoxicalBreathingAnalysisDescription", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Paradoxical Index.
        /// </summary>
        public static string ParadoxicalIndex {
            get {
                return ResourceManager.GetString("ParadoxicalIndex", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Paradoxical Index in Supine Position.
        /// </summary>
        public static string ParadoxicalIndexSupine {
            get {
                return ResourceManager.GetString("ParadoxicalIndexSupine", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Paragraph.
        /// </summary>
        public static string Paragraph {
            get {
                return ResourceManager.GetString("Paragraph", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Arousals.
        /// </summary>
        public static string Parameter_ArousalCount {
            get {
                return ResourceManager.GetString("Parameter_ArousalCount", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Total Arousal Index.
        /// </summary>
        public static string Parameter_ArousalIndex {
            get {
                return ResourceManager.GetString("Parameter_ArousalIndex", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Average peak volume for snoring.
        /// </summary>
        public static string Parameter_AveragePeakVolume {
            get {
                return ResourceManager.GetString("Parameter_AveragePeakVolume", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Average Sleep latency of all naps marked.
        /// </summary>
        public static string Parameter_AverageSleepLatencyOfAllNaps {
            get {
                return ResourceManager.GetString("Parameter_AverageSleepLatencyOfAllNaps", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Address.
        /// </summary>
        public static string Parameter_CompanyAddress {
            get {
                return ResourceManager.GetString("Parameter_CompanyAddress", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to E-mail.
        /// </summary>
        public static string Parameter_CompanyEmail {
            get {
                return ResourceManager.GetString("Parameter_CompanyEmail", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Company Logo.
        /// </summary>
        public static string Parameter_CompanyLogo {
            get {
                return ResourceManager.GetString("Parameter_CompanyLogo", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Company Name.
        /// </summary>
        public static string Parameter_CompanyName {
            get {
                return ResourceManager.GetString("Parameter_CompanyName", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Web Site.
        /// </summary>
        public static string Parameter_CompanyWebSite {
            get {
                return ResourceManager.GetString("Parameter_CompanyWebSite", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Parameter Current Date.
        /// </summary>
        public static string Parameter_CurrentDateTime {
            get {
                return ResourceManager.GetString("Parameter_CurrentDateTime", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to # Desat Avg Low.
        /// </summary>
        public static string Parameter_DesatAverageLow {
            get {
                return ResourceManager.GetString("Parameter_DesatAverageLow", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Desat Index 85 (ODI 85).
        /// </summary>
        public static string Parameter_DesatIndex85 {
            get {
                return ResourceManager.GetString("Parameter_DesatIndex85", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Desat Index 90 (ODI 90).
        /// </summary>
        public static string Parameter_DesatIndex90 {
            get {
                return ResourceManager.GetString("Parameter_DesatIndex90", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Parameter Device Firmware.
        /// </summary>
        public static string Parameter_DeviceFirmware {
            get {
                return ResourceManager.GetString("Parameter_DeviceFirmware", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Parameter Device Serial Number.
        /// </summary>
        public static string Parameter_DeviceSerialNumber {
            get {
                return ResourceManager.GetString("Parameter_DeviceSerialNumber", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Parameter Device Type.
        /// </summary>
        public static string Parameter_DeviceType {
            get {
                return ResourceManager.GetString("Parameter_DeviceType", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Estimated Sleep efficiency.
        /// </summary>
        public static string Parameter_EstimatedSleepEfficiency {
            get {
                return ResourceManager.GetString("Parameter_EstimatedSleepEfficiency", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Estimated Total Sleep Time.
        /// </summary>
        public static string Parameter_EstimatedTotalSleepTime {
            get {
                return ResourceManager.GetString("Parameter_EstimatedTotalSleepTime", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Excluded Time.
        /// </summary>
        public static string Parameter_ExcludedTime {
            get {
                return ResourceManager.GetString("Parameter_ExcludedTime", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Excluded time total.
        /// </summary>
        public static string Parameter_ExcludedTotalTime {
            get {
                return ResourceManager.GetString("Parameter_ExcludedTotalTime", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Flow Limitation Index.
        /// </summary>
        public static string Parameter_FlowLimitationIndex {
            get {
                return ResourceManager.GetString("Parameter_FlowLimitationIndex", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Full Name (US Format).
        /// </summary>
        public static string Parameter_FullNameUS {
            get {
                return ResourceManager.GetString("Parameter_FullNameUS", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Index Time.
        /// </summary>
        public static string Parameter_IndexTime {
            get {
                return ResourceManager.GetString("Parameter_IndexTime", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Invalid data.
        /// </summary>
        public static string Parameter_InvalidDataTime {
            get {
                return ResourceManager.GetString("Parameter_InvalidDataTime", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Invalid data during optimal pressure period probably due to either poor mask fit, problems with the device or suspected air leak.
        /// </summary>
        public static string Parameter_InvalidDataTimeOptimalPap {
            get {
                return ResourceManager.GetString("Parameter_InvalidDataTimeOptimalPap", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Invalid data during CPAP period probably due to either poor mask fit, problems with the device or suspected air leak.
        /// </summary>
        public static string Parameter_InvalidDataTimePap {
            get {
                return ResourceManager.GetString("Parameter_InvalidDataTimePap", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Invalid data prior to CPAP titration probably due to either poor mask fit, problems with the device or suspected air leak.
        /// </summary>
        public static string Parameter_InvalidDataTimePrePap {
            get {
                return ResourceManager.GetString("Parameter_InvalidDataTimePrePap", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to LM Arousal Index.
        /// </summary>
        public static string Parameter_LMArousalIndex {
            get {
                return ResourceManager.GetString("Parameter_LMArousalIndex", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Number of Naps with stage REM Sleep.
        /// </summary>
        public static string Parameter_NumberOfNapsWithStageRemSleep {
            get {
                return ResourceManager.GetString("Parameter_NumberOfNapsWithStageRemSleep", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Number Of Sleep Onset in REM.
        /// </summary>
        public static string Parameter_NumberOfSleepOnsetRNaps {
            get {
                return ResourceManager.GetString("Parameter_NumberOfSleepOnsetRNaps", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Oximeter Avg Desat Drop (sum SpO2).
        /// </summary>
        public static string Parameter_OximeterDesatDropAverage {
            get {
                return ResourceManager.GetString("Parameter_OximeterDesatDropAverage", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Oximeter ODI (no. of desat per hour).
        /// </summary>
        public static string Parameter_OximeterODI {
            get {
                return ResourceManager.GetString("Parameter_OximeterODI", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Oximeter Pulse Average.
        /// </summary>
        public static string Parameter_OximeterPulseAverage {
            get {
                return ResourceManager.GetString("Parameter_OximeterPulseAverage", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Oximeter Pulse Maximum.
        /// </summary>
        public static string Parameter_OximeterPulseMaximum {
            get {
                return ResourceManager.GetString("Parameter_OximeterPulseMaximum", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Oximeter Pulse Minimum.
        /// </summary>
        public static string Parameter_OximeterPulseMinimum {
            get {
                return ResourceManager.GetString("Parameter_OximeterPulseMinimum", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Oximeter SpO2-85 (TST).
        /// </summary>
        public static string Parameter_OximeterSpO2_85 {
            get {
                return ResourceManager.GetString("Parameter_OximeterSpO2_85", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Oximeter SpO2-90 (TST).
        /// </summary>
        public static string Parameter_OximeterSpO2_90 {
            get {
                return ResourceManager.GetString("Parameter_OximeterSpO2_90", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Oximeter SpO2 Average.
        /// </summary>
        public static string Parameter_OximeterSpO2Average {
            get {
                return ResourceManager.GetString("Parameter_OximeterSpO2Average", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Oximeter SpO2 Minimum.
        /// </summary>
        public static string Parameter_OximeterSpO2Minimum {
            get {
                return ResourceManager.GetString("Parameter_OximeterSpO2Minimum", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Paradoxical Index.
        /// </summary>
        public static string Parameter_Paradoxical_Index {
            get {
                return ResourceManager.GetString("Parameter_Paradoxical_Index", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Avgerage duration of cycles of sinus arrhythmia.
        /// </summary>
        public static string Parameter_Periodic_CycleAverageDuration {
            get {
                return ResourceManager.GetString("Parameter_Periodic_CycleAverageDuration", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Number of cycles of sinus arrhythmia (index protecting the PTT from cyclic variation of PAT, which also alters the SpO2).
        /// </summary>
        public static string Parameter_Periodic_CycleCount {
            get {
                return ResourceManager.GetString("Parameter_Periodic_CycleCount", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Longest duration of cycles of sinus arrhythmia.
        /// </summary>
        public static string Parameter_Periodic_CycleLongestDuration {
            get {
                return ResourceManager.GetString("Parameter_Periodic_CycleLongestDuration", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Shortest duration of cycles of sinus arrhythmia.
        /// </summary>
        public static string Parameter_Periodic_CycleShortestDuration {
            get {
                return ResourceManager.GetString("Parameter_Periodic_CycleShortestDuration", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Position (N)on-supine.
        /// </summary>
        public static string Parameter_PositionNSupineDuration {
            get {
                return ResourceManager.GetString("Parameter_PositionNSupineDuration", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Position Prone.
        /// </summary>
        public static string Parameter_PositionProne {
            get {
                return ResourceManager.GetString("Parameter_PositionProne", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Position Upright.
        /// </summary>
        public static string Parameter_PositionUpright {
            get {
                return ResourceManager.GetString("Parameter_PositionUpright", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Quality RIP.
        /// </summary>
        public static string Parameter_QualityRIP {
            get {
                return ResourceManager.GetString("Parameter_QualityRIP", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Recording Duration Session.
        /// </summary>
        public static string Parameter_RecordingDurationSessionTotal {
            get {
                return ResourceManager.GetString("Parameter_RecordingDurationSessionTotal", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Recording ID.
        /// </summary>
        public static string Parameter_RecordingID {
            get {
                return ResourceManager.GetString("Parameter_RecordingID", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Apnea-Hypopnea Index (Total AHI).
        /// </summary>
        public static string Parameter_Resp_AHI {
            get {
                return ResourceManager.GetString("Parameter_Resp_AHI", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Apnea Index (Total AI).
        /// </summary>
        public static string Parameter_Resp_AI {
            get {
                return ResourceManager.GetString("Parameter_Resp_AI", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Longest Apnea.
        /// </summary>
        public static string Parameter_Resp_ApneaLongest {
            get {
                return ResourceManager.GetString("Parameter_Resp_ApneaLongest", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Central Apnea Count.
        /// </summary>
        public static string Parameter_Resp_CACount {
            get {
                return ResourceManager.GetString("Parameter_Resp_CACount", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Hypopnea Index (Total HI).
        /// </summary>
        public static string Parameter_Resp_HI {
            get {
                return ResourceManager.GetString("Parameter_Resp_HI", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Longest Hypopnea.
        /// </summary>
        public static string Parameter_Resp_HypopneaLongest {
            get {
                return ResourceManager.GetString("Parameter_Resp_HypopneaLongest", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Mixed Apnea Count.
        /// </summary>
        public static string Parameter_Resp_MACount {
            get {
                return ResourceManager.GetString("Parameter_Resp_MACount", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Obstructive Apnea Count.
        /// </summary>
        public static string Parameter_Resp_OACount {
            get {
                return ResourceManager.GetString("Parameter_Resp_OACount", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Respiratory Disturbance Index (Total RDI).
        /// </summary>
        public static string Parameter_Resp_RDI {
            get {
                return ResourceManager.GetString("Parameter_Resp_RDI", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Lowest Snore Value.
        /// </summary>
        public static string Parameter_Resp_SnoreLowestValue {
            get {
                return ResourceManager.GetString("Parameter_Resp_SnoreLowestValue", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Respiratory Arousal Index.
        /// </summary>
        public static string Parameter_RespiratoryArousalIndex {
            get {
                return ResourceManager.GetString("Parameter_RespiratoryArousalIndex", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Sleep Efficiency (SE).
        /// </summary>
        public static string Parameter_SleepEfficiency {
            get {
                return ResourceManager.GetString("Parameter_SleepEfficiency", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Sleep Onset to 10 Minutes of Sleep.
        /// </summary>
        public static string Parameter_SleepOnserTo10MinutesOfSleep {
            get {
                return ResourceManager.GetString("Parameter_SleepOnserTo10MinutesOfSleep", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Sleep Onset to N2 (in minutes).
        /// </summary>
        public static string Parameter_SleepOnserToN2 {
            get {
                return ResourceManager.GetString("Parameter_SleepOnserToN2", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Sleep Onset to REM (in minutes).
        /// </summary>
        public static string Parameter_SleepOnserToREM {
            get {
                return ResourceManager.GetString("Parameter_SleepOnserToREM", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Sleep Onset.
        /// </summary>
        public static string Parameter_SleepOnset {
            get {
                return ResourceManager.GetString("Parameter_SleepOnset", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Sleep Period Duration.
        /// </summary>
        public static string Parameter_SleepPeriodDuration {
            get {
                return ResourceManager.GetString("Parameter_SleepPeriodDuration", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Sleep Total N2 Duration.
        /// </summary>
        public static string Parameter_SleepTotalN2Duration {
            get {
                return ResourceManager.GetString("Parameter_SleepTotalN2Duration", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Sleep Total REM Duration.
        /// </summary>
        public static string Parameter_SleepTotalREMDuration {
            get {
                return ResourceManager.GetString("Parameter_SleepTotalREMDuration", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Sleep Total Scoring Epochs.
        /// </summary>
        public static string Parameter_SleepTotalScoringEpochs {
            get {
                return ResourceManager.GetString("Parameter_SleepTotalScoringEpochs", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to WASO.
        /// </summary>
        public static string Parameter_SleepWakeTimeAfterFinalAwakening {
            get {
                return ResourceManager.GetString("Parameter_SleepWakeTimeAfterFinalAwakening", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Snores 80 dB.
        /// </summary>
        public static string Parameter_Snores80dB {
            get {
                return ResourceManager.GetString("Parameter_Snores80dB", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Snore Train Percentage of Night (Total TST).
        /// </summary>
        public static string Parameter_SnoreTrain_PercentageOfNight {
            get {
                return ResourceManager.GetString("Parameter_SnoreTrain_PercentageOfNight", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Spontaneous Arousal Index.
        /// </summary>
        public static string Parameter_SpontArousalIndex {
            get {
                return ResourceManager.GetString("Parameter_SpontArousalIndex", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Technician.
        /// </summary>
        public static string Parameter_TechnicianName {
            get {
                return ResourceManager.GetString("Parameter_TechnicianName", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Total Sleep Time.
        /// </summary>
        public static string Parameter_TotalSleepTime {
            get {
                return ResourceManager.GetString("Parameter_TotalSleepTime", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to E-mail.
        /// </summary>
        public static string Parameter_UserEmail {
            get {
                return ResourceManager.GetString("Parameter_UserEmail", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Initials.
        /// </summary>
        public static string Parameter_UserInitialis {
            get {
                return ResourceManager.GetString("Parameter_UserInitialis", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Name.
        /// </summary>
        public static string Parameter_UserName {
            get {
                return ResourceManager.GetString("Parameter_UserName", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Patient Information.
        /// </summary>
        public static string ParameterCategoryPatientInfo {
            get {
                return ResourceManager.GetString("ParameterCategoryPatientInfo", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Recording.
        /// </summary>
        public static string ParameterCategoryRecording {
            get {
                return ResourceManager.GetString("ParameterCategoryRecording", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Subject Information.
        /// </summary>
        public static string ParameterCategorySubjectInfo {
            get {
                return ResourceManager.GetString("ParameterCategorySubjectInfo", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Technician Information.
        /// </summary>
        public static string ParameterCategoryTechnicianInformation {
            get {
                return ResourceManager.GetString("ParameterCategoryTechnicianInformation", resourceCulture);
            }
        }
        
        public static string ParameterFields {
            get {
                return ResourceManager.GetString("ParameterFields", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Average Duration Of Events In Seconds.
        /// </summary>
        public static string ParameterMethodAverageDurationOfEvents {
            get {
                return ResourceManager.GetString("ParameterMethodAverageDurationOfEvents", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to The Average Duration of Events is defined as the sum of the times in between &lt;value&gt; &apos;&lt;annotations&gt;&apos; events divided by the number of those events.\nTo calculate this parameter performed a number of steps: \n1. Calculated the absolute time in seconds since the absolute start time of the recording.\n2. For each &apos;&lt;annotations&gt;&apos; events, the absolute difference with it&apos;s neighboring event is added to a list.\nFor example: this results in the following 5 difference values based on the example above: 300, 420, 600, 8, and 10.\n3. Calculated the sum of the difference values (1338) of all the events and divided it by the amount of periods to calculate the average duration between these two types of events (268).\n.
        /// </summary>
        public static string ParameterMethodAverageDurationOfEventsDefinitionFormat {
            get {
                return ResourceManager.GetString("ParameterMethodAverageDurationOfEventsDefinitionFormat", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Example: \n - Bookmarks in the recording with type  &quot;&lt;value&gt;&quot;: 08:55:00, 12:55:00, 15:55:30, 16:04:00, 16:04:10, 16:06:30.\n - Absolute start of recording: 07:00:00.\n - Calculate absolute time in seconds: 08:55:00 -&gt; 7200s, 12:55:00 -&gt; 21900s etc.\n - Add absolute difference value in seconds: 300, 420, 600, 8, and 10.\n - Calculated the sum of the difference values (1338) of all the events and divided it by the amount of periods to calculate the average duration between these two types of events (268).
        /// </summary>
        public static string ParameterMethodAverageDurationOfEventsExample {
            get {
                return ResourceManager.GetString("ParameterMethodAverageDurationOfEventsExample", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Count the number of &lt;&lt;value&gt;&gt; events.\nOther events might also be taken into account depending if they are not defined as excluded and if reference event &apos;lights out&apos; &lt;&lt;condition&gt;&gt; is longer than &apos;Minimum?? duration &lt;value&gt; seconds&apos;.
        /// </summary>
        public static string ParameterMethodCountDefinitionFormat {
            get {
                return ResourceManager.GetString("ParameterMethodCountDefinitionFormat", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to .
        /// </summary>
        public static string ParameterMethodCountExample {
            get {
                return ResourceManager.GetString("ParameterMethodCountExample", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Count Value.
        /// </summary>
        public static string ParameterMethodCountLabel {
            get {
                return ResourceManager.GetString("ParameterMethodCountLabel", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to This parameter represents the value represented in &apos;Categories to include into the count&apos; divided by the sum of all &apos;Categories to count percentage&apos;' multiplied by 100.\nIf different durations for events are added for both categories, the sum of them is used to calculate the percentage..
        /// </summary>
        public static string ParameterMethodCountPercentageDefinitionFormat {
            get {
                return ResourceManager.GetString("ParameterMethodCountPercentageDefinitionFormat", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Example for parameter &quot;&lt;&lt;value&gt;&gt;% PB&quot;Cheyne-Stokes central apnea (&quot;PB&quot;) patterns show a waxing and waning respiration, crescendo-decrescendo pattern followed by apnea or hypopnea events in regular intervals.\n&quot;PB%&quot; is calculated as the amount of central apneas (&quot;CA&quot;) divided by the sum of central apneas and obstructive apneas (&quot;CA&quot; and &quot;OA&quot;). For example, if the amount of &quot;CA&quot; events is 2 and the amount of  &quot;OA&quot; events is 3, the &quot;PB%&quot; is equal to 40.
        /// </summary>
        public static string ParameterMethodCountPercentageExample {
            get {
                return ResourceManager.GetString("ParameterMethodCountPercentageExample", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Count Percentage Value.
        /// </summary>
        public static string ParameterMethodCountPercentageLabel {
            get {
                return ResourceManager.GetString("ParameterMethodCountPercentageLabel", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to This parameter represents the value represented in &apos;Categories to include into the count&apos; divided by the sum of all &apos;Categories to count percentage&apos;' multiplied by 100.\nIf different durations for events are added for both categories, the sum of them is used to calculate the percentage..
        /// </summary>
        public static string ParameterMethodCountPercentageOfOtherDefinitionFormat {
            get {
                return ResourceManager.GetString("ParameterMethodCountPercentageOfOtherDefinitionFormat", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Example for parameter &lt;&lt;value&gt;&gt;% PB: Cheyne-Stokes central apnea (&quot;PB&quot;) patterns show a waxing and waning respiration, crescendo-decrescendo pattern followed by apnea or hypopnea events in regular intervals.\n&quot;PB%&quot; is calculated as the amount of central apneas (&quot;CA&quot;) divided by the sum of central apneas and obstructive apneas (&quot;CA&quot; and &quot;OA&quot;). For example, if the amount of &quot;CA&quot; events is 2 and the amount of  &quot;OA&quot; events is 3, the &quot;PB%&quot; is equal to 40.
        /// </summary>
        public static string ParameterMethodCountPercentageOfOtherExample {
            get {
                return ResourceManager.GetString("ParameterMethodCountPercentageOfOtherExample", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Count Percentage-Of-Other Value.
        /// </summary>
        public static string ParameterMethodCountPercentageOfOtherLabel {
            get {
                return ResourceManager.GetString("ParameterMethodCountPercentageOfOtherLabel", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to This parameter represents the value represented in &apos;Categories to include into the count&apos; divided by the duration of the selected period presented in hours.
        /// </summary>
        public static string ParameterMethodCountPerHourDefinitionFormat {
            get {
                return ResourceManager.GetString("ParameterMethodCountPerHourDefinitionFormat", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Example for parameter to &lt;&lt;value&gt;&gt;/hour: \nApnea-Hypopnea Index is the number of events per hour counting all apneas (i.e. complete obstructions) and hypopneas (i.e. partial obstructions).\nMathematically, AHI is calculated as the number of scored respiratory events, excluding respiratory event-induced centrilobular arterial oxygen desaturations, per hour of recording. For example, if in a recording with a duration of 75 minutes (1.25 hours), there are 3 apneas and 3 hypopneas, the score will be 4.8 ((3+3)/1.25).
        /// </summary>
        public static string ParameterMethodCountPerHourExample {
            get {
                return ResourceManager.GetString("ParameterMethodCountPerHourExample", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Count Per Hour Value.
        /// </summary>
        public static string ParameterMethodCountPerHourLabel {
            get {
                return ResourceManager.GetString("ParameterMethodCountPerHourLabel", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to This parameter represents the difference in time sample between &quot;&lt;reference1&gt;&quot; and &quot;&lt;reference2&gt;&quot; in seconds.\nReferences events are in bold when chosen (&lt;system/value&gt;&lt;annotations/value&gt;&lt;markers/value&gt;).\nPlease note that &apos;lights out&apos; in this context refers to all the time spent in bed except for events that match conditions defined by the parameter &apos;Categories to exclude from the count&apos;.
        /// </summary>
        public static string ParameterMethodDurationFromDefinitionFormat {
            get {
                return ResourceManager.GetString("ParameterMethodDurationFromDefinitionFormat", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Example: \n - Bookmarks in recording with type &quot;&lt;value&gt;&quot;: 08:55:00 to 12:55:00.\n - The difference is 14400 seconds.
        /// </summary>
        public static string ParameterMethodDurationFromExample {
            get {
                return ResourceManager.GetString("ParameterMethodDurationFromExample", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Duration from Seconds Value.
        /// </summary>
        public static string ParameterMethodDurationFromLabel {
            get {
                return ResourceManager.GetString("ParameterMethodDurationFromLabel", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to This parameter represents the sum of durations of the &lt;&lt;value&gt;&gt; events divided by the sum of durations of the &lt;&lt;condition&gt;&gt; events multiplied by 100.
        /// </summary>
        public static string ParameterMethodDurationPercentageDefinitionFormat {
            get {
                return ResourceManager.GetString("ParameterMethodDurationPercentageDefinitionFormat", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Example for parameter &lt;&lt;value&gt;&gt;% TST: \nTotal sleep time is the number of minutes spent sleeping during a typical sleep study.\nPercentage of TST, actually the general amount of minutes or time in minutes of the selected events since the calculation is based on absolute time. For example, in one night period, if there are 287 minutes of apnea and 600 minutes of total sleep time, the % TST equals 287 minutes / 600 minutes, which means 47,8% of total sleep is interrupted by apnea..
        /// </summary>
        public static string ParameterMethodDurationPercentageExample {
            get {
                return ResourceManager.GetString("ParameterMethodDurationPercentageExample", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Duration Percentage Value.
        /// </summary>
        public static string ParameterMethodDurationPercentageLabel {
            get {
                return ResourceManager.GetString("ParameterMethodDurationPercentageLabel", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to This parameter represents the sum of durations of the &lt;&lt;value&gt;&gt; events divided by the sum of durations of the &lt;&lt;condition&gt;&gt; events multiplied by 100.
        /// </summary>
        public static string ParameterMethodEventDurationPercentageDefinitionFormat {
            get {
                return ResourceManager.GetString("ParameterMethodEventDurationPercentageDefinitionFormat", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Example for parameter &lt;&lt;value&gt;&gt;% TST: \nTotal sleep time is the number of minutes spent sleeping during a typical sleep study.\nPercentage of TST, actually the general amount of minutes or time in minutes of the selected events since the calculation is based on absolute time. For example, in one night period, if there are 287 minutes of apnea and 600 minutes of total sleep time, the % TST equals 287 minutes / 600 minutes, which means 47,8% of total sleep is interrupted by apnea..
        /// </summary>
        public static string ParameterMethodEventDurationPercentageExample {
            get {
                return ResourceManager.GetString("ParameterMethodEventDurationPercentageExample", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Event Duration Percentage Value.
        /// </summary>
        public static string ParameterMethodEventDurationPercentageLabel {
            get {
                return ResourceManager.GetString("ParameterMethodEventDurationPercentageLabel", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to This parameter represents the longest in seconds in between two bookmarks of types &quot;&lt;from&gt;&quot; and &quot;&lt;to&gt;&quot;. Please note that &apos;lights out&apos; in this context refers to all the time spent in bed except for events that match conditions defined by the parameter &apos;Categories to exclude from the count&apos;..
        /// </summary>
        public static string ParameterMethodLongestDurationDefinitionFormat {
            get {
                return ResourceManager.GetString("ParameterMethodLongestDurationDefinitionFormat", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Example: \n - Bookmarks in the recording of type &quot;&lt;value&gt;&quot;: 08:55:00, 12:55:00, 15:55:30, 16:04:00, 16:04:10 and 16:06:30 .\n - Absolute start of the recording: 07:00:00\n - The calculated duration between the 15:55:30 and 16:04:10 is least: 1.950+601+5.600 = 8.151 seconds..
        /// </summary>
        public static string ParameterMethodLongestDurationExample {
            get {
                return ResourceManager.GetString("ParameterMethodLongestDurationExample", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Longest Duration In Seconds Value.
        /// </summary>
        public static string ParameterMethodLongestDurationLabel {
            get {
                return ResourceManager.GetString("ParameterMethodLongestDurationLabel", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to This parameter represents the period in seconds between timestamp of recording start and &quot;&lt;from&gt;&quot; bookmark.
        /// </summary>
        public static string ParameterMethodPeriodFromDefinitionFormat {
            get {
                return ResourceManager.GetString("ParameterMethodPeriodFromDefinitionFormat", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Example: \n - Bookmarks in the recording of type &quot;&lt;value&gt;&quot;: 08:55:00, 12:55:00.\n - Absolute start of the recording: 07:00:00.\n - Calculated time in seconds between 07:00:00 and 08:55:00: 7200 seconds. \n - Differences in time: 7200, 14400. \n -  The first 7200 seconds..
        /// </summary>
        public static string ParameterMethodPeriodFromExample {
            get {
                return ResourceManager.GetString("ParameterMethodPeriodFromExample", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Period from In Seconds Value.
        /// </summary>
        public static string ParameterMethodPeriodFromLabel {
            get {
                return ResourceManager.GetString("ParameterMethodPeriodFromLabel", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to This parameter represents the absolute timestamp in time when recording starts.
        /// </summary>
        public static string ParameterMethodPeriodStartTime {
            get {
                return ResourceManager.GetString("ParameterMethodPeriodStartTime", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Example: \n - Black crosses represents start of recording.
        /// </summary>
        public static string ParameterMethodPeriodStartTimeExample {
            get {
                return ResourceManager.GetString("ParameterMethodPeriodStartTimeExample", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Period Start Time Value.
        /// </summary>
        public static string ParameterMethodPeriodStartTimeLabel {
            get {
                return ResourceManager.GetString("ParameterMethodPeriodStartTimeLabel", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to This parameter represents the absolute timestamp in time when recording stops.
        /// </summary>
        public static string ParameterMethodPeriodStopTime {
            get {
                return ResourceManager.GetString("ParameterMethodPeriodStopTime", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Example: \n - Black crosses represents start of recording, the red crosses represents stop of recording.​.
        /// </summary>
        public static string ParameterMethodPeriodStopTimeExample {
            get {
                return ResourceManager.GetString("ParameterMethodPeriodStopTimeExample", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Period Stop Time Value.
        /// </summary>
        public static string ParameterMethodPeriodStopTimeLabel {
            get {
                return ResourceManager.GetString("ParameterMethodPeriodStopTimeLabel", resourceCulture);
            }
        }
    }
}
