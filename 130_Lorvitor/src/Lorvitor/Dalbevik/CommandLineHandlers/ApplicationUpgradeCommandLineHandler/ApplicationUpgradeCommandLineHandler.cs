/*
 * Handles "/upgrade", optionally followed by "/q" to suppress message boxes, by running the
 * application upgrade immediately. Only a user the identity check counts as an admin gets an
 * upgrade; anyone else only produces a log warning. A successful upgrade is followed by the
 * language-pack warning and clean-up. A failed or throwing one leads to InstallIncomingFiles(true)
 * and an error dialog unless quiet. Activate reports success whatever the outcome.
 */
using System.Threading.Tasks;
using log4net;
using Lorvitor.ComponentModel;
using Lorvitor.Upgrader.Resources;
using SystemUtilitiesFW;
using System;
using System.Windows.Forms;

namespace Lorvitor.Dalbevik.CommandLineHandlers.ApplicationUpgradeCommandLineHandler
{
   public class ApplicationUpgradeCommandLineHandler : ICommandLineHandler
   {
      public CommandDescription Description => new CommandDescription("/upgrade");

      public CommandlineActivation Activation => CommandlineActivation.Immediate;

      public Task<Validation> Activate(object state,
                                       CommandActivationInfo info,
                                       params string[] args)
      {
         var quiet = false;

         // Only the second argument is checked, so "/upgrade /Q" is quiet but "/upgrade x /q" is
         // not.
         if (args.Length > 1 && args[1].ToLower() == "/q")
         {
            quiet = true;
         }

         PerformNecessaryUpgrades(quiet);
         return Task.FromResult(Validation.Success);
      }

      public bool ContinueOnFailedActivation => true;

      public bool CanHandle(string[] args)
      {
         if (args != null && args.Length > 0 && args[0].ToLower() == "/upgrade")
         {
            return true;
         }

         return false;
      }

      private static readonly ILog _logger = LogManager.GetLogger("Dalbevik");

      static bool PerformNecessaryUpgrades(bool isSilent)
      {
         _logger.Info("Checking for database and/or report upgrades");

         var result = true;
         var needUpgrade = false;

         if (IdentityUtilities.IsAnAdmin())
         {
            var manager = new ApplicationUpgradeManager(isSilent);

            try
            {
               // needUpgrade is set before the call and again in the catch, so in the admin branch
               // it is true on both paths and the outcome branch below always runs.
               needUpgrade = true;
               result = manager.Upgrade();
            }
            catch (Exception e)
            {
               _logger.Error("Error occurred during upgrade attempt", e);
               result = false;
               needUpgrade = true;
            }
            if (needUpgrade)
            {
               if (result)
               {
                  manager.WarnAboutLanguagePack();
                  manager.CleanUp();
               }
               else
               {
                  var errorMessage = Strings.CouldNotUpdate;

                  try
                  {
                     // If this rollback call throws as well, the dialog text changes to the
                     // could-not-update-or-roll-back message.
                     manager.InstallIncomingFiles(true);
                  }
                  catch (Exception e)
                  {
                     _logger.Error("Error encountered during upgrade rollback", e);
                     errorMessage = Strings.CouldNotUpdateOrRollBack;
                  }

                  if (!isSilent)
                  {
                     MessageBox.Show(errorMessage, Strings.CouldNotUpdateError,
                        MessageBoxButtons.OK, MessageBoxIcon.Exclamation);
                  }
               }
            }
         }
         else
         {
            _logger.Warn("Attempt made to upgrade application without admin privileges");
         }

         return needUpgrade;
      }
   }
}
