using System;
using System.IO;
using System.Linq;
using System.Reflection;
using WorkflowTask = BraneRix.ComponentModel.WorkflowTask;
using GenericLogger = BraneRix.ComponentModel.GenericLogger;
using IWorkflowRunner = BraneRix.ComponentModel.IWorkflowRunner;
using WorkflowTaskPlugin = BraneRix.ComponentModel.WorkflowTaskPlugin;
using PathInfo = BraneRix.ComponentModel.PathInfo;
using BraneRix.UI.Core;
using BraneRix.Workflow.Engine;
using BraneRix.Workflow.Tasks;
using Lorvitor.ComponentModel;
using Lorvitor.PriraRa;
using Xunit;
using SignalTypes = Lorvitor.ComponentModel.SignalTypes;

namespace Tests
{
    // The workflow steps, each run by the runner on a made workspace (the Workspace over a recording
    // written by the format), as a workflow runs them.
    public class WorkflowStepsTests
    {
        // 22:00
        static readonly DateTime Start = LorvitorTasksTests.Start;
        static readonly GenericLogger Logger = new GenericLogger(s => { }, s => { }, s => { }, () => { });

        // the application as WorkspaceTests' proxy, with the recording's own database as the program makes it (in memory)
        // its stored analysis protocols (Night only), the installed event catalogue and its plugins (the program's own format's export)
        public class AppProxy : WorkspaceTests.ApplicationProxy
        {
            internal static readonly AnalysisProtocol Night = new AnalysisProtocol("Night");
            protected override object Invoke(MethodInfo method, object[] args) => method.Name == "CreateLocalRecordingDataWrapper"
                ? new LocalRecordingDataWrapper(BraneRix.Data.Sqlite.DefaultData.CreateInMemory(), false)
                : method.Name == "get_AnalysisProtocolManager" ? Answer<IAnalysisProtocolManager>((m, a) => m.Name == "get_Protocols"
                    ? Answer<IAnalysisProtocols>((n, b) => n.Name == "Find" && (string)b[0] == Night.Name ? Night : null) : null)
                : method.Name == "get_Events" ? Events.Value
                : method.Name == "get_Plugins" && Exporting ? Answer<Lorvitor.ApplicationModel.IAppPlugins>((m, a) => m.Name == "Find" ? (a[0] as string == Edf.ID ? Edf : null) : (object)(m.Name == "Contains" && a[0] as string == Edf.ID))
                : base.Invoke(method, args);
            static readonly Lazy<IEventManager> Events = new Lazy<IEventManager>(() => ExeHandlersTests.InstalledEvents());
            internal static readonly IPlugin Edf = new Lorvitor.DalbevikFileFormat.LorvitorExportPlugin();
            // (answered once the recording is open: the load takes none)
            internal static bool Exporting;
        }

        static T Answer<T>(Func<MethodInfo, object[], object> answer)
        {
            var proxy = DispatchProxy.Create<T, ParametersAndTechNotesTests.ArgsProxy>();
            ((ParametersAndTechNotesTests.ArgsProxy)(object)proxy).Answer = answer;
            return proxy;
        }

        // a made night: a thorax belt from 22:00, `seconds` long at 1 Hz
        static Workspace Open(int seconds)
        {
            var dir = LorvitorTasksTests.NewFolder();
            LorvitorTasksTests.WriteSignal(dir, SignalTypes.ThoraxBeltAC, "Thorax", 1, Enumerable.Range(0, seconds).Select(i => 0.5 * (i % 100)).ToArray());
            var scan = new LorvitorScanResult();
            scan.Init(Directory.GetFiles(dir, "*.bin"), new Lorvitor.ComponentModel.RecordingStorage(dir, "night"));
            var workspace = new Workspace(true, DispatchProxy.Create<Lorvitor.ApplicationModel.IApplication, AppProxy>()) { AddToLibrary = false };
            Assert.True(workspace.Open(scan).Result);
            return workspace;
        }

        // the runner, whose steps are its own copies of the workflow's
        static IWorkflowRunner Run(Lorvitor.ApplicationModel.IWorkspace workspace, params WorkflowTask[] steps)
        {
            var engine = new WorkflowEngine(null, Logger, new Lorvitor.ComponentModel.IPlugin[0]);
            var workflow = engine.CreateWorkflow("Steps");
            foreach (var step in steps) workflow.Add(step);
            var runner = engine.CreateRunner(workflow, Logger, true);
            runner.Start(workspace);
            return runner;
        }

