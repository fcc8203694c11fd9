using System;
using System.Data;
using System.IO;
using System.Linq;
using System.Windows.Forms;
using BraneRix.ComponentModel;
using BraneRix.Workflow.Engine;
using Xunit;
using IApplication = Lorvitor.ApplicationModel.IApplication;
using IWorkspace = Lorvitor.ApplicationModel.IWorkspace;
using IScanResult = Lorvitor.ComponentModel.IScanResult;
using IRecordingInfo = Lorvitor.ComponentModel.IRecordingInfo;
using IRecording = Lorvitor.ComponentModel.IRecording;
using ISubjectInfo = Lorvitor.ComponentModel.ISubjectInfo;
using IPlugin = Lorvitor.ComponentModel.IPlugin;

namespace Tests
{
    // 019's workflow engine, run as 062's `wfl` handler runs it: WorkflowEngine loads a made .wfl file (its task found
    // through a task plugin by the stored ID), its batch runner runs the workflow over the recordings the application's
    // recursive scan finds under the /datapath location whose subject is one of the /ids, on the SmartThreadPool stand-in,
    // and once the runs are done exports the tasks' results as CSV written by CsvWriter. (One run here;
    // WorkflowCommandTests runs two at once.) The engine runs on the program's (new API)
    // IApplication/IWorkspace; no workflow task plugin (079) is built: the application, its workspaces (proxies) and the task
    // are test-only (WorkflowCommandTests runs the exe's `wfl` on the real ones).
    public class WorkflowEngineTests
    {
        class Rows : IExportableItem
        {
            public readonly DataTable Table = new DataTable();
            readonly string _folder;
            public Rows(string folder, string subject, string recording)
            {
                _folder = folder;
                Table.Columns.Add("Subject");
                Table.Columns.Add("Recording");
                Table.Rows.Add(subject, recording);
            }
            public bool Join(IExportableItem other) => false;
            public void Export() => File.AppendAllText(Path.Combine(_folder, "results.csv"), CsvWriter.WriteToString(Table, true, false));
        }

        class ListTask : WorkflowTask
        {
            Rows _rows;
            public override string PluginID => "BraneRix.ListRecordings";
            public override WorkflowTask Clone() => new ListTask();
            protected override bool OnStarted()
            {
                _rows = new Rows(Instance.ExportPath, Instance.Workspace.SubjectInfo.ID, Instance.Workspace.Recording.Storage.RecordingName);
                return true;
            }
            public override IExportableItem[] ExportableItems => new IExportableItem[] { _rows };
            protected override void OnCompleted() { }
            protected override void OnReset() { }
            protected override void OnStopped() { }
            protected override void OnContinue() { }
        }

        class ListTaskPlugin : WorkflowTaskPlugin
        {
            public override string ID => "BraneRix.ListRecordings";
            public override string Name => "List recordings";
            public override Version Version => new Version(1, 0);
            public override WorkflowTask CreateTask() => new ListTask();
            public override Control CreateWizard() => null;
            public override Control CreateEditor() => null;
        }

        // answers each call by its member name and arguments (a getter is "get_Name"); null where not answered
        public class Fake : System.Reflection.DispatchProxy
        {
            Func<string, object[], object> _answer;
            public static T Of<T>(Func<string, object[], object> answer)
            {
                var proxy = Create<T, Fake>();
                ((Fake)(object)proxy)._answer = answer;
                return proxy;
            }
            protected override object Invoke(System.Reflection.MethodInfo method, object[] args) =>
                _answer(method.Name, args) ?? (method.ReturnType.IsValueType && method.ReturnType != typeof(void) ? Activator.CreateInstance(method.ReturnType) : null);
        }

        // a recording folder as the application's scan finds it: named after the folder, its subject "S-<folder>"
        static IScanResult Scanned(string folder)
        {
            var subject = Fake.Of<ISubjectInfo>((m, a) => m == "get_ID" ? "S-" + Path.GetFileName(folder) : null);
            var info = Fake.Of<IRecordingInfo>((m, a) => m == "get_SubjectInfo" ? subject
                : m == "get_Storage" ? (object)new Lorvitor.ComponentModel.RecordingStorage(folder, Path.GetFileName(folder)) : null);
            return Fake.Of<IScanResult>((m, a) => m == "get_Info" ? info : null);
        }

        // a workspace that is loaded with whatever scan result it opens
        static IWorkspace NewWorkspace(ILogger logger)
        {
            IScanResult opened = null;
            var recording = Fake.Of<IRecording>((m, a) => m == "get_Storage" ? (object)opened.Info.Storage : null);
            return Fake.Of<IWorkspace>((m, a) =>
            {
                if (m == "Open") { opened = (IScanResult)a[0]; return System.Threading.Tasks.Task.FromResult(true); }
                if (m == "Close") return System.Threading.Tasks.Task.FromResult(true);
                return m == "get_IsLoaded" ? opened != null : m == "get_Recording" ? recording
                    : m == "get_SubjectInfo" ? opened.Info.SubjectInfo : m == "get_Logger" ? (object)logger : null;
            });
        }

        [Fact]
        public void A_wfl_file_runs_over_the_scanned_recordings_of_the_given_subjects_and_its_results_are_exported_as_csv()
        {
            var root = Path.Combine(Path.GetTempPath(), "wfl-" + Guid.NewGuid().ToString("N"));
            var data = Path.Combine(root, "data");
            var output = Directory.CreateDirectory(Path.Combine(root, "out")).FullName;
            Directory.CreateDirectory(Path.Combine(data, "night1"));
            Directory.CreateDirectory(Path.Combine(data, "night2"));
            var wfl = Path.Combine(root, "list.wfl");
            File.WriteAllText(wfl, "<Workflow><ID>" + Guid.NewGuid() + "</ID><Name>List</Name><OutputPath /><Task><ID>ListRecordings</ID></Task></Workflow>");

            var logger = new GenericLogger(s => { }, s => { }, s => { }, () => { });
            var application = Fake.Of<IApplication>((m, a) => m == "ScanRecursive" ? Directory.GetDirectories((string)a[0]).Select(Scanned).ToArray()
                : m == "NewWorkspace" ? (object)NewWorkspace(logger) : null);
            var engine = new WorkflowEngine(application, logger, new IPlugin[] { new ListTaskPlugin() });

            var workflow = engine.Load(wfl);
            Assert.Equal("List", workflow.Info.Name);
            Assert.IsType<ListTask>(Assert.Single(workflow.Tasks));

            var runner = engine.CreateBatchRunner(workflow, new[] { new RecordingLocation(data, "all") }, new[] { "S-night2" }, logger);
            var done = 0;
            runner.BatchRunDone += (s, e) => done++;
            runner.ExportPath = output;
            runner.StartAsynch();
            runner.Wait();

            // the run is done and exported when Wait returns
            Assert.Equal(1, done);
            Assert.Equal(new[] { "Subject,Recording", "S-night2,night2" }, File.ReadAllLines(Path.Combine(output, "results.csv")));
        }
    }
}
