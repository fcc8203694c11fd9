/*
 * Declares an indexer of recording entries grouped into BaseLibrarySet groups. Entries are
 * indexed, updated singly or in batches, removed, and found asynchronously by id, by subject or by
 * filter. Events report single entries, partial indexing and scanning, mass indexing and
 * completion. EndUpdate marks the end of a run of Index and Update calls.
 */
using System;
using System.Collections.Generic;
using System.Threading.Tasks;

namespace Lorvitor.ApplicationModel {

	using Lorvitor.ComponentModel;
	using Lorvitor.ComponentModel.RecordingLibrary;

	public interface IRecordingIndexer {
		event EventHandler IndexingDone;
		event EventHandler IndexerClosing;
		event IndexingEntryHandler IndexingEntry;
		event EventHandler MassIndexingStarted;
		event EventHandler MassIndexingDone;
		event EventHandler<PartialIndexingEventArgs> PartialIndexingDone;
		event EventHandler<PartialIndexingEventArgs> PartialScanningDone;

		/// <summary>
		/// Notifies indexer that at the moment no more recordings will be added or updated
		/// via Index() and Update() calls
		/// </summary>
		void EndUpdate();
		DateTime LastUpdateTime { get; }

		/// <summary>
		/// Index takes an IRecordingInfo, while Update and Remove take an existing RecordingEntry.
		/// </summary>
		void Index(IRecordingInfo entry, BaseLibrarySet group);
		void Update(RecordingEntry entry, BaseLibrarySet group);
		void Update(IEnumerable<RecordingEntry> entries, BaseLibrarySet group);
		void Remove(RecordingEntry entry, BaseLibrarySet group, bool alsoRemovePatientFields = false);
		Task<RecordingEntry> FindEntry(string recordingId);
		void Close();

		ICustomPatientFields CustomFields { get; }
		ILibraryManager LibraryManager { get; }
		int LimitPageSize { get; set; }

		Task<IEnumerable<RecordingEntry>> FindBySubject(string subjectId, string subjectFullName);
		Task<IEnumerable<RecordingEntry>> FindInSetByFilter(Guid id, LibrarySetFilter searchFilter);
		Task<IEnumerable<RecordingEntry>> FindByFilter(LibrarySetFilter searchFilter);
		void ClearGroup(Guid setId);
		IEnumerable<RecordingListEntry> FindSetByRecordingId(string guid, string path);
	}
}
