namespace BraneRix.CommonStrings {

    /// <summary>
    ///   A strongly-typed resource class, for looking up localized strings, etc.
    /// </summary>
    public partial class Strings {

        /// <summary>
        ///   Looks up a localized string similar to Tenant name.
        /// </summary>
        public static string TenantName {
            get {
                // Each property reads its text on every access rather than caching it, so a change
                // of resourceCulture or of the UI culture shows up on the next read. The key
                // literal must match the resource entry's name exactly, case included. If the
                // entry is absent, GetString returns null rather than throwing, so callers get
                // null and no error.
                return ResourceManager.GetString("TenantName", resourceCulture);
            }
        }

        /// <summary>
        ///   Looks up a localized string similar to Device is terminating.
        /// </summary>
        public static string TerminatingDevice {
            get {
                // The text is read once per access, so keep the result in a local if it is shown
                // more than once in the same message.
                return ResourceManager.GetString("TerminatingDevice", resourceCulture);
            }
        }

        /// <summary>
        ///   Looks up a localized string similar to Text.
        /// </summary>
        public static string Text {
            get {
                return ResourceManager.GetString("Text", resourceCulture);
            }
        }

        /// <summary>
        ///   Looks up a localized string similar to Text Character.
        /// </summary>
        public static string TextCharacter {
            get {
                return ResourceManager.GetString("TextCharacter", resourceCulture);
            }
        }

        /// <summary>
        ///   Looks up a localized string similar to Text Files (*.txt)|*.txt.
        /// </summary>
        public static string TextFilesFilter {
            get {
                // This text is a file dialog filter made of pairs of description and pattern
                // separated by '|'. A translation must keep the same number of '|' separators, or
                // assigning it to a dialog's Filter property throws ArgumentException.
                return ResourceManager.GetString("TextFilesFilter", resourceCulture);
            }
        }

        /// <summary>
        ///   Looks up a localized string similar to Text Frame.
        /// </summary>
        public static string TextFrame {
            get {
                return ResourceManager.GetString("TextFrame", resourceCulture);
            }
        }

        /// <summary>
        ///   Looks up a localized string similar to Select a text snippet to insert it at the cursor location.
        /// </summary>
        public static string TextSnippetsInstructions {
            get {
                // The doc comment above shows only the text similar to what this returns. The text
                // that actually appears comes from the resource file for the culture in use.
                return ResourceManager.GetString("TextSnippetsInstructions", resourceCulture);
            }
        }

        /// <summary>
        ///   Looks up a localized string similar to Text, in this line, should be insert in tabbed columns.
        /// </summary>
        public static string TextTabs {
            get {
                return ResourceManager.GetString("TextTabs", resourceCulture);
            }
        }

        /// <summary>
        ///   Looks up a localized string similar to The device contains one or more studies in progress.  Click OK to terminate the device.  Click Cancel and terminate the studies manually to keep the recordings..
        /// </summary>
        public static string TheDeviceContainsAStudy {
            get {
                // This message names both OK and Cancel, so it belongs in a dialog that offers
                // exactly those two buttons.
                return ResourceManager.GetString("TheDeviceContainsAStudy", resourceCulture);
            }
        }

        /// <summary>
        ///   Looks up a localized string similar to There is an update available.
        ///Do you want to update the device now?.
        /// </summary>
        public static string ThereIsAnUpdateAvailableQuestion {
            get {
                // The stored text holds a line break between the two sentences, which a message
                // box displays as two lines.
                return ResourceManager.GetString("ThereIsAnUpdateAvailableQuestion", resourceCulture);
            }
        }

        /// <summary>
        ///   Looks up a localized string similar to There is no recording device connected.
        /// </summary>
        public static string ThereIsNoRecordingDeviceConnected {
            get {
                return ResourceManager.GetString("ThereIsNoRecordingDeviceConnected", resourceCulture);
            }
        }

        /// <summary>
        ///   Looks up a localized string similar to There was an error while checking for updates.
        /// </summary>
        public static string ThereWasAnErrorWhileCheckingForUpdates {
            get {
                return ResourceManager.GetString("ThereWasAnErrorWhileCheckingForUpdates", resourceCulture);
            }
        }

        /// <summary>
        ///   Looks up a localized string similar to This will physicly move the recordings.
        ///The recordings will disappear from the Trash.
        ///This cannot be Undone..
        /// </summary>
        public static string ThisWillPhysiclyMoveTheRecordings {
            get {
                // The three sentences are stored on separate lines, and the line breaks show in
                // the message as they are.
                return ResourceManager.GetString("ThisWillPhysiclyMoveTheRecordings", resourceCulture);
            }
        }

        /// <summary>
        ///   Looks up a localized string similar to Thorax motion.
        /// </summary>
        public static string Thorax {
            get {
                return ResourceManager.GetString("Thorax", resourceCulture);
            }
        }

        /// <summary>
        ///   Looks up a localized string similar to Thorax motion.
        /// </summary>
        public static string ThoraxQuality {
            get {
                // This key is separate from "Thorax" even though the two texts match, so each can
                // be translated differently without affecting the other.
                return ResourceManager.GetString("ThoraxQuality", resourceCulture);
            }
        }

        /// <summary>
        ///   Looks up a localized string similar to Thorax respiratory inductance plethysmography.
        /// </summary>
        public static string ThoraxRIP {
            get {
                return ResourceManager.GetString("ThoraxRIP", resourceCulture);
            }
        }

        /// <summary>
        ///   Looks up a localized string similar to Time.
        /// </summary>
        public static string Time {
            get {
                return ResourceManager.GetString("Time", resourceCulture);
            }
        }

        /// <summary>
        ///   Looks up a localized string similar to Time In Bed (hh:mm:ss).
        /// </summary>
        public static string TimeInBed {
            get {
                // The unit shown in the label, hh:mm:ss, must agree with how the value beside it
                // is formatted. TimeInBedM is the minutes variant.
                return ResourceManager.GetString("TimeInBed", resourceCulture);
            }
        }

        /// <summary>
        ///   Looks up a localized string similar to Time In Bed (mm).
        /// </summary>
        public static string TimeInBedM {
            get {
                return ResourceManager.GetString("TimeInBedM", resourceCulture);
            }
        }

        /// <summary>
        ///   Looks up a localized string similar to Time Offset.
        /// </summary>
        public static string TimeOffsetText {
            get {
                return ResourceManager.GetString("TimeOffsetText", resourceCulture);
            }
        }

        /// <summary>
        ///   Looks up a localized string similar to Timeout while logging into the device.
        /// </summary>
        public static string TimeoutWhileLoggingIntoDevice {
            get {
                return ResourceManager.GetString("TimeoutWhileLoggingIntoDevice", resourceCulture);
            }
        }

        /// <summary>
        ///   Looks up a localized string similar to hh:mm:ss.
        /// </summary>
        public static string TimePlaceHolder {
            get {
                // This is the placeholder text for time entry. It matches the hh:mm:ss form used
                // by TimeInBed.
                return ResourceManager.GetString("TimePlaceHolder", resourceCulture);
            }
        }

        /// <summary>
        ///   Looks up a localized string similar to Time Zone.
        /// </summary>
        public static string TimeZone {
            get {
                return ResourceManager.GetString("TimeZone", resourceCulture);
            }
        }

        /// <summary>
        ///   Looks up a localized string similar to Time Zone time offsets.
        /// </summary>
        public static string TimeZoneTimeOffsets {
            get {
                return ResourceManager.GetString("TimeZoneTimeOffsets", resourceCulture);
            }
        }

