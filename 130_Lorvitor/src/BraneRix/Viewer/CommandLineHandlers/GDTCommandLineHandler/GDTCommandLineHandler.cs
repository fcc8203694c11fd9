/*
 * Maps the /gdt switch to the boolean application setting "GDT.Switch", for the first instance as
 * well as later activations.
 */
using System;
using BraneRix.ComponentModel;

namespace BraneRix.Viewer.CommandLineHandlers.GDTCommandLineHandler {
    class GDTCommandLineHandler : ICommandLineHandler {
        #region ICommandLineHandler Members

        public BraneRix.ComponentModel.CommandlineActivation Activation {
            get { return CommandlineActivation.Any; }
        }

        public bool CanHandle(string[] args) {
            if (args != null && args.Length > 0) {
                if (args[0].ToLower() == "/gdt")
                    return true;
            }
            return false;
        }

        public CommandDescription Description {
            get { return new CommandDescription("/gdt"); }
        }

        public void Activate(object state, CommandActivationInfo info, params string[] args) {
            if (state == null)
                return;
            IApplication app = state as IApplication;
            if (app == null)
                return;
            // The setting is written each time Activate runs with an IApplication state: true when
            // the first argument is /gdt in any case, otherwise false. A null or non-IApplication
            // state changes nothing.
            if (args != null && args.Length > 0 && args[0].ToLower() == "/gdt") {
                app.Settings.SetBoolValue("GDT.Switch", true);
            }
            else {
                app.Settings.SetBoolValue("GDT.Switch", false);
            }
        }

        #endregion
    }
}
