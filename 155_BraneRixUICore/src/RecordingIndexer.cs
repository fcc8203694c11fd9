namespace BraneRix.UI.Core
{
    /// <summary>
    /// The recording library's indexer. Written for this build with only the members the built callers use
    /// so far: the process-wide flags. ConsoleMode is set by the command-line indexing task (127's
    /// LorvitorRecordingIndexerTask): no dialogs are shown and progress goes to the console
    /// (LibraryManager, LiveFolderLibrarySet). IsScanning is set by LibraryManager while it processes a folder.
    /// The instance side (IRecordingIndexer over the index repository and LibraryManager, which Application
    /// creates) is not written yet.
    /// </summary>
    public class RecordingIndexer
    {
        public static bool ConsoleMode { get; set; }

        public static bool IsScanning { get; set; }
    }
}
