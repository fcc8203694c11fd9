using System;
using System.IO;
using System.Linq;
using System.Reflection;
using BraneRix.DataSpreadSheet;
using BraneRix.UI.Core;
using BraneRix.Workflow.Engine;
using BraneRix.Workflow.Tasks;
using Lorvitor.ApplicationModel;
using Lorvitor.ComponentModel;
using Lorvitor.PriraRa;
using Xunit;
using WorkflowTask = BraneRix.ComponentModel.WorkflowTask;
using GenericLogger = BraneRix.ComponentModel.GenericLogger;

namespace Tests
{
    // the rest of the steps, each run by the runner on a made workspace (the Workspace over a recording written
    // by the format), as a workflow runs them
    [Collection("PluginLoader")]
    public class MoreWorkflowStepsTests
    {
        // SheetsTests.OpenRecording's start
        static readonly DateTime Start = new DateTime(2024, 3, 1, 22, 0, 0);
        static readonly GenericLogger Logger = new GenericLogger(s => { }, s => { }, s => { }, () => { });

        // SheetsTests' application, with its saved sheet templates and its sheet plugins (the signal grid)
        public class AppProxy : SheetsTests.AppProxy
        {
            internal static ITemplateManager Templates;
            internal static IReportManager Reports;
            // the report's paper settings (answered once the recording is open: the load takes none)
            internal static bool Reporting;
            static readonly ISheetPlugin[] Sheets = { new DataSpreadSheetPlugin(), new BraneRix.ReportingSheets.ReportViewerSheetPlugin() };
            protected override object Invoke(MethodInfo method, object[] args) => method.Name == "get_Templates" ? Templates
                : method.Name == "get_SheetPlugins" ? Answer<ISheetPlugins>((m, a) => m.Name == "FindSheet" ? Sheets.FirstOrDefault(p => p.ID == (string)a[0]) : null)
                : method.Name == "get_ReportManager" ? Reports
                : method.Name == "get_Plugins" && Reporting ? Answer<IAppPlugins>((m, a) => m.Name == "FindByType" ? new IPlugin[] { new BraneRix.PSGReportParts.RespirationOverviewPartPlugin() } : null)
                : method.Name == "get_Settings" && Reporting ? Answer<IAppSettings>((m, a) => m.Name == "GetIntValue" ? 0 : m.Name == "GetBoolValue" ? (object)false : null)
                : base.Invoke(method, args);
        }

        static T Answer<T>(Func<MethodInfo, object[], object> answer)
        {
            var proxy = DispatchProxy.Create<T, ParametersAndTechNotesTests.ArgsProxy>();
            ((ParametersAndTechNotesTests.ArgsProxy)(object)proxy).Answer = answer;
            return proxy;
        }

        static Workspace Open(string dir)
        {
            var scan = new LorvitorScanResult();
            scan.Init(Directory.GetFiles(dir, "*.bin"), new RecordingStorage(dir, "night"));
            var workspace = new Workspace(true, DispatchProxy.Create<IApplication, AppProxy>()) { AddToLibrary = false };
            Assert.True(workspace.Open(scan).Result);
            return workspace;
        }

        static BraneRix.ComponentModel.IWorkflowRunner Run(Workspace workspace, params WorkflowTask[] steps)
        {
            var engine = new WorkflowEngine(null, Logger, new IPlugin[0]);
            var workflow = engine.CreateWorkflow("Steps");
            foreach (var step in steps) workflow.Add(step);
            var runner = engine.CreateRunner(workflow, Logger, true);
            runner.Start(workspace);
            return runner;
        }

