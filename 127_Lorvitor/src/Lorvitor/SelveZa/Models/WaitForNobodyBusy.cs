/*
 * Blocks the calling thread with Thread.Sleep, checking every five seconds, until no group is
 * busy; while any group stays busy, Run does not return.
 */
using Lorvitor.ApplicationModel;
using System.Threading;
using System.Threading.Tasks;

namespace Lorvitor.SelveZa.Models
{
    public class WaitForNobodyBusy : IInteractiveCommand
    {
        public WaitForNobodyBusy()
        {

        }

        public Task Run(IRecordingIndexer indexer)
        {
            while (indexer.LibraryManager.AnyGroupIsBusy())
            {
                Thread.Sleep(5000);
            }

            return Task.CompletedTask;
        }
    }
}
