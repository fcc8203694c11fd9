extern alias server;
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Runtime.Remoting;
using System.Runtime.Remoting.Messaging;
using System.Runtime.Remoting.Proxies;
using System.Windows.Forms;
using BraneRix.DataEngine;
using BraneRix.UI.Core;
using Lorvitor.ApplicationModel;
using Lorvitor.ComponentModel;
using Lorvitor.Dalbevik.Commands;
using Lorvitor.PriraRa;
using Lorvitor.ScoringEngine;
using Xunit;

namespace Tests
{
    // The main window's commands (the WorkspaceWindow creates them in its workspace setup and adds them to the workspace's
    // CommandManager), run on the program's own Application and Workspace as the manager runs them (Add, then Invoke).
    // What the window or a plugin hands in (the recording browser, IAppService, dialogs, sheets) is a stand-in that logs
    // every call (test only); a command that needs the window (IAppService) is checked up to that call.
    [Collection("PluginLoader")]
    public class MainWindowCommandsTests
    {
        // logs "Name(arg,...)" (a stand-in argument as "stand"), answers by name, casts to any interface
        class Stand : RealProxy, IRemotingTypeInfo
        {
            readonly List<string> _log;
            readonly Dictionary<string, object> _answers;
            Stand(Type type, List<string> log, Dictionary<string, object> answers) : base(type) { _log = log; _answers = answers; }
            public static T Of<T>(List<string> log, Dictionary<string, object> answers = null) =>
                (T)new Stand(typeof(T), log, answers ?? new Dictionary<string, object>()).GetTransparentProxy();
            public string TypeName { get; set; }
            public bool CanCastTo(Type type, object o) => type.IsInterface;
            public override IMessage Invoke(IMessage msg)
            {
                var call = (IMethodCallMessage)msg;
                _log.Add(call.MethodName + "(" + string.Join(",", call.InArgs.Select(a => RemotingServices.IsTransparentProxy(a) ? "stand" : a)) + ")");
                var type = ((MethodInfo)call.MethodBase).ReturnType;
                if (!_answers.TryGetValue(call.MethodName, out var result) && type.IsValueType && type != typeof(void))
                    result = Activator.CreateInstance(type);
                return new ReturnMessage(result, null, 0, call.LogicalCallContext, call);
            }
        }

        // a recording written by the program's own writer, as its scanner finds it
        static IScanResult Recording()
        {
            var dir = LorvitorTasksTests.NewFolder();
            LorvitorTasksTests.WriteSignal(dir, SignalTypes.ThoraxBeltAC, "Thorax", 10, Enumerable.Range(0, 600).Select(i => 0.5 * i).ToArray());
            var scan = new LorvitorScanResult();
            scan.Init(Directory.GetFiles(dir, "*.bin"), new RecordingStorage(dir, "Data"));
            return scan;
        }

        // the window is the workspace's dispatcher (its BeginInvoke runs the commands' UpdateUI on the UI thread): here at once
        class Dispatcher : IDispatcher
        {
            public object Invoke(Delegate method) => method.DynamicInvoke();
            public object Invoke(Delegate method, object[] args) => method.DynamicInvoke(args);
            public IAsyncResult BeginInvoke(Delegate method) { method.DynamicInvoke(); return null; }
            public IAsyncResult BeginInvoke(Delegate method, object[] args) { method.DynamicInvoke(args); return null; }
        }

        internal static Workspace NewWorkspace(IApplication application = null)
        {
            var workspace = new Workspace(false, application ?? new BraneRix.UI.Core.Application(true)) { AddToLibrary = false };
            workspace.AddService(typeof(IDispatcher), new Dispatcher());
            return workspace;
        }

        internal static T Run<T>(Workspace workspace, T command) where T : Command
        {
            workspace.CommandManager.Add(command);
            command.Invoke().Wait();
            return command;
        }

        [Fact]
        public void File_commands_open_a_browsed_recording_hand_its_export_to_the_dialog_and_close_through_the_window()
        {
            var log = new List<string>();
            var workspace = NewWorkspace();
            var scan = Recording();
            workspace.AddService(typeof(IRecordingBrowser), Stand.Of<IRecordingBrowser>(log, new Dictionary<string, object> { ["BrowseForRecording"] = scan }));
            Run(workspace, new OpenRecordingCommand(new ToolStripMenuItem()));
            Assert.True(workspace.IsLoaded);
            Assert.Equal("Thorax", workspace.Recording.Signals[0].Info.Label);

            workspace.AddService(typeof(IDialogs), Stand.Of<IDialogs>(log, new Dictionary<string, object> { ["Show"] = DialogResult.Cancel }));
            Run(workspace, new ExportRecordingCommand(new ToolStripMenuItem()));

            workspace.AddService(typeof(IAppService), Stand.Of<IAppService>(log));
            var close = new CloseRecordingCommand(new ToolStripMenuItem(), new ToolStripButton(), new ToolStripButton());
            Run(workspace, close);
            Assert.Equal(new[] { "BrowseForRecording()", "Show(RecordingExport,BraneRix.UI.Forms.Dialogs.ExportBridge)",
                "AskUserForStudyType()", "get_ExitOnRecordingClose()", "CloseRecordingAndCreateNew()" }, log);
            Assert.True(close.Enabled);

            // import is offered only for a loaded recording with an open sheet (its dialogs are the window's)
            var import = new ImportRecordingCommand(new ToolStripMenuItem());
            workspace.CommandManager.Add(import);
            import.UpdateUI();
            Assert.False(import.Enabled);
            workspace.ActiveSheet = Sheet(log);
            import.UpdateUI();
            Assert.True(import.Enabled);
        }

