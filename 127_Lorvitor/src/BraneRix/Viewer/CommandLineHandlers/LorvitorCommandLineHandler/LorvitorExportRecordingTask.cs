/*
 * Exports the loaded recording to EDF through the application's export plugin, writing one file
 * per night. Export first checks that a recording is loaded, that the target extension is .edf or
 * .rec and that the target folder exists. Then, for each night period, it passes the plugin all
 * signals, the active scoring's markers that overlap that night, and a period labelled with the
 * night.
 */
using System;
using System.IO;
using System.Collections.Generic;
using System.Threading.Tasks;
using Lorvitor.ApplicationModel;
using Lorvitor.ComponentModel;
using Lorvitor.ComponentModel.Extensions;

namespace Lorvitor.SelveZa.CommandLineHandlers.LorvitorCommandLineHandler
{
    /// <summary>
    /// /export: writes each night of the recording through the EDF (Alice) export plugin to &lt;name&gt;_&lt;night&gt;.edf|.rec.
    /// </summary>
    internal class LorvitorExportRecordingTask : LorvitorCommandLineTask
    {
        public override string Name
        {
            get 
            {
                return "Export Recording";
            }
        }
        public override string Description
        {
            get { return "Exports the recording to EDF"; }
        }
        public override string[] Usages
        {
            get { return new[] { ArgumentStrings.OpenRecording + " /export <output_file.edf>" }; }
        }

        protected override Task<bool> Execute(ILorvitorCommandContext context)
        {
            return Task.FromResult(Export(context));
        }

        private bool Export(ILorvitorCommandContext context)
        {
            if (context.Workspace == null || !context.Workspace.IsLoaded)
            {
                context.WriteError(1, "Recording not loaded for analysis.", string.Empty);
                return false;
            }

            string extension = Path.GetExtension(context.Settings.ExportRecordingPath);
            // The extension is compared case-insensitively, so .EDF is accepted, and its original
            // casing is kept in the output names.
            if (extension.ToLower() != ".edf" && extension.ToLower() != ".rec")
            {
                context.WriteError(503, "Invalid EDF extension, should be .edf or .rec", string.Empty);
                return false;
            }

            // Only the folder is checked; the file name itself serves only as a base for the
            // per-night names.
            if (!Directory.Exists(Path.GetDirectoryName(context.Settings.ExportRecordingPath)))
            {
                context.WriteError(502, "Export folder not available.", string.Empty);
                return false;
            }

            // The plugin is looked up by its identifier; without it nothing is written and error
            // 501 is reported.
            IRecordingExport export = context.Application.Exports.GetExport("BraneRix.EDFAliceExport");
            if (export != null)
            {
                // the nights of the recording's signals in the active period
                IEnumerable<Period> nightPeriods = context.Workspace.Recording.Signals.GetNightPeriods(context.Workspace.Periods.Active).Periods;
                int nightCounter = 1;
                foreach (Period nightPeriod in nightPeriods)
                {
                    string directory = Path.GetDirectoryName(context.Settings.ExportRecordingPath);
                    string name = Path.GetFileNameWithoutExtension(context.Settings.ExportRecordingPath);
                    // Night numbers start at 1, so C:\Out\study.edf becomes study_1.edf,
                    // study_2.edf and so on in the same folder.
                    string outputPath = Path.Combine(directory, name + "_" + nightCounter.ToString() + extension);
                    // Every signal is passed for each night. Only the markers are limited to the
                    // night: they are all items in the active scoring that overlap it.
                    export.Export(outputPath,
                        context.Workspace.Recording.Info,
                        context.Workspace.Recording.Signals.ToArray(),
                        ((IFinder)context.Workspace.Recording.Scorings.Active).Find(nightPeriod, Period.Relation.Overlaps, Expression.All).ToMarkers(),
                        new RecordingPeriod(nightPeriod, "Day " + nightPeriod), null);
                    nightCounter++;
                }
            }
            else
            {
                context.WriteError(501, "Failed to locate EDF export plugin.", string.Empty);
                return false;
            }
            return true;
        }
    }
}
