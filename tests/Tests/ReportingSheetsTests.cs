/*
 * Covers the report viewer and template editor sheets, plus the exe's report and graph tasks. The
 * exe tests build a recording under a temporary root with ExeHandlersTests, run the exe with
 * command-line arguments and inspect the files written to the work folder's out directory. The
 * sheet tests build a stub workspace over ReportPartsTests' made night whose application answers
 * two fixed part plugins, settings and a report manager. They show each sheet through
 * SheetsTests.Show and act on it inside that call's callback. The loader test copies this assembly
 * alone into a fresh plugin folder and checks the plugin IDs it yields.
 */
using System;
using System.IO;
using System.Linq;
using System.Collections.Generic;
using System.Net;
using System.Text;
using System.Windows.Forms;
using BraneRix.ReportEngine;
using BraneRix.ReportingSheets;
using Lorvitor.ApplicationModel;
using Lorvitor.ComponentModel;
using Xunit;

namespace Tests
{
    // The report viewer sheet and the /graph task, run by the exe as a user runs them (ExeHandlersTests' install and
    // recording: a Thorax belt signal from 22:00 on 2024-03-01, its scoring "night" with one S2 epoch).
    [Collection("PluginLoader")]
    public class ReportingSheetsTests
    {
        [Fact]
        public void Report_task_run_by_the_exe_writes_the_report_viewers_report_in_each_format()
        {
            var root = Path.Combine(Path.GetTempPath(), "dalbevik-report-" + Guid.NewGuid().ToString("N"));
            try
            {
                // Returns the work folder that the exe runs in, holding the recording "rec".
                var work = ExeHandlersTests.MakeRecording(root);
                // a report viewer template in the user's report folder: the recording-information and sleep-summary parts
                var reports = Path.Combine(Path.Combine(root, ".local", "share") + @"\Lorvitor Medical\Dalbevik", "Reports-en");
                Directory.CreateDirectory(reports);
                // The parts are listed in order: recording information first, then sleep summary.
                File.WriteAllText(Path.Combine(reports, "Night.xml"), "<Report><ReportPart><ID>BraneRix.ReportPart.LorvitorRecordingInformation</ID></ReportPart>" +
                    "<ReportPart><ID>BraneRix.ReportPart.LorvitorSleepSummary</ID></ReportPart></Report>");

                // the report parts read the UI culture's name (a Windows user always has one; Mono's comes from LANG)
                foreach (var format in new[] { "pdf", "rtf", "html", "xls" })
                    Assert.DoesNotContain("Fail", ExeHandlersTests.Run(root, work, "/lorvitor /recording rec /exportevents night /report Night " + format + " /output out", "en_US.UTF-8"));

                // Decoded so that entity-encoded characters compare as plain text; the file name
                // is the template name with "_1" and the format's extension.
                var html = WebUtility.HtmlDecode(File.ReadAllText(Path.Combine(work, "out", "Night_1.html")));
                // The date is formatted with en-US's short "d" pattern (month/day/year), matching
                // the en_US locale of the run.
                Assert.Contains("<p>Recording Date</p>\n<p>" + LorvitorTasksTests.Start.ToString("d", new System.Globalization.CultureInfo("en-US")) + "</p>", html);
                Assert.Contains("<p>Recording Duration</p>\n<p>60s</p>", html);
                // Each format is checked by a marker of its file type: the PDF header, an RTF
                // paragraph mark and the SpreadsheetML namespace.
                Assert.StartsWith("%PDF-1.4", File.ReadAllText(Path.Combine(work, "out", "Night_1.pdf")));
                Assert.Contains(@"\par", File.ReadAllText(Path.Combine(work, "out", "Night_1.rtf")));
                Assert.Contains("urn:schemas-microsoft-com:office:spreadsheet", File.ReadAllText(Path.Combine(work, "out", "Night_1.xls")));
            }
            finally
            {
                // Cleanup errors are swallowed so that they cannot hide the test's own result.
                try { Directory.Delete(root, true); } catch (IOException) { }
            }
        }

