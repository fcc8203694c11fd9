using System.Security.Principal;

namespace SystemUtilitiesFW
{
    /// <summary>
    /// Who runs the program, written from its callers (the /upgrade handler, the /txlinkaddrootcert task, the installer):
    /// only the member they call, with the same check that AdminModeCommandLineHandler makes.
    /// </summary>
    public static class IdentityUtilities
    {
        /// <summary>True when the current user is in the Windows Administrators role.</summary>
        public static bool IsAnAdmin() =>
            new WindowsPrincipal(WindowsIdentity.GetCurrent()).IsInRole(WindowsBuiltInRole.Administrator);
    }
}
