using System;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Xml;
using BraneRix.ComponentModel;
using BraneRix.UI.Core;
using BraneRix.Workflow.Engine;
using BraneRix.Workflow.Tasks;
using Lorvitor.PriraRa;
using Xunit;
using SignalTypes = Lorvitor.ComponentModel.SignalTypes;

namespace Tests
{
    // The workflows over the program's own Application and Workspace, with the steps (out/Plugins/BraneRix.Workflow.Tasks.dll).
    public class WorkflowCommandTests
    {
        static readonly DateTime Start = LorvitorTasksTests.Start;

        // a workflow as the engine writes it (WorkflowEngine.Save's document)
        static void Write(string file, params WorkflowTask[] tasks)
        {
            var protocol = new WorkflowProtocol("Durations");
            foreach (var task in tasks) protocol.Add(task);
            using (var writer = new XmlTextWriter(file, System.Text.Encoding.Unicode))
            {
                writer.WriteStartDocument();
                writer.WriteStartElement("Workflow");
                protocol.Save(writer);
                writer.WriteEndElement();
            }
        }

        // `mono Dalbevik.exe wfl <workflow.wfl> /datapath <folder> /outputpath <out>` (Program.Main hands it to the MainRunner)
        // on two recordings written by the program's own writer: the handler's Application scans the folder, finds the steps in
        // Plugins, and the batch runner opens each recording into a Workspace, runs the steps and closes it; the export step's
        // CSV gets one row a recording, from the application's parameters.
        [Fact]
        public void Wfl_run_by_the_exe_runs_the_workflow_over_each_recording_and_writes_one_csv_row_for_each()
        {
            var root = Path.Combine(Path.GetTempPath(), "dalbevik-wfl-" + Guid.NewGuid().ToString("N"));
            try
            {
                ExeHandlersTests.Install(root);
                var work = Directory.CreateDirectory(Path.Combine(root, "work")).FullName;
                foreach (var name in new[] { "night1", "night2" })
                    LorvitorTasksTests.WriteSignal(Directory.CreateDirectory(Path.Combine(work, "data", name)).FullName, SignalTypes.ThoraxBeltAC,
                        "Thorax", 10, Enumerable.Range(0, 600).Select(i => 0.5 * i).ToArray());
                Write(Path.Combine(work, "durations.wfl"), new SelectWholeRecordingPeriodTask(), new SetEpochSizeTask { EpochSize = TimeSpan.FromSeconds(60) },
                    new ExportParametersTask("results", null, new[] { "FolderName", "RecordingDuration" }));

                var printed = ExeHandlersTests.Run(root, work, "wfl durations.wfl /datapath data /outputpath out").Split('\n').Select(l => l.Trim().TrimEnd('.', ' ')).ToArray();
                // (the console ticker adds a dot each second a stage runs)

                Assert.Equal(new[] { "Validating Inputs", "Initializing", "Checking Locations", "Reading Workflow", "Running Workflow", "Scanning for recordings" },
                    printed.Take(6));
                // the two recordings run side by side, and a message's newline and text are written apart: two messages may share a line
                Assert.Equal(2, printed.Sum(l => System.Text.RegularExpressions.Regex.Matches(l, "Workflow Done").Count));
                Assert.Equal(new[] { "Exporting Results", "Finishing Batch Processing", "Finalizing" }, printed.Where(l => l.Length > 0).Reverse().Take(3).Reverse());
                var csv = File.ReadAllLines(Path.Combine(work, "out", "results.csv"));
                Assert.Equal("FolderName,RecordingDuration", csv[0]);
                // 600 samples at 10 Hz: a minute, in minutes
                Assert.Equal(new[] { "night1", "night2" }, csv.Skip(1).Select(l => l.Split(',')[0]).OrderBy(n => n));
                Assert.All(csv.Skip(1), l => Assert.Equal(1.0, double.Parse(l.Split(',')[1], System.Globalization.CultureInfo.InvariantCulture), 3));

                // a data folder that is not there stops the handler at its input check (its error goes to stderr): nothing starts
                var refused = ExeHandlersTests.Run(root, work, "wfl durations.wfl /datapath nowhere /outputpath out2");
                Assert.Equal("Validating Inputs", refused.Trim());
                Assert.False(Directory.Exists(Path.Combine(work, "out2")));
            }
            finally
            {
                try { Directory.Delete(root, true); } catch (IOException) { }
            }
        }

        // The steps run in order by the runner on a made workspace (the Workspace on a recording written by the format):
        // the relative period, the epoch size, the tags cleared, then the whole recording again.
        [Fact]
        public void The_steps_set_the_workspaces_period_and_epoch_size_and_clear_its_tags()
        {
            var dir = LorvitorTasksTests.NewFolder();
            LorvitorTasksTests.WriteSignal(dir, SignalTypes.ThoraxBeltAC, "Thorax", 10, Enumerable.Range(0, 1200).Select(i => 0.5 * i).ToArray());
            var scan = new LorvitorScanResult();
            scan.Init(Directory.GetFiles(dir, "*.bin"), new Lorvitor.ComponentModel.RecordingStorage(dir, "Data"));
            var workspace = new Workspace(true, DispatchProxy.Create<Lorvitor.ApplicationModel.IApplication, WorkspaceTests.ApplicationProxy>()) { AddToLibrary = false };
            Assert.True(workspace.Open(scan).Result);
            workspace.Recording.Info.RecordingTags = "checked";
            var logger = new GenericLogger(s => { }, s => { }, s => { }, () => { });
            var engine = new WorkflowEngine(null, logger, new Lorvitor.ComponentModel.IPlugin[0]);

            var relative = engine.CreateWorkflow("Relative");
            relative.Add(new SelectRelatvePeriodTask { TimeOffset = TimeSpan.FromSeconds(10), Duration = TimeSpan.FromSeconds(30) });
            relative.Add(new SetEpochSizeTask { EpochSize = TimeSpan.FromSeconds(60) });
            relative.Add(new ClearTagsTask());
            engine.CreateRunner(relative, logger, true).Start(workspace);

            Assert.Equal((Start.AddSeconds(10), Start.AddSeconds(40)), (workspace.Periods.Active.From, workspace.Periods.Active.To));
            Assert.Equal(TimeSpan.FromSeconds(60), workspace.EpochSize);
            Assert.Equal(string.Empty, workspace.Recording.Info.RecordingTags);

            var whole = engine.CreateWorkflow("Whole");
            whole.Add(new SelectWholeRecordingPeriodTask());
            engine.CreateRunner(whole, logger, true).Start(workspace);
            Assert.Equal(Start, workspace.Periods.Active.From);
            Assert.Equal(120, (workspace.Periods.Active.To - Start).TotalSeconds, 0);
            Assert.True(workspace.Close().Result);
        }
    }
}