        /// <summary>
        ///   Looks up a localized string similar to BraneRix.
        /// </summary>
        public static string TitleName {
            get {
                // The title text comes from resources like every other string, so each culture can
                // supply its own.
                return ResourceManager.GetString("TitleName", resourceCulture);
            }
        }

        /// <summary>
        ///   Looks up a localized string similar to Toggle Fields.
        /// </summary>
        public static string ToggleFields {
            get {
                return ResourceManager.GetString("ToggleFields", resourceCulture);
            }
        }

        /// <summary>
        ///   Looks up a localized string similar to Tonic motion.
        /// </summary>
        public static string Tonic {
            get {
                return ResourceManager.GetString("Tonic", resourceCulture);
            }
        }

        /// <summary>
        ///   Looks up a localized string similar to Toggle Bottom Right View.
        /// </summary>
        public static string ToogleBottomViewPane {
            get {
                // The key literal is used exactly as it is spelled. Changing it without changing
                // the resource entry makes this property return null.
                return ResourceManager.GetString("ToogleBottomViewPane", resourceCulture);
            }
        }

        /// <summary>
        ///   Looks up a localized string similar to Toggle Top Right View.
        /// </summary>
        public static string ToogleTopViewPane {
            get {
                return ResourceManager.GetString("ToogleTopViewPane", resourceCulture);
            }
        }

        /// <summary>
        ///   Looks up a localized string similar to Tool Options.
        /// </summary>
        public static string ToolOptionsDialogCaption {
            get {
                return ResourceManager.GetString("ToolOptionsDialogCaption", resourceCulture);
            }
        }

        /// <summary>
        ///   Looks up a localized string similar to Tools.
        /// </summary>
        public static string Tools {
            get {
                return ResourceManager.GetString("Tools", resourceCulture);
            }
        }

        /// <summary>
        ///   Looks up a localized string similar to The average oxygen saturation value for the signal..
        /// </summary>
        public static string TooltipAvergeOxygenSaturationValue {
            get {
                // The key literal is used exactly as it is spelled. The lookup needs the identical
                // name in the resource file.
                return ResourceManager.GetString("TooltipAvergeOxygenSaturationValue", resourceCulture);
            }
        }

        /// <summary>
        ///   Looks up a localized string similar to Duration of the arousal marker..
        /// </summary>
        public static string ToolTipDuration {
            get {
                return ResourceManager.GetString("ToolTipDuration", resourceCulture);
            }
        }

        /// <summary>
        ///   Looks up a localized string similar to Line for the placeholder flag..
        /// </summary>
        public static string ToolTipLinePlaceholder {
            get {
                return ResourceManager.GetString("ToolTipLinePlaceholder", resourceCulture);
            }
        }

        /// <summary>
        ///   Looks up a localized string similar to Lock marker to starting time..
        /// </summary>
        public static string ToolTipLocked {
            get {
                return ResourceManager.GetString("ToolTipLocked", resourceCulture);
            }
        }

        /// <summary>
        ///   Looks up a localized string similar to The minimum oxygen saturation value for the signal..
        /// </summary>
        public static string TooltipMinimumOxygenSaturationValue {
            get {
                return ResourceManager.GetString("TooltipMinimumOxygenSaturationValue", resourceCulture);
            }
        }

        /// <summary>
        ///   Looks up a localized string similar to Seconds for the placeholder flag..
        /// </summary>
        public static string ToolTipSeconds {
            get {
                return ResourceManager.GetString("ToolTipSeconds", resourceCulture);
            }
        }

        /// <summary>
        ///   Looks up a localized string similar to Start Time..
        /// </summary>
        public static string ToolTipStart {
            get {
                return ResourceManager.GetString("ToolTipStart", resourceCulture);
            }
        }

        /// <summary>
        ///   Looks up a localized string similar to Type of arousal..
        /// </summary>
        public static string ToolTipType {
            get {
                return ResourceManager.GetString("ToolTipType", resourceCulture);
            }
        }

        /// <summary>
        ///   Looks up a localized string similar to Tool View Locked To.
        /// </summary>
        public static string ToolViewLockedTo {
            get {
                return ResourceManager.GetString("ToolViewLockedTo", resourceCulture);
            }
        }

        /// <summary>
        ///   Looks up a localized string similar to Tool Views.
        /// </summary>
        public static string ToolViews {
            get {
                return ResourceManager.GetString("ToolViews", resourceCulture);
            }
        }

        /// <summary>
        ///   Looks up a localized string similar to Tool View Unlocked.
        /// </summary>
        public static string ToolViewUnlocked {
            get {
                return ResourceManager.GetString("ToolViewUnlocked", resourceCulture);
            }
        }

        /// <summary>
        ///   Looks up a localized string similar to Cannot create data.
        ///The number of samples for this signal has exceeded the limit..
        /// </summary>
        public static string TooManySamples {
            get {
                // The stored text spans two lines, a short headline and then the reason.
                return ResourceManager.GetString("TooManySamples", resourceCulture);
            }
        }

        /// <summary>
        ///   Looks up a localized string similar to Total.
        /// </summary>
        public static string Total {
            get {
                return ResourceManager.GetString("Total", resourceCulture);
            }
        }

        /// <summary>
        ///   Looks up a localized string similar to Total Count.
        /// </summary>
        public static string TotalCount {
            get {
                return ResourceManager.GetString("TotalCount", resourceCulture);
            }
        }

        /// <summary>
        ///   Looks up a localized string similar to Total events.
        /// </summary>
        public static string TotalEvents {
            get {
                return ResourceManager.GetString("TotalEvents", resourceCulture);
            }
        }

        /// <summary>
        ///   Looks up a localized string similar to Transformed Signals.
        /// </summary>
        public static string TransformedSignals {
            get {
                return ResourceManager.GetString("TransformedSignals", resourceCulture);
            }
        }

        /// <summary>
        ///   Looks up a localized string similar to Trend Overview.
        /// </summary>
        public static string TrendOverview {
            get {
                return ResourceManager.GetString("TrendOverview", resourceCulture);
            }
        }

        /// <summary>
        ///   Looks up a localized string similar to 200 items.
        /// </summary>
        public static string TwoHundredItems {
            get {
                // The count is part of the text itself, not a format argument. If the count
                // changes, this entry must be edited in every culture.
                return ResourceManager.GetString("TwoHundredItems", resourceCulture);
            }
        }

        /// <summary>
        ///   Looks up a localized string similar to Type.
        /// </summary>
        public static string Type {
            get {
                return ResourceManager.GetString("Type", resourceCulture);
            }
        }

        /// <summary>
        ///   Looks up a localized string similar to Type.
        /// </summary>
        public static string TypeCaption {
            get {
                // This has its own key, separate from "Type", so a caption can differ from a
                // column or field label.
                return ResourceManager.GetString("TypeCaption", resourceCulture);
            }
        }

        /// <summary>
        ///   Looks up a localized string similar to Choice Tag.
        /// </summary>
        public static string TypeComboBoxChoice {
            get {
                return ResourceManager.GetString("TypeComboBoxChoice", resourceCulture);
            }
        }

        /// <summary>
        ///   Looks up a localized string similar to Number.
        /// </summary>
        public static string TypeNumber {
            get {
                return ResourceManager.GetString("TypeNumber", resourceCulture);
            }
        }

        /// <summary>
        ///   Looks up a localized string similar to Choice.
        /// </summary>
        public static string TypeRadioButtonChoice {
            get {
                return ResourceManager.GetString("TypeRadioButtonChoice", resourceCulture);
            }
        }

