/*
 * Opens a cloud recording from "/recording dalbevik:..." once the application exists, by preparing
 * a download into a local folder. After a successful parse it switches to cloud mode and checks
 * the local folder for the recording. If that folder exists and is not empty, activation fails
 * unless the folder is not in use and the user chooses to overwrite it, in which case the folder
 * is deleted. The connection, a connection layer and a scan result for the local path then go to
 * the application, which exits when the recording closes.
 */
using System;
using System.IO;
using System.Threading.Tasks;
using log4net;
using Lorvitor.ApplicationModel;
using Lorvitor.ComponentModel;
using Lorvitor.ComponentModel.Cloud;
using Lorvitor.CommonStrings;
using Lorvitor.PriraRa;
using Lorvitor.RecordingServerCore;
using Lorvitor.RecordingServerCore.Oidc;
using Lorvitor.SystemUI;
using Lorvitor.SystemUtilities;
using OneOf;
using SystemUtilitiesFW;
using System.Windows.Forms;
using Constants = Lorvitor.ComponentModel.Constants;
using Mode = Lorvitor.ComponentModel.Mode;
using Utilities = Lorvitor.ComponentModel.Utilities;

namespace Lorvitor.Dalbevik.CommandLineHandlers
{
   public class OpenCloudRecordingHandler : ICommandLineHandler
   {
      static readonly log4net.ILog _logger =
         log4net.LogManager.GetLogger(typeof(OpenCloudRecordingHandler));

      const string ArgumentPrefix = "dalbevik:";

      public CommandDescription Description => null;

      public CommandlineActivation Activation => CommandlineActivation.Application;

      public bool CanHandle(string[] args)
      {
         if (args == null || args.Length == 0)
         {
            return false;
         }

         // The switch is matched exactly and case-sensitively.
         if (args[0] != "/recording")
         {
            return false;
         }

         var arg = args[1];
         return arg != null && arg.StartsWith(ArgumentPrefix);
      }

      public async Task<Validation> Activate(object state,
                                             CommandActivationInfo info,
                                             params string[] args)
      {
         return await ArgumentParseResult.Parse(args[1])
                                         .Match<Task<Validation>>(
                                            async res => await _HandleValidArgument(res, state),
                                            _HandleInvalidArgument);
      }

      Task<Validation> _HandleValidArgument(ArgumentParseResult res,
                                            object state)
      {
         Constants.Settings.CloudMode = Mode.CloudMode.Cloud;

         SessionIdHelper.Initialize(res.TenantId);
         var localRecordingPath = Utilities.GetLocalCloudRecordingFolderPath(res.RecordingId);
         // The conditions short-circuit, so the dialogs appear only for an existing, non-empty
         // folder; an empty or absent folder goes straight on.
         if (Directory.Exists(localRecordingPath) &&
             !FileSystemUtils.IsDirectoryEmpty(localRecordingPath) &&
             !HandleRecordingFolderAlreadyExists(localRecordingPath)
             )
         {
            return Validation
               .Failure("Recording already exists")
               .AsTask();
         }

         var connection = new RecordingServerConnection(res.Host,
            res.RecordingId,
            res.ScoringId,
            res.UserId);

         var connectionLayer = new ConnectionLayer(connection);

         // The scan result gets the local path even when the folder never existed or was just
         // deleted.
         var scanResult =
            new RecordingServerScanResult(connection, localRecordingPath);

         if (state is IApplication app)
         {
            app.ExitOnRecordingClose = true;
            app.SetPending(scanResult);
            app.SetObservable(connection);
            app.ConnectionLayer = connectionLayer;
         }

         return Validation.Success.AsTask();
      }

      /// <summary>
      /// Returns true only when the folder is not in use and the user answers Yes, after the folder
      /// has been deleted. A folder in use gets an information box and false, and No leaves the
      /// folder untouched and returns false. A false result makes activation fail with "Recording
      /// already exists".
      /// </summary>
      static bool HandleRecordingFolderAlreadyExists(string localRecordingPath)
      {
         if (FileSystemUtils.IsDirectoryInUse(localRecordingPath))
         {
            _logger.Info("Attempt to download recording to " + localRecordingPath +
                         " which already exists and is in use. Dalbevik closing.");
            MessageBoxEx.Show(Strings.RecordingAlreadyExistsInUse +
                              "\n\n" +
                              Strings.CloseRecordingOpeningAgain,
               Strings.AlreadyOpen,
               MessageBoxButtons.OK,
               MessageBoxIcon.Asterisk);
            return false;
         }

         _logger.Info("Orphaned recording at " + localRecordingPath +
                      " found but not in use.");

         var orphanedRecordingMessageResult = MessageBoxEx.Show(
            Strings.AnOlderCopyWasFound +
            "\n\n" + Strings.WouldYouLikeToOverwriteFromServer,
            ApplicationModel.ApplicationConstants.ApplicationInfo.ApplicationNameWithExtension,
            MessageBoxButtons.YesNo, MessageBoxIcon.Asterisk);

         if (orphanedRecordingMessageResult == DialogResult.No)
         {
            _logger.Info("Orphaned recording at " + localRecordingPath +
                         " left untouched. Dalbevik closing.");
            return false;
         }

         ExitCleanUpMethod(localRecordingPath);

         _logger.Info("Orphaned recording at " + localRecordingPath +
                      " erased.");
         return true;
      }

      static Task<Validation> _HandleInvalidArgument(Exception ex)
      {
         return Validation.Failure(ex.Message).AsTask();
      }

      public bool ContinueOnFailedActivation => false;

      /// <summary>
      /// Files and subfolders are deleted first so that the final non-recursive Directory.Delete
      /// finds the folder empty; an exception from any delete propagates to the caller.
      /// </summary>
      static void ExitCleanUpMethod(string localRecordingPath)
      {
         var localDirectoryInfo = new DirectoryInfo(localRecordingPath);

         foreach (FileInfo fileInfo in localDirectoryInfo.GetFiles())
         {
            fileInfo.Delete();
            _logger.Info("Deleted " + fileInfo.FullName);
         }

         foreach (DirectoryInfo directoryInfo in localDirectoryInfo.GetDirectories())
         {
            directoryInfo.Delete(true);
            _logger.Info($"Deleted sub directory {directoryInfo}");
         }

         Directory.Delete(localRecordingPath);
         _logger.Info("Deleted directory " + localRecordingPath);
      }
   }
}
