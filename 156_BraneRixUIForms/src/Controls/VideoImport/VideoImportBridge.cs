/*
 * Holds the input for the import dialog. It carries the workspace whose recording receives the
 * imported video, and the mutable list of file entries that callers fill through FileEntries. Hash
 * is a settable string that the dialog does not read.
 */
using System.Collections.Generic;
using System.Diagnostics.CodeAnalysis;

using Lorvitor.ApplicationModel;
using Lorvitor.VideoUtilitiesFW;
using VideoFileEntry = BraneRix.DEBUG.VideoFileEntry;

namespace BraneRix.UI.Forms.Controls.VideoImport
{
    public class VideoImportBridge
    {
        [SuppressMessage("Microsoft.Performance", "CA1805:DoNotInitializeUnnecessarily", Justification = "Explicit initialization is better for readability")]
        private List<VideoFileEntry> _entries = new List<VideoFileEntry>();
        public VideoImportBridge(IWorkspace workspace)
        {
            Workspace = workspace;
        }

        public List<VideoFileEntry> FileEntries
        {
            get { return _entries; }
        }

        public IWorkspace Workspace { get; private set; }

        public string Hash { get; set; }
    }
}
