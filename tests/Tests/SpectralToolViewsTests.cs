/*
 * Adds each tool view to a signal sheet over a recording written on the spot, then inspects the
 * view's control through reflection. OpenSineSheet writes the channels into a new temp folder,
 * scans them into a workspace, adds the three markers and returns a signal sheet with an
 * all-signals template that is not yet applied. ShowWithView shows that sheet, applies the
 * template, makes C4-A1 active, adds a clone of the plugin through the workspace's tool views and
 * pumps messages before running the test's check. The checks read private fields such as _samples,
 * _xSamples and _ySamples, so they depend on those names.
 */
using System;
using System.Drawing;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Windows.Forms;
using BraneRix.SignalSheets.Controls;
using BraneRix.SignalSheets.Core;
using BraneRix.UI.Forms.Controls;
using Lorvitor.ApplicationModel;
using Lorvitor.ComponentModel;
using Xunit;

namespace Tests
{
    // The tool views (spectra, oximetry, flow-volume, …), each added to a signal sheet through the workspace's tool-view
    // list as the sheet's "add view" menu adds it, over a recording written by the writer: one EEG channel holding a
    // 10 Hz sine (100 Hz sampling, 120 s). Shown under Xvfb (a .png each in the temp folder).
    [Collection("PluginLoader")]
    public class SpectralToolViewsTests
    {
        /// <summary>
        /// Every session starts here, and the marker offsets in SheetsTests.Markers are counted in
        /// seconds from this instant.
        /// </summary>
        static readonly DateTime Start = DateTime.Parse("2024-03-01 22:00:00");

        /// <summary>
        /// Each extra tuple adds one 10 Hz channel with a constant value after the sine channel;
        /// with no tuples the recording holds only C4-A1.
        /// </summary>
        static SignalSheet OpenSineSheet(params (SignalType, string, double)[] constants)
        {
            // Mono: the canvas's region and scroll calls go to libWin32.so (stubs/Win32), looked for beside the shadow copies
            SignalSheetViewsTests.Natives(typeof(BraneRix.UI.Forms.TimeSlider).Assembly, typeof(SignalSheetPlugin).Assembly);
            var dir = Path.Combine(Path.GetTempPath(), "toolviews-" + Guid.NewGuid().ToString("N"));
            Directory.CreateDirectory(dir);
            // A NaN value marks the sine channel, and the write step below tests for it. The sine
            // channel is 100 Hz × 120 s = 12000 samples; each constant channel is 10 Hz × 120 s =
            // 1200 samples.
            foreach (var (type, label, rate, value) in new[] { (SignalTypes.EEG_C4_A1, "C4-A1", 100.0, double.NaN) }.Concat(constants.Select(c => (c.Item1, c.Item2, 10.0, c.Item3))))
            {
                var template = new ChannelTemplate { Type = type, Label = label, SamplingRate = rate, Format = DataFormat.Int16, Scale = 0.5, Offset = 0, HASH = "rec-1" };
                // The cast to the concrete signal type gives access to CreateSession and
                // ActiveSession.
                var signal = (Lorvitor.PriraRa.LorvitorSignal3)new Lorvitor.PriraRa.LorvitorFileFormat().CreateSignal(dir, template, true, false);
                signal.CreateSession(Start);
                // the sine, or signals of one value each (10 Hz)
                Assert.True(signal.ActiveSession.Write(Enumerable.Range(0, (int)rate * 120).Select(i => double.IsNaN(value) ? 100 * Math.Sin(2 * Math.PI * 10 * i / 100.0) : value).ToArray()));
                // The session is closed and the signal disposed inside the loop, so each file is
                // finished before the scan below reads the folder's .bin files.
                signal.ActiveSession.Close();
                signal.Dispose();
            }
            var scan = new Lorvitor.PriraRa.LorvitorScanResult();
            scan.Init(Directory.GetFiles(dir, "*.bin"), new RecordingStorage(dir, "Data"));
            // DispatchProxy builds the IApplication from SignalSheetTests.AppProxy, and
            // AddToLibrary is off for the opened recording.
            var workspace = new BraneRix.UI.Core.Workspace(true, DispatchProxy.Create<IApplication, SignalSheetTests.AppProxy>()) { AddToLibrary = false };
            // Result blocks until the open completes, so the markers below have a recording to
            // attach to.
            Assert.True(workspace.Open(scan).Result);
            // an obstructive and a central apnea, a hypopnea
            foreach (var (from, seconds, type) in SheetsTests.Markers)
                Assert.True(workspace.Recording.Scorings.Active.Add(new Marker(new Period(Start.AddSeconds(from), TimeSpan.FromSeconds(seconds)), type)));
            var sheet = (SignalSheet)workspace.AddNewSheet(new SignalSheetPlugin(), true);
            // Only set here; ShowWithView applies it once the sheet is shown, so the signals exist
            // only from that point.
            sheet.CreateTemplate = new AllSignalsTemplate();
            return sheet;
        }

