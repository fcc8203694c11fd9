/*
 * Event data listing deleted and created paths, pairs of paths for renames, and the library set
 * the change belongs to.
 */
using Lorvitor.ComponentModel.UI;
using System;
using System.Collections.Generic;

namespace BraneRix.UI.Core.FolderWatcher
{
    public class FolderChangedEventArgs : EventArgs
    {
        public List<string> DeletedFiles { get; set; }
        public List<string> CreatedFiles { get; set; }
        public List<BraneRix.ComponentModel.Pair<string, string>> RenamedFiles { get; set; }
        public LiveFolderLibrarySet Group { get; set; }
    }
}
