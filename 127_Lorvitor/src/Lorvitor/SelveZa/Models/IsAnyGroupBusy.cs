/*
 * Prints True or False, according to whether the library manager reports any group as busy.
 */
using Lorvitor.ApplicationModel;
using System.Threading.Tasks;

namespace Lorvitor.SelveZa.Models
{
    public class IsAnyGroupBusy : IInteractiveCommand
    {
        public IsAnyGroupBusy()
        {

        }

        public Task Run(IRecordingIndexer indexer)
        {
            System.Console.WriteLine(indexer.LibraryManager.AnyGroupIsBusy());
            return Task.CompletedTask;
        }
    }
}