        /// <summary>
        ///   Looks up a localized string similar to Types.
        /// </summary>
        public static string Types {
            get {
                return ResourceManager.GetString("Types", resourceCulture);
            }
        }

        /// <summary>
        ///   Looks up a localized string similar to Text.
        /// </summary>
        public static string TypeText {
            get {
                return ResourceManager.GetString("TypeText", resourceCulture);
            }
        }

        /// <summary>
        ///   Looks up a localized string similar to Unable to add recording to group.
        ///Another recording in the group must be currently checked out..
        /// </summary>
        public static string UnableToAddRecordingToGroup {
            get {
                // The two sentences are on separate lines. UnableToAddRecordingToGroupCaption
                // supplies the matching dialog title.
                return ResourceManager.GetString("UnableToAddRecordingToGroup", resourceCulture);
            }
        }

        /// <summary>
        ///   Looks up a localized string similar to Unable To Add To Group.
        /// </summary>
        public static string UnableToAddRecordingToGroupCaption {
            get {
                return ResourceManager.GetString("UnableToAddRecordingToGroupCaption", resourceCulture);
            }
        }

        /// <summary>
        ///   Looks up a localized string similar to Unable to connect. Connection refused..
        /// </summary>
        public static string UnableToConnectWithConnectionRefused {
            get {
                return ResourceManager.GetString("UnableToConnectWithConnectionRefused", resourceCulture);
            }
        }

        /// <summary>
        ///   Looks up a localized string similar to Unable to copy default settings.
        /// </summary>
        public static string UnableToCopyDefaultSettings {
            get {
                return ResourceManager.GetString("UnableToCopyDefaultSettings", resourceCulture);
            }
        }

        /// <summary>
        ///   Looks up a localized string similar to Unable to create user settings.
        /// </summary>
        public static string UnableToCreateUSerSettings {
            get {
                return ResourceManager.GetString("UnableToCreateUSerSettings", resourceCulture);
            }
        }

        /// <summary>
        ///   Looks up a localized string similar to Unable to find recording on disk..
        /// </summary>
        public static string UnableToFindRecordingOnDisk {
            get {
                return ResourceManager.GetString("UnableToFindRecordingOnDisk", resourceCulture);
            }
        }

        /// <summary>
        ///   Looks up a localized string similar to Uncompressing.
        /// </summary>
        public static string Uncompressing {
            get {
                return ResourceManager.GetString("Uncompressing", resourceCulture);
            }
        }

        /// <summary>
        ///   Looks up a localized string similar to Unconfigured Access Point.
        /// </summary>
        public static string UnconfiguredAccessPoint {
            get {
                return ResourceManager.GetString("UnconfiguredAccessPoint", resourceCulture);
            }
        }

        /// <summary>
        ///   Looks up a localized string similar to Undo Delete Selected Markers.
        /// </summary>
        public static string UndDeleteSelectedMarkers {
            get {
                return ResourceManager.GetString("UndDeleteSelectedMarkers", resourceCulture);
            }
        }

        /// <summary>
        ///   Looks up a localized string similar to Undo.
        /// </summary>
        public static string Undo {
            get {
                return ResourceManager.GetString("Undo", resourceCulture);
            }
        }

        /// <summary>
        ///   Looks up a localized string similar to Undo Score Marker.
        /// </summary>
        public static string UndoScoreMarker {
            get {
                return ResourceManager.GetString("UndoScoreMarker", resourceCulture);
            }
        }

        /// <summary>
        ///   Looks up a localized string similar to Ungroup Signals.
        /// </summary>
        public static string UngroupSignals {
            get {
                return ResourceManager.GetString("UngroupSignals", resourceCulture);
            }
        }

        /// <summary>
        ///   Looks up a localized string similar to Unit.
        /// </summary>
        public static string Unit {
            get {
                return ResourceManager.GetString("Unit", resourceCulture);
            }
        }

        /// <summary>
        ///   Looks up a localized string similar to Beats Per Minute.
        /// </summary>
        public static string Unit_BeatsPerMinute {
            get {
                return ResourceManager.GetString("Unit_BeatsPerMinute", resourceCulture);
            }
        }

        /// <summary>
        ///   Looks up a localized string similar to cmH2O.
        /// </summary>
        public static string Unit_cmH2O {
            get {
                return ResourceManager.GetString("Unit_cmH2O", resourceCulture);
            }
        }

        /// <summary>
        ///   Looks up a localized string similar to Decibels.
        /// </summary>
        public static string Unit_Decibel {
            get {
                return ResourceManager.GetString("Unit_Decibel", resourceCulture);
            }
        }

        /// <summary>
        ///   Looks up a localized string similar to Hours.
        /// </summary>
        public static string Unit_Hour {
            get {
                return ResourceManager.GetString("Unit_Hour", resourceCulture);
            }
        }

        /// <summary>
        ///   Looks up a localized string similar to Micro Volts.
        /// </summary>
        public static string Unit_microVolts {
            get {
                return ResourceManager.GetString("Unit_microVolts", resourceCulture);
            }
        }

        /// <summary>
        ///   Looks up a localized string similar to Milliseconds.
        /// </summary>
        public static string Unit_MilliSecond {
            get {
                return ResourceManager.GetString("Unit_MilliSecond", resourceCulture);
            }
        }

        /// <summary>
        ///   Looks up a localized string similar to Minutes.
        /// </summary>
        public static string Unit_Minute {
            get {
                return ResourceManager.GetString("Unit_Minute", resourceCulture);
            }
        }

        /// <summary>
        ///   Looks up a localized string similar to Percent.
        /// </summary>
        public static string Unit_Percent {
            get {
                return ResourceManager.GetString("Unit_Percent", resourceCulture);
            }
        }

        /// <summary>
        ///   Looks up a localized string similar to Per Hour.
        /// </summary>
        public static string Unit_PerHour {
            get {
                return ResourceManager.GetString("Unit_PerHour", resourceCulture);
            }
        }

        /// <summary>
        ///   Looks up a localized string similar to Respirations Per Minute.
        /// </summary>
        public static string Unit_RespirationPerMinute {
            get {
                return ResourceManager.GetString("Unit_RespirationPerMinute", resourceCulture);
            }
        }

        /// <summary>
        ///   Looks up a localized string similar to Seconds.
        /// </summary>
        public static string Unit_Second {
            get {
                return ResourceManager.GetString("Unit_Second", resourceCulture);
            }
        }

        /// <summary>
        ///   Looks up a localized string similar to Units.
        /// </summary>
        public static string UnitLabel {
            get {
                return ResourceManager.GetString("UnitLabel", resourceCulture);
            }
        }

        /// <summary>
        ///   Looks up a localized string similar to Unit.
        /// </summary>
        public static string UnitString {
            get {
                return ResourceManager.GetString("UnitString", resourceCulture);
            }
        }

        /// <summary>
        ///   Looks up a localized string similar to Metric.
        /// </summary>
        public static string UnitSystemMetric {
            get {
                return ResourceManager.GetString("UnitSystemMetric", resourceCulture);
            }
        }

        /// <summary>
        ///   Looks up a localized string similar to US.
        /// </summary>
        public static string UnitSystemUS {
            get {
                return ResourceManager.GetString("UnitSystemUS", resourceCulture);
            }
        }

        /// <summary>
        ///   Looks up a localized string similar to Unknown.
        /// </summary>
        public static string Unknown {
            get {
                return ResourceManager.GetString("Unknown", resourceCulture);
            }
        }

