/*
 * Prints the error flag that the library manager reports for the group at a path.
 */
using Lorvitor.ApplicationModel;
using System.Threading.Tasks;

namespace Lorvitor.SelveZa.Models
{
    public class GroupIsInError : IInteractiveCommand
    {
        string Path { get; }
        public GroupIsInError(string path)
        {
            Path = path;
        }

        public Task Run(IRecordingIndexer indexer)
        {
            var group = indexer.LibraryManager.GetGroupByPath(Path);

            // The out message is discarded, so only the boolean reaches the console.
            System.Console.WriteLine(indexer.LibraryManager.IsGroupInError(group, out string _));
            return Task.CompletedTask;
        }
    }
}