        [Fact]
        public void Export_recording_walks_the_export_wizard_to_finish_and_writes_the_EDF_file()
        {
            // Mono: the period page's free space comes from libWin32.so (stubs/Win32)
            SignalSheetViewsTests.Natives(typeof(Workspace).Assembly);
            var workspace = NewWorkspace();
            // behind the licence check: the application's plugins hold the EDF exports (unlicensed, Register would refuse them);
            // its settings over in-memory databases (as its InitializeApplicationSettings makes them)
            void Set(string field, object value) => typeof(BraneRix.UI.Core.Application).GetField(field, BindingFlags.NonPublic | BindingFlags.Instance).SetValue(workspace.Application, value);
            Set("_plugins", new AppPlugins(new IPlugin[] { new BraneRix.DataEngine.EDFFileFormat.EDFSAliceExportPlugin(), new BraneRix.DataEngine.EDFFileFormat.EDFPlusExportPlugin() }));
            Set("_settings", Activator.CreateInstance(typeof(Workspace).Assembly.GetType("BraneRix.UI.Core.ApplicationDataSettings"),
                BraneRix.Data.Sqlite.DefaultData.CreateInMemory(), BraneRix.Data.Sqlite.DefaultData.CreateInMemory(), null));
            workspace.AddService(typeof(IRecordingBrowser), Stand.Of<IRecordingBrowser>(new List<string>(), new Dictionary<string, object> { ["BrowseForRecording"] = Recording() }));
            Run(workspace, new OpenRecordingCommand(new ToolStripMenuItem()));
            var path = Path.Combine(LorvitorTasksTests.NewFolder(), "night.edf");
            string preselected = null;
            using (var main = new Form())
            using (var timer = new Timer { Interval = 200 })
            {
                main.Show();
                workspace.AddService(typeof(IAppService), Stand.Of<IAppService>(new List<string>(), new Dictionary<string, object> { ["get_MainForm"] = main }));
                workspace.AddService(typeof(IDialogs), new BraneRix.UI.Forms.Controls.Dialogs { Workspace = workspace });
                // the user: the preselected format (EDF+) kept, the file typed, Next to the last page, Finish
                timer.Tick += (s, e) =>
                {
                    var wizard = System.Windows.Forms.Application.OpenForms.OfType<BraneRix.UI.Forms.WizardDialog>().FirstOrDefault();
                    if (wizard == null) return;
                    // the first page is shown (its Load fills the formats) on the next tick
                    if (wizard.Wizard.ActivePage == null) { wizard.Wizard.Next(); return; }
                    timer.Stop();
                    var first = wizard.Wizard.ActivePage;
                    preselected = ((IPlugin)first.Controls.OfType<ComboBox>().Single().SelectedItem).ID;
                    first.Controls.OfType<TextBox>().Single().Text = path;
                    while (!wizard.Wizard.IsAtEnd) wizard.Wizard.Next();
                    ((Button)typeof(BraneRix.UI.Forms.WizardDialog).GetField("_finishButton", BindingFlags.NonPublic | BindingFlags.Instance).GetValue(wizard)).PerformClick();
                };
                timer.Start();
                Run(workspace, new ExportRecordingCommand(new ToolStripMenuItem()));
                Pump(() => File.Exists(path), 5000);
            }
            Assert.Equal("BraneRix.EDFExport", preselected);
            Assert.Equal("0       ", File.ReadAllText(path).Substring(0, 8));
        }

        // a signal sheet (a plugin's, in the program) that logs every call
        static ISignalSheet Sheet(List<string> log, Dictionary<string, object> answers = null) => Stand.Of<ISignalSheet>(log, answers);

        static Workspace WithSheet(List<string> log, Dictionary<string, object> answers)
        {
            var workspace = NewWorkspace();
            workspace.AddService(typeof(IRecordingBrowser), Stand.Of<IRecordingBrowser>(new List<string>(), new Dictionary<string, object> { ["BrowseForRecording"] = Recording() }));
            Run(workspace, new OpenRecordingCommand(new ToolStripMenuItem()));
            answers = answers ?? new Dictionary<string, object>();
            answers["get_Workspace"] = workspace;
            answers["get_IsLoaded"] = true;
            var sheet = Sheet(log, answers);
            workspace.Sheets.Add(sheet, true);
            // the window activates the sheet of the chosen tab
            workspace.ActiveSheet = sheet;
            log.Clear();
            return workspace;
        }

