using System;
using System.Collections.Generic;
using BraneRix.ComponentModel;

namespace BraneRix.DEBUG.Controls
{
    /// <summary>
    /// Carries the workspace (old model) and the chosen files from the import wizard's pages to the
    /// progress dialog. The older copy in
    /// Controls/VideoFileEntry.cs (left out) holds the older VideoFileEntry shape; the pages fill
    /// BraneRix.DEBUG.VideoFileEntry.
    /// </summary>
    public class VideoImportBridge
    {
        private readonly List<VideoFileEntry> _entries = new List<VideoFileEntry>();

        public VideoImportBridge(IWorkspace workspace)
        {
            Workspace = workspace;
        }

        public List<VideoFileEntry> FileEntries { get { return _entries; } }

        public IWorkspace Workspace { get; private set; }

        /// <summary>
        /// Compared by the timestamp page against its last seen value to tell a new file selection
        /// from a reorder.
        /// </summary>
        public String Hash { get; set; }
    }
}