        // the sheet shown, the view added through the workspace (the sheet's container creates its control), then check
        static void ShowWithView(IToolViewPlugin plugin, string png, Action<Control> check, params (SignalType, string, double)[] constants)
        {
            var sheet = OpenSineSheet(constants);
            SheetsTests.Show(sheet, png, c =>
            {
                // The template is applied inside the shown callback, so Signals is filled before
                // the C4-A1 lookup; First throws if that channel is missing.
                sheet.CreateTemplate.Apply(sheet);
                sheet.ActiveSignal = sheet.Signals.First(x => x.Info.Label == "C4-A1");
                // The clone is what gets docked, so the instance that InlineData or the test
                // created is never attached to the sheet.
                var view = (IToolViewPlugin)plugin.Clone();
                sheet.Workspace.ToolViews.AddView(sheet, view, DockStyle.Right, Rectangle.Empty, false, false, true, true);
                // Pumps messages for roughly 600 ms so the container can create the view's control
                // and the view can compute its data before the check.
                for (var i = 0; i < 30; i++) { Application.DoEvents(); System.Threading.Thread.Sleep(20); }
                Assert.NotNull(view.Control);
                view.Control.Refresh();
                check(view.Control);
            });
            sheet.Workspace.Sheets.Close(sheet);
        }

        /// <summary>
        /// Walks the control tree depth-first, yielding each child before that child's own
        /// descendants; the root itself is not included.
        /// </summary>
        static System.Collections.Generic.IEnumerable<Control> All(Control c) => c.Controls.Cast<Control>().SelectMany(x => new[] { x }.Concat(All(x)));
        static T Find<T>(Control c) => All(c).OfType<T>().First();
        /// <summary>
        /// Reads the graph's private sample array; GetField returns null if the field is renamed,
        /// and GetValue then throws.
        /// </summary>
        static double[] Samples(GraphBase graph) => (double[])graph.GetType().GetField("_samples", BindingFlags.NonPublic | BindingFlags.Instance).GetValue(graph);

        [Fact]
        public void The_loader_lists_the_tool_view_plugins()
        {
            string plugins = Path.Combine(Path.GetTempPath(), "toolviews-" + Guid.NewGuid().ToString("N"), "Plugins");
            Directory.CreateDirectory(plugins);
            File.Copy(typeof(SignalSheetPlugin).Assembly.Location, Path.Combine(plugins, "BraneRix.SignalSheets.dll"));
            // Clears the loader's static cache so LoadPlugins scans the new folder instead of
            // returning plugins loaded by an earlier test.
            typeof(PluginLoader).GetField("_plugins", BindingFlags.NonPublic | BindingFlags.Static).SetValue(null, null);
            var found = PluginLoader.LoadPlugins((PluginLoader.PluginLoadedEventHandler)null, plugins).Where(p => p.Type == PluginType.ToolView).Select(p => p.GetType().Name).ToArray();
            // Subset requires only that every listed view is found; extra tool views from the
            // assembly do not fail the test.
            Assert.Subset(new System.Collections.Generic.HashSet<string>(found), new System.Collections.Generic.HashSet<string> { "PeriodogramToolView", "FFTToolViewPlugin", "ARSpectrumToolView", "PowerbandsToolView", "SetPressureControlViewPlugin", "ParameterToolViewPlugin", "FlowVolumeLoopsControlPlugin" });
        }

        // the periodogram, the FFT and the AR (Burg) spectrum of the sine: their highest bin is at 10 Hz
        [Theory]
        [InlineData(typeof(PeriodogramToolView))]
        [InlineData(typeof(FFTToolViewPlugin))]
        [InlineData(typeof(ARSpectrumToolView))]
        public void The_spectrum_views_peak_at_the_made_sine_frequency(Type plugin)
        {
            ShowWithView((IToolViewPlugin)Activator.CreateInstance(plugin), plugin.Name + ".png", c =>
            {
                var samples = Samples(Find<SpectralGraph>(c));
                Assert.NotNull(samples);
                // The upper half mirrors the lower half, so only bins below the Nyquist frequency
                // are searched.
                var half = samples.Take(samples.Length / 2).ToArray();
                // Bin i stands for i × 100 / N Hz. For example, with N = 256 the peak lands in bin
                // 26, which gives 10.16; at zero decimal places that compares equal to 10.
                Assert.Equal(10.0, Array.IndexOf(half, half.Max()) * 100.0 / samples.Length, 0);
            });
        }

