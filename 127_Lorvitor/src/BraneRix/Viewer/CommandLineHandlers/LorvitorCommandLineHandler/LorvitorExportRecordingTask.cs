using System;
using System.IO;
using System.Collections.Generic;
using BraneRix.ComponentModel;
using BraneRix.Viewer;

namespace BraneRix.Viewer.CommandLineHandlers.LorvitorCommandLineHandler
{
    internal class LorvitorExportRecordingTask : LorvitorCommandLineTask
    {
        public override string Name
        {
            get 
            {
                return "Export Recording";
            }
        }

        protected override bool Execute(LorvitorCommandContext context)
        {
            if (context.Workspace == null || !context.Workspace.IsLoaded)
            {
                context.WriteError(1, "Recording not loaded for analysis.", string.Empty);
                return false;
            }

            string extension = Path.GetExtension(context.Settings.ExportRecordingPath);
            if (extension.ToLower() != ".edf" && extension.ToLower() != ".rec")
            {
                context.WriteError(503, "Invalid EDF extension, should be .edf or .rec", string.Empty);
                return false;
            }

            if (!Directory.Exists(Path.GetDirectoryName(context.Settings.ExportRecordingPath)))
            {
                context.WriteError(502, "Export folder not available.", string.Empty);
                return false;
            }

            IRecordingExport export = context.Application.Exports.GetExport("BraneRix.EDFAliceExport");
            if (export != null)
            {
                IEnumerable<Period> nightPeriods = context.GetNightPeriods();
                int nightCounter = 1;
                foreach (Period nightPeriod in nightPeriods)
                {
                    string directory = Path.GetDirectoryName(context.Settings.ExportRecordingPath);
                    string name = Path.GetFileNameWithoutExtension(context.Settings.ExportRecordingPath);
                    string outputPath = Path.Combine(directory, name + "_" + nightCounter.ToString() + extension);
                    export.Export(outputPath,
                        context.Workspace.Recording.Info,
                        context.Workspace.Recording.Signals.ToArray(),
                        ((IFinder)context.Workspace.Recording.Scorings.Active).Find(nightPeriod, Period.Relation.Intersects, Expression.All),
                        new RecordingPeriod(nightPeriod, "Day " + nightPeriod));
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