        // the menu opened on a shown window (as a user opens it), then (when given) its item clicked, and the menu closed
        static void Open(ToolStripDropDownItem menu, int? item = null)
        {
            using (var form = new Form())
            {
                var strip = new MenuStrip();
                form.Controls.Add(strip);
                strip.Items.Add(menu);
                form.Show();
                menu.ShowDropDown();
                if (item != null)
                    menu.DropDownItems[item.Value].PerformClick();
                menu.HideDropDown();
                form.Close();
            }
        }

        [Fact]
        public void Sheet_commands_add_a_new_sheet_from_its_template_list_the_layouts_and_print()
        {
            var log = new List<string>();
            var workspace = WithSheet(log, new Dictionary<string, object> { ["get_CanPrint"] = true });
            var id = Guid.NewGuid();
            var newSheet = Sheet(new List<string>());
            workspace.Application.Templates.AddDefaultTemplate(Stand.Of<ISheetTemplate>(log, new Dictionary<string, object>
                { ["get_IsSystem"] = true, ["get_ID"] = id, ["get_Name"] = "PSG", ["CreateSheet"] = newSheet }));
            var menu = new ToolStripMenuItem();
            Run(workspace, new NewSheetCommand(menu));
            Open(menu, 0);
            Assert.Contains(workspace.Sheets, sheet => ReferenceEquals(sheet, newSheet));
            Assert.Contains("CreateSheet(BraneRix.UI.Core.Workspace)", log);

            log.Clear();
            var layouts = new ToolStripDropDownButton();
            Run(workspace, new LayoutDropDownCommand(layouts, new ToolStripSeparator()));
            Open(layouts);
            Assert.Contains(log, c => c.StartsWith("AddContextMenuItems("));
            Assert.True(layouts.Enabled);

            Run(workspace, new PrintSheetCommand(new ToolStripMenuItem()));
            Assert.Contains("Print()", log);
        }

        // a template's shortcut key clicks its entry while the menu is closed (no close follows): the sheet comes at once
        [Fact]
        public void New_sheet_command_adds_the_templates_sheet_when_its_entry_is_clicked_with_the_menu_closed()
        {
            var log = new List<string>();
            var workspace = WithSheet(log, null);
            var newSheet = Sheet(new List<string>());
            workspace.Application.Templates.AddDefaultTemplate(Stand.Of<ISheetTemplate>(log, new Dictionary<string, object>
                { ["get_IsSystem"] = true, ["get_ID"] = Guid.NewGuid(), ["get_Name"] = "PSG", ["CreateSheet"] = newSheet }));
            var menu = new ToolStripMenuItem();
            Run(workspace, new NewSheetCommand(menu));
            Open(menu);
            Assert.DoesNotContain(workspace.Sheets, sheet => ReferenceEquals(sheet, newSheet));

            menu.DropDownItems[0].PerformClick();
            Assert.Contains(workspace.Sheets, sheet => ReferenceEquals(sheet, newSheet));
        }

        [Fact]
        public void Scaling_commands_scale_the_signals_in_one_undo_step_and_change_the_active_signals_pen()
        {
            var log = new List<string>();
            var canvas = Stand.Of<ISignalCanvas>(log, new Dictionary<string, object> { ["GetView"] = Stand.Of<ISignalView>(log) });
            var signal = Stand.Of<ISignal>(new List<string>());
            var workspace = WithSheet(log, new Dictionary<string, object> { ["get_SignalCanvas"] = canvas, ["get_ActiveSignal"] = signal, ["get_Signals"] = new[] { signal } });
            var app = new List<string>();
            workspace.AddService(typeof(IAppService), Stand.Of<IAppService>(app));
            Run(workspace, new BraneRix.Viewer.ScaleSignalsCommand(new ToolStripMenuItem(), new ToolStripButton()));
            Run(workspace, new IncreaseSignalScalingCommand(new ToolStripMenuItem()));
            Run(workspace, new DecreaseSignalScalingCommand(new ToolStripMenuItem()));
            Assert.Equal(new[] { "ScaleSignals()", "DecreasePenDeflation()", "IncresePenDeflation()" },
                log.Where(c => c == "ScaleSignals()" || c.EndsWith("PenDeflation()")));
            Assert.Equal(new[] { "ScaleAllSignalsInProgress(stand)" }, app);
        }

        [Fact]
        public void Playback_commands_set_the_active_sheets_play_mode()
        {
            var log = new List<string>();
            var workspace = WithSheet(log, null);
            Run(workspace, new PlayFastCommand(workspace, new ToolStripButton()));
            Run(workspace, new PlayRealTimeCommand(workspace, new ToolStripButton()));
            Run(workspace, new StopPlayingCommand(workspace, new ToolStripMenuItem()));
            Assert.Equal(new[] { PlayBackMode.PlayFast, PlayBackMode.PlayRealTime, PlayBackMode.Stopped }.Select(m => "set_PlayBackMode(" + m + ")"),
                log.Where(c => c.StartsWith("set_PlayBackMode")));
        }

