/*
 * Holds an index check's outcome: integer–string pairs of folders needing scanning, index entries
 * to remove, counts and an updated scan-result string.
 */
using System;
using System.Collections.Generic;

namespace BraneRix.UI.Core
{
    public class IndexResult
    {
        /// <summary>
        /// Both collections start empty rather than null.
        /// </summary>
        public IndexResult()
        {
            this.FoldersThatRequireScanning = new List<Tuple<int, string>>();

            this.ItemsToRemoveFromIndex = new List<string>();
        }

        public List<Tuple<int, string>> FoldersThatRequireScanning { get; set; }

        public IEnumerable<string> ItemsToRemoveFromIndex { get; set; }

        public int FoldersCheckedCount { get; set; }

        public string UpdatedScanResultString { get; set; }

        public int FoldersThatRequireScanningCount { get; set; }
    }
}