        [Fact]
        public void The_programs_loader_lists_the_report_sheet_plugins()
        {
            string plugins = Path.Combine(Path.GetTempPath(), "dalbevik-sheets-" + Guid.NewGuid().ToString("N"), "Plugins");
            Directory.CreateDirectory(plugins);
            // The folder holds only the assembly that contains the report sheets, so every plugin
            // found comes from it.
            File.Copy(typeof(ReportViewerSheetPlugin).Assembly.Location, Path.Combine(plugins, Path.GetFileName(typeof(ReportViewerSheetPlugin).Assembly.Location)));
            // Clears the loader's static _plugins field before loading; the collection attribute
            // keeps the other tests that share this static from running at the same time.
            typeof(PluginLoader).GetField("_plugins", System.Reflection.BindingFlags.NonPublic | System.Reflection.BindingFlags.Static).SetValue(null, null);
            // The null handler is cast to the delegate type to pick that overload.
            var found = PluginLoader.LoadPlugins((PluginLoader.PluginLoadedEventHandler)null, plugins);
            // Ordinal order, so for example "ReportEditorSheet" comes before "ReportOptions" and
            // "ReportViewer" comes last.
            Assert.Equal(new[] { "BraneRix.ReportEditorSheet", "BraneRix.ReportOptions", "BraneRix.ReportPart.ActiveAssociations", "BraneRix.ReportPart.AnalysisProtocol", "BraneRix.ReportPart.Bookmarks", "BraneRix.ReportPart.Hypnogram", "BraneRix.ReportPart.InterpretationNotes",
                "BraneRix.ReportPart.MarkerBarView", "BraneRix.ReportPart.MarkerPlot", "BraneRix.ReportPart.MarkerTable", "BraneRix.ReportPart.MarkerValue", "BraneRix.ReportPart.MarkerView", "BraneRix.ReportPart.RecordingInformation", "BraneRix.ReportPart.ReportSmallTitle", "BraneRix.ReportPart.ReportTitle", "BraneRix.ReportPart.SubjectNotes", "BraneRix.ReportPart.Title", "BraneRix.ReportPart.TrendOverview", "BraneRix.ReportViewer" }, found.Select(p => p.ID).OrderBy(n => n, StringComparer.Ordinal));
        }

        /// <summary>
        /// Order matters: Parts[1], the recording information part, is the one the editor test
        /// adds.
        /// </summary>
        static readonly IPlugin[] Parts = { new BraneRix.PSGReportParts.RespirationOverviewPartPlugin(), new BraneRix.PSGReportParts.RecordingInformationReportPartPlugin() };

        // ReportPartsTests' made night, its application also answering the report part plugins and the report manager
        static IWorkspace MadeNight(IReportManager reports, Func<ISheet> active = null)
        {
            var night = ReportPartsTests.MadeNight();
            var plugins = Answering<IAppPlugins>.Make(new Dictionary<string, object> { ["FindByType"] = Parts });
            // GetIntValue answers 0 for every key, while GetBoolValue is computed per call from
            // its arguments and is true only for "Report.ShowExportUI".
            var settings = Answering<IAppSettings>.Make(new Dictionary<string, object> { ["GetIntValue"] = 0,
                ["GetBoolValue"] = (Func<object[], object>)(a => (string)a[0] == "Report.ShowExportUI") });
            var application = Answering<IApplication>.Make(new Dictionary<string, object> { ["get_SignalTypes"] = night.Application.SignalTypes, ["get_Settings"] = settings,
                ["get_Plugins"] = plugins, ["get_ReportManager"] = reports });
            return Answering<IWorkspace>.Make(new Dictionary<string, object>
            {
                ["get_Application"] = application, ["get_IsLoaded"] = true, ["get_Recording"] = night.Recording, ["get_Statistics"] = night.Statistics,
                ["get_Periods"] = night.Periods, ["get_IsClosing"] = false, ["get_IsAutomatic"] = false, ["get_EpochSize"] = TimeSpan.FromSeconds(30), ["get_DeviceStatus"] = DeviceStatus.None,
                ["get_ActiveSheet"] = (Func<object[], object>)(a => active?.Invoke()),
            });
        }

        /// <summary>
        /// Flattens the whole control tree depth-first, each control before its descendants,
        /// because the named controls sit inside containers.
        /// </summary>
        static IEnumerable<Control> All(Control c) => c.Controls.Cast<Control>().SelectMany(x => new[] { x }.Concat(All(x)));

