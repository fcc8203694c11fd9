using System;
using System.IO;
using System.Text;
using System.Xml;
using BraneRix.ComponentModel;
using BraneRix.ComponentModel.ParameterLibrary;
using BraneRix.Viewer;

namespace BraneRix.Viewer.CommandLineHandlers.LorvitorCommandLineHandler
{
    internal class LorvitorExportStatisticsTask : LorvitorCommandLineTask
    {
        public override string Name
        {
            get 
            {
                return "Export Statistics";
            }
        }

        protected override bool Execute(LorvitorCommandContext context)
        {
            RecordingPeriod originalPeriod = context.Workspace.Periods.Active;
            RecordingPeriod[] periods = context.Workspace.Periods.DaysPeriods;
            int nightNumber = 1;
            foreach (RecordingPeriod period in periods)
            {
                if (!ExportStatistics(context, nightNumber, period))
                {
                    return false;
                }
                nightNumber++;
            }
            context.Workspace.Periods.SetActivePeriod(originalPeriod);
            return true;
        }

        private static bool ExportStatistics(LorvitorCommandContext context, int nightNumber, RecordingPeriod period)
        {
            string outputXmlPath = Path.Combine(context.Settings.GetOutputDirectory(), "ReportParameters_" + nightNumber.ToString() + ".xml");

            XmlTextWriter writer = null;
            try
            {
                context.Workspace.Periods.SetActivePeriod(period);
                writer = new XmlTextWriter(outputXmlPath, System.Text.Encoding.UTF8);

                writer.WriteStartDocument();
                writer.WriteStartElement("parameters");

                foreach (IWorkspaceParameter parameter in context.Application.Parameters)
                {
                    try
                    {
                        if (parameter != null)
                        {
                            string value = parameter.GetValueAsString(context.Workspace);
                            string identifier = string.Empty;
                            CustomWorkspaceParameter custom = parameter as CustomWorkspaceParameter;
                            if (custom != null)
                            {
                                // custom parameter
                                identifier = string.IsNullOrEmpty(custom.Parameter.Alias) ? custom.Parameter.Name.Value : custom.Parameter.Alias;
                            }
                            else
                            {
                                // built-in parameters are the same as definitions
                                identifier = parameter.Definition;
                            }

                            writer.WriteStartElement("parameter");
                            writer.WriteElementString("id", identifier.Replace(" ", ""));
                            writer.WriteElementString("label", custom != null ? custom.Label : identifier);
                            writer.WriteElementString("value", value);
                            writer.WriteElementString("unit", parameter.Unit);
                            writer.WriteEndElement();
                        }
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
                if (writer != null)
                    writer.Close();
            }
            return true;
        }
    }
}
