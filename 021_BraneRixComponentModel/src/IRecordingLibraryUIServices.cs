/*
 * Gives library UI code the indexer, moves recordings to a data location, and asks the user two
 * yes-or-no questions.
 */
#region Namespaces

using System.Collections.Generic;


#endregion

namespace BraneRix.ComponentModel
{
    public interface IRecordingLibraryUIServices
    {
        IRecordingIndexer Indexer { get; }
        bool MoveRecordings(List<RecordingEntry> recordings, DataLocation location);
        bool AskUserWeatherToMoveRecordingsToLocation(StudyLibrarySet location);
        bool AskUserIfWantsToDeleteRecordingsFromDisk();
    }
}
