using System;
using System.IO;
using System.Linq;
using System.Reflection;
using BraneRix.Workflow.Engine;
using BraneRix.Workflow.Tasks;
using Lorvitor.ComponentModel;
using Xunit;
using BraneRix.UI.Core;
using Lorvitor.PriraRa;
using WorkflowTask = BraneRix.ComponentModel.WorkflowTask;
using TaskState = BraneRix.ComponentModel.TaskState;
using CheckListItem = BraneRix.Workflow.Tasks.CheckListItem;
using GenericLogger = BraneRix.ComponentModel.GenericLogger;

namespace Tests
{
    // The steps brought in last: the bout step saved and loaded back, the manual-score and review-scoring steps
    [Collection("PluginLoader")]
    public class CheckListStepsTests
    {
        static readonly GenericLogger Logger = new GenericLogger(s => { }, s => { }, s => { }, () => { });

        // a workflow holding the bout step, saved as the engine saves it, loads back through the step's plugin with its statistics
        // (its element names are hidden strings: placeholders; the groups' path is a hidden format, so its groups are not found)
        [Fact]
        public void A_saved_bout_step_loads_back_with_its_statistics()
        {
            var folder = Path.Combine(Path.GetTempPath(), Path.GetRandomFileName());
            Directory.CreateDirectory(folder);
            var bouts = new BoutTask { ExportName = "bouts" };
            bouts.AddGroup(new BoutGroup("Apneas", FullTypes.Apnea.Obstructive, FullTypes.Apnea.Central));
            bouts.SetStatisticsUsed(BoutParameter.BoutStatisitc.Count, true);
            var engine = new WorkflowEngine(null, Logger, new IPlugin[] { new BoutTaskPlugin() });
            var protocol = engine.CreateWorkflow("Bouts");
            protocol.Add(bouts);
            var file = Path.Combine(folder, "bouts.wfl");
            using (var writer = new System.Xml.XmlTextWriter(file, System.Text.Encoding.Unicode))
            {
                writer.WriteStartElement("Workflow");
                protocol.Save(writer);
                writer.WriteEndElement();
            }
            var back = (BoutTask)engine.Load(file).Tasks.Single();
            Assert.True(back.StatisticsUsed(BoutParameter.BoutStatisitc.Count));
            Assert.False(back.StatisticsUsed(BoutParameter.BoutStatisitc.MaximumDuration));
        }

        static readonly DateTime Start = LorvitorTasksTests.Start;

        // a made night (WorkflowStepsTests' application): a thorax belt from 22:00, an hour at 1 Hz, one marker scored, tagged
        static Workspace Open()
        {
            var dir = LorvitorTasksTests.NewFolder();
            LorvitorTasksTests.WriteSignal(dir, SignalTypes.ThoraxBeltAC, "Thorax", 1, new double[3600]);
            var scan = new LorvitorScanResult();
            scan.Init(Directory.GetFiles(dir, "*.bin"), new RecordingStorage(dir, "night"));
            var workspace = new Workspace(true, DispatchProxy.Create<Lorvitor.ApplicationModel.IApplication, WorkflowStepsTests.AppProxy>()) { AddToLibrary = false };
            Assert.True(workspace.Open(scan).Result);
            Assert.True(workspace.Recording.Scorings.Active.Add(new Marker(new Period(Start.AddMinutes(5), TimeSpan.FromSeconds(30)), FullTypes.Sleep.N2)));
            workspace.Recording.Info.RecordingTags = "checked";
            return workspace;
        }

        // the step first, the tags cleared after it (only once it is done)
        static BraneRix.ComponentModel.IWorkflowRunner Run(Workspace workspace, WorkflowTask step)
        {
            var engine = new WorkflowEngine(null, Logger, new IPlugin[0]);
            var workflow = engine.CreateWorkflow("Checked");
            workflow.Add(step);
            workflow.Add(new ClearTagsTask());
            var runner = engine.CreateRunner(workflow, Logger, true);
            runner.Start(workspace);
            return runner;
        }

        static CheckListItem Complete(CheckListStep step) => step.CheckListItems.Single(step.IsCompleteStepItem);

