/*
 * Handles "/gdt" once the application exists by storing the boolean setting "GDT.Switch" in the
 * application's settings. Activate writes true when the first argument is "/gdt" in any case and
 * false otherwise. It writes nothing when the state is null or not an application, and it always
 * returns success.
 */
using System;
using System.Threading.Tasks;
using Lorvitor.ComponentModel;
using Lorvitor.ApplicationModel;

namespace Lorvitor.Dalbevik.CommandLineHandlers.GDTCommandLineHandler
{
   class GDTCommandLineHandler : ICommandLineHandler
   {
      public CommandlineActivation Activation => CommandlineActivation.Application;

      public bool CanHandle(string[] args)
      {
         if (args != null && args.Length > 0 && args[0].ToLower() == "/gdt")
         {
            return true;
         }

         return false;
      }

      public Task<Validation> Activate(object state,
                                       CommandActivationInfo info,
                                       params string[] args)
      {
         if (state == null)
         {
            return Task.FromResult(Validation.Success);
         }

         var app = state as IApplication;

         if (app == null)
         {
            return Task.FromResult(Validation.Success);
         }

         // This test repeats CanHandle, so a call with any other arguments clears the setting.
         if (args != null && args.Length > 0 && args[0].ToLower() == "/gdt")
         {
            app.Settings.SetBoolValue("GDT.Switch", true);
         }
         else
         {
            app.Settings.SetBoolValue("GDT.Switch", false);
         }
         return Task.FromResult(Validation.Success);
      }

      public bool ContinueOnFailedActivation => true;

      public CommandDescription Description
      {
         get
         {
            return new CommandDescription("/gdt");
         }
      }
   }
}
