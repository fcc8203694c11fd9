/*
 * Opens a two-belt recording written to a fresh temp folder and checks three views over it: the
 * overview sheet, the periods sheet and the position tool view. OpenRecording writes each channel
 * as one 120 s session, scans the folder's .bin files and opens the result in a Workspace. Before
 * that, Natives puts the native library and dllmap configs beside the loaded assemblies so Mono
 * can resolve them. Each test adds a sheet through its plugin and passes SheetsTests.Show a .png
 * name and a check. The All helper walks the control tree so the checks can reach nested controls.
 */
using System;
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
    // The other sheets and tool views, each created through its plugin by the Workspace over a recording written
    // by the writer (thorax and abdomen, 120 s, as SignalSheetTests writes it), shown under Xvfb (a .png each in the temp folder).
    [Collection("PluginLoader")]
    public class SignalSheetViewsTests
    {
        /// <summary>
        /// The overview test checks that the time axis starts at this session start.
        /// </summary>
        static readonly DateTime Start = DateTime.Parse("2024-03-01 22:00:00");

        /// <summary>
        /// Callers without an application get a DispatchProxy over SignalSheetTests.AppProxy; the
        /// constant channels are passed through unchanged.
        /// </summary>
        internal static BraneRix.UI.Core.Workspace OpenRecording(params (SignalType, string, double)[] constants) => OpenRecording(DispatchProxy.Create<IApplication, SignalSheetTests.AppProxy>(), constants);

        // Mono: libWin32.so (stubs/Win32) and each assembly's dllmap config, looked for beside the shadow copies
        internal static void Natives(params System.Reflection.Assembly[] assemblies)
        {
            // For each assembly, both the shared native library and that assembly's own .config
            // file are placed beside its loaded copy.
            foreach (var assembly in assemblies)
                foreach (var name in new[] { "libWin32.so", Path.GetFileName(assembly.Location) + ".config" })
                {
                    var copy = Path.Combine(Path.GetDirectoryName(assembly.Location), name);
                    // A file already in place is kept, so each folder is filled only once.
                    if (File.Exists(copy)) continue;
                    // whole under another name first: the tests of other classes, run beside, may load it meanwhile
                    var part = copy + "." + Guid.NewGuid().ToString("N");
                    // The source is the folder named by CodeBase, and the target is the folder the
                    // assembly was actually loaded from (Location).
                    File.Copy(Path.Combine(Path.GetDirectoryName(new Uri(assembly.CodeBase).LocalPath), name), part);
                    // File.Move throws IOException when the target already exists, for example if
                    // another test class placed it in between; the spare copy is then deleted and
                    // the existing file stays.
                    try { File.Move(part, copy); } catch (IOException) { File.Delete(part); }
                }
        }

        internal static BraneRix.UI.Core.Workspace OpenRecording(IApplication application, params (SignalType, string, double)[] constants)
        {
            // Mono: the canvas's region and scroll calls go to libWin32.so (stubs/Win32)
            Natives(typeof(BraneRix.UI.Forms.TimeSlider).Assembly, typeof(SignalSheetPlugin).Assembly);
            // A unique folder per call keeps the recordings of separate tests apart.
            var dir = Path.Combine(Path.GetTempPath(), "signalsheetviews-" + Guid.NewGuid().ToString("N"));
            Directory.CreateDirectory(dir);
            // A NaN value marks a sine channel; thorax runs at 10 Hz and abdomen at 5 Hz, and each
            // constant channel at 1 Hz.
            foreach (var (type, label, rate, value) in new[] { (SignalTypes.ThoraxBeltAC, "Thorax", 10.0, double.NaN), (SignalTypes.AbdomenBeltAC, "Abdomen", 5.0, double.NaN) }
                // and signals of one value each
                .Concat(constants.Select(c => (c.Item1, c.Item2, 1.0, c.Item3))))
            {
                var template = new ChannelTemplate { Type = type, Label = label, SamplingRate = rate, Format = DataFormat.Int16, Scale = 0.5, Offset = 1, HASH = "rec-1" };
                var signal = (Lorvitor.PriraRa.LorvitorSignal3)new Lorvitor.PriraRa.LorvitorFileFormat().CreateSignal(dir, template, true, false);
                signal.CreateSession(Start);
                // rate × 120 samples fill 120 s (1200 for thorax, 600 for abdomen, 120 per
                // constant); i / rate is the time in seconds, so the sine is 100·sin(t) whatever
                // the rate.
                Assert.True(signal.ActiveSession.Write(Enumerable.Range(0, (int)(rate * 120)).Select(i => double.IsNaN(value) ? 100 * Math.Sin(i / rate) : value).ToArray()));
                signal.ActiveSession.Close();
                signal.Dispose();
            }
            var scan = new Lorvitor.PriraRa.LorvitorScanResult();
            // Only the .bin files are handed to the scan, with the same folder as the recording's
            // storage.
            scan.Init(Directory.GetFiles(dir, "*.bin"), new RecordingStorage(dir, "Data"));
            // AddToLibrary is off, so the temp recording is only opened and not added to the
            // library.
            var workspace = new BraneRix.UI.Core.Workspace(true, application) { AddToLibrary = false };
            // Open is waited on through Result, so the workspace is loaded before any sheet is
            // added.
            Assert.True(workspace.Open(scan).Result);
            return workspace;
        }

        [Fact]
        public void The_overview_sheet_shows_the_traces_of_the_whole_recording()
        {
            var workspace = OpenRecording();
            var sheet = (SignalOverviewSheet)workspace.AddNewSheet(new SignalOverviewSheetPlugin(), true);
            // The template is set here but applied inside the shown callback below.
            sheet.CreateTemplate = new AllSignalsTemplate();
            SheetsTests.Show(sheet, "overview-sheet.png", c =>
            {
                sheet.CreateTemplate.Apply(sheet);
                sheet.IsVisible = true;
                // The labels are sorted, so the order in which the sheet lists its signals does
                // not matter.
                Assert.Equal(new[] { "Abdomen", "Thorax" }, sheet.Signals.Select(s => s.Info.Label).OrderBy(l => l));
                // One SignalView per recorded channel: two for the two belts.
                Assert.Equal(2, sheet.SignalCanvas.Views.OfType<SignalView>().Count());
                Assert.Equal(Start, sheet.TimeAxis.Min);
            });
            workspace.Sheets.Close(sheet);
        }

        [Fact]
        public void The_periods_sheet_shows_the_workspace_fixed_periods()
        {
            var workspace = OpenRecording();
            // One fixed period, from 30 s to 90 s after the start.
            workspace.Periods.FixedPeriods = new[] { new RecordingPeriod(new Period(Start.AddSeconds(30), TimeSpan.FromSeconds(60)), "Treatment") };
            var sheet = (RecordingPeriodsSheet)workspace.AddNewSheet(new RecordingPeriodsSheetPlugin(), true);
            SheetsTests.Show(sheet, "periods-sheet.png", c =>
            {
                var groups = All(c).OfType<RecordingPeriodGroupControl>().ToArray();
                // The single fixed period must give exactly one group control anywhere in the
                // sheet's tree.
                Assert.Single(groups);
            });
        }

        [Fact]
        public void The_position_tool_view_shows_the_position_at_the_time_marker()
        {
            // an angle of 90 degrees lying flat is the left side
            var workspace = OpenRecording((SignalType.Parse(SignalTypeConstants.Position.Angle, SignalTypeConstants.Position.Sub_Gravity), "Position", 90), (SignalTypes.Elevation, "Elevation", 0));
            var sheet = (SignalSheet)workspace.AddNewSheet(new SignalSheetPlugin(), true);
            sheet.CreateTemplate = new AllSignalsTemplate();
            SheetsTests.Show(sheet, "position-tool-view.png", c =>
            {
                sheet.CreateTemplate.Apply(sheet);
                // Puts the marker 10 s into the recording, where the constant position channel
                // holds 90.
                sheet.TimeAxis.TimeMarker = TimeSpan.FromSeconds(10);
                var view = new BraneRix.SignalSheets.ToolViews.PositionToolViewPlugin().CreateUI(sheet);
                view.Dock = DockStyle.Right;
                // The view is added beside the sheet in the sheet's parent, docked right, so it
                // shows in the captured image.
                c.Parent.Controls.Add(view);
                // Pumps the message loop for about 400 ms so the view can pick up the marker
                // position before it is searched.
                for (var i = 0; i < 20; i++) { Application.DoEvents(); System.Threading.Thread.Sleep(20); }
                // Searches the view's whole tree for a control showing the localized "Left" text.
                Assert.Contains(All(view), x => x.Text == Lorvitor.CommonStrings.Strings.Left);
            });
            workspace.Sheets.Close(sheet);
        }

        /// <summary>
        /// Depth-first: each child is followed by all of its descendants; the root itself is left
        /// out.
        /// </summary>
        static System.Collections.Generic.IEnumerable<Control> All(Control c) => c.Controls.Cast<Control>().SelectMany(x => new[] { x }.Concat(All(x)));
    }
}