        [Fact]
        public void Edit_commands_undo_and_redo_on_the_active_sheet_when_it_has_something_to_undo()
        {
            var log = new List<string>();
            var workspace = WithSheet(log, new Dictionary<string, object> { ["get_UndoAvailable"] = true, ["get_RedoAvailable"] = false });
            // a marker scored on the open recording is the undo step the action manager holds
            ScoreActionWrapper.Add(workspace, new Marker(new Period(LorvitorTasksTests.Start, TimeSpan.FromSeconds(30)), FullTypes.Sleep.S2));
            var undo = Run(workspace, new UndoCommand(new ToolStripMenuItem(), new ToolStripButton(), new ToolStripSeparator(), workspace));
            var redo = Run(workspace, new RedoCommand(new ToolStripMenuItem(), new ToolStripButton(), workspace));
            Assert.Contains("UndoAction()", log);
            Assert.Contains("RedoAction()", log);
            Assert.True(undo.Enabled);
            Assert.EndsWith(" " + workspace.ActionManager.UndoDescription, undo.Text);
            Assert.False(redo.Enabled);
        }

        [Fact]
        public void Scoring_command_toggles_single_click_scoring_on_the_active_signal_sheet()
        {
            var log = new List<string>();
            var workspace = WithSheet(log, null);
            Run(workspace, new BraneRix.Viewer.SingleClickScoringCommand(new ToolStripButton()));
            Assert.Contains("set_SingleClickScoring(True)", log);
        }

        [Fact]
        public void Tools_menu_lists_the_applications_tool_plugins_and_runs_the_chosen_one_on_the_workspace()
        {
            // behind the licence check: the application's plugins hold a tool (unlicensed, Register would refuse it)
            var log = new List<string>();
            var tool = Stand.Of<IToolPlugin>(log, new Dictionary<string, object>
                { ["get_Type"] = PluginType.Tool, ["get_Name"] = "Rescore", ["get_ID"] = "tool-1", ["get_Licensing"] = LicensingStatus.NoneRequired });
            var app = Stand.Of<IApplication>(new List<string>(), new Dictionary<string, object> { ["get_Plugins"] = new AppPlugins(new IPlugin[] { tool }) });
            var workspace = new Workspace(false, app);
            workspace.AddService(typeof(IDispatcher), new Dispatcher());
            var menu = new ToolStripMenuItem();
            var anchor = new ToolStripSeparator();
            menu.DropDownItems.Add(anchor);
            Run(workspace, new BraneRix.Viewer.RunToolCommand(menu, anchor));
            Open(menu, 1);
            Assert.Equal("Rescore", menu.DropDownItems[1].Text);
            Assert.Contains("RunTool(BraneRix.UI.Core.Workspace,False)", log);
        }

        // the application of a window: the signal sheet's settings, each recording's own database file, the signal sheet
        // and bookmarks plugins, no saved perspectives
        public class WindowApplication : SignalSheetTests.AppProxy
        {
            static readonly ISheetPlugins Sheets = new Plugins(new IPlugin[] { new BraneRix.SignalSheets.Core.SignalSheetPlugin() });
            static readonly ITaskWindowPlugins TaskWindows = new TaskWindowPlugins(new IPlugin[] { new BraneRix.SignalSheets.Core.BookmarksConsolePlugin() });
            static readonly WorkspaceLayoutManager Layouts = new WorkspaceLayoutManager(
                WorkspaceTests.Answers.Of<Lorvitor.ComponentModel.SettingsProviders.IWorkspaceLayoutSettingsProvider>(m => m.Name == "GetPerspectives" ? new List<WorkspacePerspective>() : null));
            protected override object Invoke(MethodInfo method, object[] args) =>
                method.Name == "get_Workspaces" ? new IWorkspace[0]
                : method.Name == "CreateLocalRecordingDataWrapper" ? new LocalRecordingDataWrapper(BraneRix.Data.Sqlite.DefaultData.Create(BraneRix.Data.Sqlite.Sqlite.DbFileNameFromStoragePath((string)args[0])), false)
                : method.Name == "get_SheetPlugins" ? Sheets : method.Name == "get_TaskWindowPlugins" ? TaskWindows : method.Name == "get_WorkspaceLayoutManager" ? Layouts
                : base.Invoke(method, args);
        }

