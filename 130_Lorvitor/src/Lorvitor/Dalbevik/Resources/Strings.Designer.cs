// The strongly typed accessor of Lorvitor.Dalbevik.Resources.Strings (no .resx or designer came with the part; written for the names
// the code asks for; the texts are in Strings.resx beside it).
namespace Lorvitor.Dalbevik.Resources {
    /// <summary>Texts of the Dalbevik program.</summary>
    internal class Strings {
        private static global::System.Resources.ResourceManager resourceMan;
        private static global::System.Globalization.CultureInfo resourceCulture;

        internal Strings() {
        }

        internal static global::System.Resources.ResourceManager ResourceManager {
            get {
                if (object.ReferenceEquals(resourceMan, null)) {
                    resourceMan = new global::System.Resources.ResourceManager("Lorvitor.Dalbevik.Resources.Strings", typeof(Strings).Assembly);
                }
                return resourceMan;
            }
        }

        internal static global::System.Globalization.CultureInfo Culture {
            get { return resourceCulture; }
            set { resourceCulture = value; }
        }

        internal static string AreYouSureYouWantToResetStudyLibrary => ResourceManager.GetString("AreYouSureYouWantToResetStudyLibrary", resourceCulture);

        internal static string ArrangeSignals => ResourceManager.GetString("ArrangeSignals", resourceCulture);

        internal static string AutoScaleSignals => ResourceManager.GetString("AutoScaleSignals", resourceCulture);

        internal static string Close => ResourceManager.GetString("Close", resourceCulture);

        internal static string CloseAndSaveTitle => ResourceManager.GetString("CloseAndSaveTitle", resourceCulture);

        internal static string CloseAndSavingActionText => ResourceManager.GetString("CloseAndSavingActionText", resourceCulture);

        internal static string CloseOthers => ResourceManager.GetString("CloseOthers", resourceCulture);

        internal static string CloseRecordingWhileDownloadingDialogActionText => ResourceManager.GetString("CloseRecordingWhileDownloadingDialogActionText", resourceCulture);

        internal static string CloseTheRecording => ResourceManager.GetString("CloseTheRecording", resourceCulture);

        internal static string CloseWithoutSavingTitle => ResourceManager.GetString("CloseWithoutSavingTitle", resourceCulture);

        internal static string CloseWitthoutSavingActionText => ResourceManager.GetString("CloseWitthoutSavingActionText", resourceCulture);

        internal static string ClosingAndSavingWorkspace => ResourceManager.GetString("ClosingAndSavingWorkspace", resourceCulture);

        internal static string ClosingTheRecordingWhileDownloadingActionText => ResourceManager.GetString("ClosingTheRecordingWhileDownloadingActionText", resourceCulture);

        internal static string ClosingTheWorkspaceDialogTitle => ResourceManager.GetString("ClosingTheWorkspaceDialogTitle", resourceCulture);

        internal static string ClosingWorkspace => ResourceManager.GetString("ClosingWorkspace", resourceCulture);

        internal static string ClosingWorkspaceDialogActionText => ResourceManager.GetString("ClosingWorkspaceDialogActionText", resourceCulture);

        internal static string CouldNotOpenRecording => ResourceManager.GetString("CouldNotOpenRecording", resourceCulture);

        internal static string DataSheets => ResourceManager.GetString("DataSheets", resourceCulture);

        internal static string DownloadingAudio => ResourceManager.GetString("DownloadingAudio", resourceCulture);

        internal static string DownloadingData => ResourceManager.GetString("DownloadingData", resourceCulture);

        internal static string Epoch => ResourceManager.GetString("Epoch", resourceCulture);

        internal static string ExceptionDialogDescription => ResourceManager.GetString("ExceptionDialogDescription", resourceCulture);

        internal static string ExitWithoutSavingAndLoseAllChanges => ResourceManager.GetString("ExitWithoutSavingAndLoseAllChanges", resourceCulture);

        internal static string ExportCaption => ResourceManager.GetString("ExportCaption", resourceCulture);

        internal static string FindNext => ResourceManager.GetString("FindNext", resourceCulture);

        internal static string FindPrevious => ResourceManager.GetString("FindPrevious", resourceCulture);

        internal static string IndexingRecording => ResourceManager.GetString("IndexingRecording", resourceCulture);

        internal static string InitalizingUI => ResourceManager.GetString("InitalizingUI", resourceCulture);

        internal static string KeyAlreadyInUse => ResourceManager.GetString("KeyAlreadyInUse", resourceCulture);

        internal static string MarkerType => ResourceManager.GetString("MarkerType", resourceCulture);

        internal static string OverviewSheets => ResourceManager.GetString("OverviewSheets", resourceCulture);

        internal static string OverwriteWarning => ResourceManager.GetString("OverwriteWarning", resourceCulture);

        internal static string ReadOnly => ResourceManager.GetString("ReadOnly", resourceCulture);

        internal static string RenameSheet => ResourceManager.GetString("RenameSheet", resourceCulture);

        internal static string Reports => ResourceManager.GetString("Reports", resourceCulture);

        internal static string ResetStudyLibrary => ResourceManager.GetString("ResetStudyLibrary", resourceCulture);

        internal static string RevertWorkspace => ResourceManager.GetString("RevertWorkspace", resourceCulture);

        internal static string RevertingWorkspace => ResourceManager.GetString("RevertingWorkspace", resourceCulture);

        internal static string SignalSheets => ResourceManager.GetString("SignalSheets", resourceCulture);

        internal static string Thirtyseconds => ResourceManager.GetString("Thirtyseconds", resourceCulture);

        internal static string TimeSearch => ResourceManager.GetString("TimeSearch", resourceCulture);

        internal static string ToJumpInTime => ResourceManager.GetString("ToJumpInTime", resourceCulture);

        internal static string ToSearchForEpochs => ResourceManager.GetString("ToSearchForEpochs", resourceCulture);

        internal static string Undo => ResourceManager.GetString("Undo", resourceCulture);

        internal static string Untitled => ResourceManager.GetString("Untitled", resourceCulture);

        internal static string ValidLicenseNotFoundLorvitor => ResourceManager.GetString("ValidLicenseNotFoundLorvitor", resourceCulture);

        internal static string WarningCaption => ResourceManager.GetString("WarningCaption", resourceCulture);

        internal static string ReadOnlyMedia => ResourceManager.GetString("ReadOnlyMedia", resourceCulture);

        internal static string RecordingOnReadOnlyMedia => ResourceManager.GetString("RecordingOnReadOnlyMedia", resourceCulture);

        internal static string Redo => ResourceManager.GetString("Redo", resourceCulture);

        internal static string Hz => ResourceManager.GetString("Hz", resourceCulture);

        internal static string StartWithEmptyLayout => ResourceManager.GetString("StartWithEmptyLayout", resourceCulture);

        internal static string NewWorkspaceLayout => ResourceManager.GetString("NewWorkspaceLayout", resourceCulture);

        internal static string RenameWorkspaceLayout => ResourceManager.GetString("RenameWorkspaceLayout", resourceCulture);

        internal static string LayoutName => ResourceManager.GetString("LayoutName", resourceCulture);

        internal static string ChooseFolder => ResourceManager.GetString("ChooseFolder", resourceCulture);

        internal static string VirtualRecordingName => ResourceManager.GetString("VirtualRecordingName", resourceCulture);
    }
}
