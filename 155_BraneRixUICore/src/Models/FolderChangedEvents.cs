/*
 * Message types passed through the folder change queue. Each implements IFolderChangeResult and
 * holds a library set in Group plus a payload, such as a folder path, old and new paths, a
 * recording entry or a scan summary. A consumer tells the kinds apart by type. The ToString
 * overrides, where present, give short text for logging.
 */
using Lorvitor.ApplicationModel;
using Lorvitor.ComponentModel;
using Lorvitor.ComponentModel.RecordingLibrary;
using System;
using System.Collections.Generic;

namespace BraneRix.UI.Core.Models
{
    /// <summary>
    /// FolderWatcherProcessor queues this when a folder whose task kept the WriteTimeChanged type
    /// settles; FolderToScan is the folder, not a file.
    /// </summary>
    public class EventWriteTimeChanged : IFolderChangeResult
    {
        public string FolderToScan { get; set; }
        public BaseLibrarySet Group { get; set; }

        public EventWriteTimeChanged(BaseLibrarySet group, string folderToScan)
        {
            Group = group;
            FolderToScan = folderToScan;
        }

        public override string ToString()
        {
            return "FolderOrFileToScan " + FolderToScan;
        }
    }

    /// <summary>
    /// Shaped like EventWriteTimeChanged and told apart only by type. FolderWatcherProcessor queues
    /// it for folders first enqueued as Created or hit by a deletion, with FolderToScan naming the
    /// folder.
    /// </summary>
    public class FileCreated : IFolderChangeResult
    {
        public string FolderToScan { get; set; }
        public BaseLibrarySet Group { get; set; }

        public FileCreated(BaseLibrarySet group, string folderToScan)
        {
            Group = group;
            FolderToScan = folderToScan;
        }

        public override string ToString()
        {
            return "FolderOrFileToScan " + FolderToScan;
        }
    }

    /// <summary>
    /// Carries a single file path, unlike the folder-based creation and write-time messages.
    /// </summary>
    public class FileDeleted : IFolderChangeResult
    {
        public FileDeleted(string filePath, BaseLibrarySet liveGroup)
        {
            FilePath = filePath;
            Group = liveGroup;
        }

        public BaseLibrarySet Group { get; set; }
        public string FilePath { get; set; }

        public override string ToString()
        {
            return "FilePathToDelete " + FilePath;
        }
    }

    public class FileRenamed : IFolderChangeResult
    {
        public BaseLibrarySet Group { get; set; }
        public string OldPath { get; set; }
        public string NewPath { get; set; }

        /// <summary>
        /// Takes a LiveFolderLibrarySet but stores it in the BaseLibrarySet property, as
        /// FileRenamedByDalbevik does below.
        /// </summary>
        public FileRenamed(LiveFolderLibrarySet group, string oldPath, string newPath)
        {
            Group = group;
            OldPath = oldPath;
            NewPath = newPath;
        }

        public override string ToString()
        {
            return "OldPath " + OldPath + " - NewPath " + NewPath;
        }
    }

    public class FileRenamedByDalbevik : IFolderChangeResult
    {
        public BaseLibrarySet Group { get; set; }
        public string Path { get; set; }

        public FileRenamedByDalbevik(LiveFolderLibrarySet group, string path)
        {
            Group = group;
            Path = path;
        }

        public override string ToString()
        {
            return "PathRenamedTo " + Path;
        }
    }

    /// <summary>
    /// The constructor sets only GroupGuid; Group stays null unless it is assigned afterwards.
    /// </summary>
    public class GroupClear : IFolderChangeResult
    {
        public GroupClear(Guid id)
        {
            GroupGuid = id;
        }

        public BaseLibrarySet Group { get; set; }

        public Guid GroupGuid { get; set; }
    }

    /// <summary>
    /// Summary of a scan under BasePath. The constructor starts all three lists empty.
    /// FoldersCheckedCount starts at 0 and UpdatedScanResultString at null until the scanner fills
    /// them in.
    /// </summary>
    public class MassDirectoryProcessingResult : IFolderChangeResult
    {
        public MassDirectoryProcessingResult(BaseLibrarySet group, string basePath)
        {
            BasePath = basePath;
            FoldersThatRequireScanningAndIndexing = new List<string>();
            StringsThatExistInPreviousScanButHaveBeenRemoved = new List<string>();
            Group = group;
            FoldersExplored = new List<string>();
        }
        public BaseLibrarySet Group { get; set; }
        public List<string> FoldersThatRequireScanningAndIndexing { get; set; }
        public List<string> StringsThatExistInPreviousScanButHaveBeenRemoved { get; set; }
        public int FoldersCheckedCount { get; set; }
        public string UpdatedScanResultString { get; set; }
        public string BasePath { get; set; }
        public List<string> FoldersExplored { get; set; }
        /// <summary>
        /// Reads Group.ID, so Group must be set. Example: with 12 folders checked and 3 to index,
        /// the text is the group id followed by ;FoldersScanned:12;FolderToScanAndIndex:3;.
        /// </summary>
        public override string ToString()
        {
            return string.Format("{0};FoldersScanned:{1};FolderToScanAndIndex:{2};", Group.ID.ToString(), FoldersCheckedCount, FoldersThatRequireScanningAndIndexing.Count);
        }
    }
    public class ReferenceAddedResult : IFolderChangeResult
    {
        /// <summary>
        /// Keeps the caller's list instance rather than copying it, so later changes to that list
        /// show through here.
        /// </summary>
        public ReferenceAddedResult(BaseLibrarySet set, List<string> foldersThatRequireScanningAndIndexing)
        {
            Group = set;
            FoldersThatRequireScanningAndIndexing = foldersThatRequireScanningAndIndexing;
        }
        public BaseLibrarySet Group { get; set; }
        public List<string> FoldersThatRequireScanningAndIndexing { get; set; }
    }

    /// <summary>
    /// Identifies its target by recording info rather than by path.
    /// </summary>
    public class ReIndexingRequired : IFolderChangeResult
    {
        public BaseLibrarySet Group { get; set; }
        public IRecordingInfo Info { get; set; }

        public ReIndexingRequired(IRecordingInfo info, BaseLibrarySet group)
        {
            Group = group;
            Info = info;
        }
    }

    /// <summary>
    /// Carries only the library set; the whole set is the target.
    /// </summary>
    public class RemoveAllRecordingInLibrary : IFolderChangeResult
    {
        public RemoveAllRecordingInLibrary(BaseLibrarySet set)
        {
            Group = set;
        }

        public BaseLibrarySet Group { get; set; }
    }

    public class RemoveEntry : IFolderChangeResult
    {
        public BaseLibrarySet Group { get; set; }
        public bool RremovePatientFields { get; set; }
        public RecordingEntry Entry { get; set; }

        public RemoveEntry(BaseLibrarySet group, RecordingEntry entry, bool removePatientFields)
        {
            Group = group;
            Entry = entry;
            RremovePatientFields = removePatientFields;
        }

        /// <summary>
        /// A null Entry yields the prefix with nothing after it, instead of throwing.
        /// </summary>
        public override string ToString()
        {
            return "FolderOrFileToRemove " + Entry?.Path;
        }
    }

    public class UpdateEntry : IFolderChangeResult
    {
        public BaseLibrarySet Group { get; set; }
        public RecordingEntry Entry { get; set; }

        public UpdateEntry(BaseLibrarySet group, RecordingEntry entry)
        {
            Group = group;
            Entry = entry;
        }
    }
}
