using System.Security.Principal;

namespace SystemUtilitiesFW
{
    /// <summary>
    /// Who runs the program. Written for this build (the namespace SystemUtilitiesFW came with no part) from its callers
    /// (130's /upgrade handler, 127's /txlinkaddrootcert task, 060's installer): only the member they call, with the same
    /// check that 130's AdminModeCommandLineHandler makes.
    /// </summary>
    public static class IdentityUtilities
    {
        /// <summary>True when the current user is in the Windows Administrators role.</summary>
        public static bool IsAnAdmin() =>
            new WindowsPrincipal(WindowsIdentity.GetCurrent()).IsInRole(WindowsBuiltInRole.Administrator);
    }
}
