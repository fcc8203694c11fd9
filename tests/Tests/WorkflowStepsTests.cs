using System;
using System.IO;
using System.Linq;
using System.Reflection;
using WorkflowTask = BraneRix.ComponentModel.WorkflowTask;
using GenericLogger = BraneRix.ComponentModel.GenericLogger;
using BraneRix.UI.Core;
using BraneRix.Workflow.Engine;
using BraneRix.Workflow.Tasks;
using Lorvitor.ComponentModel;
using Lorvitor.PriraRa;
using Xunit;
using SignalTypes = Lorvitor.ComponentModel.SignalTypes;

namespace Tests
{
    // 079's steps brought in with issue 19, each run by 019's runner on a made workspace (155's Workspace over a recording
    // written by 111's format), as a workflow runs them.
    public class WorkflowStepsTests
    {
        static readonly DateTime Start = LorvitorTasksTests.Start;   // 22:00
        static readonly GenericLogger Logger = new GenericLogger(s => { }, s => { }, s => { }, () => { });

        // the application as WorkspaceTests' proxy, with the recording's own database as the program makes it (in memory)
        public class AppProxy : WorkspaceTests.ApplicationProxy
        {
            protected override object Invoke(MethodInfo method, object[] args) => method.Name == "CreateLocalRecordingDataWrapper"
                ? new LocalRecordingDataWrapper(BraneRix.Data.Sqlite.DefaultData.CreateInMemory(), false) : base.Invoke(method, args);
        }

        // a made night: a thorax belt from 22:00, `seconds` long at 1 Hz
        static Workspace Open(int seconds)
        {
            var dir = LorvitorTasksTests.NewFolder();
            LorvitorTasksTests.WriteSignal(dir, SignalTypes.ThoraxBeltAC, "Thorax", 1, Enumerable.Range(0, seconds).Select(i => 0.5 * (i % 100)).ToArray());
            var scan = new LorvitorScanResult();
            scan.Init(Directory.GetFiles(dir, "*.bin"), new Lorvitor.ComponentModel.RecordingStorage(dir, "Data"));
            var workspace = new Workspace(true, DispatchProxy.Create<Lorvitor.ApplicationModel.IApplication, AppProxy>()) { AddToLibrary = false };
            Assert.True(workspace.Open(scan).Result);
            return workspace;
        }

        static void Run(Workspace workspace, params WorkflowTask[] steps)
        {
            var engine = new WorkflowEngine(null, Logger, new Lorvitor.ComponentModel.IPlugin[0]);
            var workflow = engine.CreateWorkflow("Steps");
            foreach (var step in steps) workflow.Add(step);
            engine.CreateRunner(workflow, Logger, true).Start(workspace);
        }

        // the time-of-day window on a given day, and a whole day of the recording's own days
        [Fact]
        public void Period_steps_activate_a_time_of_day_window_and_a_day_of_the_recording()
        {
            var workspace = Open(10 * 3600);   // 22:00 to 08:00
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
    }
}
