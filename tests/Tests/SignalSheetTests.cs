using System;
using System.Drawing;
using System.IO;
using System.Linq;
using System.Reflection;
using BraneRix.SignalSheets.Core;
using Lorvitor.ApplicationModel;
using Lorvitor.ComponentModel;
using Lorvitor.ScoringEngine.Core;
using Xunit;

namespace Tests
{
    // The signal sheet: created through its plugin by the Workspace over a recording written by the writer
    // (SheetsTests.OpenRecording: thorax and abdomen, 120 s), filled by its all-signals template as the main window
    // applies it, shown under Xvfb (signal-sheet.png in the temp folder); an epoch scored on its canvas.
    [Collection("PluginLoader")]
    public class SignalSheetTests
    {
        // SheetsTests' application, with event types that can be listed (none) and looked up (a proxy each)
        public class AppProxy : SheetsTests.AppProxy
        {
            static T Answer<T>(Func<MethodInfo, object[], object> answer)
            {
                var proxy = DispatchProxy.Create<T, ParametersAndTechNotesTests.ArgsProxy>();
                // value types not answered get their default (a proxy can't hand back null for them)
                ((ParametersAndTechNotesTests.ArgsProxy)(object)proxy).Answer = (m, a) => answer(m, a)
                    ?? (m.ReturnType.IsValueType && m.ReturnType != typeof(void) ? Activator.CreateInstance(m.ReturnType) : null);
                return proxy;
            }
            static readonly IEventTypes Types = Answer<IEventTypes>((m, a) => m.Name == "GetEnumerator" ? Enumerable.Empty<IEventType>().GetEnumerator()
                : m.Name == "get_Item" ? Answer<IEventType>((n, b) => n.Name == "get_Properties" ? Answer<IEventTemplate>((q, c) => q.Name == "get_Label" ? "label" : null) : null) : m.Name == "get_Count" ? (object)0 : null);
            static readonly IEventManager Events = Answer<IEventManager>((m, a) => m.Name == "get_Types" ? Types : null);
            // the application settings: each setting's default (the settings' own default argument where one is given)
            static readonly IAppSettings Settings = Answer<IAppSettings>((m, a) => a != null && a.Length == 2 && m.ReturnType == a[1]?.GetType() ? a[1] : null);
            protected override object Invoke(MethodInfo method, object[] args) =>
                method.Name == "get_Events" ? Events : method.Name == "get_Settings" ? Settings : base.Invoke(method, args);
        }

        [Fact]
        public void The_loader_lists_the_signal_sheet_plugin()
        {
            string plugins = Path.Combine(Path.GetTempPath(), "signalsheet-" + Guid.NewGuid().ToString("N"), "Plugins");
            Directory.CreateDirectory(plugins);
            File.Copy(typeof(SignalSheetPlugin).Assembly.Location, Path.Combine(plugins, "BraneRix.SignalSheets.dll"));
            typeof(PluginLoader).GetField("_plugins", BindingFlags.NonPublic | BindingFlags.Static).SetValue(null, null);
            var found = PluginLoader.LoadPlugins((PluginLoader.PluginLoadedEventHandler)null, plugins);
            Assert.Contains(found, p => p.GetType().Name == "SignalSheetPlugin" && p.Type == PluginType.Sheet);
        }

        // Mono: the canvas's region and scroll calls go to libWin32.so (stubs/Win32), looked for beside the shadow copies
        internal static void Win32()
        {
            foreach (var assembly in new[] { typeof(BraneRix.UI.Forms.TimeSlider).Assembly, typeof(SignalSheetPlugin).Assembly })
                foreach (var name in new[] { "libWin32.so", Path.GetFileName(assembly.Location) + ".config" })
                {
                    var copy = Path.Combine(Path.GetDirectoryName(assembly.Location), name);
                    if (!File.Exists(copy)) File.Copy(Path.Combine(Path.GetDirectoryName(new Uri(assembly.CodeBase).LocalPath), name), copy);
                }
        }

