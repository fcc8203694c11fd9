/*
 * Handles the /admin command-line switch, and only for the first application instance. When the
 * first argument matches in any case, Activate sets the AdminMode setting to whether the current
 * Windows user is in the built-in Administrators role. So /admin from a user who is not an
 * administrator turns admin mode off rather than on.
 */
using System;
using BraneRix.ComponentModel;

namespace BraneRix.Viewer.CommandLineHandlers.AdminModeCommandLineHandler {
    class AdminModeCommandLineHandler : ICommandLineHandler {
        #region ICommandLineHandler Members

        public BraneRix.ComponentModel.CommandlineActivation Activation {
            get { return CommandlineActivation.FirstInstance; }
        }

        /// <summary>
        /// Only the first argument is checked: "/ADMIN x" is accepted, "x /admin" is not.
        /// </summary>
        public bool CanHandle(string[] args) {
            if (args != null && args.Length > 0) {
                if (args[0].ToLower() == "/admin")
                    return true;
            }
            return false;
        }

        public CommandDescription Description {
            get { return new CommandDescription("/admin"); }
        }

        public void Activate(object state, CommandActivationInfo info, params string[] args) {
            if (args != null && args.Length > 0) {
                if (args[0].ToLower() == "/admin"){
                    // check admin rights
                    Constants.Settings.AdminMode = IsUserAdministrator();
                }
            }
        }

        /// <summary>
        /// Determines whether the current user is member of the administrator group
        /// </summary>
        /// <returns></returns>
        private bool IsUserAdministrator() {

            bool isAdmin = false;

            // Any failure while querying the identity or the role leaves the result false, so an
            // error never grants admin mode.
            try {
                System.Security.Principal.WindowsIdentity user = System.Security.Principal.WindowsIdentity.GetCurrent();
                System.Security.Principal.WindowsPrincipal principal =
                      new System.Security.Principal.WindowsPrincipal(user);
                isAdmin = principal.IsInRole(
                         System.Security.Principal.WindowsBuiltInRole.Administrator);
            }
            catch { }

            return isAdmin;
        }

        #endregion
    }
}
