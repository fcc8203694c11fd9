/*
 * Integration tests that build real plugins, scanners, upload entries and a local data file in
 * fresh temporary folders, then check the registries and managers on top of them. Plugins are
 * compiled at run time into a Plugins folder and loaded through PluginLoader once its static cache
 * has been cleared by reflection. The loaded set is then split by plugin type into the sheet,
 * task-window and export registries. The scanner test writes a recording with the file format's
 * own writer and scans it through scanners that plugins create. The upload and wrapper tests each
 * open their store twice, so the second instance reads what the first one persisted. The class is
 * in the PluginLoader collection because the loader's cache and the application path are static
 * state.
 */
using System;
using System.CodeDom.Compiler;
using System.IO;
using System.Linq;
using BraneRix.Data.Sqlite;
using BraneRix.DataEngine;
using BraneRix.UI.Core;
using Lorvitor.ComponentModel;
using Lorvitor.PriraRa;
using Microsoft.CSharp;
using Xunit;

namespace Tests
{
    // The application's registries, the CompositeScanner and UploadEntryManager, and the local recording data wrapper.
    [Collection("PluginLoader")]
    public class ApplicationRegistriesTests
    {
        /// <summary>
        /// Fixed start of the written session. The scan assertions compare only recording ids.
        /// </summary>
        static readonly DateTime Start = new DateTime(2024, 3, 1, 22, 0, 0);

        /// <summary>
        /// Creates a folder under the temp path with an app3- prefix and a GUID in N format, so
        /// separate calls and runs get distinct folders, then appends any sub-folder names.
        /// CreateDirectory also creates the intermediate levels, so NewFolder("Plugins") gives
        /// &lt;temp&gt;/app3-&lt;guid&gt;/Plugins.
        /// </summary>
        static string NewFolder(params string[] sub)
        {
            var dir = Path.Combine(new[] { Path.GetTempPath(), "app3-" + Guid.NewGuid().ToString("N") }.Concat(sub).ToArray());
            Directory.CreateDirectory(dir);
            return dir;
        }

