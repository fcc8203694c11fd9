using System;

namespace BraneRix.UI.Core
{
    /// <summary>
    /// What the recording index needs of a folder: its names and when it last changed (UTC).
    /// Written from its callers (RecordingIndexerUtilities, DirectoryProcessor, LibraryManager).
    /// </summary>
    public class BasicFolderInfo
    {
        public string FullName { get; set; }
        public string Name { get; set; }
        public DateTime UtcLastModified { get; set; }
    }
}