        // the program's main window (made while no workspace is open: behind the first window's licence check) given a new
        // workspace as its New workspace gives one: its docking, services and commands
        internal static Workspace InWindow(Lorvitor.Dalbevik.WorkspaceWindow window, IApplication application)
        {
            var workspace = new Workspace(false, application) { AddToLibrary = false };
            window.Workspace = workspace;
            // its commands update through its message queue
            _ = window.Handle;
            if (window.Controls.Count < 3)
                typeof(Lorvitor.Dalbevik.WorkspaceWindow).GetMethod("CreateDockingContainers", BindingFlags.NonPublic | BindingFlags.Instance).Invoke(window, null);
            typeof(Lorvitor.Dalbevik.WorkspaceWindow).GetMethod("AddServices", BindingFlags.NonPublic | BindingFlags.Instance).Invoke(window, null);
            window.ConnectCommands();
            // its sheets docked as they are added, undocked as they are closed
            SignalSheetViewsTests.Natives(typeof(BraneRix.UI.Forms.TimeSlider).Assembly, typeof(BraneRix.SignalSheets.Core.SignalSheetPlugin).Assembly);
            workspace.Sheets.SheetAdded += (EventHandler<SheetsArgs>)Delegate.CreateDelegate(typeof(EventHandler<SheetsArgs>), window, "OnSheetAddedToWorkspace");
            workspace.Sheets.SheetRemoved += (EventHandler<SheetsArgs>)Delegate.CreateDelegate(typeof(EventHandler<SheetsArgs>), window, "OnSheetRemovedFromWorkspace");
            // the scorings task window, a workspace add-in as the window registers them
            new BraneRix.SignalSheets.Core.ScoringsControlPlugin().Register(workspace, window);
            return workspace;
        }

        // Close recording as the window does it, without saving again: its tabs and task windows go, the workspace closes
        static void Close(Lorvitor.Dalbevik.WorkspaceWindow window) =>
            Assert.Null(Wait(((System.Threading.Tasks.Task)typeof(Lorvitor.Dalbevik.WorkspaceWindow).GetMethod("InternalCloseRecording", BindingFlags.NonPublic | BindingFlags.Instance)
                .Invoke(window, new object[] { false, false })).ContinueWith(t => t.Exception)));

        // File ▸ Save, then Close recording
        static void SaveAndClose(Lorvitor.Dalbevik.WorkspaceWindow window, Workspace workspace)
        {
            Assert.Null(Wait(workspace.CommandManager.FindCommand(typeof(BraneRix.Viewer.AutoSaveWorkspaceCommand)).Invoke().ContinueWith(t => t.Exception)));
            Close(window);
        }

        // a task of the window's thread, its messages handled meanwhile
        internal static T Wait<T>(System.Threading.Tasks.Task<T> task)
        {
            Pump(() => task.IsCompleted, 60000);
            return task.Result;
        }

        static LorvitorScanResult Scan(string dir)
        {
            var scan = new LorvitorScanResult();
            scan.Init(Directory.GetFiles(dir, "*.bin"), new RecordingStorage(dir, "Data"));
            return scan;
        }

        // File ▸ Save on a recording opened through the window and scored, closed, then opened again in the window's new
        // workspace: the saved scoring is the active one
        [Fact]
        public void A_recording_saved_with_a_scoring_reopens_through_the_window_with_it_active()
        {
            var dir = LorvitorTasksTests.NewFolder();
            LorvitorTasksTests.WriteSignal(dir, SignalTypes.ThoraxBeltAC, "Thorax", 1, new double[600]);
            var application = System.Reflection.DispatchProxy.Create<IApplication, WindowApplication>();
            using (new FormsContext())
            using (var window = new Lorvitor.Dalbevik.WorkspaceWindow(application))
            {
                var workspace = InWindow(window, application);
                Assert.True(Wait(workspace.Open(Scan(dir))));
                var epoch = new Period(LorvitorTasksTests.Start.AddSeconds(60), TimeSpan.FromSeconds(30));
                Assert.True(workspace.Recording.Scorings.Active.Add(new Marker(epoch, FullTypes.Sleep.N2)));
                // named in the scorings task window (an unnamed scoring is saved through its Save as)
                workspace.Recording.Scorings.Active.Group.Name = "night";
                SaveAndClose(window, workspace);

                var reopened = InWindow(window, application);
                Assert.True(Wait(reopened.Open(Scan(dir))));
                Assert.Equal("night", reopened.Recording.Scorings.Active.Group.Name);
                Assert.Equal(new[] { epoch }, reopened.Recording.Scorings.Active.Find(Period.Any, Period.Relation.Overlaps, FullTypes.Sleep.N2).ToMarkers().Select(m => m.Period));
                Close(window);
            }
        }