        /// <summary>
        ///   Looks up a localized string similar to Unknown Error.
        /// </summary>
        public static string UnknownError {
            get {
                return ResourceManager.GetString("UnknownError", resourceCulture);
            }
        }

        /// <summary>
        ///   Looks up a localized string similar to Unknown Patient.
        /// </summary>
        public static string UnknownPatient {
            get {
                return ResourceManager.GetString("UnknownPatient", resourceCulture);
            }
        }

        /// <summary>
        ///   Looks up a localized string similar to Unselect.
        /// </summary>
        public static string Unselect {
            get {
                return ResourceManager.GetString("Unselect", resourceCulture);
            }
        }

        /// <summary>
        ///   Looks up a localized string similar to Untitiled {0}.
        /// </summary>
        public static string Untitiled {
            get {
                // This is a composite format string with one placeholder, {0}. Pass it through
                // string.Format with one argument; for example, 3 gives "Untitiled 3". Calling
                // string.Format with no argument throws FormatException.
                return ResourceManager.GetString("Untitiled", resourceCulture);
            }
        }

        /// <summary>
        ///   Looks up a localized string similar to Untitled.
        /// </summary>
        public static string Untitled {
            get {
                return ResourceManager.GetString("Untitled", resourceCulture);
            }
        }

        /// <summary>
        ///   Looks up a localized string similar to Untitled Page.
        /// </summary>
        public static string UntitledPage {
            get {
                return ResourceManager.GetString("UntitledPage", resourceCulture);
            }
        }

        /// <summary>
        ///   Looks up a localized string similar to Untitled Scoring.
        /// </summary>
        public static string UntitledScoring {
            get {
                return ResourceManager.GetString("UntitledScoring", resourceCulture);
            }
        }

        /// <summary>
        ///   Looks up a localized string similar to Untitled Trend.
        /// </summary>
        public static string UntitledTrend {
            get {
                return ResourceManager.GetString("UntitledTrend", resourceCulture);
            }
        }

        /// <summary>
        ///   Looks up a localized string similar to Update.
        /// </summary>
        public static string Update {
            get {
                return ResourceManager.GetString("Update", resourceCulture);
            }
        }

        /// <summary>
        ///   Looks up a localized string similar to Update will restart once the device is disconnected..
        /// </summary>
        public static string UpdateDisconnectReconnectDevice {
            get {
                // This text reports a state and asks no question, so it suits a message that has
                // only an OK button.
                return ResourceManager.GetString("UpdateDisconnectReconnectDevice", resourceCulture);
            }
        }

        /// <summary>
        ///   Looks up a localized string similar to MB.
        /// </summary>
        public static string UpdateProgressInMB {
            get {
                // Only the unit suffix is stored here. The number itself is formatted elsewhere
                // and joined to it.
                return ResourceManager.GetString("UpdateProgressInMB", resourceCulture);
            }
        }

        /// <summary>
        ///   Looks up a localized string similar to Updating Report.
        /// </summary>
        public static string UpdateReport {
            get {
                return ResourceManager.GetString("UpdateReport", resourceCulture);
            }
        }

        /// <summary>
        ///   Looks up a localized string similar to Upgrading Template.
        /// </summary>
        public static string UpdateTemplate {
            get {
                return ResourceManager.GetString("UpdateTemplate", resourceCulture);
            }
        }

        /// <summary>
        ///   Looks up a localized string similar to Upgrade Failed.
        /// </summary>
        public static string UpgradeFailed {
            get {
                return ResourceManager.GetString("UpgradeFailed", resourceCulture);
            }
        }

        /// <summary>
        ///   Looks up a localized string similar to Uploading configuration.
        /// </summary>
        public static string UploadingConfiguration {
            get {
                return ResourceManager.GetString("UploadingConfiguration", resourceCulture);
            }
        }

        /// <summary>
        ///   Looks up a localized string similar to Failed with a timeout.
        /// </summary>
        public static string UploadingConfigurationTimout {
            get {
                // This text says only "Failed with a timeout". It reads as a status after
                // UploadingConfiguration rather than as a message on its own.
                return ResourceManager.GetString("UploadingConfigurationTimout", resourceCulture);
            }
        }

        /// <summary>
        ///   Looks up a localized string similar to Uploading patient information.
        /// </summary>
        public static string UploadingPatientInformation {
            get {
                return ResourceManager.GetString("UploadingPatientInformation", resourceCulture);
            }
        }

        /// <summary>
        ///   Looks up a localized string similar to Uploading patient information failed with a timeout..
        /// </summary>
        public static string UploadingPatientInformationFailedWithATimeout {
            get {
                return ResourceManager.GetString("UploadingPatientInformationFailedWithATimeout", resourceCulture);
            }
        }

        /// <summary>
        ///   Looks up a localized string similar to Upright motion.
        /// </summary>
        public static string Upright {
            get {
                return ResourceManager.GetString("Upright", resourceCulture);
            }
        }

        /// <summary>
        ///   Looks up a localized string similar to User.
        /// </summary>
        public static string User {
            get {
                return ResourceManager.GetString("User", resourceCulture);
            }
        }

        /// <summary>
        ///   Looks up a localized string similar to User and Company.
        /// </summary>
        public static string UserAndCompany {
            get {
                return ResourceManager.GetString("UserAndCompany", resourceCulture);
            }
        }

        /// <summary>
        ///   Looks up a localized string similar to Use Recording Template on Device.
        /// </summary>
        public static string UseRecordingTemplateOnDevice {
            get {
                return ResourceManager.GetString("UseRecordingTemplateOnDevice", resourceCulture);
            }
        }

        /// <summary>
        ///   Looks up a localized string similar to User Settings.
        /// </summary>
        public static string UserSettings {
            get {
                return ResourceManager.GetString("UserSettings", resourceCulture);
            }
        }

        /// <summary>
        ///   Looks up a localized string similar to Use Special Drawing.
        /// </summary>
        public static string UseSpecialDrawing {
            get {
                return ResourceManager.GetString("UseSpecialDrawing", resourceCulture);
            }
        }

        /// <summary>
        ///   Looks up a localized string similar to Valid Analysis Regions.
        /// </summary>
        public static string ValidAnalysisRegions {
            get {
                return ResourceManager.GetString("ValidAnalysisRegions", resourceCulture);
            }
        }

        /// <summary>
        ///   Looks up a localized string similar to Validating License.
        /// </summary>
        public static string ValidatingLicense {
            get {
                return ResourceManager.GetString("ValidatingLicense", resourceCulture);
            }
        }

        /// <summary>
        ///   Looks up a localized string similar to Value.
        /// </summary>
        public static string Value {
            get {
                return ResourceManager.GetString("Value", resourceCulture);
            }
        }

        /// <summary>
        ///   Looks up a localized string similar to Value: {0:0.00}.
        /// </summary>
        public static string ValueB {
            get {
                // Format with one numeric argument. The 0.00 pattern always shows two decimals;
                // for example, 3.14159 gives "Value: 3.14" and 2 gives "Value: 2.00". The decimal
                // separator follows the culture passed to string.Format.
                return ResourceManager.GetString("ValueB", resourceCulture);
            }
        }

        /// <summary>
        ///   Looks up a localized string similar to Value For Marker.
        /// </summary>
        public static string ValueForMarker {
            get {
                return ResourceManager.GetString("ValueForMarker", resourceCulture);
            }
        }

