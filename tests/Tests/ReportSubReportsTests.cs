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
    /// <summary>The hypnogram and marker table parts in a report the viewer sheet generates and exports.</summary>
    [Collection("PluginLoader")]
    public class ReportSubReportsTests
    {
        // ReportPartsTests' made night (10 obstructive apneas in 2 hours), its application answering the part plugins and
        // the installed event catalogue
        static IWorkspace MadeNight(IReportManager reports = null, IAppSettings settings = null)
        {
            var night = ReportPartsTests.MadeNight();
            var events = ExeHandlersTests.InstalledEvents();
            var plugins = Answering<IAppPlugins>.Make(new Dictionary<string, object> { ["FindByType"] = new IPlugin[] { new HypnogramSubReportPlugin(), new MarkerTableSubReportPlugin(), new SignalOverviewSubReportPlugin() } });
            settings = settings ?? Answering<IAppSettings>.Make(new Dictionary<string, object> { ["GetIntValue"] = 0, ["GetBoolValue"] = false });
            var application = Answering<IApplication>.Make(new Dictionary<string, object> { ["get_Events"] = events, ["get_Settings"] = settings, ["get_Plugins"] = plugins,
                ["get_SignalTypes"] = Answering<ISignalTypeManager>.Make(new Dictionary<string, object> { ["get_Types"] = new[] { new SignalType("SpO2") },
                    ["get_Groups"] = Answering<ISignalGroups>.Make(new Dictionary<string, object> { ["GetEnumerator"] = Enumerable.Empty<ISignalGroup>().GetEnumerator() }) }), ["get_ReportManager"] = reports, ["get_Parameters"] = Answering<Lorvitor.ParameterLibrary.IParameters>.Make(new Dictionary<string, object>()) });
            return Answering<IWorkspace>.Make(new Dictionary<string, object>
            {
                ["get_Application"] = application, ["get_IsLoaded"] = true, ["get_Recording"] = night.Recording, ["get_Statistics"] = night.Statistics,
                ["get_Periods"] = night.Periods, ["get_IsAutomatic"] = true, ["get_IsClosing"] = false, ["get_EpochSize"] = TimeSpan.FromSeconds(30), ["get_DeviceStatus"] = DeviceStatus.None,
            });
        }

        // settings answering their keys' values, else the default the caller hands
        class Settings : System.Runtime.Remoting.Proxies.RealProxy
        {
            private readonly Dictionary<string, object> _values;
            private Settings(Dictionary<string, object> values) : base(typeof(IAppSettings)) { _values = values; }
            public static IAppSettings Make(Dictionary<string, object> values) => (IAppSettings)new Settings(values).GetTransparentProxy();
            public override System.Runtime.Remoting.Messaging.IMessage Invoke(System.Runtime.Remoting.Messaging.IMessage msg)
            {
                var call = (System.Runtime.Remoting.Messaging.IMethodCallMessage)msg;
                object value = call.ArgCount > 0 && call.Args[0] is string key && _values.TryGetValue(key, out var v) ? v : call.ArgCount > 1 ? call.Args[1] : null;
                return new System.Runtime.Remoting.Messaging.ReturnMessage(value, null, 0, call.LogicalCallContext, call);
            }
        }

        static string Property(string key, Type type, string value) => $"<Property><Key>{key}</Key><Type>{type.FullName}</Type><Value>{value}</Value></Property>";

        [Fact]
        public void A_report_with_a_hypnogram_and_a_group_marker_table_generates_for_a_made_night()
        {
            var template = new ReportDescription("Night", "", Encoding.UTF8.GetBytes("<Report><ReportPart><ID>BraneRix.ReportPart.Hypnogram</ID></ReportPart>"
                + "<ReportPart><ID>BraneRix.ReportPart.MarkerTable</ID><Properties><Bag>" + Property("MarkerFilterType", typeof(int), "2")
                + Property("MarkerGroup", typeof(string), "Apnea") + "</Bag></Properties></ReportPart></Report>"));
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
    
        static IEnumerable<System.Windows.Forms.Control> All(System.Windows.Forms.Control c) => c.Controls.Cast<System.Windows.Forms.Control>().SelectMany(x => new[] { x }.Concat(All(x)));

        // the template editor hands the marker table's and hypnogram's editors the workspace and their saved properties, and
        // saves what they set
        [Fact]
        public void Template_editor_shows_and_saves_the_marker_table_and_hypnogram_settings()
        {
            var folder = Path.Combine(Path.GetTempPath(), "dalbevik-reports-" + Guid.NewGuid().ToString("N"));
            Directory.CreateDirectory(folder);
            File.WriteAllText(Path.Combine(folder, "Night.xml"), "<Report><ReportPart><ID>BraneRix.ReportPart.MarkerTable</ID><Properties><Bag>"
                + Property("MarkerFilterType", typeof(int), "2") + Property("MarkerGroup", typeof(string), "Apnea") + "</Bag></Properties></ReportPart>"
                + "<ReportPart><ID>BraneRix.ReportPart.Hypnogram</ID><Properties><Bag>" + Property("GraphHeight", typeof(int), "150") + "</Bag></Properties></ReportPart></Report>");
            var reports = new BraneRix.ReportEngine.ReportManager(new BraneRix.UI.Core.ReportFolderSettingsProvider(folder, null));
            var sheet = new ReportEditorSheet(MadeNight(reports), "Night", reports.GetReportTemplate(reports.FindReportEntries("Night").Single())) { Action = ReportEditorSheet.EditAction.Edit };

            SheetsTests.Show(sheet, "report-editor-marker-table.png", control =>
            {
                var editor = All(control).OfType<MarkerTableSubReportEditor>().Single();
                var radios = All(editor).OfType<System.Windows.Forms.RadioButton>().ToDictionary(r => r.Name);
                Assert.True(radios["_viewMarkersInGroupButton"].Checked);
                Assert.Equal("Apnea", ((IEventGroup)All(editor).OfType<System.Windows.Forms.ComboBox>().Single().SelectedItem).Name);
                radios["_viewAvailableMarkersButton"].Checked = true;
                // the hypnogram's editor: the part's saved height shown
                Assert.Equal("150", All(All(control).OfType<HypnogramSubReportEditor>().Single()).OfType<BraneRix.UI.Forms.Controls.NumericTextBox>().Single().Text);
                All(control).OfType<System.Windows.Forms.Button>().Single(b => b.Name == "_saveButton").PerformClick();
            });

            var saved = System.Xml.Linq.XDocument.Load(Path.Combine(folder, "Night.xml")).Root.Elements("ReportPart").Select(p => p.Descendants("Property")
                .ToDictionary(e => (string)e.Element("Key"), e => (string)e.Element("Value"))).ToArray();
            Assert.Equal("1", saved[0]["MarkerFilterType"]);
            // the hypnogram's group (the first listed: the part had none) and height under the names its part reads
            Assert.Equal(new[] { "150", "Activity" }, new[] { saved[1]["GraphHeight"], saved[1]["MarkerGroup"] });
        }

        // the signal overview (the trend overview part) stacks its graphs into one picture: a SpO2 signal and the hypnogram
        [Fact]
        public void Signal_overview_part_draws_its_graphs_for_a_made_night()
        {
            var night = MadeNight();
            string graph = "<TrendOverview><Graph><Type>SignalGraph</Type><Properties><Bag>" + Property("UseSignalGroup", typeof(bool), "False")
                + Property("InputSignalType", typeof(string), "SpO2") + Property("AutoScale", typeof(bool), "True") + Property("GraphHeight", typeof(int), "100")
                + "</Bag></Properties></Graph><Graph><Type>Hypnogram</Type><Properties><Bag>" + Property("GraphHeight", typeof(int), "50") + "</Bag></Properties></Graph></TrendOverview>";
            var properties = new PropertyBag();
            properties["TrendOverview"] = graph;
            IReportPart part = new SignalOverviewSubReportPlugin().CreateReportPart(night);
            part.Context = new BraneRix.ReportEngine.ReportContext(night, RecordingPeriod.Recording(night.Recording), properties);
            ((ActiveReport)part).Run();

            var picture = ((ActiveReport)part).Sections.SelectMany(s => s.Controls).OfType<Picture>().Single();
            Assert.NotNull(picture.Image);
            using (var g = new System.Windows.Forms.Control().CreateGraphics())
                // the two graphs, the last one's time axis and the gaps
                Assert.Equal((20 + 150 + 5) / g.DpiY, picture.Height, 3);
            // the SpO2 graph's lower half (below 90 %): the night's ten drops
            Assert.Equal(10, Marks(picture.Image, "signal-overview-part.png", 40, 80));
        }

        // the same part run again (a refresh formats it anew): its one graph stacked once, not once more each run
        [Fact]
        public void Signal_overview_part_run_twice_stacks_its_graph_once()
        {
            var night = MadeNight();
            var properties = new PropertyBag();
            properties["TrendOverview"] = "<TrendOverview><Graph><Type>Hypnogram</Type><Properties><Bag>" + Property("GraphHeight", typeof(int), "50") + "</Bag></Properties></Graph></TrendOverview>";
            IReportPart part = new SignalOverviewSubReportPlugin().CreateReportPart(night);
            part.Context = new BraneRix.ReportEngine.ReportContext(night, RecordingPeriod.Recording(night.Recording), properties);
            ((ActiveReport)part).Run();
            ((ActiveReport)part).Run();

            var picture = ((ActiveReport)part).Sections.SelectMany(s => s.Controls).OfType<Picture>().Single();
            using (var g = new System.Windows.Forms.Control().CreateGraphics())
                // the graph, its time axis and the gap
                Assert.Equal((20 + 50 + 2) / g.DpiY, picture.Height, 3);
        }

        // the marks a picture draws over its time axis: runs of columns holding dark opaque pixels in the rows given (runs
        // closer than 4 pixels joined: a drop's fall and rise), right of the y axis' labels (the left 30 pixels); saved to
        // the temp folder to look at
        static int Marks(System.Drawing.Image image, string name, int top, int bottom)
        {
            using (var bmp = new System.Drawing.Bitmap(image))
            {
                bmp.Save(Path.Combine(Path.GetTempPath(), name));
                var dark = Enumerable.Range(30, bmp.Width - 32).Select(x => Enumerable.Range(top, Math.Min(bottom, bmp.Height) - top)
                    .Any(y => { var c = bmp.GetPixel(x, y); return c.A > 0 && c.GetBrightness() < 0.5f; })).ToArray();
                return dark.Where((d, i) => d && !dark.Skip(i - 4).Take(Math.Min(i, 4)).Contains(true)).Count();
            }
        }

        // with the installed event catalogue alone: the trend sheet's hypnogram view picks the installed group of the night's
        // scoring stage (Sleep: wake, REM, N1, N2, N3 top to bottom) and draws the made night's N2 all night; the marker view
        // part draws its ten apneas in the apnea type's colour
        [Fact]
        public void A_made_nights_stages_show_in_the_hypnogram_view_and_its_apneas_in_the_marker_view_with_the_installed_catalogue()
        {
            var night = MadeNight();
            var done = new System.Threading.ManualResetEventSlim();
            var notify = Answering<Lorvitor.ComponentModel.UI.INotifyAsynchWorkDone>.Make(new Dictionary<string, object> { ["NotifyWorkDone"] = (Func<object[], object>)(a => { done.Set(); return null; }) });
            var workspace = Answering<IWorkspace>.Make(new Dictionary<string, object> { ["get_Application"] = night.Application, ["get_Recording"] = night.Recording, ["GetService"] = notify });
            var axis = new BraneRix.UI.Core.TimeAxis();
            axis.Initialize(ReportPartsTests.T0, ReportPartsTests.T0.AddHours(2), ReportPartsTests.T0, TimeSpan.FromHours(2));
            axis.SetAxisWidth(240, false);
            var info = new BraneRix.TrendViews.SleepPlotInfo { Sheet = Answering<ISheet>.Make(new Dictionary<string, object> { ["get_Workspace"] = workspace }), TimeAxis = axis };
            var view = new BraneRix.TrendViews.HypnogramView(info, 100) { Bounds = new System.Drawing.Rectangle(0, 0, 240, 100) };
            Assert.True(done.Wait(TimeSpan.FromMinutes(1)));
            using (var bmp = new System.Drawing.Bitmap(240, 100))
            {
                using (var g = System.Drawing.Graphics.FromImage(bmp))
                {
                    g.Clear(System.Drawing.Color.White);
                    view.Render(g, true);
                }
                bmp.Save(Path.Combine(Path.GetTempPath(), "hypnogram-view.png"));
                int Line(int x) { for (int y = 0; y < bmp.Height; y++) if (bmp.GetPixel(x, y).GetBrightness() < 0.5f) return y; return -1; }
                Assert.All(new[] { 60, 120, 180 }, x => Assert.InRange(Line(x), 60, 80));
            }

            var properties = new PropertyBag();
            properties["MarkerTypes"] = FullTypes.Apnea.Obstructive + ";";
            var part = (ActiveReport)new MarkerViewSubReportPlugin().CreateReportPart(night);
            ((IReportPart)part).Context = new BraneRix.ReportEngine.ReportContext(night, RecordingPeriod.Recording(night.Recording), properties);
            part.Run();
            var apnea = night.Application.Events.Types[FullTypes.Apnea.Obstructive].Properties.BackgroundColor.ToArgb();
            using (var bmp = new System.Drawing.Bitmap(part.Sections.SelectMany(s => s.Controls).OfType<Picture>().Single().Image))
            {
                bmp.Save(Path.Combine(Path.GetTempPath(), "marker-view-part.png"));
                // (below the legend)
                var coloured = Enumerable.Range(0, bmp.Width).Select(x => Enumerable.Range(bmp.Height / 2, bmp.Height / 2).Any(y => bmp.GetPixel(x, y).ToArgb() == apnea)).ToArray();
                Assert.Equal(10, coloured.Where((c, x) => c && (x == 0 || !coloured[x - 1])).Count());
            }
        }

        // the bar view pictures the made night's apneas and drops, a row each: ten marks across the night, below the legend
        // (under Mono in a bitmap: libgdiplus records no metafile)
        [Fact]
        public void Marker_bar_view_pictures_the_made_nights_apneas_and_drops()
        {
            var night = MadeNight();
            var properties = new PropertyBag();
            properties["MarkerTypes"] = FullTypes.Apnea.Obstructive + ";" + FullTypes.OxygenSaturation.Drop + ";";
            var part = (ActiveReport)new MarkerBarViewSubReportPlugin().CreateReportPart(night);
            ((IReportPart)part).Context = new BraneRix.ReportEngine.ReportContext(night, RecordingPeriod.Recording(night.Recording), properties);
            part.Run();
            var picture = part.Sections.SelectMany(s => s.Controls).OfType<Picture>().Single().Image;
            Assert.Equal(10, Marks(picture, "MarkerBarViewSubReport.png", 14, picture.Height - 20));
        }
    
        // The large-animal sleep statistics graph: the stages' minutes and shares of the made night (2 hours of N2)
        [Fact]
        public void Large_animal_statistics_graph_gives_the_stages_time_of_a_made_night()
        {
            var night = MadeNight();
            IReportPart part = new BraneRix.LargeAnimals.Reports.LargeAnimalSleepStatisticsGraphPlugin().CreateReportPart(night);
            part.Context = new BraneRix.ReportEngine.ReportContext(night, RecordingPeriod.Recording(night.Recording), new PropertyBag());
            ((ActiveReport)part).Run();

            string Field(string name) => ((ActiveReport)part).Sections.SelectMany(s => s.Controls).OfType<Label>().Single(c => c.Name == name).Text;
            Assert.Equal(new[] { "120.0", "100.0", "0", "0.0" }, new[] { Field("N2DurationResults"), Field("N2PercentResults"), Field("REMDurationResults"), Field("WakePercentResults") });
            // the chart's slices: wake, active wake, REM, N1, N2, N3; N2 the whole night
            var points = ((ActiveReport)part).Sections.SelectMany(s => s.Controls).OfType<ChartControl>().Single().Series[0].Points;
            Assert.Equal(new double[] { 0, 0, 0, 0, 100, 0 }, points.Select(p => p.YValues[0]));
        }
    
        // The transition grid over a made hour in 30 s epochs: 24 cycles of wake, N1, N2, N3, REM
        [Fact]
        public void Large_animal_transition_part_counts_the_stage_changes_of_a_made_hour()
        {
            // where the made signal starts
            var t0 = new DateTime(2026, 1, 1, 22, 0, 0);
            var scorings = new Lorvitor.ScoringEngine.Scorings();
            var scoring = (IAddMarkers)scorings.New(new ScoringKey("tech", "manual", ScoringType.Manual, t0));
            var cycle = new[] { FullTypes.Sleep.Wake, FullTypes.Sleep.N1, FullTypes.Sleep.N2, FullTypes.Sleep.N3, FullTypes.Sleep.REM };
            for (int e = 0; e < 120; e++)
                scoring.Add(new Marker(new Period(t0.AddSeconds(30 * e), TimeSpan.FromSeconds(30)), cycle[e % cycle.Length]));
            var signal = new MoreDetectorPluginsTests.MadeSignal("EEG", 1, new double[3600]);
            var recording = new BraneRix.DataEngine.Recording(new BraneRix.DataEngine.RecordingInfo(), new BraneRix.DataEngine.Signals(new ISignal[] { signal }), scorings, null, null);
            var active = new PeriodInfo(new Period(t0, TimeSpan.FromHours(1)), null);
            var statistics = new BraneRix.Statistics.StatisticsManager(active);
            statistics.Initialize(recording, location => signal);
            var periods = new BraneRix.Statistics.Periods.PeriodsManager(active);
            periods.Initialize(recording, statistics).Wait();
            var hour = Answering<IWorkspace>.Make(new Dictionary<string, object> { ["get_IsLoaded"] = true, ["get_Recording"] = recording, ["get_Statistics"] = statistics, ["get_Periods"] = periods });
            IReportPart part = new BraneRix.LargeAnimals.Reports.LargeAnimalSleepTransitionReportPartPlugin().CreateReportPart(hour);
            part.Context = new BraneRix.ReportEngine.ReportContext(hour, RecordingPeriod.Recording(recording), new PropertyBag());
            ((ActiveReport)part).Run();

            string Cell(string name) => ((ActiveReport)part).Sections.SelectMany(s => s.Controls).OfType<TextBox>().Single(c => c.Name == name).Text;
            // N1 -> N2, N2 -> N3 in each cycle; N1 -> wake never
            Assert.Equal(new[] { "24", "24", "0" }, new[] { Cell("Sleep43"), Cell("Sleep54"), Cell("Sleep13") });
        }
    
        // the viewer's Export command with the options page's choices: no dialog, a PDF named by the file-name pattern in the
        // chosen folder
        [Fact]
        public void Viewer_export_without_dialog_writes_the_pdf_into_the_chosen_folder_under_the_name_pattern()
        {
            var folder = Path.Combine(Path.GetTempPath(), "dalbevik-export-" + Guid.NewGuid().ToString("N"));
            Directory.CreateDirectory(folder);
            var settings = Settings.Make(new Dictionary<string, object> { ["Report.ShowExportUI"] = false, ["Report.SaveToRecordingLocation"] = false,
                ["Report.SaveLocation"] = folder, ["Report.Filename"] = "[ReportTitle] report" });
            var template = new ReportDescription("Night", "", Encoding.UTF8.GetBytes("<Report><ReportPart><ID>BraneRix.ReportPart.MarkerTable</ID></ReportPart></Report>"));
            var sheet = (ReportViewerSheet)new ReportViewerSheetPlugin().CreateSheet(MadeNight(null, settings), "Night", template);
            try
            {
                sheet.ShowExportDialog();
                Assert.StartsWith("%PDF-1.4", File.ReadAllText(Path.Combine(folder, "Night report.pdf")));
            }
            finally { Directory.Delete(folder, true); }
        }
    
        // the signal overview's editor in the template editor: a graph of its list picked shows that graph's editor, given
        // the graph's saved properties
        [Fact]
        public void Template_editor_shows_a_picked_overview_graphs_editor_with_its_properties()
        {
            var folder = Path.Combine(Path.GetTempPath(), "dalbevik-reports-" + Guid.NewGuid().ToString("N"));
            Directory.CreateDirectory(folder);
            string graph = "<TrendOverview><Graph><Type>SignalGraph</Type><Properties><Bag>" + Property("InputSignalType", typeof(string), "SpO2")
                + Property("GraphHeight", typeof(int), "120") + "</Bag></Properties></Graph></TrendOverview>";
            File.WriteAllText(Path.Combine(folder, "Night.xml"), "<Report><ReportPart><ID>BraneRix.ReportPart.TrendOverview</ID><Properties><Bag>"
                + Property("TrendOverview", typeof(string), System.Security.SecurityElement.Escape(graph)) + "</Bag></Properties></ReportPart></Report>");
            var reports = new BraneRix.ReportEngine.ReportManager(new BraneRix.UI.Core.ReportFolderSettingsProvider(folder, null));
            var sheet = new ReportEditorSheet(MadeNight(reports), "Night", reports.GetReportTemplate(reports.FindReportEntries("Night").Single())) { Action = ReportEditorSheet.EditAction.Edit };

            SheetsTests.Show(sheet, "report-editor-signal-overview.png", control =>
            {
                var graphs = All(control).OfType<System.Windows.Forms.ListView>().Single(l => l.Name == "_graphsListView");
                graphs.Items[0].Selected = true;
                for (var i = 0; i < 10; i++) { System.Windows.Forms.Application.DoEvents(); System.Threading.Thread.Sleep(20); }
                var signalView = All(control).OfType<SignalViewSubReportEditor>().Single();
                Assert.Equal("120", All(signalView).OfType<System.Windows.Forms.TextBox>().Single(t => t.Name == "_graphHeightTextBox").Text);
            });
        }
    }
}
