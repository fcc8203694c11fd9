/*
 * Compares a library folder's current subfolders with the state of the previous scan. It reports
 * which subfolders need scanning and which have disappeared. The result also carries the count
 * checked, the list of current names and a semicolon-joined string of those names to store as the
 * next scan's state.
 */
using System;
using System.Collections.Concurrent;
using System.Collections.Generic;

using System.IO;
using System.Linq;
using System.Xml.Serialization;
using BraneRix.UI.Core.Models;
using log4net;
using Lorvitor.ApplicationModel;
using Lorvitor.ComponentModel;

using Lorvitor.SystemUtilities;

using BraneRix.UI.Core;


namespace BraneRix.UI.Core.DirectoryProcessors {
    /// <summary>
    /// This class is used to determine difference between a folder and its previously scanned state
    /// </summary>
    public static class DirectoryProcessor {
        public static MassDirectoryProcessingResult DetermineChanges(LiveFolderLibrarySet group, List<BasicFolderInfo> folders, DateTime lastScanTime, HashSet<string> scannedFoldersHashSet) {
            var massDirectoryProcessingResult = new MassDirectoryProcessingResult(group, group.Path);

            var foldersCur = new List<string> ();
            var foldersToScan = new List<string>();

            foreach (var folder in folders) {

                foldersCur.Add(folder.Name);
                // A folder is queued if its UTC modified time is later than lastScanTime, or if
                // its name is new, whatever its time. A known folder with an unchanged time is not
                // queued.
                if (folder.UtcLastModified > lastScanTime || !scannedFoldersHashSet.Contains(folder.Name)) {
                    massDirectoryProcessingResult.FoldersThatRequireScanningAndIndexing.Add(folder.FullName);
                }
            }

            // This is a set difference by name. For example, previous {A, B} and current {B, C}
            // gives [A].
            List<string> folderChanges = scannedFoldersHashSet.Except(foldersCur).ToList();
            massDirectoryProcessingResult.StringsThatExistInPreviousScanButHaveBeenRemoved = folderChanges;
            massDirectoryProcessingResult.FoldersCheckedCount = folders.Count;
            // An empty folder list produces an empty string here.
            massDirectoryProcessingResult.UpdatedScanResultString = string.Join(";", foldersCur.ToArray());

            massDirectoryProcessingResult.FoldersExplored = foldersCur;
            return massDirectoryProcessingResult;
        }
    }
}