        // a recording without a saved workspace opens with the window's sheets as they were; saved with an added signal
        // sheet and a moved sync time, it opens again with both
        [Fact]
        public void A_recording_saved_with_an_added_sheet_and_a_moved_sync_time_reopens_with_both()
        {
            var dir = LorvitorTasksTests.NewFolder();
            LorvitorTasksTests.WriteSignal(dir, SignalTypes.ThoraxBeltAC, "Thorax", 1, new double[600]);
            var application = System.Reflection.DispatchProxy.Create<IApplication, WindowApplication>();
            using (new FormsContext())
            using (var window = new Lorvitor.Dalbevik.WorkspaceWindow(application))
            {
                var workspace = InWindow(window, application);
                Assert.True(Wait(workspace.Open(Scan(dir))));
                Assert.False(WorkspaceModel.ContainsSavedData(workspace.Data));
                Assert.Equal(0, workspace.Sheets.Count);
                Assert.Equal(LorvitorTasksTests.Start, workspace.SyncTime);

                var sheet = workspace.AddNewSheet(application.SheetPlugins.Sheets.Single(), true);
                sheet.Name = "Belts";
                // a signal put on it (an empty signal sheet keeps no model)
                ((BraneRix.SignalSheets.Core.SignalSheet)sheet).Add(workspace.Recording.Signals[0]);
                workspace.SetSyncTime(null, LorvitorTasksTests.Start.AddSeconds(90));
                // the window's auto-save keeps the layout in the temporary store until File ▸ Save
                Assert.Null(Wait(workspace.AutoSave().ContinueWith(t => t.Exception)));
                Assert.Equal(1, workspace.Data.Temporary.Count<WorkspaceBlob>());
                SaveAndClose(window, workspace);

                var reopened = InWindow(window, application);
                Assert.True(Wait(reopened.Open(Scan(dir))));
                Assert.Equal("Belts", Assert.Single(reopened.Sheets.ToArray()).Name);
                Assert.Equal(sheet.SheetGuid, reopened.ActiveSheet.SheetGuid);
                Assert.Equal(LorvitorTasksTests.Start.AddSeconds(90), reopened.SyncTime);
                Assert.Equal(0, reopened.Data.Temporary.Count<WorkspaceBlob>());
                Close(window);
            }
        }

        // a recording that another scorer bookmarked twice on the recording server, opened from its dalbevik:// link as the
        // program opens it (the link's handler, then the main window, whose load opens the pending recording): it opens with
        // its signals, the bookmarks task window lists both bookmarks, a marker scored and File ▸ Save reach the server, and
        // Close recording ends
        [Fact]
        public void A_recording_opened_from_its_link_shows_its_signals_and_bookmarks_saves_to_the_server_and_closes()
        {
            var certificate = RecordingServerCertificate.Folder;
            var recordingServer = new server::RecordingServer.Server(File.ReadAllText(Path.Combine(certificate, "cert.pem")), File.ReadAllText(Path.Combine(certificate, "key.pem")));
            var (savedMode, savedSheet) = (Lorvitor.ComponentModel.Constants.Settings.CloudMode, Lorvitor.ComponentModel.Constants.Settings.DefaultStartSheet);
            try
            {
                var id = "rec-" + Guid.NewGuid().ToString("N");
                var written = LorvitorTasksTests.NewFolder();
                LorvitorTasksTests.WriteSignal(written, SignalTypes.ThoraxBeltAC, "Thorax", 1, new double[600]);
                var address = "localhost:" + recordingServer.Port;
                var other = new Lorvitor.RecordingServerCore.RecordingServerConnection(address, id, "sc-1", "scorer-2");
                Wait(other.UpdateAccessTokenAsync().ContinueWith(t => 0));
                Assert.True(Wait(other.UploadRecordingAsync(written, null)));
                foreach (var (minute, notes) in new[] { (2, "leg jerk"), (5, "snore") })
                    Assert.Null(Wait(other.UploadBookmark(new Lorvitor.RecordingServerCore.Model.Bookmark.LorvitorCloudBookmark(LorvitorTasksTests.Start.AddMinutes(minute), notes, true, "bm-" + minute, "sheet-1")
                    {
                        Screenshot = new Lorvitor.RecordingServerCore.Model.Bookmark.LorvitorCloudBookmarkScreenshot(new byte[] { 1 }, "bm-" + minute),
                        TemplateDescription = new Lorvitor.RecordingServerCore.Model.Bookmark.LorvitorCloudBookmarkDescription { Name = "Bookmark", Blob = new byte[] { 7 } },
                        Metadata = new List<IBookmarkSignalMetaData>()
                    }).ContinueWith(t => t.Exception)));

                using (new FormsContext())
                {
                    var window = Window(application => Assert.True(new Lorvitor.Dalbevik.CommandLineHandlers.OpenCloudRecordingHandler().Activate(application, null,
                        "/recording", "dalbevik://http://" + address + "/recording?recordingid=" + id + "&scoringid=sc-1&tenantId=t1").Result.Valid));
                    var workspace = (CloudWorkspace)window.Workspace;
                    // the task windows are added once the recording has loaded (the plugin's copy of the bookmarks one)
                    var taskWindows = (Lorvitor.Dalbevik.Docking.TaskWindowContainer)typeof(Lorvitor.Dalbevik.WorkspaceWindow).GetField("_bottomTaskWindowContainer", BindingFlags.NonPublic | BindingFlags.Instance).GetValue(window);
                    ListView Bookmarks() => taskWindows.Entries.Select(e => e.Content).SingleOrDefault(c => c.GetType().Name == "BookmarkSelectionControl")?.Controls.OfType<ListView>().Single();
                    Pump(() => Bookmarks()?.Items.Count >= 2, 60000);
                    Assert.Equal("Thorax", workspace.Recording.Signals.Single().Info.Label);
                    Assert.Equal(new[] { "leg jerk", "snore" }, Bookmarks().Items.Cast<ListViewItem>().Select(item => item.SubItems[1].Text));

                    var apnea = new Marker(new Period(LorvitorTasksTests.Start.AddMinutes(4), TimeSpan.FromSeconds(20)), FullTypes.Apnea.Obstructive);
                    Assert.True(workspace.Recording.Scorings.Active.Add(apnea));
                    Assert.Null(Wait(workspace.CommandManager.FindCommand(typeof(BraneRix.Viewer.AutoSaveWorkspaceCommand)).Invoke().ContinueWith(t => t.Exception)));
                    Pump(() => recordingServer.ScoringMarkers(id).Count > 0, 10000);
                    Assert.Equal(LorvitorTasksTests.Start.AddMinutes(4), recordingServer.ScoringMarkers(id).Values.Single().Timestamp.Value.ToDateTime());
                    Assert.NotEmpty(Wait(other.GetWorkspaceLayoutBlobAsync()));

                    // Close recording, as the link's Exit does first: no error logged
                    var application = workspace.Application;
                    var errors = new log4net.Appender.MemoryAppender { Threshold = log4net.Core.Level.Error };
                    var hierarchy = (log4net.Repository.Hierarchy.Hierarchy)log4net.LogManager.GetRepository(typeof(Lorvitor.Dalbevik.WorkspaceWindow).Assembly);
                    hierarchy.Root.AddAppender(errors);
                    hierarchy.Configured = true;
                    try { Assert.True(Wait(((IAppService)window).CloseRecording())); }
                    finally { hierarchy.Root.RemoveAppender(errors); }
                    // (the root logger also hears the other tests: the /online link test's adapter keeps retrying its server and logs each failure)
                    Assert.Empty(errors.GetEvents().Where(e => e.LoggerName != typeof(Lorvitor.RecordingServerCore.LorvitorCloudOnlineRecordingAdapter).FullName).Select(e => e.RenderedMessage + e.ExceptionObject));
                    Assert.Equal(OpenStatus.NotOpen, workspace.OpenStatus);
                    window.Dispose();
                    var closed = application.Close();
                    Pump(() => closed.IsCompleted);
                }
            }
            finally
            {
                (Lorvitor.ComponentModel.Constants.Settings.CloudMode, Lorvitor.ComponentModel.Constants.Settings.DefaultStartSheet) = (savedMode, savedSheet);
                Lorvitor.ComponentModel.Constants.Settings.UserName = string.Empty;
                recordingServer.StopAsync().Wait();
            }
        }

