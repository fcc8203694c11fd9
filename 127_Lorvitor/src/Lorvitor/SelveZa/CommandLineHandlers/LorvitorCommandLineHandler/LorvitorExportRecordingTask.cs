using Lorvitor.ApplicationModel;
using Lorvitor.ComponentModel;
using System.IO;
using System.Linq;
using System.Threading.Tasks;

namespace Lorvitor.SelveZa.CommandLineHandlers.LorvitorCommandLineHandler
{
    /// <summary>
    /// /export: writes each night of the recording through the EDF (Alice) export plugin to &lt;name&gt;_&lt;night&gt;.edf|.rec
    /// (the new-API port of 127's older BraneRix.Viewer task of this name).
    /// </summary>
    internal class LorvitorExportRecordingTask : LorvitorCommandLineTask
    {
        public override string Name => "Export Recording";
        public override string Description => "Exports the recording to EDF";
        public override string[] Usages => new[] { ArgumentStrings.OpenRecording + " /export <output_file.edf>" };

        protected override Task<bool> Execute(ILorvitorCommandContext context)
        {
            if (context.Workspace == null || !context.Workspace.IsLoaded)
                return Task.FromResult(context.WriteErrorAndReturn(LorvitorCommandLineErrorCodes.WorkspaceNotLoaded, "Recording not loaded for analysis."));

            string path = context.Settings.ExportRecordingPath ?? string.Empty;
            string extension = Path.GetExtension(path);
            if (extension.ToLower() != ".edf" && extension.ToLower() != ".rec")
                return Task.FromResult(context.WriteErrorAndReturn(503, "Invalid EDF extension, should be .edf or .rec"));

            if (!Directory.Exists(Path.GetDirectoryName(path)))
                return Task.FromResult(context.WriteErrorAndReturn(502, "Export folder not available."));

            IRecordingExport export = context.Application.Exports.GetExport("BraneRix.EDFAliceExport");
            if (export == null)
                return Task.FromResult(context.WriteErrorAndReturn(501, "Failed to locate EDF export plugin."));

            var recording = context.Workspace.Recording;
            int nightCounter = 1;
            foreach (RecordingPeriod night in context.Workspace.Periods.DaysPeriods)
            {
                string outputPath = Path.Combine(Path.GetDirectoryName(path), Path.GetFileNameWithoutExtension(path) + "_" + nightCounter++ + extension);
                var markers = ((IFinder)recording.Scorings.Active).Find(night, Period.Relation.Overlaps, Expression.All).ToMarkers();
                export.Export(outputPath, recording.Info, recording.Signals.ToArray(), markers, night, null);
            }
            return Task.FromResult(true);
        }
    }
}