        /// <summary>
        /// Source compiled at test time into a plugin assembly. An abstract base supplies the
        /// shared IPlugin members, and the three concrete classes (a sheet, a task window and a
        /// recording export) each have a distinct ID and PluginType, so each registry should get
        /// exactly one of them. The export returns itself from CreateExport.
        /// </summary>
        const string PluginsSource = @"
using System;
using System.Drawing;
using System.Windows.Forms;
using Lorvitor.ApplicationModel;
using Lorvitor.ComponentModel;
public abstract class Base : IPlugin
{
    public abstract string ID { get; }
    public string Name => ID;
    public string Description => """";
    public LicensingStatus Licensing => LicensingStatus.NoneRequired;
    public abstract PluginType Type { get; }
    public PluginStatus Status { get; set; }
    public Version Version => new Version(1, 0);
}
public class ASheet : Base, ISheetPlugin
{
    public override string ID => ""Test.Sheet"";
    public override PluginType Type => PluginType.Sheet;
    public ISheet CreateSheet(IWorkspace w, string n, object d) => null;
    public ISheet CreateSheet(IWorkspace w) => null;
    public Image TabImage => null;
    public SheetCategory Category => SheetCategory.Static;
    public InstanceCount InstanceCount => InstanceCount.OnlyOne;
    public Image Thumbnail => null;
    public Type SheetType => typeof(object);
    public bool AllowClose => true;
}
public class ATaskWindow : Base, ITaskWindowPlugin
{
    public override string ID => ""Test.TaskWindow"";
    public override PluginType Type => PluginType.TaskWindow;
    public Control CreateControl(IWorkspace w) => null;
    public Image Image => null;
    public TaskWindowPosition Position => TaskWindowPosition.Right;
    public int TaskWindowOrder => 1;
    public bool AllowFloat => false;
    public bool Default => true;
}
public class AnExport : Base, IRecordingExportPlugin, IRecordingExport
{
    public override string ID => ""Test.Export"";
    public override PluginType Type => PluginType.RecordingExport;
    public RecordingExportCaps Caps => RecordingExportCaps.Signals;
    public IRecordingExport CreateExport() => this;
    public string Filter => ""*.x"";
    public string Extension => "".x"";
    public string[] MainTypeFilters => new string[0];
    public bool ForceSameSamplingRates => false;
    public ulong GetExportedSize(ISignal[] s, Period p) => 0;
    public event EventHandler<ExportEventArgs> ExportStarted, ExportFinished, ExportError;
    public void Export(string path, IRecordingInfo info, ISignal[] s, Marker[] m, Period p, IProgress<double> pr) {}
    public void ExportAsync(string path, IRecordingInfo info, ISignal[] s, Marker[] m, Period p, IProgress<double> pr) {}
    public void Cancel() {}
}
";

        [Fact]
        public void Registries_list_the_plugins_of_their_type_from_a_Plugins_folder_and_find_them_by_id()
        {
            string plugins = NewFolder("Plugins");
            // The assembly is written straight into the Plugins folder where the loader looks. The
            // references cover the WinForms and Drawing types the source uses and the assembly
            // that defines IPlugin.
            var options = new CompilerParameters { OutputAssembly = Path.Combine(plugins, "Three.Plugins.dll") };
            foreach (var reference in new[] { "System.dll", "System.Drawing.dll", "System.Windows.Forms.dll", typeof(IPlugin).Assembly.Location })
                options.ReferencedAssemblies.Add(reference);
            var built = new CSharpCodeProvider().CompileAssemblyFromSource(options, PluginsSource);
            // Compiler errors are joined into the failure message, so a broken source shows why it
            // failed.
            Assert.False(built.Errors.HasErrors, string.Join("\n", built.Errors.Cast<CompilerError>()));
            // PluginLoader keeps loaded plugins in the static _plugins field. Clearing it forces a
            // fresh scan of this folder instead of a cached list, and the finally clears it again
            // so later tests do not receive these test plugins.
            var cache = typeof(PluginLoader).GetField("_plugins", System.Reflection.BindingFlags.NonPublic | System.Reflection.BindingFlags.Static);
            cache.SetValue(null, null);
            AppPlugins loaded;
            try { loaded = new AppPlugins(PluginLoader.LoadPlugins(null, plugins)); }
            finally { cache.SetValue(null, null); }

            // Each registry is handed only the plugins of its own type.
            var sheets = new BraneRix.UI.Core.Plugins(loaded.FindByType(PluginType.Sheet));
            var taskWindows = new TaskWindowPlugins(loaded.FindByType(PluginType.TaskWindow));
            var exports = new RecordingExports(loaded.FindByType(PluginType.RecordingExport));

            Assert.Equal("Test.Sheet", Assert.Single(sheets.Sheets).ID);
            // FindSheet is expected to match ids case-insensitively: the lower-case id returns the
            // same instance, while a task window's id is not found among the sheets.
            Assert.Same(sheets.Sheets[0], sheets.FindSheet("test.sheet"));
            Assert.Null(sheets.FindSheet("Test.TaskWindow"));
            // Task-window lookup is also case-insensitive, as the upper-case id shows.
            Assert.Same(Assert.Single(taskWindows.Plugins), taskWindows.Find("TEST.TASKWINDOW"));
            Assert.Same(Assert.Single(exports.ExportPlugins), exports.GetExport("Test.Export"));
            // GetExport gives null for an id that belongs to a plugin of another type.
            Assert.Null(exports.GetExport("Test.Sheet"));
        }

        /// <summary>
        /// Minimal editor whose only distinct state is its Name. It accepts any object and builds
        /// no UI.
        /// </summary>
        private class Editor : Lorvitor.ApplicationModel.IFormattingEditor
        {
            public string Name { get; set; }
            public bool CanEditObject(object editObject) => true;
            public void ApplyChanges() {}
            public void UpdateUI() {}
            public System.Windows.Forms.UserControl CreateUI(Lorvitor.ApplicationModel.IWorkspace workspace) => null;
        }

        [Fact]
        public void FormattingEditors_registered_by_sheet_plugins_are_found_by_name_once_each()
        {
            var editors = new FormattingEditors();
            var axis = new Editor { Name = "Axis" };
            editors.Register(axis);
            // Registering the same instance twice, and registering null, must still leave one
            // entry per editor, in registration order.
            editors.Register(axis);
            editors.Register(null);
            editors.Register(new Editor { Name = "Signal" });

            Assert.Equal(new[] { "Axis", "Signal" }, editors.Editors.Select(e => e.Name));
            Assert.Same(axis, editors.Find("Axis"));
            // Find returns null for a name that was never registered.
            Assert.Null(editors.Find("Marker"));
        }

        private class OneFolderScanner : IScanner
        {
            /// <summary>
            /// Treats the .bin files directly in the given path as one recording stored in the
            /// folder's Data storage, and returns an array holding that single result.
            /// </summary>
            public IScanResult[] ScanPath(string path)
            {
                var scan = new LorvitorScanResult();
                scan.Init(Directory.GetFiles(path, "*.bin"), new RecordingStorage(path, "Data"));
                return new IScanResult[] { scan };
            }
        }

        /// <summary>
        /// File-format plugin for .bin files. When fails is set it reports the ID Failing and
        /// throws from CreateScanner; otherwise it creates the one-folder scanner.
        /// </summary>
        private class ScannerPlugin : IPlugin, ICreateScanner
        {
            private readonly bool _fails;
            public ScannerPlugin(bool fails) { _fails = fails; }
            public string ID => _fails ? "Failing" : "Lorvitor";
            public string Name => ID;
            public string Description => "";
            public LicensingStatus Licensing => LicensingStatus.NoneRequired;
            public PluginType Type => PluginType.FileFormat;
            public PluginStatus Status { get; set; }
            public Version Version => new Version(1, 0);
            public string FileType => ".bin";
            public IScanner CreateScanner() => _fails ? throw new InvalidOperationException("no scanner") : new OneFolderScanner();
        }

        [Fact]
        public void CompositeScanner_finds_a_written_recording_and_merges_two_results_of_one_name()
        {
            var dir = NewFolder();
            // Template for a 10 Hz Int16 thorax channel. The test expects its HASH to come back as
            // the recording id from the scan.
            var template = new ChannelTemplate { Type = SignalTypes.ThoraxBeltAC, Label = "Thorax", SamplingRate = 10, Format = DataFormat.Int16, Scale = 1, HASH = "rec-1" };
            // The format's own writer creates the signal files in dir. One session of 20 samples
            // is written and closed, and the signal is disposed, so the files are complete before
            // the scan.
            var signal = (LorvitorSignal3)new LorvitorFileFormat().CreateSignal(dir, template, true, false);
            signal.CreateSession(Start);
            Assert.True(signal.ActiveSession.Write(Enumerable.Range(0, 20).Select(i => (double)i).ToArray()));
            signal.ActiveSession.Close();
            signal.Dispose();

            // One plugin builds a scanner and the other throws from CreateScanner. The test
            // expects the composite still to hold a usable scanner and one scan result.
            var scanner = CompositeScanner.CreateNew(new IPlugin[] { new ScannerPlugin(false), new ScannerPlugin(true) });
            Assert.False(scanner.IsEmpty);
            var one = Assert.Single(scanner.ScanPath(dir));
            Assert.Equal("rec-1", one.Info.RecID);

            // A second scanner over the same folder gives a second result for the same recording.
            // The composite is expected to merge both into one CompositeScanResult that holds two
            // items and still reports rec-1.
            scanner.Add(new OneFolderScanner());
            var merged = Assert.IsType<CompositeScanResult>(Assert.Single(scanner.ScanPath(dir)));
            Assert.Equal(2, merged.Count());
            Assert.Equal("rec-1", merged.Info.RecID);
        }

        [Fact]
        public void UploadEntryManager_turns_a_left_over_Analyzing_entry_into_UploadRetry_and_finds_expired_in_lab_recordings()
        {
            // LocalApplicationPath is static. It is pointed at a fresh folder for the managers
            // below, and the finally puts the saved value back.
            var localPath = typeof(ComponentModelUtilities).GetProperty("LocalApplicationPath");
            var programPath = ComponentModelUtilities.LocalApplicationPath;
            localPath.SetValue(null, NewFolder());
            try
            {
                // The first manager stores entry a as Analyzing and entry b as an in-lab recording
                // in progress dated two days back. It is disposed at the end of the block.
                using (var manager = new UploadEntryManager())
                {
                    manager.Load();
                    manager.Add(new UploadEntry("a", "/rec/a", "S1", RecordingState.Analyzing, DateTime.UtcNow, DateTime.MinValue));
                    manager.Add(new UploadEntry("b", "/rec/b", "S1", RecordingState.RecordingInProgress, DateTime.UtcNow.AddDays(-2), DateTime.MinValue, isInLab: true));
                }
                // A second manager loads the same store, as a restart would. The leftover
                // Analyzing entry must return as UploadRetry and be the only entry displayed, and
                // the two-day-old in-lab entry must be listed as expired without an upload
                // attempt.
                using (var manager = new UploadEntryManager())
                {
                    manager.Load();
                    var shown = Assert.Single(manager.GetEntriesToDisplay());
                    Assert.Equal("a", shown.RecordingId);
                    Assert.Equal(RecordingState.UploadRetry, shown.RecordingState);
                    Assert.Equal("b", Assert.Single(manager.GetExpiredInLabRecordingsWithoutUploadAttempt()).RecordingId);
                    // LatestEntries must hold the same converted state, so the conversion reaches
                    // the stored entry and not only the display list.
                    Assert.Equal(RecordingState.UploadRetry, manager.LatestEntries.Single(e => e.RecordingId == "a").RecordingState);
                }
            }
            finally { localPath.SetValue(null, programPath); }
        }

        [Fact]
        public void LocalRecordingDataWrapper_keeps_the_saved_and_temporary_layouts_apart_and_a_read_only_one_saves_nothing()
        {
            var file = Path.Combine(NewFolder(), "Data.ndb");
            // The false argument gives a writable wrapper. A saved layout and a temporary layout
            // are written and each must read back its own bytes, so the two are kept in separate
            // places. After the temporary one is deleted, the temporary check reports nothing
            // saved.
            using (var wrapper = new LocalRecordingDataWrapper(DefaultData.Create(file), false))
            {
                wrapper.SaveWorkspaceLayoutBlob(new byte[] { 1, 2 }, false).Wait();
                wrapper.SaveWorkspaceLayoutBlob(new byte[] { 3 }, true).Wait();
                Assert.True(wrapper.ContainsSavedWorkspace());
                Assert.Equal(new byte[] { 1, 2 }, wrapper.GetWorkspaceLayoutBytes().Result);
                Assert.Equal(new byte[] { 3 }, wrapper.GetTempWorkspaceLayoutBytes().Result);
                wrapper.DeleteTempWorkspaceLayout().Wait();
                Assert.False(wrapper.TempContainsSavedWorkspace());
                var technician = (TechnicianInfo)wrapper.GetTechnicianInfo();
                technician.FullName = "Anna";
                wrapper.SaveTechnicianInfo(technician);
            }
            // The same file is reopened with true. The technician name written above must persist,
            // and a layout save must leave the stored layout {1, 2} unchanged without the awaited
            // task throwing.
            using (var wrapper = new LocalRecordingDataWrapper(DefaultData.Create(file), true))
            {
                Assert.Equal("Anna", wrapper.GetTechnicianInfo().FullName);
                wrapper.SaveWorkspaceLayoutBlob(new byte[] { 9 }, false).Wait();
                Assert.Equal(new byte[] { 1, 2 }, wrapper.GetWorkspaceLayoutBytes().Result);
            }
        }
    }
}
