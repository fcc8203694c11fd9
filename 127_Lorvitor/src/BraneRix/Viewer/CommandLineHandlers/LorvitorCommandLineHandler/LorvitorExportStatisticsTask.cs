/*
 * Writes the value of every application parameter for each night of the loaded recording to an XML
 * file. Export hands each day period in turn to ExportStatistics, which makes it active, evaluates
 * the parameters against the workspace and writes ReportParameters_<night>.xml in the output
 * folder. After the last night, Export restores the period that was active before.
 */
using System;
using System.IO;
using System.Text;
using System.Threading.Tasks;
using System.Xml;
using Lorvitor.ApplicationModel;
using Lorvitor.ComponentModel;
using Lorvitor.ParameterLibrary;

namespace Lorvitor.SelveZa.CommandLineHandlers.LorvitorCommandLineHandler
{
    /// <summary>
    /// /statistics: writes every application parameter's value for each night to ReportParameters_&lt;night&gt;.xml in the output folder.
    /// </summary>
    internal class LorvitorExportStatisticsTask : LorvitorCommandLineTask
    {
        public override string Name
        {
            get 
            {
                return "Export Statistics";
            }
        }
        public override string Description
        {
            get { return "Exports the parameters of each night"; }
        }
        public override string[] Usages
        {
            get { return new[] { ArgumentStrings.OpenRecording + " /statistics /output <output_path>" }; }
        }

        protected override Task<bool> Execute(ILorvitorCommandContext context)
        {
            return Task.FromResult(Export(context));
        }

        private bool Export(ILorvitorCommandContext context)
        {
            RecordingPeriod originalPeriod = context.Workspace.Periods.Active;
            RecordingPeriod[] periods = context.Workspace.Periods.DaysPeriods;
            int nightNumber = 1;
            // Nights are numbered from 1, and the first night whose file cannot be written stops
            // the loop with false.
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

        private static bool ExportStatistics(ILorvitorCommandContext context, int nightNumber, RecordingPeriod period)
        {
            string outputXmlPath = Path.Combine(context.Settings.GetOutputDirectory(), "ReportParameters_" + nightNumber.ToString() + ".xml");

            XmlTextWriter writer = null;
            try
            {
                // Parameter values are computed for the active period, so the period is switched
                // before any value is read.
                context.Workspace.Periods.SetActivePeriod(period);
                // The file is created or overwritten, encoded as UTF-8.
                writer = new XmlTextWriter(outputXmlPath, System.Text.Encoding.UTF8);

                writer.WriteStartDocument();
                writer.WriteStartElement("parameters");

                foreach (IParameter parameter in context.Application.Parameters)
                {
                    // An exception from one parameter is swallowed, and the loop moves on to the
                    // next.
                    try
                    {
                        if (parameter != null)
                        {
                            string value = ApplicationParameterTranslator.GetValueAsString(parameter, context.Workspace);
                            string identifier = string.Empty;
                            CustomWorkspaceParameter custom = parameter as CustomWorkspaceParameter;
                            // Custom parameters are identified by their alias, or by their name
                            // when the alias is empty, and keep their own label. Other parameters
                            // use their definition as both id and label.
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
                            // Spaces are removed from the id only: "Sleep Time" gives the id
                            // SleepTime, while the label keeps the space.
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
                // Any other failure, such as a file that cannot be created, is reported with code
                // 0, the exception message and its stack trace.
                context.WriteError(0, error.Message, error.StackTrace);
                return false;
            }
            finally
            {
                // The writer is closed on every path, so the file is released even after an error.
                if (writer != null)
                    writer.Close();
            }
            return true;
        }
    }
}