        // the recording (thorax 10 Hz, abdomen 5 Hz: 100 sin(t), 120 s) opened by the workspace, and its signal sheet
        static (BraneRix.UI.Core.Workspace, SignalSheet) OpenSheet()
        {
            Win32();
            // a recording written by the writer, as SheetsTests.OpenRecording makes it
            var dir = Path.Combine(Path.GetTempPath(), "signalsheet-" + Guid.NewGuid().ToString("N"));
            Directory.CreateDirectory(dir);
            foreach (var (type, label, rate) in new[] { (SignalTypes.ThoraxBeltAC, "Thorax", 10.0), (SignalTypes.AbdomenBeltAC, "Abdomen", 5.0) })
            {
                var template = new ChannelTemplate { Type = type, Label = label, SamplingRate = rate, Format = DataFormat.Int16, Scale = 0.5, Offset = 1, HASH = "rec-1" };
                var signal = (Lorvitor.PriraRa.LorvitorSignal3)new Lorvitor.PriraRa.LorvitorFileFormat().CreateSignal(dir, template, true, false);
                signal.CreateSession(DateTime.Parse("2024-03-01 22:00:00"));
                Assert.True(signal.ActiveSession.Write(Enumerable.Range(0, (int)(rate * 120)).Select(i => 100 * Math.Sin(i / rate)).ToArray()));
                signal.ActiveSession.Close();
                signal.Dispose();
            }
            var scan = new Lorvitor.PriraRa.LorvitorScanResult();
            scan.Init(Directory.GetFiles(dir, "*.bin"), new RecordingStorage(dir, "Data"));
            var workspace = new BraneRix.UI.Core.Workspace(true, DispatchProxy.Create<IApplication, AppProxy>()) { AddToLibrary = false };
            Assert.True(workspace.Open(scan).Result);
            var sheet = (SignalSheet)workspace.AddNewSheet(new SignalSheetPlugin(), true);
            sheet.CreateTemplate = new AllSignalsTemplate();
            return (workspace, sheet);
        }

        [Fact]
        public void The_signal_sheet_shows_the_recording_traces_and_an_epoch_scored_on_its_canvas_changes_the_scoring()
        {
            var (workspace, sheet) = OpenSheet();
            SheetsTests.Show(sheet, "signal-sheet.png", c =>
            {
                sheet.CreateTemplate.Apply(sheet);
                // as the main window's docking tab shows it
                sheet.IsVisible = true;
                Assert.Equal(new[] { "Abdomen", "Thorax" }, sheet.Signals.Select(s => s.Info.Label).OrderBy(l => l));
                Assert.Equal(2, sheet.SignalCanvas.Views.OfType<SignalView>().Count());
                Assert.Equal(DateTime.Parse("2024-03-01 22:00:00"), sheet.TimeAxis.Min);
                Assert.Equal(120, (sheet.TimeAxis.Max - sheet.TimeAxis.Min).TotalSeconds, 2);
                Assert.Equal(TimeSpan.FromSeconds(30), sheet.TimeAxis.WindowSpan);
            });

            // the canvas's scoring strip puts its caret on the epoch in the window's middle; the epoch is scored N2
            var canvas = (SignalCanvas)sheet.SignalCanvas;
            canvas.ScoringView.SelectEpoch(new System.Drawing.Point(canvas.ScoringView.Width / 2, 10), false);
            var caret = canvas.ScoringCaret;
            Assert.Equal(workspace.EpochSize, caret.Duration);
            canvas.SleepStageEpoch(workspace.DateToEpoch(caret.From), FullTypes.Sleep.N2);
            var scored = workspace.Recording.Scorings.Active.Find(caret.Period).ToMarkers().Where(m => m.Key.Type.CompareTo(FullTypes.Sleep.N2) == 0).ToArray();
            Assert.Equal(new[] { caret.Period.From }, scored.Select(m => m.Period.From));
            // as the main window closes it: the canvas stops drawing
            workspace.Sheets.Close(sheet);
        }

        // the pixels of the trace's colour, as the view draws itself on its canvas
        static string Ink(SignalView view)
        {
            var b = view.PixelBounds;
            using (var bmp = new Bitmap(b.Width, b.Height))
            {
                using (var g = Graphics.FromImage(bmp))
                {
                    g.TranslateTransform(-b.X, -b.Y);
                    view.Draw(new BraneRix.SignalSheets.Drawing.DrawEventArgs(g, 0, null, b, false, false));
                }
                return string.Concat(Enumerable.Range(0, b.Width * b.Height).Select(i => bmp.GetPixel(i % b.Width, i / b.Width).ToArgb() == view.SignalColor.ToArgb() ? '1' : '0'));
            }
        }

