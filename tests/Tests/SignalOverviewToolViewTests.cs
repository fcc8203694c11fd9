using System;
using System.Drawing;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Windows.Forms;
using BraneRix.SignalSheets.Controls;
using BraneRix.SignalSheets.Core;
using Lorvitor.ApplicationModel;
using Lorvitor.ComponentModel;
using Xunit;

namespace Tests
{
    // The signal overview tool view (SignalOverviewToolViewPlugin and its SignalOverViewControlContainer), added beside a
    // shown signal sheet through the workspace's tool-view list, over a recording written by the writer: one EEG channel
    // holding a 0.1 Hz sine (10 Hz sampling, 120 s). Shown under Xvfb (signal-overview-tool-view.png in the temp folder).
    [Collection("PluginLoader")]
    public class SignalOverviewToolViewTests
    {
        // SignalSheetTests' application, whose event manager also answers the (empty) event groups the overview's menu lists
        public class AppProxy : SignalSheetTests.AppProxy
        {
            static T Answer<T>(Func<MethodInfo, object[], object> answer)
            {
                var proxy = DispatchProxy.Create<T, ParametersAndTechNotesTests.ArgsProxy>();
                ((ParametersAndTechNotesTests.ArgsProxy)(object)proxy).Answer = answer;
                return proxy;
            }
            protected override object Invoke(MethodInfo method, object[] args)
            {
                var answer = base.Invoke(method, args);
                return method.Name != "get_Events" ? answer : Answer<IEventManager>((m, a) => m.Name == "get_Groups"
                    ? Answer<IEventGroups>((n, b) => n.Name == "GetEnumerator" ? Enumerable.Empty<IEventGroup>().GetEnumerator() : null) : m.Invoke(answer, a));
            }
        }

        static SignalSheet OpenSineSheet()
        {
            // Mono: the canvas's region and scroll calls go to libWin32.so (stubs/Win32), looked for beside the shadow copies
            SignalSheetViewsTests.Natives(typeof(BraneRix.UI.Forms.TimeSlider).Assembly, typeof(SignalSheetPlugin).Assembly);
            var dir = Path.Combine(Path.GetTempPath(), "overview-tool-" + Guid.NewGuid().ToString("N"));
            Directory.CreateDirectory(dir);
            var template = new ChannelTemplate { Type = SignalTypes.EEG_C4_A1, Label = "C4-A1", SamplingRate = 10, Format = DataFormat.Int16, Scale = 0.5, Offset = 0, HASH = "rec-1" };
            var signal = (Lorvitor.PriraRa.LorvitorSignal3)new Lorvitor.PriraRa.LorvitorFileFormat().CreateSignal(dir, template, true, false);
            signal.CreateSession(DateTime.Parse("2024-03-01 22:00:00"));
            Assert.True(signal.ActiveSession.Write(Enumerable.Range(0, 10 * 120).Select(i => 100 * Math.Sin(2 * Math.PI * 0.1 * i / 10.0)).ToArray()));
            signal.ActiveSession.Close();
            signal.Dispose();
            var scan = new Lorvitor.PriraRa.LorvitorScanResult();
            scan.Init(Directory.GetFiles(dir, "*.bin"), new RecordingStorage(dir, "Data"));
            var workspace = new BraneRix.UI.Core.Workspace(true, DispatchProxy.Create<IApplication, AppProxy>()) { AddToLibrary = false };
            Assert.True(workspace.Open(scan).Result);
            var sheet = (SignalSheet)workspace.AddNewSheet(new SignalSheetPlugin(), true);
            sheet.CreateTemplate = new AllSignalsTemplate();
            return sheet;
        }

        static void Pump() { for (var i = 0; i < 20; i++) { Application.DoEvents(); System.Threading.Thread.Sleep(20); } }

        [Fact]
        public void The_loader_lists_the_signal_overview_tool_view()
        {
            string plugins = Path.Combine(Path.GetTempPath(), "overview-tool-" + Guid.NewGuid().ToString("N"), "Plugins");
            Directory.CreateDirectory(plugins);
            File.Copy(typeof(SignalSheetPlugin).Assembly.Location, Path.Combine(plugins, "BraneRix.SignalSheets.dll"));
            typeof(PluginLoader).GetField("_plugins", BindingFlags.NonPublic | BindingFlags.Static).SetValue(null, null);
            var found = PluginLoader.LoadPlugins((PluginLoader.PluginLoadedEventHandler)null, plugins);
            Assert.Contains(found, p => p.GetType().Name == "SignalOverviewToolViewPlugin" && p.Type == PluginType.ToolView);
        }

