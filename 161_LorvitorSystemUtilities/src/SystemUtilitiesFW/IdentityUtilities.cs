using System.Security.Principal;

namespace SystemUtilitiesFW
{
    /// <summary>
    /// Who runs the program. Written from its callers (the namespace SystemUtilitiesFW came with no part) from its callers
    ///: only the member they call, with the same
    /// check that AdminModeCommandLineHandler makes.
    /// </summary>
    public static class IdentityUtilities
    {
        /// <summary>True when the current user is in the Windows Administrators role.</summary>
        public static bool IsAnAdmin() =>
            new WindowsPrincipal(WindowsIdentity.GetCurrent()).IsInRole(WindowsBuiltInRole.Administrator);
    }
}
