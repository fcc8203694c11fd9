/*
 * Recognises a first argument of "/admin" in any case and, before the application starts, records
 * in the shared settings whether the current Windows user holds the built-in Administrator role.
 * Activation always reports success, so a non-admin user gets a false flag and startup carries on.
 */
using System.Security.Principal;
using System.Threading.Tasks;
using Lorvitor.ComponentModel;
using Constants = Lorvitor.ComponentModel.Constants;

namespace Lorvitor.Dalbevik.CommandLineHandlers.AdminModeCommandLineHandler
{
   class AdminModeCommandLineHandler : ICommandLineHandler
   {
      public CommandlineActivation Activation => CommandlineActivation.BeforeApplication;

      public bool CanHandle(string[] args)
      {
         if (args != null && args.Length > 0 && args[0].ToLower() == "/admin")
         {
            return true;
         }

         return false;
      }

      public CommandDescription Description
      {
         get
         {
            return new CommandDescription("/admin");
         }
      }

      public Task<Validation> Activate(object state,
                                       CommandActivationInfo info,
                                       params string[] args)
      {
         if (args != null && args.Length > 0 && args[0].ToLower() == "/admin")
         {
            // The flag comes from the role check, not from the switch alone, so "/admin" given by
            // a non-admin user stores false.
            Constants.Settings.AdminMode = IsUserAdministrator();
         }

         return Task.FromResult(Validation.Success);
      }

      public bool ContinueOnFailedActivation => true;

      /// <summary>
      /// Any exception while reading the Windows identity or its role is swallowed and counts as
      /// not an administrator.
      /// </summary>
      private bool IsUserAdministrator()
      {
         try
         {
            WindowsIdentity identity = WindowsIdentity.GetCurrent();
            WindowsPrincipal principal = new WindowsPrincipal(identity);

            return principal.IsInRole(WindowsBuiltInRole.Administrator);
         }
         catch {
         }
         return false;
      }
   }
}
