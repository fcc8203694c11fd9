using System;
using System.Collections.Generic;
using System.Drawing;
using System.IO;
using System.Linq;
using BraneRix.TXReportingSheets;
using BraneRix.TXReportingSheets.Charts;
using Lorvitor.ApplicationModel;
using Lorvitor.ComponentModel;
using TXTextControl;
using Xunit;

namespace Tests
{
    /// <summary>The report editor charts drawn through the drawing when a template is generated, over ReportPartsTests' made night.</summary>
    public class ReportChartsTests
    {
        [Fact]
        public void A_templates_position_chart_is_generated_into_a_picture_of_the_supine_hour_and_the_left_hour()
        {
            var workspace = NightWorkspace();
            using (var bmp = Generated(workspace, "Charting;PositionChart;{\"ShowXAxis\":false,\"ShowYAxis\":false,\"DrawBorder\":false,\"HighlightSupine\":false,\"ShowTimeAxisGrid\":false}"))
            {
                // rows top to bottom: upright, supine, left, right, prone; the first hour (left half) supine, the second left
                int Line(int x) { for (int y = 0; y < bmp.Height; y++) if (bmp.GetPixel(x, y).A > 0 && bmp.GetPixel(x, y).GetBrightness() < 0.5f) return y; return -1; }
                int quarter = bmp.Width / 4, fifth = bmp.Height / 5;
                Assert.InRange(Line(quarter), fifth, 2 * fifth);
                Assert.InRange(Line(3 * quarter), 2 * fifth, 3 * fifth);
            }
        }

        [Fact]
        public void A_templates_cumulative_pressure_chart_is_generated_over_a_night_with_a_PAP_pressure_signal()
        {
            // PAP titration over the whole night (the chart's default period is the PAP period)
            var night = ReportPartsTests.MadeNight(s => { s.Add(new Marker(new Period(ReportPartsTests.T0, TimeSpan.FromSeconds(1)), FullTypes.Period.PapTitrationStart));
                s.Add(new Marker(new Period(ReportPartsTests.T0.AddSeconds(7199), TimeSpan.FromSeconds(1)), FullTypes.Period.PapTitrationStop)); });
            // the program's signal types with a PAP group holding the made night's mask pressure (8 then 12 cmH2O)
            var types = new BraneRix.DataEngine.SignalTyping.SignalTypeManager();
            types.Groups.Add(new BraneRix.DataEngine.SignalTyping.SignalGroup("PAP", "PAP", false, new[] { SignalTypes.MaskPressure }));
            var workspace = Answering<IWorkspace>.Make(new Dictionary<string, object>
            {
                ["get_Application"] = Answering<IApplication>.Make(new Dictionary<string, object> { ["get_SignalTypes"] = types }),
                ["get_Recording"] = night.Recording, ["get_Statistics"] = night.Statistics, ["get_Periods"] = night.Periods,
            });
            using (var bmp = Generated(workspace, "Charting;CumulativePressureGraph;{}"))
            {
                bmp.Save(Path.Combine(Path.GetTempPath(), "cumulative-pressure.png"));
                var blue = Lorvitor.CommonStyles.Colors.LorvitorBlue.Primary.ToArgb();
                Assert.Contains(Enumerable.Range(0, bmp.Width * bmp.Height), i => bmp.GetPixel(i % bmp.Width, i / bmp.Width).ToArgb() == blue);
            }
        }

        [Fact]
        public void The_report_viewers_hypnogram_part_draws_the_made_nights_N2()
        {
            var night = ReportPartsTests.MadeNight();
            var events = ExeHandlersTests.InstalledEvents();
            var workspace = Answering<IWorkspace>.Make(new Dictionary<string, object>
            {
                ["get_Application"] = Answering<IApplication>.Make(new Dictionary<string, object> { ["get_Events"] = events }),
                ["get_Recording"] = night.Recording, ["get_Statistics"] = night.Statistics, ["get_Periods"] = night.Periods,
            });
            var properties = new PropertyBag();
            // the installed sleep group, which the default-marker-group setting names
            properties["MarkerGroup"] = "Sleep";
            var part = (DataDynamics.ActiveReports.ActiveReport)new BraneRix.ReportingSheets.HypnogramSubReportPlugin().CreateReportPart(workspace);
            ((IReportPart)part).Context = new BraneRix.ReportEngine.ReportContext(workspace, RecordingPeriod.Recording(night.Recording), properties);
            part.Run();
            using (var bmp = new Bitmap(part.Sections.SelectMany(s => s.Controls).OfType<DataDynamics.ActiveReports.Picture>().Single().Image))
            {
                bmp.Save(Path.Combine(Path.GetTempPath(), "hypnogram-part.png"));
                // the stage line (rows top to bottom: wake, REM, N1, N2, N3, then the time axis) in the N2 row all night
                int Line(int x) { for (int y = 0; y < bmp.Height; y++) if (bmp.GetPixel(x, y).A > 0 && bmp.GetPixel(x, y).GetBrightness() < 0.5f) return y; return -1; }
                Assert.All(new[] { bmp.Width / 4, bmp.Width / 2, 3 * bmp.Width / 4 }, x => Assert.InRange(Line(x), 45 * bmp.Height / 100, 65 * bmp.Height / 100));
            }
        }

