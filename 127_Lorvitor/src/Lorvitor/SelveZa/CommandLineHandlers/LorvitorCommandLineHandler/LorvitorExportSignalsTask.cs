/*
 * Exports the requested signal types of the loaded recording to the output directory. Execute only
 * checks that a recording is loaded. It then passes the recording, the signal list from the
 * settings, the output directory and the single-session flag to RecordingUtilities.ExportSignals,
 * and returns that call's result unchanged.
 */
using Lorvitor.ApplicationModel;
using Lorvitor.CommonUtilities;
using Lorvitor.ComponentModel;
using System.Threading.Tasks;

namespace Lorvitor.SelveZa.CommandLineHandlers.LorvitorCommandLineHandler
{
    public class LorvitorExportSignalsTask : LorvitorCommandLineTask
    {
        public override string Name { get { return "Export Signals"; } }

        public override string Description { get { return "Export signals to a human readable format"; } }

        public override string[] Usages
        {
            get
            {
                return new string[] { ArgumentStrings.OpenRecording + " /exportsignals /signals \"SignalType1;SignalType2\"" };
            }
        }

        public override string[] UsageExamples
        {
            get
            {
                return new string[] { ExampleStrings.OpenRecording + " /exportsignals /signals \"Resp.RIPRaw-Abdomen;Snore.Envelope-Audio.dB\"" };
            }
        }

        /// <summary>
        /// The work runs synchronously; the Task is only a completed wrapper around the boolean
        /// result.
        /// </summary>
        override protected Task<bool> Execute(ILorvitorCommandContext context)
        {
            if (context.Workspace == null || !context.Workspace.IsLoaded)
            {
                context.WriteError(LorvitorCommandLineErrorCodes.WorkspaceNotLoaded, "Recording not loaded for analysis.", string.Empty);
                return Task.FromResult(false);
            }

            string outputPath = context.Settings.GetOutputDirectory();
            return Task.FromResult(RecordingUtilities.ExportSignals(context.Workspace.Recording, context.Settings.SignalsToExport, outputPath, context.Settings.OnlyExportSignalsWithASingleSession));
        }
    }
}
