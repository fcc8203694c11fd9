/*
 * Pairs the recording indexer with a call that moves recordings to a DataLocation and two boolean
 * prompts, one about moving recordings and one about deleting them from disk.
 */
using Lorvitor.ComponentModel.RecordingLibrary;
using Lorvitor.ComponentModel.UI;
using System.Collections.Generic;

namespace Lorvitor.ApplicationModel {

	public interface IRecordingLibraryUIServices {
		IRecordingIndexer Indexer { get; }
		bool MoveRecordings(List<RecordingEntry> recordings, DataLocation location);
		bool AskUserWhetherToMoveRecordingsToLocation(StudyLibrarySet location);
		bool AskUserIfWantsToDeleteRecordingsFromDisk();
	}
}