        // the user: the lock item of the view's menu; the view stays on its signal
        [Theory]
        [InlineData(typeof(PeriodogramToolView))]
        [InlineData(typeof(ARSpectrumToolView))]
        [InlineData(typeof(PowerbandsToolView))]
        public void The_spectrum_views_lock_to_their_signal_from_the_menu(Type plugin)
        {
            ShowWithView((IToolViewPlugin)Activator.CreateInstance(plugin), plugin.Name + "-locked.png", c =>
            {
                // The menu item is a private field of the control, and PerformClick runs its
                // handler just as a user's click would.
                var item = (ToolStripMenuItem)c.GetType().GetField("_lockToSignalMenuItem", BindingFlags.NonPublic | BindingFlags.Instance).GetValue(c);
                item.PerformClick();
                // The lock state is read from the plugin that c.Tag holds, using the plugin type's
                // LockedToSignal property.
                Assert.True((bool)plugin.GetProperty("LockedToSignal").GetValue(c.Tag));
            });
        }

        [Fact]
        public void The_power_bands_view_puts_the_sine_power_in_its_band()
        {
            ShowWithView(new PowerbandsToolView(), "powerbands-tool-view.png", c =>
            {
                var bars = Samples(Find<BarGraph>(c));
                var bands = Find<BarGraph>(c).Descriptions;
                // Bar i belongs to band description i, so both arrays must have the same length
                // before they are indexed together.
                Assert.Equal(bands.Length, bars.Length);
                var top = bands[Array.IndexOf(bars, bars.Max())];
                // InRange is inclusive, so the sine may also sit on a band edge.
                Assert.InRange(10.0, top.LowerBounds, top.UpperBounds);
            });
        }
    
        [Fact]
        public void The_set_pressure_view_shows_the_pressure_at_the_time_marker()
        {
            ShowWithView(new BraneRix.SignalSheets.ToolViews.SetPressureControlViewPlugin(), "set-pressure-tool-view.png", c =>
            {
                var sheet = (SignalSheet)((IToolViewPlugin)c.Tag).OwnerSheet;
                // Moving the time marker to 10 s should update the displayed value from the
                // 9-valued set-pressure channel.
                sheet.TimeAxis.TimeMarker = TimeSpan.FromSeconds(10);
                // The field holds the shown text, so the comparison is with the string "9".
                Assert.Equal("9", c.GetType().GetField("_setPressureValue", BindingFlags.NonPublic | BindingFlags.Instance).GetValue(c));
            }, (SignalTypes.FG_SetPressure, "Set pressure", 9));
        }
    
        [Fact]
        public void The_parameter_view_shows_the_index_of_the_recording()
        {
            ShowWithView(new BraneRix.SignalSheets.ToolViews.ParameterToolViewPlugin(), "parameter-tool-view.png", c =>
            {
                // three events in the 2-minute recording: 90 an hour
                var single = Find<BraneRix.SignalSheets.ToolViews.SinglePeriodViewControl>(c);
                Assert.Equal("AHI", All(single).Single(x => x.Name == "_parameterLabel").Text);
                // Three events in 2 minutes gives 3 × 30 = 90 an hour. ToString("N1") formats with
                // the current culture.
                Assert.Equal(90.0.ToString("N1"), All(single).Single(x => x.Name == "_valueCapsule").Text);
            });
        }
    
        [Fact]
        public void The_flow_volume_view_plots_the_RIP_sum_before_the_review_time()
        {
            ShowWithView(new FlowVolumeLoopsControlPlugin(), "flow-volume-tool-view.png", c =>
            {
                // the loops of the 20-second window before the review time: the (low-pass filtered) sum, and its derivative as flow
                var sheet = ((IToolViewPlugin)c.Tag).OwnerSheet;
                // The review time is 60 s into the recording, so the 20 s window covers 40 s to 60
                // s.
                sheet.Workspace.SetSyncTime(sheet, Start.AddSeconds(60));
                for (var i = 0; i < 20; i++) { Application.DoEvents(); System.Threading.Thread.Sleep(20); }
                var graph = Find<FlowVolumeLoopsGraph>(c);
                graph.Refresh();
                var sum = (double[])graph.GetType().GetField("_xSamples", BindingFlags.NonPublic | BindingFlags.Instance).GetValue(graph);
                var flow = (double[])graph.GetType().GetField("_ySamples", BindingFlags.NonPublic | BindingFlags.Instance).GetValue(graph);
                // A 20 s window at 10 Hz gives 200 samples.
                Assert.Equal(200, sum.Length);
                // Only the last 100 samples are checked, away from the start of the window. A
                // constant 5 gives a sum near 5 there and a flow (its derivative) near 0.
                Assert.InRange(sum.Skip(100).Average(), 4.5, 5.5);
                Assert.InRange(flow.Skip(100).Select(Math.Abs).Max(), 0, 0.1);
            }, (SignalTypes.RIPSum, "Sum", 5));
        }
    }
}