        // a tool view restored from a saved layout but not shown yet saves that layout again
        [Fact]
        public void A_tool_views_restored_layout_is_saved_again_before_it_is_shown()
        {
            foreach (var view in new ToolViewPlugin[] { new SignalOverviewToolViewPlugin(), new StagingHistoryToolView(), new SleepStagesControlPlugin() })
            {
                view.Properties = new PropertyBag { ["Signal"] = "C4-A1" };
                Assert.Equal("C4-A1", view.Properties["Signal"]);
            }
        }

        // the overview's hypnogram, disposed, and the hypnodensity view, taken off its sheet, leave the analysis' AnalysisEnded
        [Fact]
        public void Hypnogram_and_hypnodensity_views_leave_the_workspace_analysis_when_taken_off_their_sheet()
        {
            var sheet = OpenSineSheet();
            var hypnogram = new BraneRix.UI.Forms.Controls.HypnogramControl();
            hypnogram.Initialize(sheet, false, false);
            hypnogram.Dispose();
            var hypnodensity = new HypnodensityControl();
            hypnodensity.SetSignalSheet(sheet);
            hypnodensity.SetSignalSheet(null);
            var analysis = sheet.Workspace.Analysis;
            var ended = (Delegate)analysis.GetType().GetField("AnalysisEnded", BindingFlags.NonPublic | BindingFlags.Instance).GetValue(analysis);
            Assert.DoesNotContain(ended?.GetInvocationList() ?? new Delegate[0], d => d.Target == hypnogram || d.Target == hypnodensity);
            sheet.Workspace.Sheets.Close(sheet);
        }

        // the recorded signal picked from the overview's menu shows as a trace beside the sheet; the view's saved layout
        // makes the same trace again in a new overview
        [Fact]
        public void A_signal_picked_from_the_overview_menu_is_drawn_and_its_layout_restores()
        {
            var sheet = OpenSineSheet();
            PropertyBag saved = null;
            SheetsTests.Show(sheet, "signal-overview-tool-view.png", c =>
            {
                sheet.CreateTemplate.Apply(sheet);
                // as the main window's docking tab shows it
                sheet.IsVisible = true;
                var view = new SignalOverviewToolViewPlugin();
                sheet.Workspace.ToolViews.AddView(sheet, view, DockStyle.Right, Rectangle.Empty, false, false, true, true);
                Pump();
                var container = (SignalOverViewControlContainer)view.Control;
                container.ContextMenuStrip.Show(container, new Point(5, 5));
                Pump();
                var item = container.ContextMenuStrip.Items.OfType<ToolStripMenuItem>().Single(i => i.Text == "C4-A1");
                container.ContextMenuStrip.Close();
                item.PerformClick();
                Pump();
                var overview = container.Controls.OfType<SignalOverviewControl>().Single();
                Assert.Equal("C4-A1", overview.Signal.Info.Label);
                Assert.True(overview.Height > 50);
                // the trace: pixels of the overview's colour across its plot
                overview.Refresh();
                Pump();
                using (var bmp = new Bitmap(overview.Width, overview.Height))
                {
                    using (var g = Graphics.FromImage(bmp)) g.CopyFromScreen(overview.PointToScreen(Point.Empty), Point.Empty, overview.Size);
                    var columns = Enumerable.Range(0, bmp.Width).Count(x => Enumerable.Range(0, bmp.Height).Any(y => bmp.GetPixel(x, y).ToArgb() == Color.LightSlateGray.ToArgb()));
                    Assert.True(columns > overview.Width / 2, columns + " of " + overview.Width);
                }
                saved = view.Properties;
            });
            var restored = new SignalOverviewToolViewPlugin { Properties = saved };
            var again = (SignalOverViewControlContainer)restored.CreateUI(sheet);
            Assert.Equal("C4-A1", again.Controls.OfType<SignalOverviewControl>().Single().Signal.Info.Label);
            // as the main window closes it: the canvas stops drawing
            sheet.Workspace.Sheets.Close(sheet);
        }
    }
}
