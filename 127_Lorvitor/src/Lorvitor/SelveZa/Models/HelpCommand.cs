/*
 * Prints a header and then one "name: description" line for each entry in the dictionary given to
 * the constructor, in the dictionary's enumeration order.
 */
using Lorvitor.ApplicationModel;
using System.Collections.Generic;
using System.Threading.Tasks;

namespace Lorvitor.SelveZa.Models
{
    public class HelpCommand : IInteractiveCommand
    {
        Dictionary<string, string> CommandHelper { get; }

        public HelpCommand(Dictionary<string, string> commandHelper)
        {
            // The dictionary is kept by reference, so entries its owner adds later also appear
            // when Run is called.
            CommandHelper = commandHelper;
        }

        public Task Run(IRecordingIndexer indexer)
        {
            System.Console.WriteLine("Available commands:");
            foreach (var kvp in CommandHelper)
            {
                System.Console.WriteLine(kvp.Key + ": " + kvp.Value);
            }
            return Task.CompletedTask;
        }
    }
}
