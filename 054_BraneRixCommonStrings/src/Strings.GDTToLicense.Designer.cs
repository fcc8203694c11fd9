namespace BraneRix.CommonStrings {
    using System;
    
    
    public partial class Strings {
        
        /// <summary>
        ///   Looks up a localized string similar to Select Elements to Export.
        /// </summary>
        public static string GDT_SelectElementsToExport {
            get {
                return ResourceManager.GetString("GDT_SelectElementsToExport", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Select parameters to export.
        /// </summary>
        public static string GDT_SelectExportParameters {
            get {
                return ResourceManager.GetString("GDT_SelectExportParameters", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Select an open recording.
        /// </summary>
        public static string GDT_SelectOpenRecording {
            get {
                return ResourceManager.GetString("GDT_SelectOpenRecording", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Select Parameters To Export.
        /// </summary>
        public static string GDT_SelectParametersToExport {
            get {
                return ResourceManager.GetString("GDT_SelectParametersToExport", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Select the report to export.
        /// </summary>
        public static string GDT_SelectReportToExport {
            get {
                return ResourceManager.GetString("GDT_SelectReportToExport", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Select table elements.
        /// </summary>
        public static string GDT_SelectTableElements {
            get {
                return ResourceManager.GetString("GDT_SelectTableElements", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Settings.
        /// </summary>
        public static string GDT_Settings {
            get {
                return ResourceManager.GetString("GDT_Settings", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to SPO2 &lt; 80.
        /// </summary>
        public static string GDT_Spo2_80_m {
            get {
                return ResourceManager.GetString("GDT_Spo2_80_m", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to SPO2 ≥ 80.
        /// </summary>
        public static string GDT_Spo2_80_p {
            get {
                return ResourceManager.GetString("GDT_Spo2_80_p", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to SPO2 &lt; 85.
        /// </summary>
        public static string GDT_Spo2_85_m {
            get {
                return ResourceManager.GetString("GDT_Spo2_85_m", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to SPO2 ≥ 85.
        /// </summary>
        public static string GDT_Spo2_85_p {
            get {
                return ResourceManager.GetString("GDT_Spo2_85_p", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to SPO2 &lt; 90.
        /// </summary>
        public static string GDT_Spo2_90_m {
            get {
                return ResourceManager.GetString("GDT_Spo2_90_m", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to SPO2 ≥ 90.
        /// </summary>
        public static string GDT_Spo2_90_p {
            get {
                return ResourceManager.GetString("GDT_Spo2_90_p", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to SPO2 &lt; 95.
        /// </summary>
        public static string GDT_Spo2_95_m {
            get {
                return ResourceManager.GetString("GDT_Spo2_95_m", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to SPO2 ≥ 95.
        /// </summary>
        public static string GDT_Spo2_95_p {
            get {
                return ResourceManager.GetString("GDT_Spo2_95_p", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Study Results Published Successfully.
        /// </summary>
        public static string GDT_StudyResultsPublishedSuccessfully {
            get {
                return ResourceManager.GetString("GDT_StudyResultsPublishedSuccessfully", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Subject can not be found. Please set the Data Transfer plugin to the subject id.
        /// </summary>
        public static string GDT_SubjectNotFound {
            get {
                return ResourceManager.GetString("GDT_SubjectNotFound", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to This recording has been published via GDT.
        /// </summary>
        public static string GDT_ThisRecordingHasBeenPublishedViaGDT {
            get {
                return ResourceManager.GetString("GDT_ThisRecordingHasBeenPublishedViaGDT", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to This recording has not been published.
        /// </summary>
        public static string GDT_ThisRecordingHasNotBeenPublished {
            get {
                return ResourceManager.GetString("GDT_ThisRecordingHasNotBeenPublished", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to This recording has not been published via GDT.
        /// </summary>
        public static string GDT_ThisRecordingHasNotBeforeBeenPublishedViaGDT {
            get {
                return ResourceManager.GetString("GDT_ThisRecordingHasNotBeforeBeenPublishedViaGDT", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to This recording was last published.
        /// </summary>
        public static string GDT_ThisRecprdingWasLastPublished {
            get {
                return ResourceManager.GetString("GDT_ThisRecprdingWasLastPublished", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Time in bed (min).
        /// </summary>
        public static string GDT_TimeInBedMin {
            get {
                return ResourceManager.GetString("GDT_TimeInBedMin", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Total duration.
        /// </summary>
        public static string GDT_TotalDuration {
            get {
                return ResourceManager.GetString("GDT_TotalDuration", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Total duration (min).
        /// </summary>
        public static string GDT_TotalDurationMin {
            get {
                return ResourceManager.GetString("GDT_TotalDurationMin", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Unable to publish via the GDT interface.
        /// </summary>
        public static string GDT_UnableToPublishViaGDTInterface {
            get {
                return ResourceManager.GetString("GDT_UnableToPublishViaGDTInterface", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Use continuous export extensions.
        /// </summary>
        public static string GDT_UseContinuousExtensions {
            get {
                return ResourceManager.GetString("GDT_UseContinuousExtensions", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Version.
        /// </summary>
        public static string GDT_Version {
            get {
                return ResourceManager.GetString("GDT_Version", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Version 2.0.
        /// </summary>
        public static string GDT_Version20 {
            get {
                return ResourceManager.GetString("GDT_Version20", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Version 2.1.
        /// </summary>
        public static string GDT_Version21 {
            get {
                return ResourceManager.GetString("GDT_Version21", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Archive folder.
        /// </summary>
        public static string GDTArchiveFolder {
            get {
                return ResourceManager.GetString("GDTArchiveFolder", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to GDT Data Exchange.
        /// </summary>
        public static string GDTDataExchange {
            get {
                return ResourceManager.GetString("GDTDataExchange", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Input folder.
        /// </summary>
        public static string GDTInputFolder {
            get {
                return ResourceManager.GetString("GDTInputFolder", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to GDT.
        /// </summary>
        public static string GDTInterfaceName {
            get {
                return ResourceManager.GetString("GDTInterfaceName", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Output folder.
        /// </summary>
        public static string GDTOutputFolder {
            get {
                return ResourceManager.GetString("GDTOutputFolder", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to GDT Warning.
        /// </summary>
        public static string GDTWarning {
            get {
                return ResourceManager.GetString("GDTWarning", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Gender.
        /// </summary>
        public static string Gender {
            get {
                return ResourceManager.GetString("Gender", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to General.
        /// </summary>
        public static string General {
            get {
                return ResourceManager.GetString("General", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to General.
        /// </summary>
        public static string GeneralCategory {
            get {
                return ResourceManager.GetString("GeneralCategory", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to General.
        /// </summary>
        public static string GeneralEvent {
            get {
                return ResourceManager.GetString("GeneralEvent", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to General Parameters.
        /// </summary>
        public static string GeneralParameters {
            get {
                return ResourceManager.GetString("GeneralParameters", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Scored (%1%).
        /// </summary>
        public static string GenerateInfoText {
            get {
                return ResourceManager.GetString("GenerateInfoText", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Currently, this report has been generated up to the start of Epoch %1. Would you like to generate the complete report?.
        /// </summary>
        public static string GenerateReportAgain {
            get {
                return ResourceManager.GetString("GenerateReportAgain", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Generating Report.
        /// </summary>
        public static string GeneratingReport {
            get {
                return ResourceManager.GetString("GeneratingReport", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Generic Sensor.
        /// </summary>
        public static string GenericSensor {
            get {
                return ResourceManager.GetString("GenericSensor", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Generic Video Camera.
        /// </summary>
        public static string GenericVideoCamera {
            get {
                return ResourceManager.GetString("GenericVideoCamera", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Go To Event.
        /// </summary>
        public static string GoToEvent {
            get {
                return ResourceManager.GetString("GoToEvent", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Not enough data exists to create graph..
        /// </summary>
        public static string GraphErrorString {
            get {
                return ResourceManager.GetString("GraphErrorString", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Graphs.
        /// </summary>
        public static string GraphsCategory {
            get {
                return ResourceManager.GetString("GraphsCategory", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Grid.
        /// </summary>
        public static string Grid {
            get {
                return ResourceManager.GetString("Grid", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Grid Lines.
        /// </summary>
        public static string GridLines {
            get {
                return ResourceManager.GetString("GridLines", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Group.
        /// </summary>
        public static string GroupAxisFormatterName {
            get {
                return ResourceManager.GetString("GroupAxisFormatterName", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to There is already a group with that name.
        /// </summary>
        public static string GroupNameExists {
            get {
                return ResourceManager.GetString("GroupNameExists", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Group signals.
        /// </summary>
        public static string GroupSignals {
            get {
                return ResourceManager.GetString("GroupSignals", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Group consecutive signals of the same type.
        /// </summary>
        public static string GroupSignalsOfSameType {
            get {
                return ResourceManager.GetString("GroupSignalsOfSameType", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to H1.
        /// </summary>
        public static string H {
            get {
                return ResourceManager.GetString("H", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to is not allowed to export..
        /// </summary>
        public static string HasInvalidLicense {
            get {
                return ResourceManager.GetString("HasInvalidLicense", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Head Box.
        /// </summary>
        public static string HeadBox {
            get {
                return ResourceManager.GetString("HeadBox", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Headers &amp; Footers.
        /// </summary>
        public static string HeadersAndFooters {
            get {
                return ResourceManager.GetString("HeadersAndFooters", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Height.
        /// </summary>
        public static string Height {
            get {
                return ResourceManager.GetString("Height", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Height Unit.
        /// </summary>
        public static string HeightUnit {
            get {
                return ResourceManager.GetString("HeightUnit", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Help.
        /// </summary>
        public static string Help {
            get {
                return ResourceManager.GetString("Help", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Hide Legacy Options.
        /// </summary>
        public static string HideLegacyOptions {
            get {
                return ResourceManager.GetString("HideLegacyOptions", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to hours.
        /// </summary>
        public static string hours {
            get {
                return ResourceManager.GetString("hours", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to hrs.
        /// </summary>
        public static string hours_abbreviation {
            get {
                return ResourceManager.GetString("hours_abbreviation", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to %1% of epochs phase scored with no additional clinical features..
        /// </summary>
        public static string HtmlAutomaticallyScoredFormat {
            get {
                return ResourceManager.GetString("HtmlAutomaticallyScoredFormat", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to 100 items.
        /// </summary>
        public static string hundredItems {
            get {
                return ResourceManager.GetString("hundredItems", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Hyp.
        /// </summary>
        public static string Hyp {
            get {
                return ResourceManager.GetString("Hyp", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Hypnogram.
        /// </summary>
        public static string Hypnogram {
            get {
                return ResourceManager.GetString("Hypnogram", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Hypnogram%1&lt;b&gt;Total Sleep Time (TST) =&lt;/b&gt; %2 minutes&lt;br /&gt;&lt;b&gt;Sleep Efficiency (TST/TIB) =&lt;/b&gt; %3%&lt;br /&gt;&lt;b&gt;Sleep Onset Latency =&lt;/b&gt; %4 minutes&lt;br /&gt;&lt;b&gt;REM Latency =&lt;/b&gt; %5 minutes .
        /// </summary>
        public static string HypnogramInfo {
            get {
                return ResourceManager.GetString("HypnogramInfo", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Hypnogram Summary.
        /// </summary>
        public static string HypnogramInfo1 {
            get {
                return ResourceManager.GetString("HypnogramInfo1", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Hypnogram.
        /// </summary>
        public static string HypnogramName {
            get {
                return ResourceManager.GetString("HypnogramName", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Hypopnea.
        /// </summary>
        public static string Hypopnea {
            get {
                return ResourceManager.GetString("Hypopnea", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Hypopnea analysis was %1 automatically scored.&lt;br&gt;&lt;b&gt;Method -&lt;/b&gt;&lt;br&gt;Hypopnea was scored where flow or impedance signal was reduced by 30% and lasted longer than 10 seconds, continuing for longer than 10 seconds, an arousal occurred within 10 seconds of the peak drop and/or was followed by a typical resumption of breathing or a ≥3% oxygen desaturation.  &lt;br&gt;This is intended to mimic manual scoring guidelines as described in AASM version 2.2 2015..
        /// </summary>
        public static string HypopneaAnalysisDescriptionFormatArousalLinkOnly {
            get {
                return ResourceManager.GetString("HypopneaAnalysisDescriptionFormatArousalLinkOnly", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Hypopnea analysis was %1 automatically scored.&lt;br&gt;&lt;b&gt;Method -&lt;/b&gt;&lt;br&gt;Hypopnea was scored where both flow and impedance signals were reduced by 30% and lasted longer than 10 seconds, continuing for longer than 10 seconds, with either an arousal and/or a ≥ 3% oxygen desaturation within 10 seconds of the peak drop.&lt;br&gt; This is intended to mimic manual scoring guidelines as described in AASM version 2.2 2015..
        /// </summary>
        public static string HypopneaAnalysisDescriptionFormatDesatLinkOnly {
            get {
                return ResourceManager.GetString("HypopneaAnalysisDescriptionFormatDesatLinkOnly", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Hypopnea Index.
        /// </summary>
        public static string HypopneaCount {
            get {
                return ResourceManager.GetString("HypopneaCount", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to AHI.
        /// </summary>
        public static string HypopneaIndex {
            get {
                return ResourceManager.GetString("HypopneaIndex", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Hypopnea analysis was %1 automatically scored.&lt;br&gt;&lt;b&gt;Method -&lt;/b&gt;&lt;br&gt;Hypopnea was scored where flow signal was reduced by 30% and lasted longer than 10 seconds and oxygen saturation dropped by ≥ 3% within 180 seconds of start of event. &lt;br&gt;This is intended to mimic manual scoring guidelines as described in Hypopnea version 0807-2014..
        /// </summary>
        public static string HypopneaStandAloneAnalysisDescriptionFormat {
            get {
                return ResourceManager.GetString("HypopneaStandAloneAnalysisDescriptionFormat", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Hz.
        /// </summary>
        public static string Hz {
            get {
                return ResourceManager.GetString("Hz", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Denotes the number of epochs sampled per second, setting this to 30 would denote 30 events per second. The standard value is 1 event per second.
        ///A one second sampling rate is recommended for most uses of the software..
        /// </summary>
        public static string HzValue {
            get {
                return ResourceManager.GetString("HzValue", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Identifier.
        /// </summary>
        public static string Identifier {
            get {
                return ResourceManager.GetString("Identifier", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Idle.
        /// </summary>
        public static string Idle {
            get {
                return ResourceManager.GetString("Idle", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Illegal File Name.
        /// </summary>
        public static string IllegalFileName {
            get {
                return ResourceManager.GetString("IllegalFileName", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Image.
        /// </summary>
        public static string Image {
            get {
                return ResourceManager.GetString("Image", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Bitmaps|*.bmp|GIF|*.gif|JPEG|*.jpg;*.jpeg|PNG|*.png|TIFF|*.tiff|All Files|*.*.
        /// </summary>
        public static string ImageFilter {
            get {
                return ResourceManager.GetString("ImageFilter", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Image Files|*.bmp;*.gif;*.jpg;*.jpeg;*.png;*.tiff|GIF|*.gif|JPEG|*.jpg;*.jpeg|PNG|*.png|TIFF|*.tiff|All Files|*.*.
        /// </summary>
        public static string ImageFilter2 {
            get {
                return ResourceManager.GetString("ImageFilter2", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Impedance.
        /// </summary>
        public static string Impedance {
            get {
                return ResourceManager.GetString("Impedance", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Impedance Check.
        /// </summary>
        public static string ImpedanceCheck {
            get {
                return ResourceManager.GetString("ImpedanceCheck", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Green.
        /// </summary>
        public static string ImpedanceGreen {
            get {
                return ResourceManager.GetString("ImpedanceGreen", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Red.
        /// </summary>
        public static string ImpedanceRed {
            get {
                return ResourceManager.GetString("ImpedanceRed", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Impedance Signals.
        /// </summary>
        public static string ImpedanceSignals {
            get {
                return ResourceManager.GetString("ImpedanceSignals", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Impedance View.
        /// </summary>
        public static string ImpedanceView {
            get {
                return ResourceManager.GetString("ImpedanceView", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Yellow.
        /// </summary>
        public static string ImpedanceYellow {
            get {
                return ResourceManager.GetString("ImpedanceYellow", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Import.
        /// </summary>
        public static string Import {
            get {
                return ResourceManager.GetString("Import", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Imported %1 Scoring.
        /// </summary>
        public static string ImportedNScoringFormat {
            get {
                return ResourceManager.GetString("ImportedNScoringFormat", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Imported %1 Scorings.
        /// </summary>
        public static string ImportedNScoringsFormat {
            get {
                return ResourceManager.GetString("ImportedNScoringsFormat", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Import-Export.
        /// </summary>
        public static string ImportExport {
            get {
                return ResourceManager.GetString("ImportExport", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Recording Type Defaults.
        /// </summary>
        public static string ImportExportRecordingDefaultsPlugin_GetExportableItems_Recording_Type_Defaults {
            get {
                return ResourceManager.GetString("ImportExportRecordingDefaultsPlugin_GetExportableItems_Recording_Type_Defaults", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Reports.
        /// </summary>
        public static string ImportExportReportsPlugin_Name_Reports {
            get {
                return ResourceManager.GetString("ImportExportReportsPlugin_Name_Reports", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Import finished successfully .
        /// </summary>
        public static string ImportFinishedSuccessfullly {
            get {
                return ResourceManager.GetString("ImportFinishedSuccessfullly", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Importing.........
        /// </summary>
        public static string Importing {
            get {
                return ResourceManager.GetString("Importing", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Import Recording.
        /// </summary>
        public static string ImportRecording {
            get {
                return ResourceManager.GetString("ImportRecording", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Import Scoring.
        /// </summary>
        public static string ImportScorings {
            get {
                return ResourceManager.GetString("ImportScorings", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Import Text.
        /// </summary>
        public static string ImportTextDocument {
            get {
                return ResourceManager.GetString("ImportTextDocument", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Import Video.
        /// </summary>
        public static string ImportVideo {
            get {
                return ResourceManager.GetString("ImportVideo", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Importing Video Files ({0}%).
        /// </summary>
        public static string IMportVideoFilesPercentage {
            get {
                return ResourceManager.GetString("IMportVideoFilesPercentage", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Warning.
        /// </summary>
        public static string ImportWarning {
            get {
                return ResourceManager.GetString("ImportWarning", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Include upright epochs in algorithm results.
        /// </summary>
        public static string IncludeUprightInReports {
            get {
                return ResourceManager.GetString("IncludeUprightInReports", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Increase height by.
        /// </summary>
        public static string IncreaseHeightBy {
            get {
                return ResourceManager.GetString("IncreaseHeightBy", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Increase Scale.
        /// </summary>
        public static string IncreaseScale {
            get {
                return ResourceManager.GetString("IncreaseScale", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Index.
        /// </summary>
        public static string Index {
            get {
                return ResourceManager.GetString("Index", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Indexing signal files.
        /// </summary>
        public static string Indexing {
            get {
                return ResourceManager.GetString("Indexing", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Initializing Online device.
        /// </summary>
        public static string InitializingOnlineDevice {
            get {
                return ResourceManager.GetString("InitializingOnlineDevice", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Recording template did not have enough information to create a recording.
        ///Please ensure the file selected is in the correct format for the template selected..
        /// </summary>
        public static string InitializingRecordingTemplate {
            get {
                return ResourceManager.GetString("InitializingRecordingTemplate", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Input Signals.
        /// </summary>
        public static string InputSignals {
            get {
                return ResourceManager.GetString("InputSignals", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Selects which input signal to use.  Enable up to 4 inputs.
        ///
        ///If an expansion module is used, then up to an additional 4 optional analog input signals can be processed.  These signals appear below the other 4 in the selection list.
        ///
        ///Enabling less input signals will increase the visible duration of the graph displayed as well as decrease time for the software to process the recording..
        /// </summary>
        public static string InputSignalsDescription {
            get {
                return ResourceManager.GetString("InputSignalsDescription", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Insert.
        /// </summary>
        public static string Insert {
            get {
                return ResourceManager.GetString("Insert", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Insert Break.
        /// </summary>
        public static string InsertBreak {
            get {
                return ResourceManager.GetString("InsertBreak", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Insert Image.
        /// </summary>
        public static string InsertImage {
            get {
                return ResourceManager.GetString("InsertImage", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Insert Text Frame.
        /// </summary>
        public static string InsertTextFrame {
            get {
                return ResourceManager.GetString("InsertTextFrame", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Notes.
        /// </summary>
        public static string InterpertationNotes {
            get {
                return ResourceManager.GetString("InterpertationNotes", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Notes (Read Only).
        /// </summary>
        public static string InterpertationNotesReadOnly {
            get {
                return ResourceManager.GetString("InterpertationNotesReadOnly", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Interpolate Invalid Values.
        /// </summary>
        public static string InterpolateInvalidValues {
            get {
                return ResourceManager.GetString("InterpolateInvalidValues", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Notes.
        /// </summary>
        public static string InterpretationNotes {
            get {
                return ResourceManager.GetString("InterpretationNotes", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Interpret Recording.
        /// </summary>
        public static string InterpretRecording {
            get {
                return ResourceManager.GetString("InterpretRecording", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Interval.
        /// </summary>
        public static string Interval {
            get {
                return ResourceManager.GetString("Interval", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to In Use.
        /// </summary>
        public static string InUse {
            get {
                return ResourceManager.GetString("InUse", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Invalid License.
        /// </summary>
        public static string Invalid_Licence_ {
            get {
                return ResourceManager.GetString("Invalid_Licence_", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Invalid Bluetooth Address.
        /// </summary>
        public static string InvalidBluetoothAddress {
            get {
                return ResourceManager.GetString("InvalidBluetoothAddress", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Invalid Data.
        /// </summary>
        public static string InvalidData {
            get {
                return ResourceManager.GetString("InvalidData", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Some of the information fields are invalid.Please enter only valid characters..
        /// </summary>
        public static string InvalidFields {
            get {
                return ResourceManager.GetString("InvalidFields", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Incorrect file type.
        ///Please select the EPB file..
        /// </summary>
        public static string InvalidFileNameShouldBe {
            get {
                return ResourceManager.GetString("InvalidFileNameShouldBe", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Invalid Key Code.
        /// </summary>
        public static string InvalidKeyCode {
            get {
                return ResourceManager.GetString("InvalidKeyCode", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Invalid Licence.
        /// </summary>
        public static string InvalidLicence {
            get {
                return ResourceManager.GetString("InvalidLicence", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Invalid License.
        /// </summary>
        public static string InvalidLicense {
            get {
                return ResourceManager.GetString("InvalidLicense", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Invalid Name.
        /// </summary>
        public static string InvalidName {
            get {
                return ResourceManager.GetString("InvalidName", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Invalid Number.
        /// </summary>
        public static string InvalidNumber {
            get {
                return ResourceManager.GetString("InvalidNumber", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Invalid PIN Number.
        /// </summary>
        public static string InvalidPinNumberWarning {
            get {
                return ResourceManager.GetString("InvalidPinNumberWarning", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Invalid Report Name.
        /// </summary>
        public static string InvalidReportName {
            get {
                return ResourceManager.GetString("InvalidReportName", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Invalid Samples.
        /// </summary>
        public static string InvalidSamples {
            get {
                return ResourceManager.GetString("InvalidSamples", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Invalid Samples.
        /// </summary>
        public static string InvalidSamples1 {
            get {
                return ResourceManager.GetString("InvalidSamples1", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Invalid Serial Number.
        /// </summary>
        public static string InvalidSerialNumber {
            get {
                return ResourceManager.GetString("InvalidSerialNumber", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Invalid value, please enter a valid number.
        /// </summary>
        public static string InvalidValue {
            get {
                return ResourceManager.GetString("InvalidValue", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Invalid Video File.
        /// </summary>
        public static string InvalidVideoFileOrMissingCodec {
            get {
                return ResourceManager.GetString("InvalidVideoFileOrMissingCodec", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Invert Signal.
        /// </summary>
        public static string InvertSignal {
            get {
                return ResourceManager.GetString("InvertSignal", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to IPAP.
        /// </summary>
        public static string IPAP {
            get {
                return ResourceManager.GetString("IPAP", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to TCP/IP Camera.
        /// </summary>
        public static string IPCamera {
            get {
                return ResourceManager.GetString("IPCamera", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to ISHNE Format.
        /// </summary>
        public static string ISHNEExportName {
            get {
                return ResourceManager.GetString("ISHNEExportName", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to ISHNE formatted file.
        /// </summary>
        public static string ISHNEFileFormatName {
            get {
                return ResourceManager.GetString("ISHNEFileFormatName", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to It will not work on this PC.
        /// </summary>
        public static string ItWillNotWorkOnThisPc {
            get {
                return ResourceManager.GetString("ItWillNotWorkOnThisPc", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to It will work on this PC.
        /// </summary>
        public static string ItWillWorkOnThisPc {
            get {
                return ResourceManager.GetString("ItWillWorkOnThisPc", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Joined.
        /// </summary>
        public static string Joined {
            get {
                return ResourceManager.GetString("Joined", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Jump to next scored epoch.
        /// </summary>
        public static string JumpToNextScored {
            get {
                return ResourceManager.GetString("JumpToNextScored", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Jump to previous scored epoch.
        /// </summary>
        public static string JumpToPreviouslyScored {
            get {
                return ResourceManager.GetString("JumpToPreviouslyScored", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Jump to selected epoch.
        /// </summary>
        public static string JumpToSelectedEpoch0 {
            get {
                return ResourceManager.GetString("JumpToSelectedEpoch0", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Toggle draw mode.
        /// </summary>
        public static string KeybaordShiftEnter {
            get {
                return ResourceManager.GetString("KeybaordShiftEnter", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Auto align epochs downwards.
        /// </summary>
        public static string KeyboardAltDown {
            get {
                return ResourceManager.GetString("KeyboardAltDown", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Auto align epochs upwards.
        /// </summary>
        public static string KeyboardAltUp {
            get {
                return ResourceManager.GetString("KeyboardAltUp", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Auto align epoch range.
        /// </summary>
        public static string KeyboardCtrlAltDrag {
            get {
                return ResourceManager.GetString("KeyboardCtrlAltDrag", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Add epoch to scored AASM group.
        /// </summary>
        public static string KeyboardCtrlShiftDown {
            get {
                return ResourceManager.GetString("KeyboardCtrlShiftDown", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Add epoch to scored clinical features group.
        /// </summary>
        public static string KeyboardCtrlShiftUp {
            get {
                return ResourceManager.GetString("KeyboardCtrlShiftUp", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Delete to end of recording.
        /// </summary>
        public static string KeyboardShiftDelete {
            get {
                return ResourceManager.GetString("KeyboardShiftDelete", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Undo delete to end of recording.
        /// </summary>
        public static string KeyboardShiftTab {
            get {
                return ResourceManager.GetString("KeyboardShiftTab", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Keyboard Shortcuts.
        /// </summary>
        public static string KeyboardShortcuts {
            get {
                return ResourceManager.GetString("KeyboardShortcuts", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to General Navigation &amp; Key Mappings.
        /// </summary>
        public static string KeyboardShortcutsContents {
            get {
                return ResourceManager.GetString("KeyboardShortcutsContents", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to 10% view.
        /// </summary>
        public static string KeyboardTab {
            get {
                return ResourceManager.GetString("KeyboardTab", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Key Mapping.
        /// </summary>
        public static string KeyMapping {
            get {
                return ResourceManager.GetString("KeyMapping", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Key Mapping Assigned.
        /// </summary>
        public static string KeyMappingAssigned {
            get {
                return ResourceManager.GetString("KeyMappingAssigned", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to You have provided incorrect credentials.
        ///Please check your username and password are correct..
        /// </summary>
        public static string DRAROVELAuthenticationFailed {
            get {
                return ResourceManager.GetString("DRAROVELAuthenticationFailed", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to You must provide credentials, click OK to enter a valid username &amp; password or Cancel to exit..
        /// </summary>
        public static string DRAROVELAuthenticationRequired {
            get {
                return ResourceManager.GetString("DRAROVELAuthenticationRequired", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to The specified DRAROVEL download location does not exist.
        ///Please specify a directory which does exist or has rights available, click Ok to select new directory or Cancel to exit..
        /// </summary>
        public static string DRAROVELDownloadLocationDoesNotExist {
            get {
                return ResourceManager.GetString("DRAROVELDownloadLocationDoesNotExist", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to An error occurred connecting to DRAROVEL services.
        ///Please contact support. The following error was encountered: {0}.
        /// </summary>
        public static string DRAROVELErrorConnecting {
            get {
                return ResourceManager.GetString("DRAROVELErrorConnecting", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Failed to create DRAROVEL download locaiton.
        ///Please specify a directory which does exist or has rights available, click Ok to select new directory or Cancel to exit..
        /// </summary>
        public static string DRAROVELFailedToCreateDownloadLoccation {
            get {
                return ResourceManager.GetString("DRAROVELFailedToCreateDownloadLoccation", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to No tasks available. Check if data was previously uploaded, create a new blank recording or exit..
        /// </summary>
        public static string DRAROVELNoTasksAvailable {
            get {
                return ResourceManager.GetString("DRAROVELNoTasksAvailable", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to The DRAROVEL Server is not responding to requests.
        ///Please contact support..
        /// </summary>
        public static string DRAROVELServerUnresponsive {
            get {
                return ResourceManager.GetString("DRAROVELServerUnresponsive", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to DRAROVEL Services.
        /// </summary>
        public static string DRAROVELServices {
            get {
                return ResourceManager.GetString("DRAROVELServices", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Unable to Communicate with DRAROVEL Server.
        ///Please contact support..
        /// </summary>
        public static string DRAROVELUnableToCommunicateWithServer {
            get {
                return ResourceManager.GetString("DRAROVELUnableToCommunicateWithServer", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Konno-Mead Graph.
        /// </summary>
        public static string KonnoMeadGraph {
            get {
                return ResourceManager.GetString("KonnoMeadGraph", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Label.
        /// </summary>
        public static string Label {
            get {
                return ResourceManager.GetString("Label", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Abdomen.
        /// </summary>
        public static string Label_Abdomen {
            get {
                return ResourceManager.GetString("Label_Abdomen", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Audio.
        /// </summary>
        public static string Label_Audio {
            get {
                return ResourceManager.GetString("Label_Audio", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Audio Volume (.1V)
        ///.
        /// </summary>
        public static string Label_AudioVolume {
            get {
                return ResourceManager.GetString("Label_AudioVolume", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Audio Volume (dB).
        /// </summary>
        public static string Label_AudioVolumeDB {
            get {
                return ResourceManager.GetString("Label_AudioVolumeDB", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to CO2 Waveform.
        /// </summary>
        public static string Label_CO2Waveform {
            get {
                return ResourceManager.GetString("Label_CO2Waveform", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to EMG Tibialis.
        /// </summary>
        public static string Label_EMGTibialis {
            get {
                return ResourceManager.GetString("Label_EMGTibialis", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to EtCO2.
        /// </summary>
        public static string Label_EtCO2 {
            get {
                return ResourceManager.GetString("Label_EtCO2", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Expiratory Time.
        /// </summary>
        public static string Label_ExpiratoryTime {
            get {
                return ResourceManager.GetString("Label_ExpiratoryTime", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Filtered Leak (l/s).
        /// </summary>
        public static string Label_Filtered_Leak {
            get {
                return ResourceManager.GetString("Label_Filtered_Leak", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to FiO2.
        /// </summary>
        public static string Label_FiO2 {
            get {
                return ResourceManager.GetString("Label_FiO2", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Flow.
        /// </summary>
        public static string Label_Flow {
            get {
                return ResourceManager.GetString("Label_Flow", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to I:E Percent.
        /// </summary>
        public static string Label_IEPercent {
            get {
                return ResourceManager.GetString("Label_IEPercent", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Inspiratory Time.
        /// </summary>
        public static string Label_InspiratoryTime {
            get {
                return ResourceManager.GetString("Label_InspiratoryTime", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Leak (l/s).
        /// </summary>
        public static string Label_Leak {
            get {
                return ResourceManager.GetString("Label_Leak", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Mask Pressure.
        /// </summary>
        public static string Label_MaskPressure {
            get {
                return ResourceManager.GetString("Label_MaskPressure", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Minute Ventilation.
        /// </summary>
        public static string Label_Minute_Ventilation {
            get {
                return ResourceManager.GetString("Label_Minute_Ventilation", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Nasal Pressure.
        /// </summary>
        public static string Label_NasalPressure {
            get {
                return ResourceManager.GetString("Label_NasalPressure", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Pleth.
        /// </summary>
        public static string Label_Pleth {
            get {
                return ResourceManager.GetString("Label_Pleth", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Pressure.
        /// </summary>
        public static string Label_Pressure {
            get {
                return ResourceManager.GetString("Label_Pressure", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Pulse.
        /// </summary>
        public static string Label_Pulse {
            get {
                return ResourceManager.GetString("Label_Pulse", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Resp Rate.
        /// </summary>
        public static string Label_Resp_Rate {
            get {
                return ResourceManager.GetString("Label_Resp_Rate", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Resp Rate.
        /// </summary>
        public static string Label_RespRate {
            get {
                return ResourceManager.GetString("Label_RespRate", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Set Pressure.
        /// </summary>
        public static string Label_Set_Pressure {
            get {
                return ResourceManager.GetString("Label_Set_Pressure", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to SpO2.
        /// </summary>
        public static string Label_SpO2 {
            get {
                return ResourceManager.GetString("Label_SpO2", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to SpO2 BB.
        /// </summary>
        public static string Label_SpO2BB {
            get {
                return ResourceManager.GetString("Label_SpO2BB", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Target Ventilation.
        /// </summary>
        public static string Label_TargetVentilation {
            get {
                return ResourceManager.GetString("Label_TargetVentilation", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Thorax.
        /// </summary>
        public static string Label_Thorax {
            get {
                return ResourceManager.GetString("Label_Thorax", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Tidal Volume.
        /// </summary>
        public static string Label_Tidal_Volume {
            get {
                return ResourceManager.GetString("Label_Tidal_Volume", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Trigger Cycle.
        /// </summary>
        public static string Label_TriggerCycle {
            get {
                return ResourceManager.GetString("Label_TriggerCycle", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to X Axis.
        /// </summary>
        public static string Label_XAxis {
            get {
                return ResourceManager.GetString("Label_XAxis", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Y Axis.
        /// </summary>
        public static string Label_YAxis {
            get {
                return ResourceManager.GetString("Label_YAxis", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Z Axis.
        /// </summary>
        public static string Label_ZAxis {
            get {
                return ResourceManager.GetString("Label_ZAxis", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Caption.
        /// </summary>
        public static string LabelCaption {
            get {
                return ResourceManager.GetString("LabelCaption", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Language Change.
        /// </summary>
        public static string LanguageChange {
            get {
                return ResourceManager.GetString("LanguageChange", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Chinese.
        /// </summary>
        public static string LanguageChinese {
            get {
                return ResourceManager.GetString("LanguageChinese", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to English.
        /// </summary>
        public static string LanguageEnglish {
            get {
                return ResourceManager.GetString("LanguageEnglish", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to French.
        /// </summary>
        public static string LanguageFrench {
            get {
                return ResourceManager.GetString("LanguageFrench", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to German.
        /// </summary>
        public static string LanguageGerman {
            get {
                return ResourceManager.GetString("LanguageGerman", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Italian.
        /// </summary>
        public static string LanguageItalian {
            get {
                return ResourceManager.GetString("LanguageItalian", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Portuguese.
        /// </summary>
        public static string LanguagePortuguese {
            get {
                return ResourceManager.GetString("LanguagePortuguese", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Spanish.
        /// </summary>
        public static string LanguageSpanish {
            get {
                return ResourceManager.GetString("LanguageSpanish", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Large.
        /// </summary>
        public static string Large {
            get {
                return ResourceManager.GetString("Large", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Last Name.
        /// </summary>
        public static string LastName {
            get {
                return ResourceManager.GetString("LastName", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Last updated.
        /// </summary>
        public static string LastUpdated {
            get {
                return ResourceManager.GetString("LastUpdated", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Left.
        /// </summary>
        public static string Left {
            get {
                return ResourceManager.GetString("Left", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Legal.
        /// </summary>
        public static string Legal {
            get {
                return ResourceManager.GetString("Legal", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Letter.
        /// </summary>
        public static string Letter {
            get {
                return ResourceManager.GetString("Letter", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Library.
        /// </summary>
        public static string Library {
            get {
                return ResourceManager.GetString("Library", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Licence identifier not found.
        ///Please ensure a USB key with a valid licence is plugged in and try again..
        /// </summary>
        public static string LicenceIdentifierNotFound {
            get {
                return ResourceManager.GetString("LicenceIdentifierNotFound", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to License Activation.
        /// </summary>
        public static string LicenseActivation {
            get {
                return ResourceManager.GetString("LicenseActivation", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Your BraneRix License package contains all of the information needed to activate this software. If no New License Package location is specified then the software will look to the directory where the BraneRix software is installed for the License Package.
        ///
        ///To activate your BraneRix license, you must first select the License Package. This can be a USB dongle provided by us, or a file available from your distributor. Click Next when you are ready and find the License Package. If the License Package is a USB dongle, remember to insert it first..
        /// </summary>
        public static string LicenseActivationWizardInitialPageDescription {
            get {
                return ResourceManager.GetString("LicenseActivationWizardInitialPageDescription", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Select the License Package to use to activate your Licensed software.
        /// </summary>
        public static string LicenseActivationWizardInitialPageTitle {
            get {
                return ResourceManager.GetString("LicenseActivationWizardInitialPageTitle", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Licensed to:.
        /// </summary>
        public static string LicensedTo {
            get {
                return ResourceManager.GetString("LicensedTo", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Licensed to a Single PC.
        /// </summary>
        public static string LicensedToASinglePC {
            get {
                return ResourceManager.GetString("LicensedToASinglePC", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Licensed to  %1.
        /// </summary>
        public static string LicensedToAtCompany {
            get {
                return ResourceManager.GetString("LicensedToAtCompany", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to License Files.
        /// </summary>
        public static string LicenseFiles {
            get {
                return ResourceManager.GetString("LicenseFiles", resourceCulture);
            }
        }
    }
}