        // the time-of-day window on a given day, and a whole day of the recording's own days
        [Fact]
        public void Period_steps_activate_a_time_of_day_window_and_a_day_of_the_recording()
        {
            // 22:00 to 08:00
            var workspace = Open(10 * 3600);
            Run(workspace, new SelectPeriodTask { DayIdx = 2, TimeOfDay = DateTime.Today.AddHours(1), Duration = TimeSpan.FromHours(2) });
            Assert.Equal((Start.Date.AddDays(1).AddHours(1), Start.Date.AddDays(1).AddHours(3)), (workspace.Periods.Active.From, workspace.Periods.Active.To));

            Run(workspace, new SelectDayPeriodTask(1));
            // one night's data: day 1 is the night, 22:00 to 08:00; a day past the last is refused
            Assert.Equal(Start, workspace.Periods.Active.From);
            Assert.Equal(10, (workspace.Periods.Active.To - Start).TotalHours, 3);
            Assert.Throws<ArgumentException>(() => Run(workspace, new SelectDayPeriodTask(workspace.Periods.DaysPeriods.Length + 1)));
            Assert.True(workspace.Close().Result);
        }

        static int Count(Workspace workspace) =>
            workspace.Recording.Scorings.Active.Find(Period.Any, Period.Relation.Overlaps, Expression.All).Count;

        // the active scoring saved under a name, cleared, then selected again by a pattern: its markers come back
        [Fact]
        public void Scoring_steps_save_clear_and_select_the_active_scoring()
        {
            var workspace = Open(3600);
            var scorings = workspace.Recording.Scorings;
            Assert.True(scorings.Active.Add(new Marker(new Period(Start.AddMinutes(5), TimeSpan.FromSeconds(30)), FullTypes.Sleep.N2)));
            Assert.True(scorings.Active.Add(new Marker(new Period(Start.AddMinutes(6), TimeSpan.FromSeconds(10)), FullTypes.Arousal.Default)));

            Run(workspace, new SaveScoringTask { ScoringName = "Tech A" }, new ClearScoringTask());
            Assert.Contains("Tech A", scorings.Groups.Names);
            Assert.Equal(0, Count(workspace));

            Run(workspace, new SelectScoringTask { SelectionMethod = SelectScoringTask.ScoringSelectionMethod.RegularExpressions, Pattern = "^tech" });
            Assert.Equal("Tech A", scorings.Active.Group.Name);
            Assert.Equal(2, Count(workspace));
            Assert.True(workspace.Close().Result);
        }

