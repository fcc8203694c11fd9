/*
 * Registers a folder path as a new location group and starts folder monitoring; if a group already
 * exists at that path, it does nothing.
 */
using Lorvitor.ApplicationModel;
using System.Threading.Tasks;

namespace Lorvitor.SelveZa.Models
{
    public class AddLocationAndScan : IInteractiveCommand
    {
        string PathToAdd { get; }
        public AddLocationAndScan(string pathToAdd)
        {
            PathToAdd = pathToAdd;
        }

        public Task Run(IRecordingIndexer indexer)
        {
            // Checking first means repeating the command never adds a second group for the same
            // path.
            if (indexer.LibraryManager.GetGroupByPath(PathToAdd) != null)
            {
                return Task.CompletedTask;
            }

            indexer.LibraryManager.AddLocationGroup(PathToAdd);
            indexer.LibraryManager.StartMonitoringFolders();

            return Task.CompletedTask;
        }
    }
}