        static IEnumerable<Control> All(Control c) => c.Controls.Cast<Control>().SelectMany(x => new[] { x }.Concat(All(x)));
        // the program's main window over the application's plugins that the loader finds in the build's Plugins folder (out/Plugins,
        // as the program finds it beside the exe: the signal sheet's and 145's start page and tool views among them), made before
        // its workspace is added: behind the licence check, which the first window's splash makes; shown, it loads after its
        // 500 ms timer. Closed (Closed), it closes its application.
        internal static Lorvitor.Dalbevik.WorkspaceWindow Window(Action<IApplication> commandLine = null)
        {
            var output = Path.GetDirectoryName(Path.GetDirectoryName(new Uri(typeof(MainWindowCommandsTests).Assembly.CodeBase).LocalPath));
            // Mono: the test host runs Core and the exe from shadow copies of the tests' folder: the native stand-in (stubs/Win32)
            // and their dllmaps beside those (the plugins are loaded from out/Plugins itself)
            SignalSheetViewsTests.Natives(typeof(BraneRix.UI.Forms.TimeSlider).Assembly, typeof(Lorvitor.Dalbevik.WorkspaceWindow).Assembly);
            var application = new BraneRix.UI.Core.Application(true);
            // the program's data and settings, over the installed settings database (see "Start the program")
            Directory.CreateDirectory(PathInfo.AllUsersSettingsPath);
            File.Copy(Path.Combine(output, "Incoming", "DB", "Dalbevik.en.ndb"), Path.Combine(PathInfo.AllUsersSettingsPath, "Dalbevik.en.ndb"), true);
            Assert.True(application.InitializeData());
            application.InitializeApplicationSettings();
            // its command-line handlers, before its first workspace
            commandLine?.Invoke(application);
            // then the plugins, which the window's load registers (Application.Initialize): the loader's scan of out/Plugins,
            // which the program finds beside its exe, where the test host would look beside its shadow copy of Core
            typeof(PluginLoader).GetField("_plugins", BindingFlags.NonPublic | BindingFlags.Static).SetValue(null, null);
            PluginLoader.LoadPlugins((PluginLoader.PluginLoadedEventHandler)null, Path.Combine(output, "Plugins"));
            var window = new Lorvitor.Dalbevik.WorkspaceWindow(application);
            window.Initialize();
            window.Workspace = application.NewWorkspace(false);
            window.Show();
            // its load (LoadWindow) registers it as the workspace's services
            Pump(() => window.Workspace.GetService(typeof(IAppService)) != null);
            return window;
        }

