/*
 * Claims "/lw" or "/lwc" as the first argument, ignoring case, at Application activation level.
 */
using System;

using BraneRix.ComponentModel;

namespace BraneRix.Viewer.CommandLineHandlers.LWCommandLine
{
    class LWCommandLineHandler : ICommandLineHandler
    {
        #region ICommandLineHandler Members

        public CommandlineActivation Activation { get { return CommandlineActivation.Application; } }

        public CommandDescription Description { get { return new CommandDescription("/lw"); } }

        public bool CanHandle(string[] args)
        {
            if (args != null && args.Length > 0)
            {
                // "/lwc" is accepted here even though the description advertises only "/lw".
                if (args[0].ToLower() == "/lw" || args[0].ToLower() == "/lwc")
                    return true;
            }
            return false;
        }
        public void Activate(object state, CommandActivationInfo info,params string[] args)
        {
         
        }
        #endregion
    }
}
