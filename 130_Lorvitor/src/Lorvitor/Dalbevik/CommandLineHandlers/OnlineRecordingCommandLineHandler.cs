/*
 * Starts an online recording from "/online dalbevik:..." once the application exists. On a
 * successful parse it switches to online cloud mode and builds a recording-server connection plus
 * an adapter that waits on the first access-token refresh. It hands both, a connection layer and a
 * pending scan result to the application. An existing public cloud folder for the recording
 * becomes that scan result; otherwise there is none and the online start page is chosen. Parse
 * errors become failures carrying the exception message.
 */
using System;
using System.IO;
using System.Threading.Tasks;
using Lorvitor.ApplicationModel;
using Lorvitor.ComponentModel;
using Lorvitor.ComponentModel.Cloud;
using Lorvitor.PriraRa;
using Lorvitor.RecordingServerCore;
using Lorvitor.RecordingServerCore.Oidc;
using OneOf;

namespace Lorvitor.Dalbevik.CommandLineHandlers
{
    public class OnlineRecordingCommandLineHandler : ICommandLineHandler
    {
      static readonly log4net.ILog _logger =
         log4net.LogManager.GetLogger(typeof(OnlineRecordingCommandLineHandler));

      RecordingServerConnection _connection;
      string _recordingId;

      const string ArgumentPrefix = "dalbevik:";

      public CommandlineActivation Activation => CommandlineActivation.Application;

      public bool CanHandle(string[] args)
      {
         if (args == null || args.Length == 0)
         {
            return false;
         }

         // The switch is matched exactly, so "/ONLINE" is not handled here.
         if (args[0] != "/online" || args.Length < 2)
         {
            return false;
         }

         // The second element is read only when "/online" has an argument after it.
         var arg = args[1];
         return arg != null && arg.StartsWith(ArgumentPrefix);
      }

      public CommandDescription Description => null;

      public bool ContinueOnFailedActivation => false;

      public async Task<Validation> Activate(object state,
                                             CommandActivationInfo info,
                                             params string[] args)
      {
         return await ArgumentParseResult.Parse(args[1])
                                         .Match<Task<Validation>>(
                                            async res => await HandleValidArgument(res,
                                                            state),
                                            _HandleInvalidArgument);
      }

      Task<Validation> HandleValidArgument(ArgumentParseResult res,
                                           object state)
      {
         Constants.Settings.CloudMode = Mode.CloudMode.Online;

         // The session id helper is initialised with the tenant before the connection is
         // constructed.
         SessionIdHelper.Initialize(res.TenantId);

         // A missing scoring id falls back to "manual-scoring", and that same value goes to both
         // the connection and the adapter.
         var scoringId = res.ScoringId ?? "manual-scoring";

         var connection = new RecordingServerConnection(res.Host,
                                                        res.RecordingId,
                                                        scoringId,
                                                        res.UserId);

         var connectionLayer = new ConnectionLayer(connection);

         // The token refresh is built as a cold task so the adapter receives it before it starts.
         // The async lambda is unwrapped, so the Task completes when the token arrives.
         // Errors are only logged, so activation still reports success.
         var startTask = new Task<Task>(async () =>
         {
            try
            {
               await connection.UpdateAccessTokenAsync();
            }
            catch (Exception e)
            {
               _logger.Error("Exception caught when updating access token", e);
            }
         });
         var task = startTask.Unwrap();
         var onlineRecordingAdapter = new LorvitorCloudOnlineRecordingAdapter(connection,
            res.RecordingId,
            scoringId,
            task);

         startTask.Start();

         var cloudPath = GetCloudPathForRecordingIdIfExists(res.RecordingId);

         // scanResult stays null when no public folder exists, and that null is what SetPending
         // receives.
         LorvitorScanResult scanResult = null;
         if (cloudPath != null)
         {
            scanResult =
               new RecordingServerInLabScanResult(connection, cloudPath);
         }
         else
         {
            Constants.Settings.DefaultStartSheet = "BraneRix.OnlineStartPage";
         }

         if (state is IApplication app)
         {
            app.SetPending(scanResult);
            app.ExitOnRecordingClose = true;
            app.OnlineRecordingAdapter = onlineRecordingAdapter;
            app.ConnectionLayer = connectionLayer;
         }

         _connection = connection;
         _recordingId = res.RecordingId;

         return Task.FromResult(Validation.Success);
      }

      static Task<Validation> _HandleInvalidArgument(Exception ex)
      {
         return Validation.Failure(ex.Message).AsTask();
      }

      /// <summary>
      /// Returns the public cloud folder path for the id only when it exists on disk, otherwise
      /// null.
      /// </summary>
      static string GetCloudPathForRecordingIdIfExists(string recordingId)
      {
         var path = Utilities.GetPublicCloudRecordingFolderPath(recordingId);
         return Directory.Exists(path) ? path : null;
      }
   }
}
