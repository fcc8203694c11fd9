using System;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Threading;
using System.Windows.Forms;
using BraneRix.DataEngine;
using BraneRix.DataEngine.SignalTyping;
using BraneRix.PelmeRel;
using Lorvitor.ApplicationModel;
using Lorvitor.ComponentModel;
using Lorvitor.PriraRa;
using Xunit;

namespace Tests
{
    // The start page sheet: created through its plugin on the Workspace, which then opens a recording written by
    // the writer, as the program does from its start page: the page turns to the recording's results, whose overview holds one
    // day plot (OneDaySleepPlot) with its result views over the recording's signals (the SpO2 trace in its desaturation row).
    // A PNG is saved in the temp folder.
    [Collection("PluginLoader")]
    public class PelmeRelStartPageSheetTests
    {
        static readonly DateTime Start = new DateTime(2024, 3, 1, 22, 0, 0);

        [Fact]
        public void The_start_page_sheet_shows_the_opened_recordings_day_plot()
        {
            var dir = Path.Combine(Path.GetTempPath(), "startpage-" + Guid.NewGuid().ToString("N"));
            Directory.CreateDirectory(dir);
            foreach (var (type, label, rate) in new[] { (SignalTypes.ThoraxBeltAC, "Thorax", 10.0), (SignalTypes.AbdomenBeltAC, "Abdomen", 5.0), (SignalTypes.Saturation, "SpO2", 1.0) })
            {
                var template = new ChannelTemplate { Type = type, Label = label, SamplingRate = rate, Format = DataFormat.Int16, Scale = 0.5, Offset = 1, HASH = "rec-1" };
                var signal = (LorvitorSignal3)new LorvitorFileFormat().CreateSignal(dir, template, true, false);
                signal.CreateSession(Start);
                Assert.True(signal.ActiveSession.Write(Enumerable.Range(0, (int)(rate * 600)).Select(i => rate == 1 ? 94 + 4 * Math.Sin(i / 60.0) : 100 * Math.Sin(i / rate)).ToArray()));
                signal.ActiveSession.Close();
                signal.Dispose();
            }
            var scan = new LorvitorScanResult();
            scan.Init(Directory.GetFiles(dir, "*.bin"), new RecordingStorage(dir, "Data"));
            // the program's plugin scan (before any sheet opens): the assembly in a Plugins folder
            var plugins = Path.Combine(dir, "Plugins");
            Directory.CreateDirectory(plugins);
            var location = typeof(LorvitorStartPageSheetPlugin).Assembly.Location;
            File.Copy(location, Path.Combine(plugins, Path.GetFileName(location)));
            typeof(PluginLoader).GetField("_plugins", BindingFlags.NonPublic | BindingFlags.Static).SetValue(null, null);
            var registry = new BraneRix.UI.Core.Plugins(PluginLoader.LoadPlugins((PluginLoader.PluginLoadedEventHandler)null, plugins));
            var workspace = new BraneRix.UI.Core.Workspace(true, DispatchProxy.Create<IApplication, LibraryAppProxy>()) { AddToLibrary = false };
            var sheet = workspace.AddNewSheet(registry.FindSheet("BraneRix.LorvitorStartPage"), true);
            // the loader's copy of the plugin assembly
            Assert.Equal("LorvitorStartPageSheet", sheet.GetType().Name);

            // the open's continuations come back to this thread's queue, pumped below
            using (new FormsContext())
            {
                SheetsTests.Show(sheet, "start-page-sheet.png", c =>
                {
                    var opened = workspace.Open(scan);
                    for (var i = 0; i < 3000 && !opened.IsCompleted; i++) { Application.DoEvents(); Thread.Sleep(20); }
                    // never block on it: it completes on this thread's queue
                    Assert.True(opened.IsCompleted && opened.Result);
                    // the message loop goes idle (DoEvents does not raise it): the page drops its load progress
                    Application.RaiseIdle(EventArgs.Empty);
                    for (var i = 0; i < 100; i++) { Application.DoEvents(); Thread.Sleep(20); }
                    // the page turned from the library to the recording's results
                    Assert.True(All(c).Single(x => x.GetType().Name == "RecordingResultsPage").Visible);
                    var day = All(c).Single(x => x.GetType().Name == "OneDaySleepPlot");
                    Assert.Same(workspace, day.GetType().GetProperty("Workspace").GetValue(day));
                    // scrolled down to the SpO2 trace (desaturation row)
                    ((ScrollableControl)day.Parent).AutoScrollPosition = new System.Drawing.Point(0, day.Height);
                });
            }
        }

        // SheetsTests' application, with the recording library's indexer (over in-memory databases) that the start page's library lists
        public class LibraryAppProxy : SheetsTests.AppProxy
        {
            IRecordingIndexer _indexer;
            // the parameter registry: the two the sleep-parameters panel reads (sleep efficiency 85 %, total sleep time 6 h)
            readonly Lorvitor.ParameterLibrary.IParameters _parameters = DispatchProxy.Create<Lorvitor.ParameterLibrary.IParameters, SleepParameters>();
            // the program's settings over in-memory databases (the ApplicationDataSettings, as its Application makes them)
            readonly object _settings = Activator.CreateInstance(typeof(BraneRix.UI.Core.Workspace).Assembly.GetType("BraneRix.UI.Core.ApplicationDataSettings"),
                BraneRix.Data.Sqlite.DefaultData.CreateInMemory(), BraneRix.Data.Sqlite.DefaultData.CreateInMemory(), null);
            // the signal groups the day plot's leg row looks up (the program's settings hold them)
            readonly SignalTypeManager _types = Types();
            static SignalTypeManager Types()
            {
                var types = new SignalTypeManager();
                foreach (var name in new[] { "LimbMovement", "LimbMovementLeft", "LimbMovementRight" })
                    types.Groups.Add(new SignalGroup(name, name, false));
                return types;
            }
            protected override object Invoke(MethodInfo method, object[] args) => method.Name == "get_Settings" ? _settings : method.Name == "get_SignalTypes" ? _types : method.Name == "get_Parameters" ? _parameters : method.Name == "get_RecordingIndexer"
                ? _indexer ?? (_indexer = new BraneRix.UI.Core.RecordingIndexer((IApplication)(object)this, BraneRix.Data.Sqlite.DefaultData.CreateInMemory(), null,
                    new BraneRix.UI.Core.RecordingIndexRepository(BraneRix.Data.Sqlite.DefaultData.CreateInMemory()), null))
                : base.Invoke(method, args);
        }

        public class SleepParameters : DispatchProxy
        {
            protected override object Invoke(MethodInfo method, object[] args) => method.Name != "Get" ? null
                : new Lorvitor.ParameterLibrary.StatisticsParameter(s => (string)args[0] == "SleepTotalSleepTimeAveraged" ? (object)TimeSpan.FromHours(6) : 85.0);
        }

        static Control[] All(Control c) => c.Controls.Cast<Control>().SelectMany(x => new[] { x }.Concat(All(x))).ToArray();
    }
}
