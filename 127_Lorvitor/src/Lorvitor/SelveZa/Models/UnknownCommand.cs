/*
 * Reports that the given arguments, joined with single spaces, matched no known command; the
 * arguments are kept only for this message.
 */
using Lorvitor.ApplicationModel;
using System.Threading.Tasks;

namespace Lorvitor.SelveZa.Models
{
    public class UnknownCommand : IInteractiveCommand
    {
        string[] Args { get; }
        public UnknownCommand(string[] args)
        {
            Args = args;
        }

        public Task Run(IRecordingIndexer indexer)
        {
            System.Console.WriteLine("Unable to match " + string.Join(" ", Args) + " to any known command");
            return Task.CompletedTask;
        }
    }
}
