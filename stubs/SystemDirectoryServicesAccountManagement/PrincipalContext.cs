// Stand-in (Mono only) for System.DirectoryServices.AccountManagement: the members 130's UserValidator calls. No domain or
// machine account store can be asked here, so a sign-in is never validated: ValidateCredentials always answers false.
using System;

namespace System.DirectoryServices.AccountManagement
{
    public enum ContextType
    {
        Machine,
        Domain,
        ApplicationDirectory
    }

    [Flags]
    public enum ContextOptions
    {
        Negotiate = 1,
        SimpleBind = 2,
        SecureSocketLayer = 4,
        Signing = 8,
        Sealing = 16,
        ServerBind = 32
    }

    public class PrincipalContext : IDisposable
    {
        public PrincipalContext(ContextType contextType, string name)
        {
        }

        public bool ValidateCredentials(string userName, string password, ContextOptions options) => false;

        public void Dispose()
        {
        }
    }
}
