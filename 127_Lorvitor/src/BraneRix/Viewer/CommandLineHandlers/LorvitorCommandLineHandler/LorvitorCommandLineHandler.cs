using System;
using BraneRix.ComponentModel;
using BraneRix.UI.Core;

namespace BraneRix.Viewer.CommandLineHandlers.LorvitorCommandLineHandler
{

    /// <summary>
    /// Registers the "/lorvitor" mode with the host's command-line dispatch.
    /// </summary>
    internal class LorvitorCommandLineHandler : ICommandLineHandler
    {
        #region ICommandLineHandler Members

        public CommandDescription Description
        {
            get
            {
                return new CommandDescription("/lorvitor");
            }
        }

        public CommandlineActivation Activation
        {
            get
            {
                return CommandlineActivation.Internal;
            }
        }

        /// <summary>
        /// Matches only when the first argument is "/lorvitor", in any letter case. The same switch
        /// appearing later in the arguments does not count.
        /// </summary>
        public bool CanHandle(string[] args)
        {
            if(args != null && args.Length > 0 && args[0].ToLower() == "/lorvitor")
            {
                return true;
            }
            return false;
        }

        /// <summary>
        /// The full argument array, including "/lorvitor" itself, goes on to the parser.
        /// </summary>
        public void Activate(object state, CommandActivationInfo info, params string[] args)
        {
            LorvitorCommands.HandleCommandLine(args);
        }

        #endregion
    }
}