        /// <summary>
        ///   Looks up a localized string similar to Value: {0:0.###}%.
        /// </summary>
        public static string ValuePercent {
            get {
                // The 0.### pattern drops trailing zeros and keeps at most three decimals; for
                // example, 12.5 gives "Value: 12.5%" and 0.12345 gives "Value: 0.123%". The '%'
                // comes after the closing brace, so it is literal text and does not scale the
                // value by 100 as the "%" format specifier would.
                return ResourceManager.GetString("ValuePercent", resourceCulture);
            }
        }

        /// <summary>
        ///   Looks up a localized string similar to Value:.
        /// </summary>
        public static string ValueRange {
            get {
                return ResourceManager.GetString("ValueRange", resourceCulture);
            }
        }

        /// <summary>
        ///   Looks up a localized string similar to Value has to be between 0 and 1,000,000..
        /// </summary>
        public static string ValueRangeError {
            get {
                // The limits 0 and 1,000,000 are written into the text. If the check they describe
                // changes, this entry must change in every culture too.
                return ResourceManager.GetString("ValueRangeError", resourceCulture);
            }
        }

        /// <summary>
        ///   Looks up a localized string similar to The new value should be between {0} and {1}..
        /// </summary>
        public static string ValueShouldBeBetween {
            get {
                // Format with two arguments: {0} is the lower bound and {1} is the upper. For
                // example, 1 and 10 give "The new value should be between 1 and 10.". Passing only
                // one argument throws FormatException.
                return ResourceManager.GetString("ValueShouldBeBetween", resourceCulture);
            }
        }

        /// <summary>
        ///   Looks up a localized string similar to The new value should be greater than {0}..
        /// </summary>
        public static string ValueShouldBeGreater {
            get {
                // Takes one argument, the bound the new value must exceed.
                return ResourceManager.GetString("ValueShouldBeGreater", resourceCulture);
            }
        }

        /// <summary>
        ///   Looks up a localized string similar to The new value should be less than {0}..
        /// </summary>
        public static string ValueShouldBeLess {
            get {
                // Takes one argument, the bound the new value must stay under.
                return ResourceManager.GetString("ValueShouldBeLess", resourceCulture);
            }
        }

        /// <summary>
        ///   Looks up a localized string similar to Values with the same name are grouped under a single column..
        /// </summary>
        public static string ValuesWithSameNameAreGrouped {
            get {
                return ResourceManager.GetString("ValuesWithSameNameAreGrouped", resourceCulture);
            }
        }

        /// <summary>
        ///   Looks up a localized string similar to Variable bit rate.
        /// </summary>
        public static string Variable_bit_rate {
            get {
                return ResourceManager.GetString("Variable_bit_rate", resourceCulture);
            }
        }

        /// <summary>
        ///   Looks up a localized string similar to Version.
        /// </summary>
        public static string Version {
            get {
                return ResourceManager.GetString("Version", resourceCulture);
            }
        }

        /// <summary>
        ///   Looks up a localized string similar to Video.
        /// </summary>
        public static string Video {
            get {
                return ResourceManager.GetString("Video", resourceCulture);
            }
        }

        /// <summary>
        ///   Looks up a localized string similar to Video Activity.
        /// </summary>
        public static string VideoActivity {
            get {
                return ResourceManager.GetString("VideoActivity", resourceCulture);
            }
        }

        /// <summary>
        ///   Looks up a localized string similar to Audio.
        /// </summary>
        public static string VideoAudio {
            get {
                return ResourceManager.GetString("VideoAudio", resourceCulture);
            }
        }

        /// <summary>
        ///   Looks up a localized string similar to Description of audio.
        /// </summary>
        public static string VideoAudioDescription {
            get {
                return ResourceManager.GetString("VideoAudioDescription", resourceCulture);
            }
        }

        /// <summary>
        ///   Looks up a localized string similar to Camera.
        /// </summary>
        public static string VideoCamera {
            get {
                return ResourceManager.GetString("VideoCamera", resourceCulture);
            }
        }

        /// <summary>
        ///   Looks up a localized string similar to Video Capture Device.
        /// </summary>
        public static string VideoCaptureDevice {
            get {
                return ResourceManager.GetString("VideoCaptureDevice", resourceCulture);
            }
        }

        /// <summary>
        ///   Looks up a localized string similar to Channels.
        /// </summary>
        public static string VideoChannels {
            get {
                return ResourceManager.GetString("VideoChannels", resourceCulture);
            }
        }

        /// <summary>
        ///   Looks up a localized string similar to Description of channels.
        /// </summary>
        public static string VideoChannelsDescription {
            get {
                return ResourceManager.GetString("VideoChannelsDescription", resourceCulture);
            }
        }

        /// <summary>
        ///   Looks up a localized string similar to Video Device.
        /// </summary>
        public static string VideoDevice {
            get {
                return ResourceManager.GetString("VideoDevice", resourceCulture);
            }
        }

        /// <summary>
        ///   Looks up a localized string similar to The video file already exists..
        /// </summary>
        public static string VideoFileAlreadyExists {
            get {
                return ResourceManager.GetString("VideoFileAlreadyExists", resourceCulture);
            }
        }

        /// <summary>
        ///   Looks up a localized string similar to File Size on Disk:.
        /// </summary>
        public static string VideoFileSize1 {
            get {
                return ResourceManager.GetString("VideoFileSize1", resourceCulture);
            }
        }

        /// <summary>
        ///   Looks up a localized string similar to File Size in Memory:.
        /// </summary>
        public static string VideoFileSize2 {
            get {
                return ResourceManager.GetString("VideoFileSize2", resourceCulture);
            }
        }

        /// <summary>
        ///   Looks up a localized string similar to Video Import Error.
        /// </summary>
        public static string VideoImportError {
            get {
                return ResourceManager.GetString("VideoImportError", resourceCulture);
            }
        }

        /// <summary>
        ///   Looks up a localized string similar to Video Failed to Import.
        /// </summary>
        public static string VideoImportFailedDescription {
            get {
                return ResourceManager.GetString("VideoImportFailedDescription", resourceCulture);
            }
        }

        /// <summary>
        ///   Looks up a localized string similar to Video Import Warning.
        /// </summary>
        public static string VideoImportWarning {
            get {
                return ResourceManager.GetString("VideoImportWarning", resourceCulture);
            }
        }

        /// <summary>
        ///   Looks up a localized string similar to Video Import Warning.
        /// </summary>
        public static string VideoImportWarningCaption {
            get {
                return ResourceManager.GetString("VideoImportWarningCaption", resourceCulture);
            }
        }

        /// <summary>
        ///   Looks up a localized string similar to Video Mirror.
        /// </summary>
        public static string VideoMirror {
            get {
                return ResourceManager.GetString("VideoMirror", resourceCulture);
            }
        }

        /// <summary>
        ///   Looks up a localized string similar to Description of video mirror..
        /// </summary>
        public static string VideoMirrorDescription {
            get {
                return ResourceManager.GetString("VideoMirrorDescription", resourceCulture);
            }
        }

        /// <summary>
        ///   Looks up a localized string similar to Video Player.
        /// </summary>
        public static string VideoPlayer {
            get {
                return ResourceManager.GetString("VideoPlayer", resourceCulture);
            }
        }

        /// <summary>
        ///   Looks up a localized string similar to Properties.
        /// </summary>
        public static string VideoProperties {
            get {
                return ResourceManager.GetString("VideoProperties", resourceCulture);
            }
        }

        /// <summary>
        ///   Looks up a localized string similar to Description of video properties.
        /// </summary>
        public static string VideoPropertiesDescription {
            get {
                return ResourceManager.GetString("VideoPropertiesDescription", resourceCulture);
            }
        }

