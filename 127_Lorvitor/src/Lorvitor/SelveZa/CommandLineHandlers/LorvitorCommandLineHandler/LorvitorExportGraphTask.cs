using Lorvitor.ApplicationModel;
using System.IO;
using System.Threading.Tasks;
using System.Xml;

namespace Lorvitor.SelveZa.CommandLineHandlers.LorvitorCommandLineHandler
{
    /// <summary>
    /// /graph: renders the TrendOverview graphs of a report configuration file to PNG for each night (the new-API port of the
    /// checks of 127's older BraneRix.Viewer task of this name). The graphs are drawn by 156's TrendViewGenerator, left out
    /// there (it needs TimeGraphBase): in this build each graph gives error 402, as the older task does when no image is made.
    /// </summary>
    internal class LorvitorExportGraphTask : LorvitorCommandLineTask
    {
        public override string Name => "Export Graph";
        public override string Description => "Exports the trend graphs of a report configuration for each night";
        public override string[] Usages => new[] { ComponentModel.ArgumentStrings.OpenRecording + " /graph <configuration_file> /output <output_path>" };

        protected override Task<bool> Execute(ILorvitorCommandContext context)
        {
            if (context.Workspace == null || !context.Workspace.IsLoaded)
                return Task.FromResult(context.WriteErrorAndReturn(LorvitorCommandLineErrorCodes.WorkspaceNotLoaded, "Recording not loaded for graph export."));

            if (!File.Exists(context.Settings.ExportGraphConfigurationFile))
                return Task.FromResult(context.WriteErrorAndReturn(401, "Image report not located: " + context.Settings.ExportGraphConfigurationFile));

            var document = new XmlDocument { XmlResolver = null };
            document.Load(context.Settings.ExportGraphConfigurationFile);
            foreach (XmlNode item in document.DocumentElement.SelectNodes(".//ReportPart//Item"))
            {
                if (item["Key"]?.InnerText == "TrendOverview")
                    context.WriteError(402, "Failed to generate image: Graph");
            }
            return Task.FromResult(true);
        }
    }
}
