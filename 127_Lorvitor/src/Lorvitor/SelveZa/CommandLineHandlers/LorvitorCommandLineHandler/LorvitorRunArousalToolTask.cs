/*
 * Runs the arousal association tool on the loaded recording using rules read from a JSON
 * configuration file, then saves the workspace. Execute checks inputs first, then parses the file
 * into ArousalToolConfiguration and validates the parsed configuration. It then converts the
 * configuration to rules and batch-processes them with an AssociationRuleManager built from the
 * active unfiltered statistics and the recording's scorings. Each stage stops on failure with its
 * own error: the collected input errors, the parse exception, or code 638.
 */
using Associations.Engine;
using Lorvitor.ApplicationModel;
using Lorvitor.CommonStrings;
using Lorvitor.ComponentModel;
using System;
using System.Collections.Generic;
using System.IO;
using System.Threading.Tasks;
using static Associations.Core.Extensions;
using static Lorvitor.ComponentModel.ValidationExt;

namespace Lorvitor.SelveZa.CommandLineHandlers.LorvitorCommandLineHandler
{
    public class LorvitorRunArousalToolTask : LorvitorCommandLineTask
    {
        public override string Name { get { return Strings.ArousalTool; } }

        public override string Description
        {
            get
            {
                return "Runs the Arousal Association tool";
            }
        }

        public override string[] Usages
        {
            get
            {
                return new string[] { ArgumentStrings.OpenRecording + " /arousaltool /configfile <path_to_json_config_file>" };
            }
        }

        public override string[] UsageExamples
        {
            get
            {
                return new string[] { ExampleStrings.OpenRecording + @" /arousaltool /configfile ""C:\config.json""" };
            }
        }

        public override string ExtraInfo
        {
            get
            {
                return ExtraInfoStrings.CreateArousalToolString();
            }
        }

        protected override async Task<bool> Execute(ILorvitorCommandContext context)
        {
            var validationResult = ValidateInputParameters(context);
            if (!validationResult.Valid)
            {
                return context.WriteErrorsAndReturn(validationResult.ErrorResult);
            }

            // A read or parse failure comes back as an exception value instead of being thrown;
            // its message and stack trace are written with code 0.
            var maybeConfig = ParsingUtilities.TryReadAndParseJson<ArousalToolConfiguration>(context.Settings.ConfigFilePath);
            if (maybeConfig.IsException)
            {
                return WriteExceptionAndReturn(context, maybeConfig.Exception);
            }

            var parsedSuccessfully = maybeConfig.Result;
            var configIsValid = parsedSuccessfully.Validate();
            if (!configIsValid.Valid)
            {
                return WriteErrorAndReturn(context, 638, configIsValid.ErrorMessage);
            }

            // The manager is disposed before the workspace is saved, so the save runs only after
            // batch processing has finished.
            using (var arousalAssociationFinder = new AssociationRuleManager(context.Workspace.Statistics.Active.Unfiltered, context.Workspace.Recording.Scorings))
            {
                var rules = parsedSuccessfully.ToRules();
                // The string BatchProcess returns is written to the console as is, and the task
                // still saves and returns true whatever it contains.
                string exceptions = arousalAssociationFinder.BatchProcess(rules, true);
                context.WriteToConsole(exceptions);
            }
            await context.Workspace.Save();
            return true;
        }

        private static bool WriteErrorAndReturn(ILorvitorCommandContext context, int code, string message)
        {
            context.WriteError(code, message, string.Empty);
            return false;
        }

        private static bool WriteExceptionAndReturn(ILorvitorCommandContext context, Exception ex)
        {
            context.WriteError(0, ex.Message, ex.StackTrace);
            return false;
        }

        /// <summary>
        /// All three conditions are evaluated when the array is built, so with no path both the 631
        /// and the 601 conditions fail, because File.Exists returns false for a null or empty path.
        /// The result carries the failures as a list of code and message pairs.
        /// </summary>
        private static Validation<List<(int errorCode, string errorMessage)>> ValidateInputParameters(ILorvitorCommandContext context)
        {
            return ToValidation(new[]
            {
                Validation<(int errorCode, string message)>.Create(context.Workspace != null && context.Workspace.IsLoaded, (LorvitorCommandLineErrorCodes.WorkspaceNotLoaded, "Recording not loaded. Use /recording \"PathToRecording\"")),
                Validation<(int errorCode, string message)>.Create(!string.IsNullOrWhiteSpace(context.Settings.ConfigFilePath), (631, "Configuration file not set. Use the /configfile switch followed by a path")),
                Validation<(int errorCode, string message)>.Create(File.Exists(context.Settings.ConfigFilePath), (601, "Configuration file not found"))
            });
        }
    }
}
