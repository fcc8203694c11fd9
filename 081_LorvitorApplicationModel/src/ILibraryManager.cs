using System;
using System.Collections.Generic;
using Lorvitor.ComponentModel;

namespace Lorvitor.ApplicationModel
{
	/// <summary>
	/// Manages the library's recording groups, watches their folders and tracks scan state and busy
	/// state for each group.
	/// </summary>
	public interface ILibraryManager
	{

		#region The Dynamic Collection of Library Things!

		/// <summary>
		/// A folder group holds recordings by name; a location group is tied to a file system path.
		/// </summary>
		BaseLibrarySet AddFolderGroup(string name);
		BaseLibrarySet AddLocationGroup(string path);
		void RemoveGroup(BaseLibrarySet group);
		/// <summary>
		/// Removes a group by its id instead of the group object.
		/// </summary>
		void RemoveGroup(Guid id);
		void AddCustomGroup(BaseLibrarySet group);
		void UpdateGroup(BaseLibrarySet group);
		void ClearGroup(BaseLibrarySet group);

		/// <summary>
		/// The Main Library 
		///    - This is static - always exists in UI
		///    - It is searchable
		/// </summary>
		BaseLibrarySet MainGroup { get; }
		/// <summary>
		/// The Download Library
		///    - This is static - always exists in UI
		///    - It is NOT searchable
		///    - It is a file system folder
		/// </summary>
		BaseLibrarySet DownloadGroup { get; }
		/// <summary>
		/// Set the download folder to the input path
		/// </summary> 
		void SetDownloadFolder(string location);

		/// <summary>
		/// All the known user defined folders defined by the user
		///   - This includes DownloadGroup
		/// </summary> 
		BaseLibrarySet[] LibraryItemGroups { get; }

		/// <summary>
		/// All the known folders that are NOT DownloadGroup
		/// </summary> 
		BaseLibrarySet[] PossibleGroups { get; }

		/// <summary>
		/// Get the group for a given Guid
		/// </summary> 
		BaseLibrarySet GetRecordingGroup(string guid);


		#endregion

		/// <summary>
		/// Adds Eeg File Watchers for each location group
		/// </summary>
		void StartMonitoringFolders();

		//store a flag for whether recording is open or not
		void SetRecordingIsOpen(bool open, string path);
		/// <summary>
		/// Returns true when the group has an error; message holds its description.
		/// </summary>
		bool IsGroupInError(BaseLibrarySet group, out string message);
		void CheckGroupForNewRecordings(BaseLibrarySet set);
		/// <summary>
		/// Scans the group's location again.
		/// </summary>
		void ReScanLocation(BaseLibrarySet set);
		void UpdateLastScanTime(string groupID, DateTime scanTime);
		/// <summary>
		/// Raised before the library index is deleted, so listeners can release it.
		/// </summary>
		event EventHandler DeletingIndex;
		event EventHandler GroupsChanged;
		event EventHandler GroupStatusChanged;
		void Close();
		void DeleteIndex();
		/// <summary>
		/// Adds references to recordings found at the given paths to the set.
		/// </summary>
		void AddReferenceToRecordingsFromLocations(string[] paths, BaseLibrarySet set);
		void DeleteLastScanTime(string groupId);
		/// <summary>
		/// Folders holding a recording that is open are flagged by SetRecordingIsOpen and can be
		/// told apart from the others here.
		/// </summary>
		bool GetRecordingIsOpen(string fileCreatedFolderToScan);
		void RemoveFromScannedFolders(string groupId, string valueToRemove);
		void AddToScannedFolders(string groupId, string valueToAdd);
		void PrintWatchers();
		bool GetIsGroupBusy(string groupID);
		void SetIsGroupBusy(string groupID, bool isBusy);
		BaseLibrarySet GetGroupByPath(string path);
		void SetGroupBusy(BaseLibrarySet group);
		/// <summary>
		/// Scanned folder names are kept per group so that later scans can tell new folders from
		/// known ones.
		/// </summary>
		HashSet<string> GetGroupScannedFolderNames(string groupId);
		void SetGroupScannedFolderNames(string groupId, IEnumerable<string> folderNames);
		void SetGroupNotBusy(BaseLibrarySet group);
		DateTime GetLastScanTime(string getIdAsString);
		/// <summary>
		/// True while any group is flagged busy through SetIsGroupBusy or SetGroupBusy.
		/// </summary>
		bool AnyGroupIsBusy();
		bool FolderWatcherHasPendingTask();
	}
}