        // a signal grid saved as a template through the sheet (a time-stamp and an apnea-coverage column) into the program's
        // template store; the step, naming it, builds the grid on a workspace of the same recording and exports it as text (then as CSV and Excel)
        // into the recording's folder, named after the recording and the template
        [Fact]
        public void Signal_grid_step_builds_a_saved_grid_template_and_exports_its_rows()
        {
            var made = SheetsTests.OpenRecording();
            var sheet = (DataSheet)made.AddNewSheet(new DataSpreadSheetPlugin(), true);
            ISheetTemplate template = null;
            SheetsTests.Show(sheet, "grid-template.png", c =>
            {
                sheet.TimeStampVisible = true;
                var properties = sheet.GetDefaultColumnProperties("SignalGrid.MarkerColumn");
                properties["MarkerTypes"] = SheetsTests.Markers.Select(m => m.Item3).ToArray();
                properties["MarkerProcessingMode"] = MarkerProcessingMode.Coverage;
                sheet.Add((Column)sheet.Create("SignalGrid.MarkerColumn", properties));
                template = sheet.CreateTemplateFromSheet();
            });
            template.Name = "Apneas";
            var dir = made.Recording.Storage.Directory;
            Assert.True(made.Close().Result);
            TemplateManager.SetDatabases(BraneRix.Data.Sqlite.DefaultData.CreateInMemory(), null);
            try
            {
                var plugins = new ISheetPlugin[] { new DataSpreadSheetPlugin() };
                var store = new TemplateManager();
                store.Initialize(plugins);
                store.AddTemplate(template);
                // read back from the store
                AppProxy.Templates = new TemplateManager();
                ((TemplateManager)AppProxy.Templates).Initialize(plugins);

                var workspace = Open(dir);
                foreach (var (from, seconds, type) in SheetsTests.Markers)
                    Assert.True(workspace.Recording.Scorings.Active.Add(new Marker(new Period(Start.AddSeconds(from), TimeSpan.FromSeconds(seconds)), type)));
                Run(workspace, new GenerateSignalGridTask("apneas") { ExportToRecordingFolder = true });

                // (the step joins folder and name with a backslash: part of the file's name under Mono)
                var txt = File.ReadAllLines(dir + "\\night - Apneas.txt");
                Assert.Equal(new[] { "22:00:00\t40", "22:00:30\t50", "22:01:00\t66.67" }, txt.Skip(2));
                // and as CSV and Excel, into a .csv and an .xlsx file
                Run(workspace, new GenerateSignalGridTask("apneas") { ExportToRecordingFolder = true, ExportFormat = ExportFormat.Csv });
                Assert.Equal(new[] { "22:00:00,40,", "22:00:30,50,", "22:01:00,66.67," }, File.ReadAllLines(dir + "\\night - Apneas.csv").Skip(2));
                Run(workspace, new GenerateSignalGridTask("apneas") { ExportToRecordingFolder = true, ExportFormat = ExportFormat.Excel });
                Assert.True(File.Exists(dir + "\\night - Apneas.xlsx"));
                Assert.Contains(workspace.Sheets.ToArray(), s => s is DataSheet && s.Name == "Apneas");
                Assert.True(workspace.Close().Result);
            }
            finally
            {
                TemplateManager.SetDatabases(null, null);
                AppProxy.Templates = null;
            }
        }

    
        // the bout step over a group of apnea types: the group's markers (not the hypopnea) counted, and their durations' mean
        // and maximum exported in minutes (the step's CSV, in the order of its statistics: mean, count, maximum)
        [Fact]
        public void Bout_step_exports_the_count_and_durations_of_a_groups_bouts()
        {
            var dir = LorvitorTasksTests.NewFolder();
            LorvitorTasksTests.WriteSignal(dir, SignalTypes.ThoraxBeltAC, "Thorax", 1, new double[3600]);
            var workspace = Open(dir);
            var start = LorvitorTasksTests.Start;
            foreach (var (from, seconds, type) in new[] { (60, 10, FullTypes.Apnea.Obstructive), (180, 20, FullTypes.Apnea.Central),
                (300, 60, FullTypes.Apnea.Obstructive), (400, 30, FullTypes.Hypopnea.Default) })
                Assert.True(workspace.Recording.Scorings.Active.Add(new Marker(new Period(start.AddSeconds(from), TimeSpan.FromSeconds(seconds)), type)));
            var bouts = new BoutTask { ExportName = "bouts" };
            bouts.AddGroup(new BoutGroup("Apneas", FullTypes.Apnea.Obstructive, FullTypes.Apnea.Central));
            foreach (var stat in new[] { BoutParameter.BoutStatisitc.Count, BoutParameter.BoutStatisitc.AverageDuration, BoutParameter.BoutStatisitc.MaximumDuration })
                bouts.SetStatisticsUsed(stat, true);
            Run(workspace, new SelectWholeRecordingPeriodTask(), bouts).Tasks.Last().ExportableItems.Single().Export();

            // 10 s, 20 s and 60 s: a mean of 1/2 min, three bouts, the longest 1 min
            var csv = File.ReadAllLines(Path.Combine(dir, "bouts.csv"));
            Assert.Equal(new[] { 0.5, 3, 1 }, csv[1].Split(',').Select(v => Math.Round(double.Parse(v, System.Globalization.CultureInfo.InvariantCulture), 6)));
            Assert.True(workspace.Close().Result);
        }