        [Fact]
        public void A_templates_sleep_stages_doughnut_is_generated_into_a_ring_of_the_made_nights_N2()
        {
            var workspace = NightWorkspace();
            using (var bmp = Generated(workspace, "Charting;SleepStagesDoughnut;{}"))
            {
                bmp.Save(Path.Combine(Path.GetTempPath(), "sleep-stages-doughnut.png"));
                // the night all N2: the ring (between a quarter and half of the picture's height from its middle) in N2's colour
                var n2 = workspace.Application.Events.Types[FullTypes.Sleep.N2].Properties.CaptionColor.ToArgb();
                Assert.All(new[] { -3, 3 }, d => Assert.Equal(n2, bmp.GetPixel(bmp.Width / 2 + d * bmp.Height / 8, bmp.Height / 2).ToArgb()));
            }
        }

        [Fact]
        public void A_templates_spectrogram_is_generated_from_a_made_EEG_in_its_signal_group()
        {
            // a 10 Hz sine (100 Hz sampling, 4 minutes) as the EEG in the signal group the chart's settings name
            var eeg = new MoreDetectorPluginsTests.MadeSignal("EEG-C4-A1", 100, Enumerable.Range(0, 24000).Select(i => 100 * Math.Sin(2 * Math.PI * i / 10.0)).ToArray());
            var recording = new BraneRix.DataEngine.Recording(new BraneRix.DataEngine.RecordingInfo(), new BraneRix.DataEngine.Signals(new ISignal[] { eeg }), new Lorvitor.ScoringEngine.Scorings(), null, null);
            var active = new PeriodInfo(new Period(eeg.StartTime, eeg.StopTime), null);
            var statistics = new BraneRix.Statistics.StatisticsManager(active);
            statistics.Initialize(recording, location => eeg);
            var periods = new BraneRix.Statistics.Periods.PeriodsManager(active);
            Assert.True(periods.Initialize(recording, statistics).Wait(TimeSpan.FromMinutes(1)));
            var types = new BraneRix.DataEngine.SignalTyping.SignalTypeManager();
            types.Groups.Add(new BraneRix.DataEngine.SignalTyping.SignalGroup("EEG", "EEG", false, new[] { eeg.Info.Type }));
            var plugins = new BraneRix.UI.Core.AppPlugins(new IPlugin[] { new Lorvitor.DerivedSignals.CustomDerivedSignals.PeriodogramSignalPlugin() });
            var workspace = Answering<IWorkspace>.Make(new Dictionary<string, object>
            {
                ["get_Application"] = Answering<IApplication>.Make(new Dictionary<string, object> { ["get_SignalTypes"] = types, ["get_Plugins"] = plugins }),
                ["get_IsLoaded"] = true, ["get_Recording"] = recording, ["get_Statistics"] = statistics, ["get_Periods"] = periods,
            });
            using (var bmp = Generated(workspace, "Charting;Spectrogram;{\"InputSignalGroup\":\"EEG\"}"))
            {
                bmp.Save(Path.Combine(Path.GetTempPath(), "spectrogram-chart.png"));
                // 0 to 25 Hz bottom to top (above the time axis): the sine's band about half-way up saturates the colour map
                // (white), 20 Hz is coloured
                bool Coloured(int y) { var c = bmp.GetPixel(3 * bmp.Width / 8, y); return Math.Max(c.R, Math.Max(c.G, c.B)) - Math.Min(c.R, Math.Min(c.G, c.B)) > 40; }
                Assert.False(Coloured(55 * bmp.Height / 100));
                Assert.True(Coloured(20 * bmp.Height / 100));
            }
        }

        /// <summary>A template holding one chart frame of this definition, generated over the workspace (GenerateReport: the registry's chart, ReplaceChart): the picture it became.</summary>
        // ReportPartsTests' made night in a workspace whose application has the default event types
        private static IWorkspace NightWorkspace()
        {
            var night = ReportPartsTests.MadeNight();
            var types = new Lorvitor.DataManagementFW.EventTypes.EventTypes(new Dictionary<string, IEventType>());
            var events = Answering<IEventManager>.Make(new Dictionary<string, object> { ["get_Types"] = types });
            var workspace = Answering<IWorkspace>.Make(new Dictionary<string, object>
            {
                ["get_Application"] = Answering<IApplication>.Make(new Dictionary<string, object> { ["get_Events"] = events }),
                ["get_Recording"] = night.Recording, ["get_Statistics"] = night.Statistics, ["get_Periods"] = night.Periods,
            });
            return workspace;
        }

        private static Bitmap Generated(IWorkspace workspace, string definition)
        {
            byte[] template, report;
            using (var tx = new ServerTextControl())
            {
                tx.Create();
                tx.Charts.Add(new TXTextControl.DataVisualization.ChartFrame(null) { Size = new Size(8000, 2000), Name = definition });
                tx.Save(out template, BinaryStreamType.InternalUnicodeFormat);
            }
            report = WordReportEditorControl.GenerateReport(template, workspace, new TXCharts(), new System.Threading.CancellationTokenSource());
            using (var tx = new ServerTextControl())
            {
                tx.Create();
                tx.Load(report, BinaryStreamType.InternalUnicodeFormat, null);
                Assert.Empty(tx.Charts);
                return new Bitmap(new MemoryStream(tx.Images.Single().Data));
            }
        }
    }
}
