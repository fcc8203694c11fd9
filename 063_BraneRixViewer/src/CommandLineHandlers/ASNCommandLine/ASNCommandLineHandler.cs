/*
 * Claims the "/asn" switch for the command-line dispatcher, at Application activation level.
 */
namespace BraneRix.Viewer.CommandLineHandlers.ASNCommandLine
{
    using System;

    using BraneRix.ComponentModel;
    using BraneRix.Viewer.ASNCommandLine;

    class ASNCommandLineHandler:ICommandLineHandler
    {
        #region ICommandLineHandler Members

        public CommandDescription Description { get { return new CommandDescription("/asn"); } }
        public CommandlineActivation Activation { get { return CommandlineActivation.Application; } }

        public bool CanHandle(string[] args)
        {
            // Only the first argument is checked, ignoring case. "/ASN C:\rec out.edf" matches,
            // but "/asn" in any later position does not.
            if (args != null && args.Length > 0 && args[0].ToLower() == "/asn")
                return true;
            return false;


        }

        public void Activate(object state, CommandActivationInfo info,params string[] args)
        {
            
        }
        #endregion
    }
}