        // `mono Dalbevik.exe wfl steps.wfl /datapath data /outputpath out` over two recordings written by the program's own
        // writer (one minute from 22:00 each, their scoring "night" saved as the program saves it): the scoring is selected by
        // its name's pattern, the first day and then a 20 s window at 22:00:30 made active (logged), and the export step writes one
        // CSV row a recording with the scoring it found
        [Fact]
        public void Wfl_runs_the_scoring_and_period_steps_over_each_recording_and_exports_what_they_selected()
        {
            var root = Path.Combine(Path.GetTempPath(), "dalbevik-steps-" + Guid.NewGuid().ToString("N"));
            try
            {
                ExeHandlersTests.Install(root);
                var work = Directory.CreateDirectory(Path.Combine(root, "work")).FullName;
                foreach (var name in new[] { "night1", "night2" })
                {
                    var dir = Directory.CreateDirectory(Path.Combine(work, "data", name)).FullName;
                    LorvitorTasksTests.WriteSignal(dir, SignalTypes.ThoraxBeltAC, "Thorax", 10, Enumerable.Range(0, 600).Select(i => 0.5 * i).ToArray());
                    using (var data = BraneRix.Data.Sqlite.DefaultData.Create(Path.Combine(dir, "ExternalData.ndb")))
                    {
                        var controller = new BraneRix.DataEngine.ScoringsController(new Lorvitor.ScoringEngine.Scorings(), new BraneRix.DataEngine.Sqlite.SqliteScoringWriter(data), name);
                        var key = new ScoringKey("tech", "manual", ScoringType.Manual, Start);
                        controller.New(key);
                        ((IAddMarkers)controller.Scorings[key]).Add(new Marker(new Period(Start, TimeSpan.FromSeconds(30)), FullTypes.Sleep.S2));
                        Assert.True(controller.SaveActiveGroupAs("night"));
                    }
                }
                Microsoft.Data.Sqlite.SqliteConnection.ClearAllPools();
                var protocol = new WorkflowProtocol("Steps");
                foreach (var step in new WorkflowTask[] { new SelectScoringTask { SelectionMethod = SelectScoringTask.ScoringSelectionMethod.RegularExpressions, Pattern = "^NIG" },
                    new SelectDayPeriodTask(1), new SelectPeriodTask { DayIdx = 1, TimeOfDay = Start.AddSeconds(30), Duration = TimeSpan.FromSeconds(20) },
                    new ExportParametersTask("results", null, new[] { "FolderName", "ScoringName" }) })
                    protocol.Add(step);
                using (var writer = new System.Xml.XmlTextWriter(Path.Combine(work, "steps.wfl"), System.Text.Encoding.Unicode))
                {
                    writer.WriteStartElement("Workflow");
                    protocol.Save(writer);
                    writer.WriteEndElement();
                }

                var printed = ExeHandlersTests.Run(root, work, "wfl steps.wfl /datapath data /outputpath out");
                // the two recordings run side by side, and a message's newline and text are written apart: two messages may share a line
                Assert.Equal(2, System.Text.RegularExpressions.Regex.Matches(printed, "Workflow Done").Count);
                // each run logs the window it made active (from, to)
                Assert.Equal(2, System.Text.RegularExpressions.Regex.Matches(printed, System.Text.RegularExpressions.Regex.Escape(Start.AddSeconds(30).ToString()) + "[^\n]*?" + System.Text.RegularExpressions.Regex.Escape(Start.AddSeconds(50).ToString())).Count);
                var csv = File.ReadAllLines(Path.Combine(work, "out", "results.csv"));
                Assert.Equal("FolderName,ScoringName", csv[0]);
                Assert.Equal(new[] { "night1,night", "night2,night" }, csv.Skip(1).OrderBy(l => l));
            }
            finally
            {
                try { Directory.Delete(root, true); } catch (IOException) { }
            }
        }

        // the CD archive step (no plugin: its PluginID is empty) burns the recording's folder through the burner, here the
        // stand-in recorder (stubs/XPBurn), whose disc is a folder
        [Fact]
        public void Cd_archive_step_burns_every_file_of_the_recordings_folder()
        {
            var workspace = Open(60);
            var engine = new WorkflowEngine(null, Logger, new Lorvitor.ComponentModel.IPlugin[0]);
            var workflow = engine.CreateWorkflow("Archive");
            workflow.Add(new SelectWholeRecordingPeriodTask());
            var runner = engine.CreateRunner(workflow, Logger, true);
            runner.Start(workspace);
            BraneRix.XPBurn.XPBurnCD.DiscFolder = LorvitorTasksTests.NewFolder();

            new CDArchiveTask { Instance = runner }.BurnRecording();
            var dir = workspace.Recording.Storage.Directory;
            var burnt = Directory.GetFiles(BraneRix.XPBurn.XPBurnCD.DiscFolder, "*", SearchOption.AllDirectories).Select(Path.GetFileName);
            Assert.NotEmpty(Directory.GetFiles(dir, "*.bin"));
            Assert.Equal(Directory.GetFiles(dir, "*", SearchOption.AllDirectories).Select(Path.GetFileName).OrderBy(n => n), burnt.OrderBy(n => n));
            Assert.True(workspace.Close().Result);
        }

        // the engine's own workflow folder, as the program builds it (its name holds backslashes, a folder name's part under
        // Mono): a workflow saved there is listed again with its steps
        [Fact]
        public void A_workflow_saved_in_the_engines_default_folder_is_read_back()
        {
            Assert.Contains("\\", PathInfo.WorkflowPath);
            var engine = new WorkflowEngine(null, Logger, new Lorvitor.ComponentModel.IPlugin[] { new SelectDayPeriodTaskPlugin(), new SaveScoringTaskPlugin() });
            var workflow = engine.CreateWorkflow("Day " + Guid.NewGuid().ToString("N"));
            workflow.Add(new SelectDayPeriodTask(2));
            workflow.Add(new SaveScoringTask { ScoringName = "night" });
            engine.Add(workflow);
            try
            {
                var back = engine.Workflows.Single(w => w.Info.Name == workflow.Info.Name);
                Assert.Equal(2, ((SelectDayPeriodTask)back.Tasks[0]).DayIndex);
                Assert.Equal("night", ((SaveScoringTask)back.Tasks[1]).ScoringName);
            }
            finally
            {
                engine.Remove(workflow);
            }
        }

