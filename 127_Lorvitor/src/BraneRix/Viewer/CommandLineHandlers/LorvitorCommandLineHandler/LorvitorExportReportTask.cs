/*
 * Exports a named report template once for each night of the loaded recording. Export resolves the
 * template through the report manager, picks the output format and can swap in a logo. Then, for
 * each day period, it activates the period, waits for the switch, displays the report and exports
 * printable sheets to <template>_<night>.<ext>. The logo setting and the period that was active
 * before are put back in a finally block, even when an export throws.
 */
using System;
using System.Diagnostics;
using System.IO;
using System.Linq;
using System.Threading.Tasks;

using Lorvitor.ApplicationModel;
using Lorvitor.ComponentModel;

namespace Lorvitor.SelveZa.CommandLineHandlers.LorvitorCommandLineHandler
{
    /// <summary>
    /// /report: exports the named report template for each night to &lt;report&gt;_&lt;night&gt;.&lt;pdf|rtf|html|xls&gt; in the output folder.
    /// </summary>
    internal class LorvitorExportReportTask : LorvitorCommandLineTask
    {
        public override string Name
        {
            get 
            {
                return "Export Report";
            }
        }
        public override string Description
        {
            get { return "Exports a report for each night"; }
        }
        public override string[] Usages
        {
            get { return new[] { ArgumentStrings.OpenRecording + " /report <report_name> [pdf|rtf|html|xls] /output <output_path>" }; }
        }
        public override string OptionalArguments
        {
            get { return "/logo <logo_path>"; }
        }

        protected override Task<bool> Execute(ILorvitorCommandContext context)
        {
            return Task.FromResult(Export(context));
        }

        private bool Export(ILorvitorCommandContext context)
        {
            if (context.Workspace == null || !context.Workspace.IsLoaded)
            {
                context.WriteError(1, "Recording not loaded for report export.", string.Empty);
                return false;
            }

            if (string.IsNullOrEmpty(context.Settings.ExportReportTemplate))
            {
                context.WriteError(300, "Report template is not set", string.Empty);
                return false;
            }
            
            // the first template entry of that name
            ReportTemplateEntry entry = context.Application.ReportManager.FindReportEntries(context.Settings.ExportReportTemplate).FirstOrDefault();
            // A missing entry and a missing template both give error 301.
            IReportDescription description = entry == null ? null : context.Application.ReportManager.GetReportTemplate(entry);
            if (description == null)
            {
                context.WriteError(301, "Report template not found", string.Empty);
                return false;
            }

            RecordingPeriod[] periods = context.Workspace.Periods.DaysPeriods;
            int nightCounter = 1;
            // The format defaults to pdf. The optional argument is lowercased and used only if it
            // is pdf, rtf, html or xls, so "XLS" gives xls and "docx" quietly gives pdf.
            string extension = "pdf";
            string candidateExtension;

            if (!string.IsNullOrEmpty(context.Settings.ExportReportExtension))
            {
                candidateExtension = context.Settings.ExportReportExtension.ToLower();
                if (candidateExtension == "pdf" ||
                    candidateExtension == "rtf" ||
                    candidateExtension == "html" ||
                    candidateExtension == "xls")
                {
                    extension = candidateExtension;
                }
            }

            // The application-wide logo and the active period are saved here so the finally block
            // can restore them.
            string oldLogoPath = context.Application.Settings.CompanyLogo;
            RecordingPeriod originalPeriod = context.Workspace.Periods.Active;
            try
            {
                if (!string.IsNullOrEmpty(context.Settings.LogoPath))
                {
                    // The /logo path replaces the company logo only while this export runs.
                    context.Application.Settings.CompanyLogo = context.Settings.LogoPath;
                }
                foreach (RecordingPeriod period in periods)
                {
                    SetPeriodAndWait(period, context);
                    // The report is built for the night now active. Sheets that cannot be printed
                    // are skipped but still use up a night number, so each file's number matches
                    // its night's position.
                    ISheet sheet = context.Workspace.DisplayReport(description, false);
                    
                    if (sheet is IPrintableSheet)
                    {
                        IPrintableSheet printableSheet = sheet as IPrintableSheet;
                        // For example, template Summary, night 3 and format rtf give Summary_3.rtf
                        // in the output directory.
                        string fileName = Path.Combine(context.Settings.GetOutputDirectory(), description.Name + "_" + nightCounter.ToString() + "." + extension);
                        printableSheet.Export(fileName);
                    }

                    nightCounter++;
                }
            }
            finally
            {
                context.Application.Settings.CompanyLogo = oldLogoPath;
                SetPeriodAndWait(originalPeriod, context);
            }

            return true;
        }

        /// <summary>
        /// Sets the active period, then polls Periods.Active until it equals the requested period
        /// or more than 5 seconds have passed; after that time it returns either way.
        /// </summary>
        private void SetPeriodAndWait(RecordingPeriod period, ILorvitorCommandContext context)
        {
            context.Workspace.Periods.SetActivePeriod(period);
            Stopwatch timer = new Stopwatch();
            timer.Start();
            while (context.Workspace.Periods.Active != period)
            {
                TimeSpan span = timer.Elapsed;
                if (span.TotalSeconds > 5)
                    break;
            }
            timer.Stop();
        }
    }
}
