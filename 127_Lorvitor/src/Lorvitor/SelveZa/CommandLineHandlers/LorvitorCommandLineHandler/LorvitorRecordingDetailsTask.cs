/*
 * Writes the loaded recording's details as JSON to the output location. Execute fails with the
 * workspace error when no recording is loaded. Otherwise it passes the recording and
 * GetOutputDirectory() to RecordingUtilities.ExportRecordingInfoAsJson and reports success, since
 * that call returns nothing to check.
 */
using Lorvitor.ApplicationModel;
using Lorvitor.CommonUtilities;
using Lorvitor.ComponentModel;
using System.Threading.Tasks;

namespace Lorvitor.SelveZa.CommandLineHandlers.LorvitorCommandLineHandler
{
    public class LorvitorRecordingDetailsTask : LorvitorCommandLineTask
    {
        public override string Name { get { return "Recording Details"; } }

        public override string Description { get { return "Prints the details of the recording in json format"; } }

        public override string[] Usages
        {
            get
            {
                return new string[] { ArgumentStrings.OpenRecording + " /details" };
            }
        }
        
        /// <summary>
        /// Only the /output switch is listed as optional; its value is read through
        /// GetOutputDirectory in Execute.
        /// </summary>
        public override string OptionalArguments
        {
            get
            {
                return "/output";
            }
        }

        override protected async Task<bool> Execute(ILorvitorCommandContext context)
        {
            if (context.Workspace == null || !context.Workspace.IsLoaded)
            {
                context.WriteError(LorvitorCommandLineErrorCodes.WorkspaceNotLoaded, "Recording not loaded for analysis.", string.Empty);
                return false;
            }

            string outputPath = context.Settings.GetOutputDirectory();
            RecordingUtilities.ExportRecordingInfoAsJson(context.Workspace.Recording, outputPath);

            return await Task.FromResult(true);
        }
    }
}