        // the run-analysis step starts the stored protocol it names on the workspace's analysis, over the active period, and
        // the step ends with it (a run on the workflow's thread, as an automatic workflow runs)
        [Fact]
        public void Run_analysis_step_runs_the_named_protocol_on_the_workspace()
        {
            var workspace = Open(600);
            Run(workspace, new SelectRelatvePeriodTask { TimeOffset = TimeSpan.FromMinutes(1), Duration = TimeSpan.FromMinutes(5) },
                new RunAnalysisTask("Night"));
            Assert.Same(AppProxy.Night, workspace.Analysis.Protocol);
            Assert.Equal(AnalysisEngineStatus.Finished, workspace.Analysis.Status);
            Assert.True(workspace.Close().Result);
        }

        // a run-analysis step started on a workspace that has not finished loading waits for the load; once the step is
        // done it no longer listens for loads
        [Fact]
        public void Run_analysis_step_started_before_the_load_stops_waiting_for_it_once_done()
        {
            var recording = Answer<IRecording>((m, a) => m.Name == "get_Storage" ? new RecordingStorage(Path.GetTempPath(), "night") : null);
            Delegate loadingFinished = null;
            var workspace = Answer<Lorvitor.ApplicationModel.IWorkspace>((m, a) => m.Name == "get_IsLoaded" ? false
                : m.Name == "get_Recording" ? recording
                : m.Name == "add_LoadingFinished" ? loadingFinished = Delegate.Combine(loadingFinished, (Delegate)a[0])
                : m.Name == "remove_LoadingFinished" ? loadingFinished = Delegate.Remove(loadingFinished, (Delegate)a[0]) : (object)null);
            Assert.Equal(BraneRix.ComponentModel.TaskState.Done, Run(workspace, new RunAnalysisTask("Night")).Tasks.Single().Status);
            Assert.Null(loadingFinished);
        }

        // the kappa step compares the scoring matching its reference pattern with the one matching its comparison pattern, epoch
        // by epoch over the installed event group's types, and its export gets Cohen's kappa and the agreement: 3 of 4 epochs agree,
        // chance agreement is 1/2, so kappa is 1/2
        [Fact]
        public void Kappa_step_exports_the_agreement_of_two_scorings_over_an_event_groups_types()
        {
            var workspace = Open(3600);
            var scorings = workspace.Recording.Scorings;
            foreach (var (name, stages) in new[] { ("ref A", new[] { FullTypes.Sleep.N2, FullTypes.Sleep.N2, FullTypes.Sleep.Wake, FullTypes.Sleep.Wake }),
                ("cmp B", new[] { FullTypes.Sleep.N2, FullTypes.Sleep.Wake, FullTypes.Sleep.Wake, FullTypes.Sleep.Wake }) })
            {
                for (int e = 0; e < stages.Length; e++)
                    Assert.True(scorings.Active.Add(new Marker(new Period(Start.AddSeconds(30 * e), TimeSpan.FromSeconds(30)), stages[e])));
                Run(workspace, new SaveScoringTask { ScoringName = name }, new ClearScoringTask());
            }
            workspace.EpochSize = TimeSpan.FromSeconds(30);
            var kappa = new ScoringComparisonTask("^ref", "^cmp", "Sleep", false) { ExportName = "kappa" };
            Run(workspace, kappa).Tasks.Single().ExportableItems.Single().Export();

            var csv = File.ReadAllLines(Path.Combine(workspace.Recording.Storage.Directory, "kappa.csv"));
            // kappa, agreement, then the comparison matrix (reference < comparison) over the installed sleep group's wake, REM,
            // N1, N2, N3: wake/wake 2, N2/wake 1, N2/N2 1, the rest 0
            var matrix = new double[25];
            matrix[0] = 2;
            matrix[15] = matrix[18] = 1;
            Assert.Equal(new[] { 0.5, 0.75 }.Concat(matrix), csv[1].Split(',').Select(v => double.Parse(v, System.Globalization.CultureInfo.InvariantCulture)));
            Assert.True(workspace.Close().Result);
        }