        // the template editor on a template of the report folder: a part added from the available ones and saved into it
        [Fact]
        public void Template_editor_sheet_adds_a_report_part_and_saves_the_template()
        {
            var folder = Path.Combine(Path.GetTempPath(), "dalbevik-reports-" + Guid.NewGuid().ToString("N"));
            Directory.CreateDirectory(folder);
            File.WriteAllText(Path.Combine(folder, "Night.xml"), "<Report><ReportPart><ID>BraneRix.ReportPart.LorvitorRespirationOverview</ID></ReportPart></Report>");
            var reports = new ReportManager(new BraneRix.UI.Core.ReportFolderSettingsProvider(folder, null));
            // Single requires exactly one entry named "Night" in the folder.
            var template = reports.GetReportTemplate(reports.FindReportEntries("Night").Single());
            var sheet = new ReportEditorSheet(MadeNight(reports), "Night", template) { Action = ReportEditorSheet.EditAction.Edit };

            SheetsTests.Show(sheet, "report-editor-sheet.png", control =>
            {
                var available = All(control).OfType<ListView>().Single(l => l.Name == "_availableReportPartsListView");
                // The available list shows both plugins' names in name order.
                Assert.Equal(Parts.Select(p => p.Name).OrderBy(n => n), available.Items.Cast<ListViewItem>().Select(i => i.Text));
                // Matched by reference to the plugin object in the item's Tag, not by its text.
                available.Items.Cast<ListViewItem>().Single(i => i.Tag == Parts[1]).Selected = true;
                // a double click on the selected part adds it
                control.GetType().GetMethod("_availableReportPartsListView_DoubleClick", System.Reflection.BindingFlags.NonPublic | System.Reflection.BindingFlags.Instance).Invoke(control, new object[] { available, EventArgs.Empty });
                All(control).OfType<Button>().Single(b => b.Name == "_saveButton").PerformClick();
            });

            // The existing part stays first and the added part follows, so adding appends to the
            // template.
            Assert.Equal(new[] { "BraneRix.ReportPart.LorvitorRespirationOverview", "BraneRix.ReportPart.LorvitorRecordingInformation" },
                System.Xml.Linq.XDocument.Load(Path.Combine(folder, "Night.xml")).Root.Elements("ReportPart").Select(e => (string)e.Element("ID")));
        }

        // the viewer sheet on the made night, shown
        // under Xvfb (report-viewer-sheet.png in the temp folder), then printed
        [Fact]
        public void Report_viewer_sheet_shows_its_generated_report_and_prints_it()
        {
            // No report manager: the viewer sheet gets its template directly.
            var workspace = MadeNight(null);
            var template = new ReportDescription("Respiration", "", Encoding.UTF8.GetBytes("<Report><ReportPart><ID>BraneRix.ReportPart.LorvitorRespirationOverview</ID></ReportPart></Report>"));
            var sheet = (ReportViewerSheet)new ReportViewerSheetPlugin().CreateSheet(workspace, "", template);

            var culture = System.Threading.Thread.CurrentThread.CurrentUICulture;
            // The parts read the UI culture, so en-US is set for the run and restored in finally.
            System.Threading.Thread.CurrentThread.CurrentUICulture = new System.Globalization.CultureInfo("en-US");
            try
            {
                SheetsTests.Show(sheet, "report-viewer-sheet.png", control =>
                {
                    // the workspace shows it: the report is generated in the background
                    sheet.IsVisible = true;
                    // Polls up to 100 times with 20 ms sleeps (about 2 s) while pumping messages
                    // so that the background results reach the list; it stops as soon as the first
                    // item appears.
                    for (var i = 0; i < 100 && control.Controls.OfType<ListBox>().Single().Items.Count == 0; i++) { Application.DoEvents(); System.Threading.Thread.Sleep(20); }
                    // AHI: 10 apneas in 2 hours
                    Assert.Contains("5.0", control.Controls.OfType<ListBox>().Single().Items.Cast<string>());
                });
            }
            finally { System.Threading.Thread.CurrentThread.CurrentUICulture = culture; }

            // printing hands the document to its printer: this machine has none, which Mono's printing answers
            Assert.Throws<System.Drawing.Printing.InvalidPrinterException>(() => sheet.Print());
        }

