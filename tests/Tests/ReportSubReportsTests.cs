using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Text;
using BraneRix.ReportingSheets;
using DataDynamics.ActiveReports;
using Lorvitor.ApplicationModel;
using Lorvitor.ComponentModel;
using Xunit;

namespace Tests
{
    /// <summary>053's hypnogram and marker table parts in a report the viewer sheet generates and exports.</summary>
    [Collection("PluginLoader")]
    public class ReportSubReportsTests
    {
        // ReportPartsTests' made night (10 obstructive apneas in 2 hours), its application answering the two part plugins,
        // the event types and one event group (the obstructive apnea) for any name
        static IWorkspace MadeNight()
        {
            var night = ReportPartsTests.MadeNight();
            var types = new Lorvitor.DataManagementFW.EventTypes.EventTypes(new Dictionary<string, IEventType>());
            var apneas = Answering<IEventGroup>.Make(new Dictionary<string, object> { ["get_Name"] = "Apneas", ["get_Label"] = "Apneas", ["get_Types"] = new[] { types[FullTypes.Apnea.Obstructive] } });
            var events = Answering<IEventManager>.Make(new Dictionary<string, object> { ["get_Types"] = types,
                ["get_Groups"] = Answering<IEventGroups>.Make(new Dictionary<string, object> { ["get_Item"] = apneas }) });
            var plugins = Answering<IAppPlugins>.Make(new Dictionary<string, object> { ["FindByType"] = new IPlugin[] { new HypnogramSubReportPlugin(), new MarkerTableSubReportPlugin() } });
            var settings = Answering<IAppSettings>.Make(new Dictionary<string, object> { ["GetIntValue"] = 0, ["GetBoolValue"] = false });
            var application = Answering<IApplication>.Make(new Dictionary<string, object> { ["get_Events"] = events, ["get_Settings"] = settings, ["get_Plugins"] = plugins });
            return Answering<IWorkspace>.Make(new Dictionary<string, object>
            {
                ["get_Application"] = application, ["get_IsLoaded"] = true, ["get_Recording"] = night.Recording, ["get_Statistics"] = night.Statistics,
                ["get_Periods"] = night.Periods, ["get_IsAutomatic"] = true, ["get_EpochSize"] = TimeSpan.FromSeconds(30), ["get_DeviceStatus"] = DeviceStatus.None,
            });
        }

        [Fact]
        public void A_report_with_a_hypnogram_and_a_group_marker_table_generates_for_a_made_night()
        {
            string Property(string key, Type type, string value) => $"<Property><Key>{key}</Key><Type>{type.FullName}</Type><Value>{value}</Value></Property>";
            var template = new ReportDescription("Night", "", Encoding.UTF8.GetBytes("<Report><ReportPart><ID>BraneRix.ReportPart.Hypnogram</ID></ReportPart>"
                + "<ReportPart><ID>BraneRix.ReportPart.MarkerTable</ID><Properties><Bag>" + Property("MarkerFilterType", typeof(int), "2")
                + Property("MarkerGroup", typeof(string), "Apneas") + "</Bag></Properties></ReportPart></Report>"));
            var sheet = (ReportViewerSheet)new ReportViewerSheetPlugin().CreateSheet(MadeNight(), "", template);
            var path = Path.Combine(Path.GetTempPath(), "dalbevik-subreports-" + Guid.NewGuid().ToString("N") + ".html");
            try
            {
                sheet.Export(path);
                // the table's one row (the group's marker): count 10, 5.0 an hour, 3.3 min, 2.8 % of time in bed, 20 s each
                Assert.Contains("<p>10</p>\n<p>5.0</p>\n<p>3.3</p>\n<p>2.8</p>\n<p>20.0</p>", File.ReadAllText(path));
            }
            finally { File.Delete(path); }

            var report = (ActiveReport)typeof(ReportViewerSheet).GetField("_report", System.Reflection.BindingFlags.NonPublic | System.Reflection.BindingFlags.Instance).GetValue(sheet);
            var parts = report.Sections.SelectMany(s => s.Controls).OfType<SubReport>().Select(s => s.Report).ToArray();
            // the group's marker alone: no row for the night's desaturations, positions or stages
            Assert.DoesNotContain(parts.OfType<MarkerTableSubReport>().Single().Sections.SelectMany(s => s.Controls), c => c.Name.StartsWith("_cell_2_"));
            var hypnogram = parts.OfType<HypnogramSubReport>().Single();
            Assert.NotNull(hypnogram.Sections.SelectMany(s => s.Controls).OfType<Picture>().Single().Image);
        }
    }
}
