/*
 * Blocks the calling thread, polling every five seconds, until the library manager reports no
 * pending folder-watcher task, then returns an already completed task.
 */
using System.Threading;
using System.Threading.Tasks;
using Lorvitor.ApplicationModel;

namespace Lorvitor.SelveZa.Models
{
    public class WaitForNoFolderProcessingTask : IInteractiveCommand
    {
        public WaitForNoFolderProcessingTask()
        {
        }

        public Task Run(IRecordingIndexer indexer)
        {
            while (indexer.LibraryManager.FolderWatcherHasPendingTask())
            {
                Thread.Sleep(5000);
            }

            return Task.CompletedTask;
        }
    }
}
