/*
 * Runs each command-line task of the handler against real recordings and fake collaborators, then
 * checks the returned flag, the error codes and lines recorded by the context, and the files the
 * task wrote. A recording is built by WriteSignal writing one signal per call into a temp folder
 * and Load scanning that folder; WriteSignal must finish before Load. Workspaces, settings and
 * indexers are RealProxy fakes that answer only the members a task is expected to touch. Some
 * tests change process-wide state (Console.Out, the SSI settings) and restore it in a finally
 * block.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Runtime.Remoting.Messaging;
using System.Runtime.Remoting.Proxies;
using System.Threading.Tasks;
using BraneRix.DataEngine;
using Lorvitor.ApplicationModel;
using Lorvitor.ComponentModel;
using Lorvitor.PriraRa;
using Lorvitor.ScoringEngine;
using Lorvitor.SelveZa.CommandLineHandlers.LorvitorCommandLineHandler;
using Xunit;

namespace Tests
{
    // The /lorvitor tasks run on a recording written through the LorvitorFileFormat and loaded through the
    // LoadManager. The handler's own context (LorvitorCommandContext) writes to the console and ErrorLog.xml and opens
    // recordings through the Application and Workspace, so the tasks get a context that records what they write, and a
    // workspace that answers IsLoaded, Recording and Save (and, for /graph, the Periods and Statistics of the recording) only.
    public class LorvitorTasksTests
    {
        /// <summary>
        /// Shared start time for every written session and for the markers in the events test. The
        /// CSV expectations are computed from it.
        /// </summary>
        internal static readonly DateTime Start = new DateTime(2024, 3, 1, 22, 0, 0);

        /// <summary>
        /// Records output instead of writing it. Lines gets console text, warnings and error text
        /// in call order, and Errors gets only the codes. Both WriteXAndReturn methods return
        /// false, so a task can return their result directly as its failure. OpenRecording always
        /// reports false.
        /// </summary>
        class Context : ILorvitorCommandContext
        {
            public readonly List<string> Lines = new List<string>();
            public readonly List<int> Errors = new List<int>();
            /// <summary>
            /// Each context starts with fresh settings. Tests change them between runs of a task to
            /// move past one input check after another.
            /// </summary>
            public LorvitorCommandLineSettings Settings { get; set; } = new LorvitorCommandLineSettings();
            public IApplication Application { get; set; }
            public IWorkspace Workspace { get; set; }
            public DownloadDeviceInformation DownloadDeviceInformation { get; set; }
            public Task Close() => Task.FromResult(0);
            /// <summary>
            /// Writes the failures in the order given, which the expectations such as 1, 631, 601
            /// depend on.
            /// </summary>
            public bool WriteErrorsAndReturn(IEnumerable<(int, string)> failures) { foreach (var f in failures) WriteError(f.Item1, f.Item2); return false; }
            public bool WriteErrorAndReturn(int code, string message) { WriteError(code, message); return false; }
            public void WriteWarning(string comment) => Lines.Add("Warning: " + comment);
            public void WriteError(int code, string comment, string stack = "") { Errors.Add(code); Lines.Add("Error " + code + ": " + comment); }
            public void WriteToConsole(string text) => Lines.Add(text);
            public Task<bool> OpenRecording() => Task.FromResult(false);
        }

        // answers the named members only (a getter is "get_Name"); any other call throws
        class Answering<T> : RealProxy
        {
            /// <summary>
            /// Answers are keyed by method name alone, so overloads share one answer and arguments
            /// are ignored.
            /// </summary>
            readonly Dictionary<string, object> _answers;
            Answering(Dictionary<string, object> answers) : base(typeof(T)) { _answers = answers; }
            /// <summary>
            /// RealProxy can only stand in for interfaces or MarshalByRefObject types, which is why
            /// every faked type here is an interface.
            /// </summary>
            public static T With(Dictionary<string, object> answers) => (T)new Answering<T>(answers).GetTransparentProxy();

            public override IMessage Invoke(IMessage msg)
            {
                var call = (IMethodCallMessage)msg;
                // A call to an unanswered member throws with that member's name, so a test fails
                // when a task touches something the fake does not provide.
                if (!_answers.TryGetValue(call.MethodName, out var result))
                    throw new NotSupportedException(call.MethodName);
                // The stored value is returned as is, with no out arguments. A member returning a
                // Task must therefore be given a Task object, as Save is.
                return new ReturnMessage(result, null, 0, call.LogicalCallContext, call);
            }
        }

        static class LoadedWorkspace
        {
            /// <summary>
            /// The workspace reports itself loaded for any recording, including null (used for the
            /// /export checks), and Save completes with true.
            /// </summary>
            public static IWorkspace Of(IRecording recording) => Answering<IWorkspace>.With(new Dictionary<string, object>
                { ["get_IsLoaded"] = true, ["get_Recording"] = recording, ["Save"] = Task.FromResult(true) });
        }

        internal static string NewFolder()
        {
            // "N" formats the GUID as 32 hex digits without dashes, giving a fresh folder name
            // each call.
            var dir = Path.Combine(Path.GetTempPath(), "lorvitor-task-" + Guid.NewGuid().ToString("N"));
            Directory.CreateDirectory(dir);
            return dir;
        }

        internal static void WriteSignal(string dir, SignalType type, string label, double rate, double[] samples)
        {
            // Samples are stored as Int16 with Scale 0.5 and Offset 1. The export test compares
            // read-back values exactly, so its samples are steps of 0.5.
            var template = new ChannelTemplate { Type = type, Label = label, SamplingRate = rate, Format = DataFormat.Int16, Scale = 0.5, Offset = 1, HASH = "rec-1" };
            // The cast gives access to CreateSession and ActiveSession.
            var signal = (LorvitorSignal3)new LorvitorFileFormat().CreateSignal(dir, template, true, false);
            // The order matters: a session must exist before Write, and it is closed and the
            // signal disposed so the file is complete before Load reads it.
            signal.CreateSession(Start);
            Assert.True(signal.ActiveSession.Write(samples));
            signal.ActiveSession.Close();
            signal.Dispose();
        }

        internal static IRecording Load(string dir)
        {
            var scan = new LorvitorScanResult();
            // Only .bin files in the folder are scanned.
            scan.Init(Directory.GetFiles(dir, "*.bin"), new RecordingStorage(dir, "Data"));
            var manager = new Lorvitor.DataManagement.LoadManager(scan, null, new LorvitorFileFormat(), null, false);
            // The load is awaited synchronously; manager.Recording is read only after it
            // completes.
            manager.Load(System.Threading.CancellationToken.None).Wait();
            return manager.Recording;
        }

        static void Dispose(IRecording recording)
        {
            // Only signals implementing IDisposable are released. This frees their files once a
            // test is done with the recording.
            foreach (var s in recording.Signals.OfType<IDisposable>()) s.Dispose();
        }

        [Fact]
        public void ExportSignals_WritesTheNamedSignalsSamples_AndFailsOnAnAbsentOne()
        {
            var dir = NewFolder();
            // 60 samples at 10 Hz, six seconds of values 0, 0.5, up to 29.5.
            var thorax = Enumerable.Range(0, 60).Select(i => 0.5 * i).ToArray();
            WriteSignal(dir, SignalTypes.ThoraxBeltAC, "Thorax", 10, thorax);
            var recording = Load(dir);
            var output = NewFolder();
            var context = new Context { Workspace = LoadedWorkspace.Of(recording) };
            context.Settings.OutputFolder = output;
            // Signal type names, separated by ';' when there are several (see the second run
            // below).
            context.Settings.SignalsToExport = SignalTypes.ThoraxBeltAC.ToString();

            Assert.True(new LorvitorExportSignalsTask().ExecuteWithOutput(context).Result);
            // A successful run writes exactly the task header and "Success", with no warnings.
            Assert.Equal(new[] { "Task: Export Signals", "Success" }, context.Lines);
            // One text file per exported type, named after it, with one invariant-culture value
            // per line.
            var text = File.ReadAllLines(Path.Combine(output, SignalTypes.ThoraxBeltAC + ".txt"));
            Assert.Equal(thorax, text.Select(l => double.Parse(l, System.Globalization.CultureInfo.InvariantCulture)).ToArray());

            context.Settings.SignalsToExport = SignalTypes.ThoraxBeltAC + ";" + SignalTypes.AbdomenBeltAC;
            // The recording has no abdomen signal, so the whole run reports "Fail" even though the
            // thorax signal exists.
            Assert.False(new LorvitorExportSignalsTask().ExecuteWithOutput(context).Result);
            Assert.Equal("Fail", context.Lines.Last());
            Dispose(recording);

            // no workspace: error 1, nothing run
            var none = new Context();
            Assert.False(new LorvitorExportSignalsTask().ExecuteWithOutput(none).Result);
            Assert.Equal(new[] { 1 }, none.Errors);
        }

        [Fact]
        public void Details_WritesTheRecordingsSignalsAsJson()
        {
            var dir = NewFolder();
            // Both signals span four seconds: 40 samples at 10 Hz here and 16 at 4 Hz below.
            WriteSignal(dir, SignalTypes.ThoraxBeltAC, "Thorax", 10, Enumerable.Range(0, 40).Select(i => 1.0 * i).ToArray());
            WriteSignal(dir, SignalTypes.AbdomenBeltAC, "Abdomen", 4, Enumerable.Range(0, 16).Select(i => 2.0).ToArray());
            var recording = Load(dir);
            var output = NewFolder();
            var context = new Context { Workspace = LoadedWorkspace.Of(recording) };
            context.Settings.OutputFolder = output;

            Assert.True(new LorvitorRecordingDetailsTask().ExecuteWithOutput(context).Result);
            Dispose(recording);

            var details = Newtonsoft.Json.Linq.JObject.Parse(File.ReadAllText(Path.Combine(output, "details.json")));
            // Keyed by label; ToDictionary would throw on two signals with the same label.
            var infos = details["SignalInfoList"].ToDictionary(i => (string)i["Label"]);
            Assert.Equal(new[] { "Abdomen", "Thorax" }, infos.Keys.OrderBy(k => k));
            // WriteSignal opens one session per signal, hence Single.
            Assert.Equal(40, (long)infos["Thorax"]["Sessions"].Single()["NumberOfSamples"]);
            Assert.Equal(4.0, (double)infos["Abdomen"]["Sessions"].Single()["SamplingRate"]);
        }

        // LorvitorExportEventsTask is internal to Core
        static LorvitorCommandLineTask ExportEvents() => (LorvitorCommandLineTask)Activator.CreateInstance(
            typeof(LorvitorExportSignalsTask).Assembly.GetType("Lorvitor.SelveZa.CommandLineHandlers.LorvitorCommandLineHandler.LorvitorExportEventsTask", true), true);

        [Fact]
        public void ExportEvents_WritesEveryMarkerOfTheNamedScoring_AndChecksItsInputsInOrder()
        {
            var dir = NewFolder();
            WriteSignal(dir, SignalTypes.ThoraxBeltAC, "Thorax", 10, Enumerable.Range(0, 40).Select(i => 1.0 * i).ToArray());
            var loaded = Load(dir);
            // the markers are saved as scoring group "night" through the ScoringsController, as the program saves them
            var scorings = new Scorings();
            var key = new ScoringKey("tech", "manual", ScoringType.Manual, Start);
            var db = Path.Combine(dir, "scoring.ndb");
            using (var data = BraneRix.Data.Sqlite.DefaultData.Create(db))
            {
                var controller = new ScoringsController(scorings, new BraneRix.DataEngine.Sqlite.SqliteScoringWriter(data), "rec");
                // New must create the key's scoring before Scorings[key] can be read.
                controller.New(key);
                ((IAddMarkers)controller.Scorings[key]).Add(new Marker(new Period(Start, TimeSpan.FromSeconds(30)), FullTypes.Sleep.Wake));
                ((IAddMarkers)controller.Scorings[key]).Add(new Marker(new Period(Start + TimeSpan.FromSeconds(30), TimeSpan.FromSeconds(30)), FullTypes.Sleep.S2));
                // The group name saved here is the one ExportEventsScoring refers to below.
                Assert.True(controller.SaveActiveGroupAs("night"));
            }
            // The new recording reuses the loaded signals, so those signals are disposed through
            // the loaded recording.
            var recording = new Recording(new RecordingInfo(), loaded.Signals, scorings, new MediaChannels(), new string[0]);
            var output = NewFolder();
            var context = new Context { Workspace = LoadedWorkspace.Of(recording) };
            var name = "night";

            // scoring name, then a known scoring, then the output folder
            Assert.False(ExportEvents().ExecuteWithOutput(context).Result);
            context.Settings.ExportEventsScoring = "nobody";
            Assert.False(ExportEvents().ExecuteWithOutput(context).Result);
            context.Settings.ExportEventsScoring = name;
            Assert.False(ExportEvents().ExecuteWithOutput(context).Result);
            Assert.Equal(new[] { 550, 552, 553 }, context.Errors);

            // Setting OutputFolder alone is not enough; UseOutputFolder must be true as well.
            context.Settings.UseOutputFolder = true;
            context.Settings.OutputFolder = output;
            Assert.True(ExportEvents().ExecuteWithOutput(context).Result);
            Dispose(loaded);

            // The file is named after the scoring followed by _events.csv.
            var file = Path.Combine(output, "night_events.csv");
            var lines = File.ReadAllLines(file);
            Assert.Equal("StartTime,EndTime,Duration,EventType,SourceSignal,Properties", lines[0]);
            // The header plus one row per marker, two in all.
            Assert.Equal(3, lines.Length);
            // StartsWith, because SourceSignal and Properties follow. The first row begins with
            // Start, Start plus 30 s, a duration of 00:00:30 and Wake.
            Assert.StartsWith(FormattableString.Invariant($"{Start},{Start.AddSeconds(30)},{TimeSpan.FromSeconds(30)},{FullTypes.Sleep.Wake}"), lines[1]);
            Assert.StartsWith(FormattableString.Invariant($"{Start.AddSeconds(30)},{Start.AddSeconds(60)},{TimeSpan.FromSeconds(30)},{FullTypes.Sleep.S2}"), lines[2]);
        }

        /// <summary>
        /// Same lookup as ExportEvents, for any task class in the handler's namespace.
        /// </summary>
        static LorvitorCommandLineTask NewTask(string name) => (LorvitorCommandLineTask)Activator.CreateInstance(
            typeof(LorvitorExportSignalsTask).Assembly.GetType("Lorvitor.SelveZa.CommandLineHandlers.LorvitorCommandLineHandler." + name, true), true);

        [Fact]
        public void DownloadAndExportRecording_CheckTheirInputsInOrder()
        {
            // /download: a destination, then a device (a folder with Device.ini)
            var context = new Context();
            // No destination gives 100. With both folders set, the device folder still lacks
            // Device.ini, which gives 101.
            Assert.False(NewTask("LorvitorDownloadTask").ExecuteWithOutput(context).Result);
            context.Settings.BasePath = NewFolder();
            context.Settings.DevicePath = NewFolder();
            Assert.False(NewTask("LorvitorDownloadTask").ExecuteWithOutput(context).Result);
            Assert.Equal(new[] { 100, 101 }, context.Errors);

            // /export: a loaded recording, an .edf/.rec name, then an existing folder
            var export = new Context();
            // No workspace gives 1.
            Assert.False(NewTask("LorvitorExportRecordingTask").ExecuteWithOutput(export).Result);
            // A null recording in a workspace reporting loaded gets past the first check.
            export.Workspace = LoadedWorkspace.Of(null);
            export.Settings.ExportRecordingPath = Path.Combine(NewFolder(), "night.txt");
            // A .txt name gives 503.
            Assert.False(NewTask("LorvitorExportRecordingTask").ExecuteWithOutput(export).Result);
            export.Settings.ExportRecordingPath = Path.Combine(NewFolder(), "none", "night.EDF");
            // An upper-case .EDF passes the extension check. The missing "none" folder then gives
            // 502.
            Assert.False(NewTask("LorvitorExportRecordingTask").ExecuteWithOutput(export).Result);
            Assert.Equal(new[] { 1, 503, 502 }, export.Errors);
        }

        [Fact]
        public void ConfigureDevice_WritesSetupIniFromDeviceIniAndTheXml_AndGives602WithoutDeviceIni()
        {
            var device = NewFolder();
            var xml = Path.Combine(NewFolder(), "config.xml");
            // Tomorrow at 22:00, so the configured start lies in the future.
            var start = DateTime.Today.AddDays(1).AddHours(22);
            // Snore sound on, pressure off, an oximeter and an EtCO2 serial, one channel, eight
            // hours over two nights, and a set of patient fields.
            File.WriteAllText(xml, "<Root><Configuration><RecordingID>REC-42</RecordingID><SnoreSound>1</SnoreSound><Pressure>0</Pressure>" +
                "<Oximeter>ABC123</Oximeter><EtCO2>CO2000042</EtCO2><Channel><Number>1</Number><Label>C3</Label><Type>EEG-C3-M2</Type></Channel><Recording>" +
                "<Duration>8</Duration><DateTime>" + start.ToString("yyyyMMdd'T'HHmmss") + "</DateTime><Nights>2</Nights></Recording>" +
                "</Configuration><Patient><ID>P-1</ID><Name>Ann Lee</Name><Address>1 Elm Road</Address><City>Lund</City><Phone>555-0100</Phone><Email>ann@example.test</Email></Patient></Root>");
            // GetStringValue returns "" for every key, and the setters and SaveSettings do
            // nothing.
            var settings = Answering<IAppSettings>.With(new Dictionary<string, object> { ["GetStringValue"] = "", ["SetStringValue"] = null, ["SaveSettings"] = null });
            var context = new Context { Application = Answering<IApplication>.With(new Dictionary<string, object> { ["get_Settings"] = settings }) };
            context.Settings.DevicePath = device;
            context.Settings.ConfigureDevicePath = xml;

            // Without Device.ini the task stops with 602 before writing anything.
            Assert.False(NewTask("LorvitorDeviceConfigurationTask").ExecuteWithOutput(context).Result);
            Assert.Equal(new[] { 602 }, context.Errors);

            // Device.ini as the DeviceIniParser reads it (CRLF lines): the firmware decides the setup's format version
            File.WriteAllText(Path.Combine(device, "Device.ini"), "[DeviceInfo]\r\nType=T3\r\n[DigitalBoard]\r\nFirmware=1.6.1.4224\r\n");
            // A leftover .ndf file, which configuring the device must remove.
            File.WriteAllText(Path.Combine(device, "old.ndf"), "");
            Assert.True(NewTask("LorvitorDeviceConfigurationTask").ExecuteWithOutput(context).Result);
            // The second run added no error; the 602 is left from the first run.
            Assert.Equal(new[] { 602 }, context.Errors);
            Assert.False(File.Exists(Path.Combine(device, "old.ndf")));
            Assert.True(File.Exists(Path.Combine(device, "PatientInfo.npf")));
            // each patient field is stored in its own place
            var patient = (SubjectInfo)new System.Xml.Serialization.XmlSerializer(typeof(SubjectInfo)).Deserialize(new StringReader(
                BraneRix.Cryptography.Cryptographer.DecryptRijndael(File.ReadAllText(Path.Combine(device, "PatientInfo.npf")), "FILE_FORMAT_KEY_PLACEHOLDER")));
            Assert.Equal(("1 Elm Road", "Lund", "555-0100", "ann@example.test"), (patient.Address, patient.City, patient.Phone, patient.Email));

            var text = File.ReadAllText(Path.Combine(device, "Setup.ini"));
            var setup = Lorvitor.DataManagement.DeviceSupport.ASDBConfiguration.FromString(text, new Version(1, 6, 1, 4224));
            // Duration is configured in hours and stored in seconds: 8 h gives 28800.
            Assert.Equal(("REC-42", start, 2, 8 * 3600), (setup.Hash, setup.StartTime, setup.NumberOfNights, setup.RecordingDuration));
            Assert.Equal(("C3", "EEG-C3-M2"), (setup.EXG1Config.Label, setup.EXG1Config.SignalType.ToString()));
            // Lines are split on Environment.NewLine, matching how Setup.ini is written.
            var lines = text.Split(new[] { Environment.NewLine }, StringSplitOptions.None);
            // SnoreSound set to 1 turns audio on.
            Assert.Contains("SetAudioOn", lines);
            // Four Ox lines carry the oximeter serial and two EtCO2 lines carry the EtCO2 serial.
            Assert.Equal(4, lines.Count(l => l.StartsWith("Ox,") && l.EndsWith(";ABC123")));
            Assert.Equal(2, lines.Count(l => l.StartsWith("SetEtCO2Config=") && l.EndsWith(";CO2000042")));
            // gravity x3, abdomen, thorax, snore envelope, nasal pressure
            Assert.Equal(7, lines.Count(l => l.StartsWith("SetStreamOn=")));
        }

        [Fact]
        public void ArousalTool_ReportsEveryMissingInputTogether()
        {
            var context = new Context();
            // An empty path counts as no /configfile.
            context.Settings.ConfigFilePath = "";

            // Unlike the other tasks, this one checks every input before returning, so one run
            // records all its codes.
            Assert.False(new LorvitorRunArousalToolTask().ExecuteWithOutput(context).Result);
            // no recording, no /configfile, no such file: all three, in order
            Assert.Equal(new[] { 1, 631, 601 }, context.Errors);

            var config = Path.Combine(NewFolder(), "config.json");
            File.WriteAllText(config, "{}");
            context.Errors.Clear();
            context.Settings.ConfigFilePath = config;
            // With an existing config file, only the missing recording (code 1) remains.
            Assert.False(new LorvitorRunArousalToolTask().ExecuteWithOutput(context).Result);
            Assert.Equal(new[] { 1 }, context.Errors);
        }

        [Fact]
        public void ImportSettings_NeedsADatabaseAndAPluginId_AndAnImportExportPluginOfThatId()
        {
            var context = new Context();
            context.Settings.ImportDatabase = "";
            context.Settings.ImportPluginId = "TelmeTec.ImportExportAnalysis";
            // An empty database path gives 634, and the run stops there.
            Assert.False(new LorvitorImportSettingsTask().ExecuteWithOutput(context).Result);

            context.Settings.ImportDatabase = Path.Combine(NewFolder(), "settings.ndb");
            // No plugins are registered, so no import/export plugin has the requested ID, which
            // gives 635.
            context.Application = Answering<IApplication>.With(new Dictionary<string, object>
                { ["get_Plugins"] = new BraneRix.UI.Core.AppPlugins(new IPlugin[0]) });
            Assert.False(new LorvitorImportSettingsTask().ExecuteWithOutput(context).Result);

            Assert.Equal(new[] { 634, 635 }, context.Errors);
            Assert.Equal("Fail", context.Lines.Last());
        }

        [Fact]
        public void Indexer_getrecordings_PrintsTheCountThenGuidAndPathOfEachRecordingInTheLocationsGroup()
        {
            var group = new BraneRix.UI.Core.LiveFolderLibrarySet(Guid.NewGuid(), "Lab", @"C:\Lab", false);
            var entries = new[] { new Lorvitor.ComponentModel.RecordingLibrary.RecordingEntry { Guid = "g1", Path = @"C:\Lab\r1" },
                                  new Lorvitor.ComponentModel.RecordingLibrary.RecordingEntry { Guid = "g2", Path = @"C:\Lab\r2" } };
            // Builds an indexer whose library manager returns found for any path, and whose search
            // returns both entries whatever the filter.
            IRecordingIndexer Indexer(BaseLibrarySet found) => Answering<IRecordingIndexer>.With(new Dictionary<string, object>
            {
                ["get_LibraryManager"] = Answering<ILibraryManager>.With(new Dictionary<string, object> { ["GetGroupByPath"] = found }),
                ["FindInSetByFilter"] = Task.FromResult<IEnumerable<Lorvitor.ComponentModel.RecordingLibrary.RecordingEntry>>(entries)
            });
            // Console.Out is redirected to capture what the model prints. The finally block
            // restores it even when Run throws.
            var old = Console.Out;
            var output = new StringWriter();
            Console.SetOut(output);
            try
            {
                new Lorvitor.SelveZa.Models.GetRecordingsInLocation(@"C:\Lab").Run(Indexer(group)).Wait();
                // A null group gives the "No group located" line and no summary.
                new Lorvitor.SelveZa.Models.GetRecordingsInLocation(@"C:\None").Run(Indexer(null)).Wait();
            }
            finally { Console.SetOut(old); }

            var nl = Environment.NewLine;
            // A "Summary;Count:N" line first, then one "guid;path" line per entry.
            Assert.Equal("Summary;Count:2" + nl + @"g1;C:\Lab\r1" + nl + @"g2;C:\Lab\r2" + nl + @"No group located at C:\None" + nl, output.ToString());
        }

        [Fact]
        public void CommandContext_WritesErrorsAndWarningsToErrorLogXmlInTheRecordingFolder_AndReturnsFalseForAnError()
        {
            var dir = NewFolder();
            // BasePath is the folder where ErrorLog.xml is created.
            var context = new LorvitorCommandContext { Settings = new LorvitorCommandLineSettings { BasePath = dir } };
            // Writes go between OpenErrorLog and CloseErrorLog, and the file is read only after
            // closing.
            context.OpenErrorLog();
            Assert.False(context.WriteErrorAndReturn(4, "Failed to open"));
            context.WriteWarning("No events");
            context.CloseErrorLog();

            var xml = new System.Xml.XmlDocument();
            xml.Load(Path.Combine(dir, "ErrorLog.xml"));
            Assert.Equal("errors", xml.DocumentElement.Name);
            // Each write becomes a child element, in write order.
            Assert.Equal(new[] { "error", "warning" }, xml.DocumentElement.ChildNodes.Cast<System.Xml.XmlNode>().Select(n => n.Name));
            Assert.Equal("4", xml.SelectSingleNode("/errors/error/code").InnerText);
            Assert.Equal("No events", xml.SelectSingleNode("/errors/warning/comment").InnerText);

            // no recording folder: no file, and writing still works
            var noFile = new LorvitorCommandContext { Settings = new LorvitorCommandLineSettings() };
            noFile.OpenErrorLog();
            noFile.WriteError(1, "x");
            noFile.CloseErrorLog();
        }

        [Fact]
        public void SsiOverrides_EnableNeedsADurationOf4Or6_DisableTakesNone_AndSetTheProcessWideSsiSettings()
        {
            // A fresh context per case keeps each case's Errors separate.
            bool Apply(bool enable, bool disable, string duration, out Context context)
            {
                context = new Context();
                context.Settings.EnableSsi = enable;
                context.Settings.DisableSsi = disable;
                context.Settings.SsiDuration = duration;
                return Lorvitor.SelveZa.Models.SSIHelper.ApplyOverrides(context);
            }
            // These are static, process-wide settings. They are saved here and restored in finally
            // so other tests see the original values.
            var settings = (Lorvitor.ComponentModel.Constants.Settings.SsiEnabled, Lorvitor.ComponentModel.Constants.Settings.SsiDuration);
            try
            {
                // Enable and disable together, a duration of 5, and a duration without enable each
                // give one 638.
                Assert.False(Apply(true, true, "", out var both));
                Assert.False(Apply(true, false, " 5 ", out var five));
                Assert.False(Apply(false, false, "4", out var noEnable));
                Assert.Equal(new[] { 638, 638, 638 }, both.Errors.Concat(five.Errors).Concat(noEnable.Errors));

                // Surrounding spaces are ignored: " 6 " selects SixHours.
                Assert.True(Apply(true, false, " 6 ", out _));
                Assert.True(Lorvitor.ComponentModel.Constants.Settings.SsiEnabled);
                Assert.Equal(Lorvitor.ComponentModel.Constants.SsiDurationHours.SixHours, Lorvitor.ComponentModel.Constants.Settings.SsiDuration);

                // Disabling takes no duration and resets it to NoCustomDuration.
                Assert.True(Apply(false, true, "", out _));
                Assert.False(Lorvitor.ComponentModel.Constants.Settings.SsiEnabled);
                Assert.Equal(Lorvitor.ComponentModel.Constants.SsiDurationHours.NoCustomDuration, Lorvitor.ComponentModel.Constants.Settings.SsiDuration);
            }
            finally
            {
                (Lorvitor.ComponentModel.Constants.Settings.SsiEnabled, Lorvitor.ComponentModel.Constants.Settings.SsiDuration) = settings;
            }
        }

        [Fact]
        public void ExportGraph_SavesEachNightsTrendOverviewAsPng_Gives402ForNoGraph_And401WithoutTheConfigurationFile()
        {
            var dir = NewFolder();
            // 600 samples at 1 Hz, ten minutes of a constant 40.
            WriteSignal(dir, SignalTypes.ThoraxBeltAC, "Thorax", 1, Enumerable.Repeat(40.0, 600).ToArray());
            var recording = Load(dir);
            var statistics = new BraneRix.Statistics.StatisticsManager(new PeriodInfo());
            // Statistics are initialized first because the periods manager takes them.
            statistics.Initialize(recording, null);
            var periods = new BraneRix.Statistics.Periods.PeriodsManager(new PeriodInfo());
            periods.Initialize(recording, statistics).Wait();
            // This workspace does not answer IsLoaded.
            var context = new Context { Workspace = Answering<IWorkspace>.With(new Dictionary<string, object>
                { ["get_Recording"] = recording, ["get_Periods"] = periods, ["get_Statistics"] = statistics }) };
            context.Settings.OutputFolder = NewFolder();
            // a report configuration: a title, then a TrendOverview part whose item holds the graphs' description
            context.Settings.ExportGraphConfigurationFile = Path.Combine(dir, "report.xml");
            // Rewrites the configuration with the given graphs, then runs a new task instance. The
            // graph XML is escaped because it is stored as text inside Value.
            bool Export(string graphs)
            {
                File.WriteAllText(context.Settings.ExportGraphConfigurationFile, "<Report><ReportPart><ID>BraneRix.ReportPart.Title</ID><Value>Trends</Value></ReportPart>"
                    + "<ReportPart><ID>BraneRix.ReportPart.TrendOverview</ID><Items><Item><Key>TrendOverview</Key><Value>"
                    + System.Security.SecurityElement.Escape("<TrendOverview>" + graphs + "</TrendOverview>") + "</Value></Item></Items></ReportPart></Report>");
                return NewTask("LorvitorExportGraphTask").ExecuteWithOutput(context).Result;
            }
            // One property entry, typed by the type's full name.
            string Property(string key, Type type, string value) => $"<Property><Key>{key}</Key><Type>{type.FullName}</Type><Value>{value}</Value></Property>";

            // no graph described: the generator gives no image, 402 for the night
            Assert.True(Export(""));
            Assert.Equal(new[] { 402 }, context.Errors);
            // a signal graph of the recording's signal: its image is saved as <title>_<night>.png (under Mono the generator draws
            // into a bitmap: libgdiplus saves no metafile)
            Assert.True(Export("<Graph><Type>SignalGraph</Type><Properties><Bag>" + Property("UseSignalGroup", typeof(bool), "False")
                + Property("InputSignalType", typeof(string), SignalTypes.ThoraxBeltAC.ToString()) + "</Bag></Properties></Graph>"));
            // The title part "Trends" and night 1 name the image.
            Assert.True(File.Exists(Path.Combine(context.Settings.OutputFolder, "Trends_1.png")));

            File.Delete(context.Settings.ExportGraphConfigurationFile);
            // A missing configuration file adds 401, and the task still returns true.
            Assert.True(NewTask("LorvitorExportGraphTask").ExecuteWithOutput(context).Result);
            Assert.Equal(new[] { 402, 401 }, context.Errors);
            Dispose(recording);
        }

        [Fact]
        public void The_built_handlers_switches_queue_their_tasks_in_the_handlers_order()
        {
            var settings = LorvitorConsoleCommands.ProcessCommandLine(new[] { "/lorvitor", "/sleeptool", "/indexer", "/details", "/arousaltool",
                "/importsettings", "/exportsignals", "/exportevents", "night" });
            var tasks = LorvitorConsoleCommands.InitializeTasks(new LorvitorCommandContext { Settings = settings });
            // The order comes from InitializeTasks, not from the command line: /sleeptool is given
            // first, but its task comes last.
            Assert.Equal(new[] { "LorvitorExportEventsTask", "LorvitorImportSettingsTask", "LorvitorRunArousalToolTask", "LorvitorRecordingDetailsTask",
                "LorvitorExportSignalsTask", "LorvitorRecordingIndexerTask", "LorvitorSleepTimeToolTask" }, tasks.Select(t => t.GetType().Name));
        }
    }
}