        // the program's loader lists the step plugins from Plugins/, and a workflow of one of each step, saved as the engine
        // saves it, loads back through them (the engine finds a step by its plugin's ID)
        [Fact]
        public void The_loader_lists_the_step_plugins_and_a_saved_workflow_finds_each_step_through_them()
        {
            string plugins = Path.Combine(Path.GetTempPath(), Path.GetRandomFileName(), "Plugins");
            Directory.CreateDirectory(plugins);
            var dll = new Uri(typeof(SelectScoringTaskPlugin).Assembly.CodeBase).LocalPath;
            File.Copy(dll, Path.Combine(plugins, Path.GetFileName(dll)), true);
            typeof(PluginLoader).GetField("_plugins", BindingFlags.NonPublic | BindingFlags.Static).SetValue(null, null);
            var found = PluginLoader.LoadPlugins((PluginLoader.PluginLoadedEventHandler)null, plugins);
            Assert.Equal(18, found.OfType<WorkflowTaskPlugin>().Count());

            var steps = new WorkflowTask[] { new SelectWholeRecordingPeriodTask(), new SelectRelatvePeriodTask(), new SelectPeriodTask(), new SelectDayPeriodTask(3),
                new SetEpochSizeTask(), new SelectScoringTask(), new SaveScoringTask(), new ClearScoringTask(), new ClearTagsTask(), new RunAnalysisTask("Night"),
                new ScoringComparisonTask("^a", "^b", "Stages", true), new SaveWorkspaceTask(), new ExportParametersTask("results", null, new[] { "FolderName" }), new ExportRecordingTask { FileFormatID = "edf" },
                new GenerateSignalGridTask("Apneas") { ExportFormat = Lorvitor.ApplicationModel.ExportFormat.Csv }, new GenerateReportTask("night", "Night"),
                new RecordingDurationValidationTask { MinimumDuration = TimeSpan.FromHours(6) } };
            var engine = new WorkflowEngine(null, Logger, found);
            var protocol = engine.CreateWorkflow("All");
            foreach (var step in steps) protocol.Add(step);
            var file = Path.Combine(plugins, "all.wfl");
            using (var writer = new System.Xml.XmlTextWriter(file, System.Text.Encoding.Unicode))
            {
                writer.WriteStartElement("Workflow");
                protocol.Save(writer);
                writer.WriteEndElement();
            }
            var back = engine.Load(file);
            // (the loader's copy of the plugin is another assembly: its steps' types compare by name)
            Assert.Equal(steps.Select(t => t.GetType().FullName), back.Tasks.Select(t => t.GetType().FullName));
            Assert.Equal(new[] { "3", "Night", "Apneas", "Csv", "night", "06:00:00" }, new[] { ((dynamic)back.Tasks[3]).DayIndex.ToString(), ((dynamic)back.Tasks[9]).ProtocolName,
                ((dynamic)back.Tasks[14]).SignalGridName, ((dynamic)back.Tasks[14]).ExportFormat.ToString(), ((dynamic)back.Tasks[15]).ReportID, ((dynamic)back.Tasks[16]).MinimumDuration.ToString() });
        }

        // the export step writes the recording through the export plugin it names (the program's own format) into a folder
        [Fact]
        public void Export_recording_step_writes_the_recording_through_the_named_export_plugin()
        {
            var workspace = Open(600);
            var folder = LorvitorTasksTests.NewFolder();
            AppProxy.Exporting = true;
            try { Run(workspace, new ExportRecordingTask { FileFormatID = AppProxy.Edf.ID, ExportToSpecficLocation = true, ExportPath = folder }); }
            finally { AppProxy.Exporting = false; }
            // a folder named after the recording, which the program's format reads back: the belt, ten minutes
            var back = LorvitorTasksTests.Load(Path.Combine(folder, "night"));
            Assert.Equal("Thorax", back.Signals.Single().Info.Label);
            Assert.Equal(600, (back.Signals.Single().StopTime - Start).TotalSeconds, 0);
            Assert.True(workspace.Close().Result);
        }
    }
}
