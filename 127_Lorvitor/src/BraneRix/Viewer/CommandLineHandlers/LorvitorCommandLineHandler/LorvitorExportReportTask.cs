using System;
using System.Diagnostics;
using System.IO;

using BraneRix.ComponentModel;
using BraneRix.Viewer;

namespace BraneRix.Viewer.CommandLineHandlers.LorvitorCommandLineHandler
{
    internal class LorvitorExportReportTask : LorvitorCommandLineTask
    {
        public override string Name
        {
            get 
            {
                return "Export Report";
            }
        }

        protected override bool Execute(LorvitorCommandContext context)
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
            
            IReportDescription description = context.Application.ReportManager.FindAnyReport(context.Settings.ExportReportTemplate);
            if (description == null)
            {
                context.WriteError(301, "Report template not found", string.Empty);
                return false;
            }

            RecordingPeriod[] periods = context.Workspace.Periods.DaysPeriods;
            int nightCounter = 1;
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

            string oldLogoPath = context.Application.Settings.CompanyLogo;
            RecordingPeriod originalPeriod = context.Workspace.Periods.Active;
            try
            {
                if (!string.IsNullOrEmpty(context.Settings.LogoPath))
                {
                    context.Application.Settings.CompanyLogo = context.Settings.LogoPath;
                }
                foreach (RecordingPeriod period in periods)
                {
                    SetPeriodAndWait(period, context);
                    ISheet sheet = context.Workspace.DisplayReport(description, false);
                    
                    if (sheet is IPrintableSheet)
                    {
                        IPrintableSheet printableSheet = sheet as IPrintableSheet;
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

        private void SetPeriodAndWait(RecordingPeriod period, LorvitorCommandContext context)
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
