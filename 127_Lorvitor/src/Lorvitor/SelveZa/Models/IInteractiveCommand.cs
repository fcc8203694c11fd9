/*
 * Contract for a command that runs asynchronously against a recording indexer.
 */
using Lorvitor.ApplicationModel;
using System.Threading.Tasks;
using Lorvitor.CommonStrings;

namespace Lorvitor.SelveZa.Models
{
    public interface IInteractiveCommand
    {
        Task Run(IRecordingIndexer indexer);
    }
}
