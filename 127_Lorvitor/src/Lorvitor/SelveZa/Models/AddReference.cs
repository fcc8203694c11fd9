/*
 * Looks up the group at a path and asks the library manager to add references from that group's
 * locations to the listed recording paths. The work finishes synchronously, and Run returns an
 * already completed task.
 */
using Lorvitor.ApplicationModel;
using System.Threading.Tasks;

namespace Lorvitor.SelveZa.Models
{
    public class AddReference : IInteractiveCommand
    {
        string Path { get; }
        string[] RecordingsToAdd { get; }
        public AddReference(string path, string[] recPathToAdd)
        {
            Path = path;
            RecordingsToAdd = recPathToAdd;
        }

        public Task Run(IRecordingIndexer indexer)
        {
            var group = indexer.LibraryManager.GetGroupByPath(Path);

            indexer.LibraryManager.AddReferenceToRecordingsFromLocations(RecordingsToAdd, group);

            return Task.CompletedTask;
        }
    }
}
