/*
 * Removes the group registered at a path from the library manager, finishing synchronously.
 */
using Lorvitor.ApplicationModel;
using Lorvitor.SystemUtilities.Extensions;
using System.Threading.Tasks;

namespace Lorvitor.SelveZa.Models
{
    public class ClearGroup : IInteractiveCommand
    {
        string Path { get; }
        public ClearGroup(string path)
        {
            Path = path;
        }

        public Task Run(IRecordingIndexer indexer)
        {
            var group = indexer.LibraryManager.GetGroupByPath(Path);

            // An unknown path is a silent no-op: nothing is printed and nothing is removed.
            if (group == null)
            {
                return Task.CompletedTask;
            }

            indexer.LibraryManager.RemoveGroup(group);
            return Task.CompletedTask;
        }
    }
}