        // the window gone (its recording closed first, as the window closes it: its sheets' display timers stop), and its
        // application closed (its settings databases too); the settings' user that its start set (the signed-in user) back to none
        internal static void Closed(Lorvitor.Dalbevik.WorkspaceWindow window)
        {
            var application = window.Workspace.Application;
            if (window.Workspace.IsLoaded)
                Close(window);
            window.Dispose();
            var closed = application.Close();
            Pump(() => closed.IsCompleted);
            Lorvitor.ComponentModel.Constants.Settings.UserName = string.Empty;
        }

        internal static void Pump(Func<bool> done, int ms = 20000)
        {
            var clock = System.Diagnostics.Stopwatch.StartNew();
            while (!done() && clock.ElapsedMilliseconds < ms) { System.Windows.Forms.Application.DoEvents(); System.Threading.Thread.Sleep(10); }
        }

        // a recording (Recording) opened in the window, and a signal sheet of its signals added as the Add sheet command adds a
        // template's sheet (the signal sheet plugin's all-signals template), scrolled 10 s into the recording
        internal static (Lorvitor.Dalbevik.WorkspaceWindow, IPlaybackSheet) SignalSheetInWindow()
        {
            var window = Window();
            var opened = window.Workspace.Open(Recording());
            Pump(() => opened.IsCompleted);
            Assert.True(opened.Result);
            ISheetTemplate template = null;
            Pump(() => (template = window.Workspace.Application.Templates.FindTemplate(Lorvitor.ComponentModel.Constants.Sheets.AllSignalsTemplateID)) != null);
            var sheet = (IPlaybackSheet)template.CreateSheet(window.Workspace);
            sheet.CreateTemplate = template;
            window.Workspace.Sheets.Add(sheet, true);
            Pump(() => sheet.IsLoaded);
            ((ISignalSheet)sheet).TimeAxis.Low += TimeSpan.FromSeconds(10);
            return (window, sheet);
        }

        // the sheet's time after the window has pumped its messages (its playback timer's ticks) for half a second
        internal static TimeSpan Played(IPlaybackSheet sheet)
        {
            var from = ((ISignalSheet)sheet).TimeAxis.Low;
            Pump(() => false, 500);
            return ((ISignalSheet)sheet).TimeAxis.Low - from;
        }

        [Fact]
        public void The_windows_start_shows_the_start_page_and_its_tool_views_hold_the_impedance_view()
        {
            using (new FormsContext())
            {
                var window = Window();
                Assert.Equal("BraneRix.LorvitorStartPage", window.Workspace.ActiveSheet.Plugin.ID);
                // the View menu opened (NewToolViewCommand lists the tool views) holds 145's impedance view
                window.ViewMenu.ShowDropDown();
                Assert.Contains(window.ViewMenu.DropDownItems.Cast<ToolStripItem>(), i => (i.Tag as IToolViewPlugin)?.ID == "BraneRix.RealtimeImpedanceCheck");
                window.ViewMenu.HideDropDown();
                // Close recording: a new workspace, with the start page again
                var first = window.Workspace;
                var closed = ((IAppService)window).CloseRecordingAndCreateNew();
                Pump(() => closed.IsCompleted);
                Assert.NotSame(first, window.Workspace);
                Assert.Equal("BraneRix.LorvitorStartPage", window.Workspace.ActiveSheet?.Plugin.ID);
                Closed(window);
            }
        }

        [Fact]
        public void Play_moves_a_synched_signal_sheets_time_stop_holds_it_and_play_fast_moves_it_further()
        {
            using (new FormsContext())
            {
                var (window, sheet) = SignalSheetInWindow();
                var commands = ((Workspace)window.Workspace).CommandManager;
                Assert.True(sheet.IsTimeSynched);
                commands.FindCommand(typeof(PlayRealTimeCommand)).Invoke().Wait();
                var play = Played(sheet);
                Assert.True(play > TimeSpan.Zero);
                commands.FindCommand(typeof(StopPlayingCommand)).Invoke().Wait();
                Assert.Equal(TimeSpan.Zero, Played(sheet));
                commands.FindCommand(typeof(PlayFastCommand)).Invoke().Wait();
                Assert.True(Played(sheet) > play + play);
                Closed(window);
            }
        }
    }
}
