/*
 * Puts the application into cloud-settings mode from a "/settings dalbevik:..." launch before the
 * application starts. Activate parses the second argument, and a parse exception becomes a failure
 * carrying its message. A valid argument must supply tenant and organization ids. A settings
 * connection is then built, handed to the application when the state is one, and its access token
 * is fetched before success is returned.
 */
using System;
using System.Threading.Tasks;
using Lorvitor.ApplicationModel;
using Lorvitor.ComponentModel;
using Lorvitor.ComponentModel.Cloud;
using Lorvitor.RecordingServerCore;
using Lorvitor.RecordingServerCore.Oidc;
using OneOf;
using Constants = Lorvitor.ComponentModel.Constants;
using Mode = Lorvitor.ComponentModel.Mode;

namespace Lorvitor.Dalbevik.CommandLineHandlers
{
   /// <summary>
   /// Handles "/settings dalbevik:..." and puts the application into cloud-settings mode for one
   /// organization.
   /// </summary>
   public class CloudSettingsCommandLineHandler : ICommandLineHandler
   {
      static readonly log4net.ILog Logger = log4net.LogManager.GetLogger("CloudSettingsCommandLineHandler");

      const string ArgumentPrefix = "dalbevik:";

      public CommandDescription Description => null;

      public CommandlineActivation Activation => CommandlineActivation.BeforeApplication;

      public bool CanHandle(string[] args)
      {
         if (args == null || args.Length < 2)
         {
            return false;
         }

         // The switch compares case-insensitively, but the "dalbevik:" prefix test below is
         // case-sensitive.
         if (args[0].ToLower() != "/settings")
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

      static async Task<Validation> _HandleValidArgument(ArgumentParseResult res,
                                                         object state)
      {
         // Cloud mode and the start sheet are set before the id checks, so they stay set even when
         // activation then fails.
         Constants.Settings.CloudMode = Mode.CloudMode.Settings;
         Constants.Settings.DefaultStartSheet =
            "BraneRix.OnlineSettingsStartPage";

         if (string.IsNullOrEmpty(res.TenantId))
         {
            return await Validation.Failure("Tenant id not provided").AsTask();
         }

         if (string.IsNullOrEmpty(res.OrganizationId))
         {
            return await Validation.Failure("Organization id not provided").AsTask();
         }

         // The session id helper is initialised with the tenant before the connection is created.
         SessionIdHelper.Initialize(res.TenantId);

         var connection = new RecordingServerSettingsConnection(res.Host,
            res.OrganizationId,
            res.TenantId,
            res.UserId);

         // When state is not an application the connection is not registered anywhere, though its
         // token is still fetched below.
         if (state is IApplication app)
         {
            app.SetCloudConnection(connection);
            app.SetObservable(connection);
         }

         await connection.UpdateAccessTokenAsync();
         return await Validation.Success.AsTask();
      }

      static Task<Validation> _HandleInvalidArgument(Exception ex)
      {
         return Validation.Failure(ex.Message).AsTask();
      }

      public bool ContinueOnFailedActivation => false;
   }
}