        // the recording-duration check before a clearing step: a one-hour recording passes a half-hour minimum (the scoring is
        // cleared) and, below a two-hour minimum set to stop, is logged as too short and the workflow stops there (kept)
        [Fact]
        public void Recording_duration_step_stops_the_workflow_on_a_too_short_recording()
        {
            var dir = LorvitorTasksTests.NewFolder();
            LorvitorTasksTests.WriteSignal(dir, SignalTypes.ThoraxBeltAC, "Thorax", 1, new double[3600]);
            var workspace = Open(dir);
            foreach (var hours in new[] { 0.5, 2 })
            {
                Assert.True(workspace.Recording.Scorings.Active.Add(new Marker(new Period(LorvitorTasksTests.Start, TimeSpan.FromSeconds(30)), FullTypes.Sleep.N2)));
                var warnings = new System.Collections.Generic.List<string>();
                var engine = new WorkflowEngine(null, Logger, new IPlugin[0]);
                var workflow = engine.CreateWorkflow("Checked");
                workflow.Add(new RecordingDurationValidationTask { MinimumDuration = TimeSpan.FromHours(hours), StopOnValidationFail = true });
                workflow.Add(new ClearScoringTask());
                engine.CreateRunner(workflow, new GenericLogger(s => { }, warnings.Add, s => { }, () => { }), true).Start(workspace);
                Assert.Equal(hours < 1 ? 0 : 1, workspace.Recording.Scorings.Active.Find(Period.Any, Period.Relation.Overlaps, Expression.All).Count);
                Assert.Equal(hours < 1 ? 0 : 1, warnings.Count(w => w.Contains("RecordingDurationValidationTask_Warning")));
            }
            Assert.True(workspace.Close().Result);
        }

        // the report step finds the report template it names among the report manager's (a template of the user's report folder),
        // shows it in the report viewer sheet (its part, the respiration overview) and exports it into the recording's folder as
        // HTML, named after the recording
        [Fact]
        public void Report_step_shows_the_named_report_and_exports_it_into_the_recordings_folder()
        {
            var folder = LorvitorTasksTests.NewFolder();
            File.WriteAllText(Path.Combine(folder, "Night.xml"), "<Report><ReportPart><ID>BraneRix.ReportPart.LorvitorRespirationOverview</ID></ReportPart></Report>");
            AppProxy.Reports = new BraneRix.ReportEngine.ReportManager(new ReportFolderSettingsProvider(folder, null));
            try
            {
                var dir = LorvitorTasksTests.NewFolder();
                LorvitorTasksTests.WriteSignal(dir, SignalTypes.ThoraxBeltAC, "Thorax", 1, new double[600]);
                var workspace = Open(dir);
                AppProxy.Reporting = true;
                Run(workspace, new GenerateReportTask("night", "Night") { ExportReports = true, ExportFormat = ExportFormat.Html });

                var report = workspace.Sheets.ToArray().OfType<BraneRix.ReportingSheets.ReportViewerSheet>().Single();
                // (the step joins folder and name with a backslash: part of the file's name under Mono)
                var file = dir + "\\night - " + report.Name + ".html";
                Assert.True(File.Exists(file), file);
                // the template's part: the respiration overview
                Assert.Contains("AHI", File.ReadAllText(file));
                Assert.True(workspace.Close().Result);
            }
            finally { AppProxy.Reports = null; AppProxy.Reporting = false; }
        }
    }
}
