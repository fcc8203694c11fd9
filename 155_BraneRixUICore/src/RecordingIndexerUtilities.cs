using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;

namespace BraneRix.UI.Core
{
    public static class RecordingIndexerUtilities
    {
        /// <summary>
        /// Determines the index of recordings based on what recordings exist and what the last scan time of these 
        /// folders where. If a folder has been modified since the last scan time or has not been scanned before,
        /// then it is marked as requiring a scan.
        /// </summary>
        /// <param name="folders">The list of all folders currently existing in the recording folder and their
        /// corresponding last modified time</param>
        /// <param name="lastScanTime">The last time the index was scanned</param>
        /// <param name="alreadyScannedFolders">The list of folders that have already been scanned before for indexing</param>
        /// <returns>The recording indices to track and what was scanned in this pass</returns>
        public static IndexResult DetermineIndex(IEnumerable<BasicFolderInfo> folders, DateTime lastScanTime,
                                                 HashSet<string> alreadyScannedFolders)
        {
            var indexResult = new IndexResult();
            var latestScanResults = new List<string>();
            var folderInfoLists = folders as BasicFolderInfo[] ?? folders.ToArray();
            
            var foldersToScan = 0;
            foreach (var folder in folderInfoLists)
            {
                latestScanResults.Add(folder.Name);
                // A folder needs scanning if it changed after the last scan or its name is not in
                // the previous list; this compares UtcLastModified with lastScanTime, so both
                // should be UTC.
                if (folder.UtcLastModified > lastScanTime || !alreadyScannedFolders.Contains(folder.Name))
                {
                    // The tuple number counts only folders chosen for scanning, starting at 1, not
                    // the position among all folders.
                    indexResult.FoldersThatRequireScanning.Add(new Tuple<int, string>(++foldersToScan, folder.FullName));
                }
            }

            // Except is deferred, so it is evaluated when ItemsToRemoveFromIndex is enumerated and
            // reflects alreadyScannedFolders as it is then.
            var itemsToRemove = alreadyScannedFolders.Except(latestScanResults);

            indexResult.ItemsToRemoveFromIndex = itemsToRemove;
            indexResult.FoldersCheckedCount = folderInfoLists.Length;
            indexResult.FoldersThatRequireScanningCount = indexResult.FoldersThatRequireScanning.Count;
            // Names are matched, not full paths, so two folders with the same name under different
            // roots count as one, and a name containing ';' splits when read back.
            indexResult.UpdatedScanResultString = string.Join(";", latestScanResults.ToArray());

            return indexResult;
        }

        public static List<BasicFolderInfo> ParseDirectory(DirectoryInfo info)
        {
            return info.EnumerateDirectories()
                .Where(folder => folder.Exists)
                .Select(folder => new BasicFolderInfo
                                  {
                                          FullName = folder.FullName,
                                          Name = folder.Name,
                                          UtcLastModified = folder.LastWriteTimeUtc
                                  })
                .ToList();
        }

        /// <summary>
        /// Takes the newest write time of the directory or anything below it; a file edited deep
        /// inside does not always change the parent's own time, so the whole tree is walked. An
        /// empty directory returns its own time.
        /// </summary>
        public static DateTime GetLatestModifiedTimeOfDirectory(DirectoryInfo info)
        {
            var time = info.LastWriteTimeUtc;

            foreach (var fileSystemInfo in info.EnumerateFileSystemInfos("*", SearchOption.AllDirectories))
            {
                if (fileSystemInfo.LastWriteTimeUtc > time)
                {
                    time = fileSystemInfo.LastWriteTimeUtc;
                }
            }

            return time;
        }

        /// <summary>
        /// Given a set of directories, parse each directory and get folder info for each directory and all the
        /// subdirectories it contains.
        /// </summary>
        /// <param name="directories">
        /// The root directories that we will be parsing for auto indexing.
        /// </param>
        /// <returns>A collection of folder info representing the current state of the directories</returns>
        public static List<BasicFolderInfo> ParseDirectories(List<DirectoryInfo> directories)
        {
            var retVal = new List<BasicFolderInfo>();
            foreach (var badDirectory in directories)
            {
                retVal.AddRange(ParseDirectoryAndSubDirectories(badDirectory));
            }

            return retVal;
        }

        /// <summary>
        /// Dives into the underlying subfolders of a given directory and returns folder info for the directory
        /// itself followed by all of its existing subdirectories at every level of the tree.
        /// </summary>
        /// <param name="info">The parent directory</param>
        /// <returns>An enumerable collection of the directory and its descendant subdirectories</returns>
        private static IEnumerable<BasicFolderInfo> ParseDirectoryAndSubDirectories(DirectoryInfo info)
        {
            // The directory itself comes first, then its descendants depth-first, so every level
            // of the tree is included, unlike ParseDirectory which lists only immediate children.
            var retVal = new List<BasicFolderInfo>
                         {
                                 new BasicFolderInfo
                                 {
                                         FullName = info.FullName,
                                         Name = info.Name,
                                         UtcLastModified = info.LastWriteTimeUtc
                                 }
                         };
            
            foreach (var subDir in info.EnumerateDirectories())
            {
                // Checked because a subdirectory can vanish between enumeration and this point.
                if (subDir.Exists)
                {
                    retVal.AddRange(ParseDirectoryAndSubDirectories(subDir));
                }
            }

            return retVal;
        }
    }
}
