/*
 * A command whose Run returns an already completed task without touching the indexer, for use
 * where a command object is required but no action is.
 */
using Lorvitor.ApplicationModel;
using System.Threading.Tasks;

namespace Lorvitor.SelveZa.Models
{
    public class DoNothing : IInteractiveCommand
    {
        public DoNothing()
        {

        }

        public Task Run(IRecordingIndexer indexer)
        {
            return Task.CompletedTask;
        }
    }
}
