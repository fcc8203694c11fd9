using Lorvitor.ApplicationModel;
using System;
using System.IO;
using System.Threading.Tasks;
using System.Xml;

namespace Lorvitor.SelveZa.CommandLineHandlers.LorvitorCommandLineHandler
{
    /// <summary>
    /// /statistics: writes every application parameter's value for each night to ReportParameters_&lt;night&gt;.xml in the output
    /// folder (the new-API port of 127's older BraneRix.Viewer task of this name).
    /// </summary>
    internal class LorvitorExportStatisticsTask : LorvitorCommandLineTask
    {
        public override string Name => "Export Statistics";
        public override string Description => "Exports the parameters of each night";
        public override string[] Usages => new[] { ComponentModel.ArgumentStrings.OpenRecording + " /statistics /output <output_path>" };

        protected override Task<bool> Execute(ILorvitorCommandContext context)
        {
            if (context.Workspace == null || !context.Workspace.IsLoaded)
                return Task.FromResult(context.WriteErrorAndReturn(LorvitorCommandLineErrorCodes.WorkspaceNotLoaded, "Recording not loaded for statistics export."));

            var originalPeriod = context.Workspace.Periods.Active;
            int nightNumber = 1;
            foreach (var period in context.Workspace.Periods.DaysPeriods)
            {
                if (!ExportStatistics(context, nightNumber++, period))
                    return Task.FromResult(false);
            }
            context.Workspace.Periods.SetActivePeriod(originalPeriod);
            return Task.FromResult(true);
        }

        static bool ExportStatistics(ILorvitorCommandContext context, int nightNumber, ComponentModel.RecordingPeriod period)
        {
            string outputXmlPath = Path.Combine(context.Settings.GetOutputDirectory(), "ReportParameters_" + nightNumber + ".xml");
            XmlTextWriter writer = null;
            try
            {
                context.Workspace.Periods.SetActivePeriod(period);
                writer = new XmlTextWriter(outputXmlPath, System.Text.Encoding.UTF8);
                writer.WriteStartDocument();
                writer.WriteStartElement("parameters");
                foreach (var parameter in context.Application.Parameters)
                {
                    try
                    {
                        if (parameter == null) continue;
                        string value = ApplicationParameterTranslator.GetValueAsString(parameter, context.Workspace);
                        writer.WriteStartElement("parameter");
                        writer.WriteElementString("id", parameter.GetExportId().Replace(" ", ""));
                        writer.WriteElementString("label", parameter.GetExportLabel());
                        writer.WriteElementString("value", value);
                        writer.WriteElementString("unit", parameter.Unit);
                        writer.WriteEndElement();
                    }
                    catch
                    {
                    }
                }
                writer.WriteEndElement();
                writer.WriteEndDocument();
            }
            catch (Exception error)
            {
                context.WriteError(0, error.Message, error.StackTrace);
                return false;
            }
            finally
            {
                writer?.Close();
            }
            return true;
        }
    }
}