        /// <summary>
        ///   Looks up a localized string similar to Recording.
        /// </summary>
        public static string VideoRecording {
            get {
                return ResourceManager.GetString("VideoRecording", resourceCulture);
            }
        }

        /// <summary>
        ///   Looks up a localized string similar to Description of video recording mode..
        /// </summary>
        public static string VideoREcordingDescription {
            get {
                return ResourceManager.GetString("VideoREcordingDescription", resourceCulture);
            }
        }

        /// <summary>
        ///   Looks up a localized string similar to Video URL.
        /// </summary>
        public static string VideoURL {
            get {
                return ResourceManager.GetString("VideoURL", resourceCulture);
            }
        }

        /// <summary>
        ///   Looks up a localized string similar to Zoom.
        /// </summary>
        public static string VideoZoom {
            get {
                return ResourceManager.GetString("VideoZoom", resourceCulture);
            }
        }

        /// <summary>
        ///   Looks up a localized string similar to Description of video zoom.
        /// </summary>
        public static string VideoZoomDescription {
            get {
                return ResourceManager.GetString("VideoZoomDescription", resourceCulture);
            }
        }

        /// <summary>
        ///   Looks up a localized string similar to View.
        /// </summary>
        public static string View {
            get {
                return ResourceManager.GetString("View", resourceCulture);
            }
        }

        /// <summary>
        ///   Looks up a localized string similar to Viewed {0}.
        /// </summary>
        public static string ViewedCount {
            get {
                // Takes one argument, the count; for example, 5 gives "Viewed 5".
                return ResourceManager.GetString("ViewedCount", resourceCulture);
            }
        }

        /// <summary>
        ///   Looks up a localized string similar to View in Microsoft Word.
        /// </summary>
        public static string ViewinWord {
            get {
                return ResourceManager.GetString("ViewinWord", resourceCulture);
            }
        }

        /// <summary>
        ///   Looks up a localized string similar to View Other Scorings.
        /// </summary>
        public static string ViewOtherScorings {
            get {
                return ResourceManager.GetString("ViewOtherScorings", resourceCulture);
            }
        }

        /// <summary>
        ///   Looks up a localized string similar to Virtual Recording.
        /// </summary>
        public static string VirtualRecording {
            get {
                return ResourceManager.GetString("VirtualRecording", resourceCulture);
            }
        }

        /// <summary>
        ///   Looks up a localized string similar to The recording {0} already exist in your recordings..
        /// </summary>
        public static string VirtualRecordingAlreadyExists {
            get {
                // {0} is filled with the recording's name when the message is built.
                return ResourceManager.GetString("VirtualRecordingAlreadyExists", resourceCulture);
            }
        }

        /// <summary>
        ///   Looks up a localized string similar to Virtual Recording Wizard.
        /// </summary>
        public static string VirtualWizardName {
            get {
                return ResourceManager.GetString("VirtualWizardName", resourceCulture);
            }
        }

        /// <summary>
        ///   Looks up a localized string similar to Visible.
        /// </summary>
        public static string Visible {
            get {
                return ResourceManager.GetString("Visible", resourceCulture);
            }
        }

        /// <summary>
        ///   Looks up a localized string similar to Allow starting recording.
        /// </summary>
        public static string VLink_AllowStartingRecording {
            get {
                return ResourceManager.GetString("VLink_AllowStartingRecording", resourceCulture);
            }
        }

        /// <summary>
        ///   Looks up a localized string similar to Available Fields.
        /// </summary>
        public static string VLink_AvailableFields {
            get {
                return ResourceManager.GetString("VLink_AvailableFields", resourceCulture);
            }
        }

        /// <summary>
        ///   Looks up a localized string similar to Check For New Messages.
        /// </summary>
        public static string VLink_CheckForNewMessages {
            get {
                return ResourceManager.GetString("VLink_CheckForNewMessages", resourceCulture);
            }
        }

        /// <summary>
        ///   Looks up a localized string similar to Do you really want to clear all fields?.
        /// </summary>
        public static string VLink_ClearAllFieldsQuestion {
            get {
                // This text is a yes/no question, so the dialog should offer answers that match
                // it.
                return ResourceManager.GetString("VLink_ClearAllFieldsQuestion", resourceCulture);
            }
        }

        /// <summary>
        ///   Looks up a localized string similar to Do you really want to clear the database?.
        /// </summary>
        public static string VLink_ClearDatabaseQuestion {
            get {
                // This text is a yes/no question, so the dialog should offer answers that match
                // it.
                return ResourceManager.GetString("VLink_ClearDatabaseQuestion", resourceCulture);
            }
        }

        /// <summary>
        ///   Looks up a localized string similar to Clear Fields.
        /// </summary>
        public static string VLink_ClearFields {
            get {
                return ResourceManager.GetString("VLink_ClearFields", resourceCulture);
            }
        }

        /// <summary>
        ///   Looks up a localized string similar to Clear Intermediate Database.
        /// </summary>
        public static string VLink_ClearIntermediateDatabase {
            get {
                return ResourceManager.GetString("VLink_ClearIntermediateDatabase", resourceCulture);
            }
        }

        /// <summary>
        ///   Looks up a localized string similar to Clear Outgoing Schedule.
        /// </summary>
        public static string VLink_ClearSchedule {
            get {
                return ResourceManager.GetString("VLink_ClearSchedule", resourceCulture);
            }
        }

        /// <summary>
        ///   Looks up a localized string similar to Columns.
        /// </summary>
        public static string VLink_Columns {
            get {
                return ResourceManager.GetString("VLink_Columns", resourceCulture);
            }
        }

        /// <summary>
        ///   Looks up a localized string similar to Connection.
        /// </summary>
        public static string VLink_Connection {
            get {
                return ResourceManager.GetString("VLink_Connection", resourceCulture);
            }
        }

        /// <summary>
        ///   Looks up a localized string similar to Connection String.
        /// </summary>
        public static string VLink_ConnectionString {
            get {
                return ResourceManager.GetString("VLink_ConnectionString", resourceCulture);
            }
        }

        /// <summary>
        ///   Looks up a localized string similar to Connection Test.
        /// </summary>
        public static string VLink_ConnectionTest {
            get {
                return ResourceManager.GetString("VLink_ConnectionTest", resourceCulture);
            }
        }

        /// <summary>
        ///   Looks up a localized string similar to Connection Type.
        /// </summary>
        public static string VLink_ConnectionType {
            get {
                return ResourceManager.GetString("VLink_ConnectionType", resourceCulture);
            }
        }

        /// <summary>
        ///   Looks up a localized string similar to Connection Was Successful.
        /// </summary>
        public static string VLink_ConnectionWasSuccessful {
            get {
                return ResourceManager.GetString("VLink_ConnectionWasSuccessful", resourceCulture);
            }
        }

        /// <summary>
        ///   Looks up a localized string similar to Connection Was Unsuccessful.
        /// </summary>
        public static string VLink_ConnectionWasUnsuccessful {
            get {
                return ResourceManager.GetString("VLink_ConnectionWasUnsuccessful", resourceCulture);
            }
        }

        /// <summary>
        ///   Looks up a localized string similar to Contains.
        /// </summary>
        public static string VLink_Contains {
            get {
                return ResourceManager.GetString("VLink_Contains", resourceCulture);
            }
        }

        /// <summary>
        ///   Looks up a localized string similar to Conversions.
        /// </summary>
        public static string VLink_ConvertsTo {
            get {
                return ResourceManager.GetString("VLink_ConvertsTo", resourceCulture);
            }
        }

