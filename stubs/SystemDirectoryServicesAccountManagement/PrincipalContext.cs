// Stand-in (Mono only) for System.DirectoryServices.AccountManagement: the members UserValidator calls. No domain or
// machine account store can be asked here (a sign-in service, not rebuilt): ValidateCredentials accepts only the one user and
// password that the environment variables DALBEVIK_SIGNIN_USER and DALBEVIK_SIGNIN_PASSWORD name, in any context, and
// refuses every other sign-in (all of them when the variables are not set).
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

        public bool ValidateCredentials(string userName, string password, ContextOptions options)
        {
            string user = Environment.GetEnvironmentVariable("DALBEVIK_SIGNIN_USER");
            string pass = Environment.GetEnvironmentVariable("DALBEVIK_SIGNIN_PASSWORD");
            return !string.IsNullOrEmpty(user) && !string.IsNullOrEmpty(pass)
                && string.Equals(userName, user, StringComparison.OrdinalIgnoreCase) && password == pass;
        }

        public void Dispose()
        {
        }
    }
}
