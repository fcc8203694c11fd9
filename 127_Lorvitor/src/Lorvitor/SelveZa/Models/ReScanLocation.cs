/*
 * Triggers a rescan of the group registered at a path. When no such group exists, it prints a
 * message and does nothing else.
 */
using Lorvitor.ApplicationModel;
using System.Threading.Tasks;

namespace Lorvitor.SelveZa.Models
{
    public class ReScanLocation : IInteractiveCommand
    {
        string PathToReScan { get; }
        public ReScanLocation(string path)
        {
            PathToReScan = path;
        }

        public Task Run(IRecordingIndexer indexer)
        {
            var group = indexer.LibraryManager.GetGroupByPath(PathToReScan);

            if (group == null)
            {
                System.Console.WriteLine("Group " + PathToReScan + " does not exist");
                return Task.CompletedTask;
            }

            // Run returns an already completed task as soon as this call returns.
            indexer.LibraryManager.ReScanLocation(group);

            return Task.CompletedTask;
        }
    }
}