        /// <summary>
        ///   Looks up a localized string similar to Database Error.
        /// </summary>
        public static string VLink_DatabaseError {
            get {
                return ResourceManager.GetString("VLink_DatabaseError", resourceCulture);
            }
        }

        /// <summary>
        ///   Looks up a localized string similar to Database Location.
        /// </summary>
        public static string VLink_DatabaseLocation {
            get {
                return ResourceManager.GetString("VLink_DatabaseLocation", resourceCulture);
            }
        }

        /// <summary>
        ///   Looks up a localized string similar to Date.
        /// </summary>
        public static string VLink_Date1 {
            get {
                return ResourceManager.GetString("VLink_Date1", resourceCulture);
            }
        }

        /// <summary>
        ///   Looks up a localized string similar to Date 2.
        /// </summary>
        public static string VLink_Date2 {
            get {
                return ResourceManager.GetString("VLink_Date2", resourceCulture);
            }
        }

        /// <summary>
        ///   Looks up a localized string similar to DBase Connection.
        /// </summary>
        public static string VLink_DBaseConnection {
            get {
                return ResourceManager.GetString("VLink_DBaseConnection", resourceCulture);
            }
        }

        /// <summary>
        ///   Looks up a localized string similar to Exporting mappings was successfull..
        /// </summary>
        public static string VLink_ExportingVLinkSuccessful {
            get {
                return ResourceManager.GetString("VLink_ExportingVLinkSuccessful", resourceCulture);
            }
        }

        /// <summary>
        ///   Looks up a localized string similar to Exporting VLink Configuration Unsuccessful.
        /// </summary>
        public static string VLink_ExportingVLinkUnsuccessful {
            get {
                return ResourceManager.GetString("VLink_ExportingVLinkUnsuccessful", resourceCulture);
            }
        }

        /// <summary>
        ///   Looks up a localized string similar to Export Reports.
        /// </summary>
        public static string VLink_ExportReport {
            get {
                return ResourceManager.GetString("VLink_ExportReport", resourceCulture);
            }
        }

        /// <summary>
        ///   Looks up a localized string similar to Export configuration.
        /// </summary>
        public static string VLink_ExportVLinkConfiguration {
            get {
                return ResourceManager.GetString("VLink_ExportVLinkConfiguration", resourceCulture);
            }
        }

        /// <summary>
        ///   Looks up a localized string similar to All Files (*.*)|*.*|Text Files (*.txt)|*.txt.
        /// </summary>
        public static string VLink_ExportVLinkFilter {
            get {
                // This is a dialog filter with two pairs, "All Files" first. The first pair is the
                // one selected by default when FilterIndex is left at 1. A translation must keep
                // all four '|'-separated parts.
                return ResourceManager.GetString("VLink_ExportVLinkFilter", resourceCulture);
            }
        }

        /// <summary>
        ///   Looks up a localized string similar to Field.
        /// </summary>
        public static string VLink_Field {
            get {
                return ResourceManager.GetString("VLink_Field", resourceCulture);
            }
        }

        /// <summary>
        ///   Looks up a localized string similar to Field Map.
        /// </summary>
        public static string VLink_FieldMap {
            get {
                return ResourceManager.GetString("VLink_FieldMap", resourceCulture);
            }
        }

        /// <summary>
        ///   Looks up a localized string similar to Field Mapping.
        /// </summary>
        public static string VLink_FieldMapping {
            get {
                return ResourceManager.GetString("VLink_FieldMapping", resourceCulture);
            }
        }

        /// <summary>
        ///   Looks up a localized string similar to All Files (*.*)|*.*|Text Files (*.txt)|*.txt.
        /// </summary>
        public static string VLink_FieldMappingFilter {
            get {
                // This has the same filter text as VLink_ExportVLinkFilter but is kept under its
                // own key, so each dialog's filter can be translated separately.
                return ResourceManager.GetString("VLink_FieldMappingFilter", resourceCulture);
            }
        }

        /// <summary>
        ///   Looks up a localized string similar to Fields.
        /// </summary>
        public static string VLink_Fields {
            get {
                return ResourceManager.GetString("VLink_Fields", resourceCulture);
            }
        }

        /// <summary>
        ///   Looks up a localized string similar to File Names.
        /// </summary>
        public static string VLink_FileNames {
            get {
                return ResourceManager.GetString("VLink_FileNames", resourceCulture);
            }
        }

        /// <summary>
        ///   Looks up a localized string similar to Filter By Column.
        /// </summary>
        public static string VLink_FilterByColumn {
            get {
                return ResourceManager.GetString("VLink_FilterByColumn", resourceCulture);
            }
        }

        /// <summary>
        ///   Looks up a localized string similar to Folder Location.
        /// </summary>
        public static string VLink_FolderLocation {
            get {
                return ResourceManager.GetString("VLink_FolderLocation", resourceCulture);
            }
        }

        /// <summary>
        ///   Looks up a localized string similar to Import Fields.
        /// </summary>
        public static string VLink_ImportFields {
            get {
                return ResourceManager.GetString("VLink_ImportFields", resourceCulture);
            }
        }

        /// <summary>
        ///   Looks up a localized string similar to Importing VLink configuration successfull..
        /// </summary>
        public static string VLink_ImportingVLinkConfigurationSuccessful {
            get {
                return ResourceManager.GetString("VLink_ImportingVLinkConfigurationSuccessful", resourceCulture);
            }
        }

        /// <summary>
        ///   Looks up a localized string similar to Importing VLink configuration unsuccessful..
        /// </summary>
        public static string VLink_ImportingVLinkConfigurationUnsuccessful {
            get {
                return ResourceManager.GetString("VLink_ImportingVLinkConfigurationUnsuccessful", resourceCulture);
            }
        }

        /// <summary>
        ///   Looks up a localized string similar to Import To.
        /// </summary>
        public static string VLink_ImportTo {
            get {
                return ResourceManager.GetString("VLink_ImportTo", resourceCulture);
            }
        }

        /// <summary>
        ///   Looks up a localized string similar to Import configuration.
        /// </summary>
        public static string VLink_ImportVLinkConfiguration {
            get {
                return ResourceManager.GetString("VLink_ImportVLinkConfiguration", resourceCulture);
            }
        }

        /// <summary>
        ///   Looks up a localized string similar to All Files (*.*)|*.*|Text Files (*.txt)|*.txt.
        /// </summary>
        public static string VLink_ImportVLinkFilter {
            get {
                // This has the same pair structure as the export filter. A translation must keep
                // the '|' separators so that the dialog accepts it.
                return ResourceManager.GetString("VLink_ImportVLinkFilter", resourceCulture);
            }
        }

        /// <summary>
        ///   Looks up a localized string similar to Incoming data.
        /// </summary>
        public static string VLink_IncomingData {
            get {
                return ResourceManager.GetString("VLink_IncomingData", resourceCulture);
            }
        }

        /// <summary>
        ///   Looks up a localized string similar to Incoming messages.
        /// </summary>
        public static string VLink_IncomingMessagesDialogTitle {
            get {
                return ResourceManager.GetString("VLink_IncomingMessagesDialogTitle", resourceCulture);
            }
        }

        /// <summary>
        ///   Looks up a localized string similar to Interface Name.
        /// </summary>
        public static string VLink_InterfaceName {
            get {
                return ResourceManager.GetString("VLink_InterfaceName", resourceCulture);
            }
        }

        /// <summary>
        ///   Looks up a localized string similar to Database Folder Location.
        /// </summary>
        public static string VLink_LocateDatabaseFolder {
            get {
                return ResourceManager.GetString("VLink_LocateDatabaseFolder", resourceCulture);
            }
        }