        // the manual-score step holds the workflow while the scorer works: the time seen meanwhile (overlaps counted once) is
        // its coverage; it is completed by ticking its completion item, refused while a check-list item is unticked, and then
        // names the active scoring with its title and saves it, and the workflow goes on
        [Fact]
        public void Manual_score_step_holds_the_workflow_until_completed_then_saves_the_scoring_under_its_title()
        {
            foreach (var ticked in new[] { false, true })
            {
                var workspace = Open();
                var task = new ManualScoreTask { ScorerName = "Ann", ScoreGroupName = "Scored by Ann" };
                task.AddCheckListStep(new CheckListItem("Arousals checked", false));
                // (ticked before the step starts)
                task.CheckListItems.Single(i => !i.IsSystem).Checked = ticked;
                var step = (ManualScoreTask)Run(workspace, task).Tasks[0];
                Assert.Equal(TaskState.Running, step.Status);
                // as the signal view tracks what is seen
                workspace.CoveredIntervals.AddInterval(Start, Start.AddMinutes(20));
                workspace.CoveredIntervals.AddInterval(Start.AddMinutes(10), Start.AddMinutes(30));
                Assert.Equal(TimeSpan.FromMinutes(30), step.CoveredTimeSpan);

                Complete(step).Checked = true;
                if (!ticked)
                {
                    Assert.False(Complete(step).Checked);
                    Assert.Equal(TaskState.Running, step.Status);
                    Assert.Equal("checked", workspace.Recording.Info.RecordingTags);
                    Assert.Contains(step.Errors, e => e.PropertyName == CheckListStep.CheckListErrorKey);
                }
                else
                {
                    Assert.Equal(TaskState.Done, step.Status);
                    Assert.Equal("Scored by Ann", workspace.Recording.Scorings.Active.Group.Name);
                    Assert.Contains("Scored by Ann", workspace.Recording.Scorings.Groups.Names);
                    Assert.Equal(TimeSpan.FromMinutes(30), step.RecordingCoverage);
                    Assert.Equal(string.Empty, workspace.Recording.Info.RecordingTags);
                }
                Assert.True(workspace.Close().Result);
            }
        }

        // the review step holds the workflow until its completion item is ticked; then it saves the active scoring as reviewed,
        // with the time seen while it ran (the whole recording), and the workflow goes on
        [Fact]
        public void Review_scoring_step_saves_the_scoring_as_reviewed_with_the_time_seen()
        {
            var workspace = Open();
            var step = (ReviewScoringTask)Run(workspace, new ReviewScoringTask { ReviewerName = "Bob" }).Tasks[0];
            Assert.Equal(TaskState.Running, step.Status);
            workspace.CoveredIntervals.AddInterval(Start, Start.AddHours(1));
            Assert.True(workspace.CoveredIntervals.HasScrolledToEnd);
            Assert.Equal("checked", workspace.Recording.Info.RecordingTags);

            Complete(step).Checked = true;
            Assert.Equal(TaskState.Done, step.Status);
            Assert.Contains(step.ReviewedGroupName, workspace.Recording.Scorings.Groups.Names);
            Assert.Equal(TimeSpan.FromHours(1), step.CoveredTimeSpan);
            Assert.Equal(string.Empty, workspace.Recording.Info.RecordingTags);
            Assert.True(workspace.Close().Result);
        }

        // while the review step runs, its progress display shows the time seen so far
        [Fact]
        public void Review_scoring_step_shows_the_time_seen_while_it_runs()
        {
            var workspace = Open();
            var step = (ReviewScoringTask)Run(workspace, new ReviewScoringTask { ReviewerName = "Bob" }).Tasks[0];
            workspace.CoveredIntervals.AddInterval(Start, Start.AddMinutes(20));
            Assert.Equal(TimeSpan.FromMinutes(20), ((ICoverageSource)step).CoveredSpan);
            Assert.True(workspace.Close().Result);
        }

        // the completion item ticked in the step's page before the workflow runs: saving the step writes it and leaves its
        // state alone (it neither completes nor restarts the step, which has no runner yet)
        [Fact]
        public void Saving_a_step_neither_completes_nor_restarts_it()
        {
            var step = new ReviewScoringTask { ReviewerName = "Bob" };
            Complete(step).Checked = true;
            using (var writer = System.Xml.XmlWriter.Create(new StringWriter()))
            {
                writer.WriteStartElement("Task");
                step.Save(writer);
                writer.WriteEndElement();
            }
            Assert.Equal(TaskState.Waiting, step.Status);
        }

        // a review step saved and loaded back keeps its completion item, the only way to complete it
        [Fact]
        public void A_saved_review_step_loads_back_with_its_completion_item()
        {
            var document = new System.Xml.XmlDocument();
            using (var writer = document.CreateNavigator().AppendChild())
            {
                writer.WriteStartElement("Task");
                new ReviewScoringTask { ReviewerName = "Bob" }.Save(writer);
                writer.WriteEndElement();
            }
            var back = new ReviewScoringTask();
            back.Load(document.DocumentElement);
            Assert.Single(back.CheckListItems, back.IsCompleteStepItem);
        }
    }
}