        // the viewer's export as a user runs it: its dialog (answered with a name typed without an extension) saves the
        // report as the dialog's first filter, PDF
        [Fact]
        public void Report_viewer_export_writes_the_report_to_the_file_chosen_in_its_dialog()
        {
            ReportViewerSheet sheet = null;
            // The lambda captures the variable, so the workspace reports the sheet once it is
            // assigned below.
            var workspace = MadeNight(null, () => sheet);
            sheet = (ReportViewerSheet)new ReportViewerSheetPlugin().CreateSheet(workspace, "", new ReportDescription("Respiration", "",
                Encoding.UTF8.GetBytes("<Report><ReportPart><ID>BraneRix.ReportPart.LorvitorRespirationOverview</ID></ReportPart></Report>")));
            // A path with no extension in a fresh folder; only the folder is created.
            var file = Path.Combine(Path.GetTempPath(), "dalbevik-export-" + Guid.NewGuid().ToString("N"), "Respiration");
            Directory.CreateDirectory(Path.GetDirectoryName(file));
            var culture = System.Threading.Thread.CurrentThread.CurrentUICulture;
            System.Threading.Thread.CurrentThread.CurrentUICulture = new System.Globalization.CultureInfo("en-US");
            try
            {
                // The answer is disposed as soon as ShowExportDialog returns.
                SheetsTests.Show(sheet, "report-viewer-export.png", control => { using (FileDialogAnswer.With(file)) sheet.ShowExportDialog(); });
            }
            finally { System.Threading.Thread.CurrentThread.CurrentUICulture = culture; }
            // The PDF filter supplies the ".pdf" extension missing from the typed name.
            Assert.StartsWith("%PDF-1.4", File.ReadAllText(file + ".pdf"));
        }

        [Fact]
        public void Graph_task_run_by_the_exe_writes_the_configurations_trend_graph_as_a_png()
        {
            var root = Path.Combine(Path.GetTempPath(), "dalbevik-graph-" + Guid.NewGuid().ToString("N"));
            try
            {
                var work = ExeHandlersTests.MakeRecording(root);
                // Builds one property entry: the key, the full type name (for example
                // System.Boolean) and the value as text.
                string Property(string key, Type type, string value) =>
                    $"<Property><Key>{key}</Key><Type>{type.FullName}</Type><Value>{value}</Value></Property>";
                // One signal graph of the thorax belt signal, drawn in red and autoscaled, 100
                // pixels high.
                string graph = "<TrendOverview><Graph><Type>SignalGraph</Type><Properties><Bag>"
                    + Property("UseSignalGroup", typeof(bool), "False") + Property("InputSignalType", typeof(string), SignalTypes.ThoraxBeltAC.ToString())
                    + Property("SignalColor", typeof(string), "#FF0000") + Property("AutoScale", typeof(bool), "True") + Property("GraphHeight", typeof(int), "100")
                    + "</Bag></Properties></Graph></TrendOverview>";
                // The graph XML is HTML-encoded so that it is stored as the text of Value rather
                // than as nested elements.
                File.WriteAllText(Path.Combine(work, "graph.xml"), "<Report><ReportPart><ID>BraneRix.ReportPart.TrendOverview</ID><Properties><Item><Key>TrendOverview</Key><Value>"
                    + WebUtility.HtmlEncode(graph) + "</Value></Item></Properties></ReportPart></Report>");

                Assert.DoesNotContain("Fail", ExeHandlersTests.Run(root, work, "/lorvitor /recording rec /graph graph.xml /output out"));

                using (var png = new System.Drawing.Bitmap(Path.Combine(work, "out", "Graph_1.png")))
                {
                    // the task's default width
                    Assert.Equal(700, png.Width);
                    // Visits every pixel index i as (i % width, i / width); with width 700, i =
                    // 701 is pixel (1, 1). It passes if any pixel is exactly opaque red, since
                    // ToArgb also compares alpha.
                    Assert.Contains(Enumerable.Range(0, png.Width * png.Height), i => png.GetPixel(i % png.Width, i / png.Width).ToArgb() == System.Drawing.Color.Red.ToArgb());
                }
            }
            finally
            {
                try { Directory.Delete(root, true); } catch (IOException) { }
            }
        }
    }
}
