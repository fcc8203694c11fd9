/*
 * Prints the busy state that the library manager reports for the group at a path, or a not-found
 * message when no group matches.
 */
using Lorvitor.ApplicationModel;
using System.Threading.Tasks;

namespace Lorvitor.SelveZa.Models
{
    public class GetGroupStatus : IInteractiveCommand
    {
        string Path { get; }
        public GetGroupStatus(string path)
        {
            Path = path;
        }

        public Task Run(IRecordingIndexer indexer)
        {
            // The lookup here is by path; the busy query afterwards is keyed by the group's ID
            // string.
            var group = indexer.LibraryManager.GetGroupByPath(Path);
            if (group == null)
            {
                System.Console.WriteLine("No group located at " + Path);
                return Task.CompletedTask;
            }

            // An unknown path has been reported above, so group is not null here.
            System.Console.WriteLine(indexer.LibraryManager.GetIsGroupBusy(group.GetIdAsString()));
            return Task.CompletedTask;
        }
    }
}
