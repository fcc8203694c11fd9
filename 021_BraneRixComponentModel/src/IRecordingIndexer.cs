#region Namespaces

using System;
using System.Collections.Generic;


#endregion

namespace BraneRix.ComponentModel
{
	/// <summary>
	/// Keeps the database index of the recording library, its groups and the entries in them.
	/// </summary>
	public interface IRecordingIndexer
	{
        #region Events

        /// <summary>
        /// Event fired when deleting the recording index. The application should remove any recording signal that is loaded
        /// </summary>
        event EventHandler DeletingIndex;
        
        /// <summary>
        /// Idexing done
        /// </summary>
        event EventHandler IndexingDone;

        /// <summary>
        /// Pending recordings changed. These are FTP files that have been downloaded but not imported (no signals)
        /// </summary>
        event EventHandler PendingRecordingsChanged;

        /// <summary>
        /// GroupsChanged is raised when groups are added or removed; GroupStatusChanged when the
        /// state of a group changes.
        /// </summary>
        event EventHandler GroupsChanged;
        event EventHandler GroupStatusChanged;
        event EventHandler IndexerClosing;

        /// <summary>
        /// Called when the indexer is about to index an entry (e.g. import a new file in Library or Download for example
        /// 
        /// </summary>
        event IndexingEntryHandler IndexingEntry;

        #endregion

        #region Methods

        /// <summary>
        /// Calls must come in pairs; wrap bulk changes so that listeners are updated only once.
        /// </summary>
        void BeginUpdate();
        void EndUpdate();
        DateTime LastUpdateTime { get; }
        /// <summary>
        /// Indexes a newly read recording into the given group.
        /// </summary>
        void Index(IRecordingInfo entry, BaseLibrarySet group);
        void Update(RecordingEntry entry, BaseLibrarySet group);
        void Update(IEnumerable<RecordingEntry> entries, BaseLibrarySet group);
        /// <summary>
        /// Removes only the index entry; the file on disk is left in place.
        /// </summary>
        void Remove(RecordingEntry entry, BaseLibrarySet group);
        void Remove(string path, BaseLibrarySet group);
        /// <summary>
        /// Check this before Index so the same path is not indexed twice.
        /// </summary>
        bool ContainsPath(string path);

	    /// <summary>
	    /// Reads the recordings at the path without adding them to the index.
	    /// </summary>
	    IScanResult[] Scan(string recordingPath);
        RecordingEntry FindEntry(string recordingID, BaseLibrarySet set);
        /// <summary>
        /// The hash overload avoids string matching in large libraries.
        /// </summary>
        RecordingEntry FindEntry(long recordingHash, BaseLibrarySet set);
        RecordingEntry[] FindEntries(string query);
        /// <summary>
        /// DeletingIndex is raised first so loaded recordings can be released.
        /// </summary>
        void DeleteIndex();
        void Close();

        BaseLibrarySet AddFolderGroup(string name);
        /// <summary>
        /// A shared group is held where other computers using the application can see it.
        /// </summary>
        BaseLibrarySet AddLocationGroup(string path, bool sharedGroup);

        /// <summary>
        /// Remove a group and all the entries
        /// NOTE: Download group cannot be removed
        /// </summary>
        void RemoveGroup( BaseLibrarySet group );
        /// <summary>
        /// The Guid overload works without a loaded group object; the download group still cannot
        /// be removed.
        /// </summary>
        void RemoveGroup(Guid id);
        void AddCustomGroup(BaseLibrarySet group);
        /// <summary>
        /// Possible groups are found but not yet added; they are listed in PossibleGroups.
        /// </summary>
        void AddPossibleGroup(BaseLibrarySet group);
        void UpdateGroup(IDbSerializable set);
        void UpdateListGroup(RecordingEntry entry, BaseLibrarySet group);

        #endregion

        #region Properties

        BaseLibrarySet MainGroup { get; }
		
        /// <summary>
        /// fast access to download group
        /// </summary>
        BaseLibrarySet DownloadGroup { get; }

        /// <summary>
        /// Changing this moves where downloads are watched, together with StartMonitoringFolder.
        /// </summary>
        void SetDownloadFolder(string location);
        string[] Locations { get; }
        string DownloadFolder { get; }

        int TotalCount { get; }
        /// <summary>
        /// Tags used by the indexed entries.
        /// </summary>
        TagEntry[] UsedTags { get; }

        BaseLibrarySet[] LibraryItemGroups { get; }
        BaseLibrarySet[] PossibleGroups { get; }

        BaseLibrarySet GetRecordingGroup(string guid);

        IData DataDB { get; }

        ICustomPatientFields CustomFields { get; }

        /// <summary>
        /// Start monitoring the download folder
        /// </summary>
        void StartMonitoringFolder();

        /// <summary>
        /// True if there are recordings in the group that are opened
        /// </summary>
        bool IsRecordingOpen(string path);

        /// <summary>
        /// Set a boolean on the database that a certain recording is open and loaded on any instance of BraneRix
        /// </summary>
        void SetRecordingIsOpen(bool open, string path);
 
        /// <summary>
        /// When limiting the computers with Library indexing the Library only retrieves #number of records. User can press next 
        /// to get more
        /// </summary>
        int LimitPageSize { get; set; }

        /// <summary>
        /// Adds paths to the recordings (NOTE: The files are not renamed or moved but the database just get a reference)
        /// </summary>
        bool AddReferenceToRecordingsFromLocations(string[] paths, BaseLibrarySet set, bool recursive);
        /// <summary>
        /// True when the group cannot be reached, for example a missing location.
        /// </summary>
        bool IsGroupInError(BaseLibrarySet group);

        /// <summary>
        /// Looks in the group's location for recordings not yet indexed.
        /// </summary>
        void CheckGroupForNewRecordings( BaseLibrarySet set );

        /// <summary>
        /// Scan times, busy flags and scanned folder names are stored per group ID in the shared
        /// database, so that several instances can work together.
        /// </summary>
        DateTime GetLastScanTime(string groupID);
        void UpdateLastScanTime(string groupID, DateTime scanTime);
        void DeleteLastScanTime(string groupID);

        bool GetIsGroupBusy(string groupID);
        /// <summary>
        /// Set busy before a long scan of the group and clear it afterwards, or other instances
        /// will skip the group.
        /// </summary>
        void SetIsGroupBusy(string groupID, bool isBusy);

        void SetGroupScannedFolderNames(string groupID, string scannedFolderNames);
        void DeleteGroupScannedFolderNames(string groupID);
        string GetGroupScannedFolderNames(string groupID);

        #endregion
    }
}
