/*
 * Delegates to the library manager's PrintWatchers, which decides the output format; the command
 * keeps no state.
 */
using Lorvitor.ApplicationModel;
using System.Threading.Tasks;

namespace Lorvitor.SelveZa.Models
{
    public class ListGroups : IInteractiveCommand
    {
        public ListGroups()
        {
        }

        public Task Run(IRecordingIndexer indexer)
        {
            indexer.LibraryManager.PrintWatchers();
            return Task.CompletedTask;
        }
    }
}