        [Fact]
        public void A_low_pass_filter_restored_on_a_trace_changes_the_samples_it_draws()
        {
            var (workspace, sheet) = OpenSheet();
            // as printing draws it: the polygons at once
            sheet.CanCalculateInBackground = false;
            SheetsTests.Show(sheet, "signal-sheet-filtered.png", c =>
            {
                sheet.CreateTemplate.Apply(sheet);
                sheet.IsVisible = true;
                // the sheet's model, its thorax trace given a 0.1 Hz low-pass filter, restored on the sheet
                var model = (Lorvitor.ApplicationModel.SheetModels.SignalSheetModelBase)sheet.GetModel();
                model.Views.OfType<Lorvitor.ApplicationModel.SheetModels.SignalViews.SignalView>().Single(v => v.Label == "Thorax").HFF = 0.1;
                model.RestoreSheet(sheet, false, false, false);
                var view = (SignalView)sheet.SignalCanvas.GetView(sheet.Signals.Single(s => s.Info.Label == "Thorax"));
                Assert.Equal(0.1, view.HFF);
                var filtered = Ink(view);
                view.HFF = 0;
                view.CreateFilter();
                var plain = Ink(view);
                Assert.Contains('1', filtered);
                Assert.Contains('1', plain);
                Assert.NotEqual(plain, filtered);
            });
            workspace.Sheets.Close(sheet);
        }

        [Fact]
        public void The_measure_tool_labels_its_span_in_seconds_as_the_sheets_other_time_texts_do()
        {
            var (workspace, sheet) = OpenSheet();
            SheetsTests.Show(sheet, "signal-sheet-measure.png", c =>
            {
                sheet.CreateTemplate.Apply(sheet);
                sheet.IsVisible = true;
                sheet.ActiveSignal = sheet.Signals.Single(s => s.Info.Label == "Thorax");
                // as the shift-drag's mouse task places it: from 10 s to 11.2 s into the window (on the thorax's 10 Hz samples)
                var canvas = (SignalCanvas)sheet.SignalCanvas;
                var measure = new MeasureXYView(sheet.TimeAxis);
                canvas.ForegroundLayer.Views.Add(measure);
                measure.Start = sheet.TimeAxis.Low + TimeSpan.FromSeconds(10);
                measure.Stop = measure.Start + TimeSpan.FromSeconds(1.2);
                using (var bmp = new Bitmap(2000, 1000))
                using (var g = Graphics.FromImage(bmp))
                using (var font = new Font("Tahoma", 8.0f))
                {
                    measure.Draw(new BraneRix.SignalSheets.Drawing.DrawEventArgs(g, 0, null, new Rectangle(0, 0, 2000, 1000), false, false));
                    // the time label's box is sized to its text and a 4 px margin
                    var label = (Rectangle)typeof(MeasureXYView).GetField("_timeTextBounds", BindingFlags.NonPublic | BindingFlags.Instance).GetValue(measure);
                    Assert.Equal((int)(g.MeasureString("1.2s (0.83 Hz)", font).Width + 4), label.Width);
                }
            });
            workspace.Sheets.Close(sheet);
        }

        [Fact]
        public void The_main_windows_copy_command_puts_the_active_traces_samples_on_the_clipboard()
        {
            var (workspace, sheet) = OpenSheet();
            SheetsTests.Show(sheet, "signal-sheet-copy.png", c =>
            {
                sheet.CreateTemplate.Apply(sheet);
                sheet.IsVisible = true;
                sheet.ActiveSignal = sheet.Signals.Single(s => s.Info.Label == "Thorax");
                var copy = new Lorvitor.Dalbevik.Commands.CopyCommand(new System.Windows.Forms.ToolStripMenuItem());
                workspace.CommandManager.Add(copy);
                copy.Invoke().Wait();
            });
            // the window's 30 s at 10 Hz: a line a sample, its time and its value (100 sin(t), as written in steps of 0.5)
            var lines = System.Windows.Forms.Clipboard.GetText().Split(new[] { Environment.NewLine }, StringSplitOptions.RemoveEmptyEntries);
            Assert.Equal(300, lines.Length);
            for (var i = 0; i < lines.Length; i += 50)
            {
                var fields = lines[i].Split('\t');
                var t = (DateTime.Parse(fields[0]) - DateTime.Parse("2024-03-01 22:00:00")).TotalSeconds;
                Assert.Equal(100 * Math.Sin(t), double.Parse(fields[1]), 0);
            }
            workspace.Sheets.Close(sheet);
        }
    }
}
