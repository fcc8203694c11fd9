using Lorvitor.ApplicationModel;
using Lorvitor.ComponentModel;
using System.Diagnostics;
using System.IO;
using System.Linq;
using System.Threading.Tasks;

namespace Lorvitor.SelveZa.CommandLineHandlers.LorvitorCommandLineHandler
{
    /// <summary>
    /// /report: exports the named report template for each night to &lt;report&gt;_&lt;night&gt;.&lt;pdf|rtf|html|xls&gt; in the output
    /// folder (the new-API port of 127's older BraneRix.Viewer task of this name).
    /// </summary>
    internal class LorvitorExportReportTask : LorvitorCommandLineTask
    {
        public override string Name => "Export Report";
        public override string Description => "Exports a report for each night";
        public override string[] Usages => new[] { ArgumentStrings.OpenRecording + " /report <report_name> [pdf|rtf|html|xls] /output <output_path>" };
        public override string OptionalArguments => "/logo <logo_path>";

        protected override Task<bool> Execute(ILorvitorCommandContext context)
        {
            if (context.Workspace == null || !context.Workspace.IsLoaded)
                return Task.FromResult(context.WriteErrorAndReturn(LorvitorCommandLineErrorCodes.WorkspaceNotLoaded, "Recording not loaded for report export."));

            if (string.IsNullOrEmpty(context.Settings.ExportReportTemplate))
                return Task.FromResult(context.WriteErrorAndReturn(300, "Report template is not set"));

            var reports = context.Application.ReportManager;
            var entry = reports.FindReportEntries(context.Settings.ExportReportTemplate)?.FirstOrDefault();
            IReportDescription description = entry == null ? null : reports.GetReportTemplate(entry);
            if (description == null)
                return Task.FromResult(context.WriteErrorAndReturn(301, "Report template not found"));

            string extension = "pdf";
            string candidate = context.Settings.ExportReportExtension?.ToLower();
            if (candidate == "pdf" || candidate == "rtf" || candidate == "html" || candidate == "xls")
                extension = candidate;

            string oldLogoPath = context.Application.Settings.CompanyLogo;
            RecordingPeriod originalPeriod = context.Workspace.Periods.Active;
            try
            {
                if (!string.IsNullOrEmpty(context.Settings.LogoPath))
                    context.Application.Settings.CompanyLogo = context.Settings.LogoPath;

                int nightCounter = 1;
                foreach (RecordingPeriod period in context.Workspace.Periods.DaysPeriods)
                {
                    SetPeriodAndWait(period, context);
                    if (context.Workspace.DisplayReport(description, false) is IPrintableSheet sheet)
                        sheet.Export(Path.Combine(context.Settings.GetOutputDirectory(), description.Name + "_" + nightCounter + "." + extension));
                    nightCounter++;
                }
            }
            finally
            {
                context.Application.Settings.CompanyLogo = oldLogoPath;
                SetPeriodAndWait(originalPeriod, context);
            }
            return Task.FromResult(true);
        }

        // waits up to 5 s for the period to become active
        static void SetPeriodAndWait(RecordingPeriod period, ILorvitorCommandContext context)
        {
            context.Workspace.Periods.SetActivePeriod(period);
            var timer = Stopwatch.StartNew();
            while (context.Workspace.Periods.Active != period && timer.Elapsed.TotalSeconds <= 5)
            {
            }
        }
    }
}
