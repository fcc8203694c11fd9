using Lorvitor.ComponentModel;
using System.Threading.Tasks;

namespace Lorvitor.SelveZa.CommandLineHandlers.LorvitorCommandLineHandler
{
    /// <summary>
    /// Handles argument lists whose first item is /lorvitor (any case) and passes the whole list on
    /// to LorvitorConsoleCommands.
    /// </summary>
    class LorvitorCommandLineHandler : ICommandLineHandler
    {
        public CommandDescription Description
        {
            get { return new CommandDescription("/lorvitor"); }
        }

        public CommandlineActivation Activation
        {
            // the handler builds its own application and ends the run (a console run)
            get { return CommandlineActivation.Immediate; }
        }

        public bool CanHandle(string[] args)
        {
            // Null or empty argument lists are rejected before args[0] is read.
            if (args == null || args.Length == 0 || args[0].ToLower() != "/lorvitor")
            {
                return false;
            }

            return true;
        }

        public async Task<Validation> Activate(object state, CommandActivationInfo info, params string[] args)
        {
            return await LorvitorConsoleCommands.HandleCommandLine(args);
        }

        public bool ContinueOnFailedActivation => true;
    }
}
