using System;
using System.IO;
using System.Linq;
using Lorvitor.ComponentModel;
using Xunit;

namespace Tests
{
    // 062's `wfl` handler run as a user runs it: `mono Dalbevik.exe wfl <workflow.wfl> /datapath <folder> /outputpath <out>`
    // (Program.Main hands it to 062's MainRunner), on two recordings written by the program's own writer. The handler's own
    // 155 Application scans the folder, and 019's batch runner opens each recording into the application's Workspace, runs
    // the workflow on it and closes it. No workflow step is built (079 stays out), so the workflow's step is dropped on load.
    public class WorkflowCommandTests
    {
        [Fact]
        public void Wfl_run_by_the_exe_runs_the_workflow_over_each_recording_of_the_data_folder()
        {
            var root = Path.Combine(Path.GetTempPath(), "dalbevik-wfl-" + Guid.NewGuid().ToString("N"));
            try
            {
                ExeHandlersTests.Install(root);
                var work = Directory.CreateDirectory(Path.Combine(root, "work")).FullName;
                foreach (var name in new[] { "night1", "night2" })
                    LorvitorTasksTests.WriteSignal(Directory.CreateDirectory(Path.Combine(work, "data", name)).FullName, SignalTypes.ThoraxBeltAC,
                        "Thorax", 10, Enumerable.Range(0, 600).Select(i => 0.5 * i).ToArray());
                File.WriteAllText(Path.Combine(work, "flow.wfl"), "<Workflow><ID>" + Guid.NewGuid() +
                    "</ID><Name>Flow</Name><OutputPath /><Task><ID>{ac6cbfe0-8d48-4aba-b7d7-c62c9eef0a27}</ID></Task></Workflow>");

                var printed = ExeHandlersTests.Run(root, work, "wfl flow.wfl /datapath data /outputpath out");

                // the handler's stages; the batch runner's lines (each run's logger names its recording: the scanned workspace database)
                Assert.Equal(new[] { "Validating Inputs", "Initializing", "Checking Locations", "Reading Workflow", "Running Workflow",
                    "Scanning for recordings", "(RExternalData:Closing", "(RExternalData:Closing", "Exporting Results", "Finishing Batch Processing",
                    "Finalizing" }, printed.Split('\n').Select(l => l.Trim()).Where(l => l.Length > 0));
                Assert.True(Directory.Exists(Path.Combine(work, "out")));
            }
            finally
            {
                try { Directory.Delete(root, true); } catch (IOException) { }
            }
        }
    }
}
