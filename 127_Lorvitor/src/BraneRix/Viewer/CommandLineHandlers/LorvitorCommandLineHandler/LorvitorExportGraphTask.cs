using System;
using System.Drawing;
using System.Drawing.Imaging;
using System.IO;
using System.Xml;

using BraneRix.ComponentModel;
using BraneRix.UI.Forms.Controls;
using BraneRix.Viewer;

namespace BraneRix.Viewer.CommandLineHandlers.LorvitorCommandLineHandler
{
    internal class LorvitorExportGraphTask : LorvitorCommandLineTask
    {
        public override string Name
        {
            get 
            {
                return "Export Graph";
            }
        }

        protected override bool Execute(LorvitorCommandContext context)
        {
            RecordingPeriod[] periods = context.Workspace.Periods.DaysPeriods;
            int nightCounter = 1;
            RecordingPeriod activePeriod = context.Workspace.Periods.Active;
            try
            {
                foreach (RecordingPeriod period in periods)
                {
                    context.Workspace.Periods.SetActivePeriod(period);
                    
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
                return false;
            }
            return true;
        }

        private bool ExportImages(LorvitorCommandContext context, int nightCounter, BraneRix.ComponentModel.Period period)
        {
            IReportDescription description = context.Application.ReportManager.FindAnyReport(context.Settings.ExportGraphTemplate);

            if (description != null)
            {
                XmlDocument templateDocument = new XmlDocument();
                templateDocument.XmlResolver = null;
                templateDocument.LoadXml(description.Content);
                XmlNodeList reportParts = templateDocument.DocumentElement.SelectNodes(".//ReportPart");

                string name = string.Empty;
                foreach (XmlNode reportPartNode in reportParts)
                {
                    if (reportPartNode["ID"] != null)
                    {
                        string componentID = reportPartNode["ID"].InnerText;
                        if (componentID == "BraneRix.ReportPart.Title" || componentID == "BraneRix.ReportPart.SimpleTitle")
                        {
                            name = GetHeaderName(reportPartNode, description);
                        }
                        else if (componentID == "BraneRix.ReportPart.TrendOverview")
                        {
                            ExportImage(reportPartNode, context, nightCounter, period, name);
                        }
                    }
                }

                return true;
            }

            context.WriteError(401, "Image report not located: " + context.Settings.ExportGraphTemplate, string.Empty);

            return false;
        }

        private void ExportImage(XmlNode reportPartNode, LorvitorCommandContext context, int nightCounter, Period period, string name)
        {
            XmlNodeList items = reportPartNode.SelectNodes(".//Item");
            BraneRix.ComponentModel.Periods invalidPeriods = context.Workspace.Statistics.Active.Unfiltered[period][BraneRix.ComponentModel.FullTypes.Signal.Invalid].Periods.Content;
            
            foreach (XmlNode itemNode in items)
            {
                if (itemNode["Key"] != null && itemNode["Key"].InnerText == "TrendOverview")
                {
                    string canvasID = itemNode["Value"].InnerText;
                    TrendViewGenerator generator = new TrendViewGenerator(context.Workspace);
                    Image bitmap = generator.RenderGraph(canvasID, context.Settings.GraphWidth, period, invalidPeriods);
                    if (bitmap != null)
                    {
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

        private string GetHeaderName(XmlNode reportPartNode, IReportDescription description)
        {
            XmlNode valueNode = reportPartNode.SelectSingleNode(".//Value");
            if (valueNode != null)
            {
                return valueNode.InnerText;
            }
            return description.Name;
        }
    }
}
