/*
 * Renders trend graphs to PNG files, one set for each night of the loaded recording. Export walks
 * the day periods, making each one the active period, and passes either its analysis window or the
 * whole night to ExportImages. ExportImages reads the report configuration XML, takes a title from
 * title report parts and hands each TrendOverview part to ExportImage. ExportImage draws each of
 * the part's canvases with TrendViewGenerator and saves it as <title>_<night>.png in the output
 * folder.
 */
using System;
using System.Drawing;
using System.Drawing.Imaging;
using System.IO;
using System.Threading.Tasks;
using System.Xml;

using Lorvitor.ApplicationModel;
using Lorvitor.ComponentModel;
using BraneRix.UI.Forms.Controls;

namespace Lorvitor.SelveZa.CommandLineHandlers.LorvitorCommandLineHandler
{
    /// <summary>
    /// /graph: renders the TrendOverview graphs of a report configuration file to PNG for each night.
    /// The graphs are drawn by TrendViewGenerator.
    /// </summary>
    internal class LorvitorExportGraphTask : LorvitorCommandLineTask
    {
        public override string Name
        {
            get 
            {
                return "Export Graph";
            }
        }
        public override string Description
        {
            get { return "Exports the trend graphs of a report configuration for each night"; }
        }
        public override string[] Usages
        {
            get { return new[] { ArgumentStrings.OpenRecording + " /graph <configuration_file> /output <output_path>" }; }
        }

        protected override Task<bool> Execute(ILorvitorCommandContext context)
        {
            return Task.FromResult(Export(context));
        }

        private bool Export(ILorvitorCommandContext context)
        {
            // Nights are numbered from 1 in the order of DaysPeriods, and the number goes into the
            // file names.
            RecordingPeriod[] periods = context.Workspace.Periods.DaysPeriods;
            int nightCounter = 1;
            RecordingPeriod activePeriod = context.Workspace.Periods.Active;
            try
            {
                foreach (RecordingPeriod period in periods)
                {
                    context.Workspace.Periods.SetActivePeriod(period);
                    
                    // When the active period has a non-empty analysis window, the graphs cover its
                    // enclosing span; otherwise they cover the whole night.
                    if (context.Workspace.Periods.Analysis != null && !context.Workspace.Periods.Analysis.IsEmpty)
                    {
                        ExportImages(context, nightCounter, context.Workspace.Periods.Analysis.Enclosing);
                    }
                    else
                    {
                        ExportImages(context, nightCounter, period);
                    }
                    nightCounter++;
                }
            }
            catch (Exception )
            {
                // Any exception ends the export and returns false without an error message; images
                // already saved stay on disk.
                return false;
            }
            return true;
        }

        private bool ExportImages(ILorvitorCommandContext context, int nightCounter, Period period)
        {
            // the new settings give /graph a configuration file holding the older report template's XML (ExportGraphConfigurationFile)
            // where the older ones gave the template's name (ExportGraphTemplate, found through the old API's FindAnyReport; the new
            // API's report templates are documents, not this XML)
            string configurationFile = context.Settings.ExportGraphConfigurationFile;

            // The configuration file is read again for every night; when it is missing, this night
            // gives error 401 and false.
            if (File.Exists(configurationFile))
            {
                XmlDocument templateDocument = new XmlDocument();
                templateDocument.XmlResolver = null;
                templateDocument.Load(configurationFile);
                // ReportPart elements are found at any depth, in document order. A Title or
                // SimpleTitle part sets the name used by the TrendOverview parts that follow it,
                // so a title must come before the graphs it names.
                XmlNodeList reportParts = templateDocument.DocumentElement.SelectNodes(".//ReportPart");

                string name = string.Empty;
                foreach (XmlNode reportPartNode in reportParts)
                {
                    if (reportPartNode["ID"] != null)
                    {
                        string componentID = reportPartNode["ID"].InnerText;
                        if (componentID == "BraneRix.ReportPart.Title" || componentID == "BraneRix.ReportPart.SimpleTitle")
                        {
                            name = GetHeaderName(reportPartNode, configurationFile);
                        }
                        else if (componentID == "BraneRix.ReportPart.TrendOverview")
                        {
                            ExportImage(reportPartNode, context, nightCounter, period, name);
                        }
                    }
                }

                return true;
            }

            context.WriteError(401, "Image report not located: " + configurationFile, string.Empty);

            return false;
        }

        private void ExportImage(XmlNode reportPartNode, ILorvitorCommandContext context, int nightCounter, Period period, string name)
        {
            // Each Item whose Key is TrendOverview names a canvas in its Value, and every such
            // item gives one image.
            XmlNodeList items = reportPartNode.SelectNodes(".//Item");
            // The invalid-signal periods from the active unfiltered statistics for this span are
            // handed to the renderer.
            Periods invalidPeriods = context.Workspace.Statistics.Active.Unfiltered[period][FullTypes.Signal.Invalid].Periods.Content;
            
            foreach (XmlNode itemNode in items)
            {
                if (itemNode["Key"] != null && itemNode["Key"].InnerText == "TrendOverview")
                {
                    string canvasID = itemNode["Value"].InnerText;
                    TrendViewGenerator generator = new TrendViewGenerator(context.Workspace);
                    // The image width comes from the GraphWidth setting. A null image is reported
                    // as error 402, and the loop goes on to the next item.
                    Image bitmap = generator.RenderGraph(canvasID, context.Settings.GraphWidth, period, invalidPeriods);
                    if (bitmap != null)
                    {
                        // An empty title falls back to "Graph": title "Sleep" on night 2 gives
                        // Sleep_2.png, and no title gives Graph_2.png.
                        name = string.IsNullOrEmpty(name) ? "Graph" : name;
                        string filename = Path.Combine(context.Settings.GetOutputDirectory(), name + "_" + nightCounter.ToString() + ".png");
                        bitmap.Save(filename, ImageFormat.Png);
                    }
                    else
                    {
                        context.WriteError(402, "Failed to generate image: " + name,  string.Empty);
                    }
                }
            }
        }

        /// <summary>
        /// Returns the first Value element inside the title part; without one, it returns the
        /// configuration file's name without extension, so Trends.xml gives Trends.
        /// </summary>
        private string GetHeaderName(XmlNode reportPartNode, string configurationFile)
        {
            XmlNode valueNode = reportPartNode.SelectSingleNode(".//Value");
            if (valueNode != null)
            {
                return valueNode.InnerText;
            }
            return Path.GetFileNameWithoutExtension(configurationFile);
        }
    }
}