        /// <summary>
        ///   Looks up a localized string similar to Locate Output Folder.
        /// </summary>
        public static string VLink_LocateOutgoingFolder {
            get {
                return ResourceManager.GetString("VLink_LocateOutgoingFolder", resourceCulture);
            }
        }

        /// <summary>
        ///   Looks up a localized string similar to Locate Report Folder.
        /// </summary>
        public static string VLink_LocateReportFolder {
            get {
                return ResourceManager.GetString("VLink_LocateReportFolder", resourceCulture);
            }
        }

        /// <summary>
        ///   Looks up a localized string similar to Manage Fields.
        /// </summary>
        public static string VLink_ManageFields {
            get {
                return ResourceManager.GetString("VLink_ManageFields", resourceCulture);
            }
        }

        /// <summary>
        ///   Looks up a localized string similar to Map To.
        /// </summary>
        public static string VLink_MapsTo {
            get {
                return ResourceManager.GetString("VLink_MapsTo", resourceCulture);
            }
        }

        /// <summary>
        ///   Looks up a localized string similar to ODBC Connection.
        /// </summary>
        public static string VLink_ODBCConnection {
            get {
                return ResourceManager.GetString("VLink_ODBCConnection", resourceCulture);
            }
        }

        /// <summary>
        ///   Looks up a localized string similar to Open Field Mapping File.
        /// </summary>
        public static string VLink_OpenFieldMappingFile {
            get {
                return ResourceManager.GetString("VLink_OpenFieldMappingFile", resourceCulture);
            }
        }

        /// <summary>
        ///   Looks up a localized string similar to Output Folder.
        /// </summary>
        public static string VLink_OuputFolder {
            get {
                return ResourceManager.GetString("VLink_OuputFolder", resourceCulture);
            }
        }

        /// <summary>
        ///   Looks up a localized string similar to Outgoing data.
        /// </summary>
        public static string VLink_OutgoingData {
            get {
                return ResourceManager.GetString("VLink_OutgoingData", resourceCulture);
            }
        }

        /// <summary>
        ///   Looks up a localized string similar to Overwrite existing mappings.
        /// </summary>
        public static string VLink_OverwriteExisingMappings {
            get {
                return ResourceManager.GetString("VLink_OverwriteExisingMappings", resourceCulture);
            }
        }

        /// <summary>
        ///   Looks up a localized string similar to Overwrite existing configuration.
        /// </summary>
        public static string VLink_OverwriteExistingConfiguration {
            get {
                return ResourceManager.GetString("VLink_OverwriteExistingConfiguration", resourceCulture);
            }
        }

        /// <summary>
        ///   Looks up a localized string similar to Overwrite Mappings.
        /// </summary>
        public static string VLink_OverwriteMappings {
            get {
                return ResourceManager.GetString("VLink_OverwriteMappings", resourceCulture);
            }
        }

        /// <summary>
        ///   Looks up a localized string similar to Your current configuration will be deleted..
        /// </summary>
        public static string VLink_OverwriteWarning {
            get {
                return ResourceManager.GetString("VLink_OverwriteWarning", resourceCulture);
            }
        }

        /// <summary>
        ///   Looks up a localized string similar to Parameters.
        /// </summary>
        public static string VLink_Parameters {
            get {
                return ResourceManager.GetString("VLink_Parameters", resourceCulture);
            }
        }

        /// <summary>
        ///   Looks up a localized string similar to Parameters Filename.
        /// </summary>
        public static string VLink_ParametersFileName {
            get {
                return ResourceManager.GetString("VLink_ParametersFileName", resourceCulture);
            }
        }

        /// <summary>
        ///   Looks up a localized string similar to Publish Failed.
        /// </summary>
        public static string VLink_PublishFailed {
            get {
                return ResourceManager.GetString("VLink_PublishFailed", resourceCulture);
            }
        }

        /// <summary>
        ///   Looks up a localized string similar to Publish Schedule.
        /// </summary>
        public static string VLink_PublishRecordingDialog {
            get {
                return ResourceManager.GetString("VLink_PublishRecordingDialog", resourceCulture);
            }
        }

        /// <summary>
        ///   Looks up a localized string similar to Publish when recording closes.
        /// </summary>
        public static string VLink_PublishWhenRecordingClosed {
            get {
                return ResourceManager.GetString("VLink_PublishWhenRecordingClosed", resourceCulture);
            }
        }

        /// <summary>
        ///   Looks up a localized string similar to This recording has been published..
        /// </summary>
        public static string VLink_RecordingHasBeenPublished {
            get {
                return ResourceManager.GetString("VLink_RecordingHasBeenPublished", resourceCulture);
            }
        }

        /// <summary>
        ///   Looks up a localized string similar to This recording has been published at {0}..
        /// </summary>
        public static string VLink_RecordingHasBeenPublishedAt {
            get {
                // {0} receives the publish time. How it looks depends on the argument's own
                // formatting and the culture passed to string.Format.
                return ResourceManager.GetString("VLink_RecordingHasBeenPublishedAt", resourceCulture);
            }
        }

        /// <summary>
        ///   Looks up a localized string similar to This recording has not been published..
        /// </summary>
        public static string VLink_RecordingHasNotBeenPublished {
            get {
                return ResourceManager.GetString("VLink_RecordingHasNotBeenPublished", resourceCulture);
            }
        }

        /// <summary>
        ///   Looks up a localized string similar to Report Folder Location.
        /// </summary>
        public static string VLink_ReportLocation {
            get {
                return ResourceManager.GetString("VLink_ReportLocation", resourceCulture);
            }
        }

        /// <summary>
        ///   Looks up a localized string similar to Report File Names.
        /// </summary>
        public static string VLink_ReportsFileName {
            get {
                return ResourceManager.GetString("VLink_ReportsFileName", resourceCulture);
            }
        }

        /// <summary>
        ///   Looks up a localized string similar to Review Subject.
        /// </summary>
        public static string VLink_ReviewSubject {
            get {
                return ResourceManager.GetString("VLink_ReviewSubject", resourceCulture);
            }
        }

        /// <summary>
        ///   Looks up a localized string similar to Scheduled For Recording.
        /// </summary>
        public static string VLink_ScheduledForRecording {
            get {
                return ResourceManager.GetString("VLink_ScheduledForRecording", resourceCulture);
            }
        }

        /// <summary>
        ///   Looks up a localized string similar to Scheduled For Review.
        /// </summary>
        public static string VLink_ScheduledForReview {
            get {
                return ResourceManager.GetString("VLink_ScheduledForReview", resourceCulture);
            }
        }

        /// <summary>
        ///   Looks up a localized string similar to Schedule New Status.
        /// </summary>
        public static string VLink_ScheduleNewRecording {
            get {
                // The key name and the displayed text differ. Callers find the entry by this key,
                // whatever the text says.
                return ResourceManager.GetString("VLink_ScheduleNewRecording", resourceCulture);
            }
        }

        /// <summary>
        ///   Looks up a localized string similar to Select Parameters To Export.
        /// </summary>
        public static string VLink_SelectParametersToExport {
            get {
                return ResourceManager.GetString("VLink_SelectParametersToExport", resourceCulture);
            }
        }

        /// <summary>
        ///   Looks up a localized string similar to Select Reports To Export.
        /// </summary>
        public static string VLink_SelectReportsToExport {
            get {
                return ResourceManager.GetString("VLink_SelectReportsToExport", resourceCulture);
            }
        }
    }
}
