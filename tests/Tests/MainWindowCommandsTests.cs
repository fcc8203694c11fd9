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

        static Workspace NewWorkspace()
        {
            var workspace = new Workspace(false, new BraneRix.UI.Core.Application(true)) { AddToLibrary = false };
            workspace.AddService(typeof(IDispatcher), new Dispatcher());
            return workspace;
        }

        static T Run<T>(Workspace workspace, T command) where T : Command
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

        // the program's main window over the application's plugins that the loader finds in a Plugins folder (the signal sheet's
        // and 145's start page and tool views), made before its workspace is added: behind the licence check, which the first
        // window's splash makes; shown, it loads after its 500 ms timer. Closed (Closed), it closes its application.
        internal static Lorvitor.Dalbevik.WorkspaceWindow Window()
        {
            var plugins = Path.Combine(LorvitorTasksTests.NewFolder(), "Plugins");
            Directory.CreateDirectory(plugins);
            foreach (var assembly in new[] { typeof(BraneRix.UI.Forms.TimeSlider).Assembly, typeof(Lorvitor.Dalbevik.WorkspaceWindow).Assembly, typeof(BraneRix.SignalSheets.Core.SignalSheetPlugin).Assembly, typeof(BraneRix.PelmeRel.LorvitorStartPageSheetPlugin).Assembly })
                foreach (var name in new[] { Path.GetFileName(assembly.Location), Path.GetFileName(assembly.Location) + ".config", "libWin32.so" })
                {
                    // Mono: the native stand-in (stubs/Win32) and the dllmaps beside the shadow copies of Core and the exe and the plugins' copies
                    var from = Path.Combine(Path.GetDirectoryName(new Uri(assembly.CodeBase).LocalPath), name);
                    var to = Path.Combine(assembly.GetName().Name == "Core" || assembly.GetName().Name == "Dalbevik" ? Path.GetDirectoryName(assembly.Location) : plugins, name);
                    if (File.Exists(from) && !File.Exists(to)) File.Copy(from, to);
                }
            typeof(PluginLoader).GetField("_plugins", BindingFlags.NonPublic | BindingFlags.Static).SetValue(null, null);
            PluginLoader.LoadPlugins((PluginLoader.PluginLoadedEventHandler)null, plugins);
            var application = new BraneRix.UI.Core.Application(true);
            // the program's data and settings, over the installed settings database (see "Start the program")
            Directory.CreateDirectory(PathInfo.AllUsersSettingsPath);
            File.Copy(Path.Combine(Path.GetDirectoryName(Path.GetDirectoryName(new Uri(typeof(MainWindowCommandsTests).Assembly.CodeBase).LocalPath)), "Incoming", "DB", "Dalbevik.en.ndb"),
                Path.Combine(PathInfo.AllUsersSettingsPath, "Dalbevik.en.ndb"), true);
            Assert.True(application.InitializeData());
            application.InitializeApplicationSettings();
            var window = new Lorvitor.Dalbevik.WorkspaceWindow(application);
            window.Initialize();
            window.Workspace = application.NewWorkspace(false);
            window.Show();
            // its load (LoadWindow) registers it as the workspace's services
            Pump(() => window.Workspace.GetService(typeof(IAppService)) != null);
            return window;
        }

        // the window gone, and its application closed (its settings databases too); the settings' user that its start set
        // (the signed-in user) back to none
        internal static void Closed(Lorvitor.Dalbevik.WorkspaceWindow window)
        {
            var application = window.Workspace.Application;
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
            // without the start page: its sleep panel reads parameters that no part registers (README, known limits)
            var start = Lorvitor.ComponentModel.Constants.Settings.DefaultStartSheet;
            Lorvitor.ComponentModel.Constants.Settings.DefaultStartSheet = "";
            var window = Window();
            Lorvitor.ComponentModel.Constants.Settings.DefaultStartSheet = start;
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
                // the tool views the View menu lists (NewToolViewCommand) hold 145's impedance view
                Assert.Contains(window.Workspace.Application.ToolViews.Cast<IToolViewPlugin>(), v => v.ID == "BraneRix.RealtimeImpedanceCheck");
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
