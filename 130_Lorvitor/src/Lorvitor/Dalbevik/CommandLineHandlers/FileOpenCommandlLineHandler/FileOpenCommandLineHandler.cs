/*
 * Opens a folder given as bare arguments once the application exists. CanHandle rejects switches
 * and "dalbevik:" arguments, and accepts only when GetPath resolves the arguments to an existing
 * directory. Activate resolves the path again and opens it when the state is an application.
 * Activation always reports success.
 */
using System;
using System.IO;
using System.Threading.Tasks;
using Lorvitor.ApplicationModel;
using Lorvitor.ComponentModel;

namespace Lorvitor.Dalbevik.CommandLineHandlers.FileOpenCommandlLineHandler
{
   internal class FileOpenCommandLineHandler : ICommandLineHandler
   {
      public CommandlineActivation Activation => CommandlineActivation.Application;

      public bool CanHandle(string[] args)
      {
         if (args == null || args.Length == 0)
         {
            return false;
         }
         if (args.Length > 0)
         {
            // Switches and "dalbevik:" URIs are left to other handlers, so only bare paths are
            // accepted here.
            if (args[0].StartsWith("/") || args[0].StartsWith("-"))
            {
               return false;
            }
         }

         if (args[0].StartsWith("dalbevik:"))
         {
            return false;
         }

         // Activate repeats this existence check before opening, rather than relying on this
         // result.
         return Directory.Exists(GetPath(args));
      }
      public CommandDescription Description => null;


      public Task<Validation> Activate(object state,
                                       CommandActivationInfo info,
                                       params string[] args)
      {
         if (state == null)
         {
            return Task.FromResult(Validation.Success);
         }

         if (state is IApplication)
         {
            var app = state as IApplication;
            var directory = GetPath(args);
            if (Directory.Exists(directory))
            {
               app.Open(directory);
            }
         }

         return Task.FromResult(Validation.Success);
      }
      public bool ContinueOnFailedActivation => true;

      /// <summary>
      /// All arguments are joined with single spaces, so a path split at its spaces is rebuilt:
      /// ["C:\Data\Night", "1"] gives "C:\Data\Night 1". A result with an extension counts as a
      /// file and is reduced to its folder, so "C:\Data\rec.txt" gives "C:\Data", and a folder
      /// whose name has a dot is reduced the same way. Otherwise the full path is returned.
      /// </summary>
      private string GetPath(string[] args)
      {
         if (args == null || args.Length == 0)
         {
            return string.Empty;
         }

         var directory = string.Empty;

         foreach (var s in args)
         {
            directory = directory + s + " ";
         }

         directory = directory.TrimEnd(' ');
         if (!string.IsNullOrEmpty(directory))
         {
            var d = new DirectoryInfo(directory);
            if (string.IsNullOrEmpty(d.Extension))
            {
               directory = d.FullName;
            }
            else
            {
               directory = Path.GetDirectoryName(directory);
            }
         }

         return directory;
      }

   }
}
