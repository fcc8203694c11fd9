namespace BraneRix.Viewer.CommandLineHandlers.GDTCommandLineHandler
{
    using BraneRix.ComponentModel;

    class GDTCommandLineHandler : ICommandLineHandler
    {
        #region ICommandLineHandler Members

        public CommandlineActivation Activation { get { return CommandlineActivation.DependentInstance; } }

        public bool CanHandle(string[] args)
        {
            // The switch is accepted only as the first argument, in any case.
            if (args != null && args.Length > 0 && args[0].ToLower() == "/gdt")
                return true;
            return false;
        }

        public CommandDescription Description { get { return new CommandDescription("/gdt"); } }

        public void Activate(object state, CommandActivationInfo info,params string[] args)
        {
            if (state == null)
                return;

            IApplication app = state as IApplication;
            if (app == null)
                return;
            // The setting is always written, so a value from an earlier session never carries
            // over.
            if (args != null && args.Length > 0 && args[0].ToLower() == "/gdt")
            {//gdt command line argument found, give it priority
                app.Settings.SetBoolValue("GDT.Switch", true);
            }
            else
            {//if gdt command line argument not found, do NOT try to read from getting any data from persistent setting
                app.Settings.SetBoolValue("GDT.Switch", false);
            }
        }
        #endregion
    }
}
