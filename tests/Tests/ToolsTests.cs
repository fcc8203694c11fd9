/*
 * Runs the tool plugins end to end on a real Workspace. Open writes one signal file through the
 * LorvitorTasksTests helpers, scans it into a recording and opens it. Each test then adds markers
 * to the active scoring, runs a tool through its task, dialog or wizard, and reads the markers or
 * settings back. WinForms timers and reflection drive the dialogs, and applications are interfaces
 * answered member by member through WorkspaceTests.Answers or LegsAppProxy. The process-wide
 * settings databases are set for a test and reset afterwards.
 */
using System;
using System.IO;
using System.Linq;
using BraneRix.DataEngine;
using BraneRix.UI.Core;
using Lorvitor.ComponentModel;
using Lorvitor.ComponentModel.Extensions;
using Lorvitor.PriraRa;
using Lorvitor.SelveZa.CommandLineHandlers.LorvitorCommandLineHandler;
using Xunit;

namespace Tests
{
    // The tool plugins (sleep-time tool, arousal tool, spectrum export, settings import/export) run
    // on the program's own Workspace over a recording written by its own writer.
    // the settings databases are process-wide too
    [Collection("PluginLoader")]
    public class ToolsTests
    {
        /// <summary>
        /// Every marker period and expected offset in these tests is measured from Start.
        /// </summary>
        static readonly DateTime Start = new DateTime(2024, 3, 1, 22, 0, 0);

        /// <summary>
        /// Writes seconds × rate samples, for example Open(120) gives 1200 samples at 10 Hz. The
        /// default sample is a sawtooth 0.5 × (i mod 20) from 0 to 9.5, repeating every 2 s. The
        /// signal is labelled "Thorax" and by default typed as a thorax belt.
        /// </summary>
        internal static Workspace Open(double seconds, double rate = 10, Func<int, double> sample = null, SignalType type = null, Lorvitor.ApplicationModel.IApplication application = null)
        {
            // process-wide: an earlier test's databases may be gone
            SettingsPropertiesManager.SetDatabases(null, null);
            var dir = LorvitorTasksTests.NewFolder();
            LorvitorTasksTests.WriteSignal(dir, type ?? SignalTypes.ThoraxBeltAC, "Thorax", rate,
                Enumerable.Range(0, (int)(seconds * rate)).Select(sample ?? (i => 0.5 * (i % 20))).ToArray());
            var scan = new LorvitorScanResult();
            // The scan covers the .bin files WriteSignal produced in that folder.
            scan.Init(Directory.GetFiles(dir, "*.bin"), new RecordingStorage(dir, "Data"));
            // AddToLibrary false keeps the recording out of the library. Without a given
            // application, a new Application(true) is used.
            var workspace = new Workspace(false, application ?? new BraneRix.UI.Core.Application(true)) { AddToLibrary = false };
            // Open returns a task, and its Result blocks until the recording is loaded.
            Assert.True(workspace.Open(scan).Result);
            return workspace;
        }

        [Fact]
        public void The_programs_loader_lists_the_tool_plugins()
        {
            // A fresh Plugins folder, so the loader sees only the copied assemblies.
            string plugins = Path.Combine(Path.GetTempPath(), Path.GetRandomFileName(), "Plugins");
            Directory.CreateDirectory(plugins);
            foreach (var type in new[] { typeof(Lorvitor.SleepTimeTool.SleepTimePlugin), typeof(Lorvitor.Framework.Associations.Arousals.ArousalToolPlugin),
                typeof(BraneRix.SettingsImportExport.SettingsImportExportToolPlugin), typeof(Lorvitor.Framework.Associations.LimbMovement.UpdatePLMPlugin), typeof(Lorvitor.FileFormatSettingsImportExportPlugin.ImportExportPlugin), typeof(BraneRix.PSGDetectors.UpdatePLMPlugin), typeof(Lorvitor.DetectorUI.LimbMovement.UpdatePLMPlugin) })
            {
                // CodeBase is a URI; LocalPath turns it into the file path to copy.
                var dll = new Uri(type.Assembly.CodeBase).LocalPath;
                File.Copy(dll, Path.Combine(plugins, Path.GetFileName(dll)), true);
            }
            // Clearing the static _plugins field makes LoadPlugins scan the folder again instead
            // of returning a list cached by an earlier call.
            typeof(PluginLoader).GetField("_plugins", System.Reflection.BindingFlags.NonPublic | System.Reflection.BindingFlags.Static).SetValue(null, null);
            // Tool plugins are kept from any assembly. Other plugins are dropped only when they
            // come from the two named assemblies. The names are sorted, and since three different
            // types are named UpdatePLMPlugin, that name appears three times.
            var found = PluginLoader.LoadPlugins((PluginLoader.PluginLoadedEventHandler)null, plugins).Where(p => p is Lorvitor.ApplicationModel.IToolPlugin || !new[] { "BraneRix.PSGDetectors", "Lorvitor.DetectorUIPlugin" }.Contains(p.GetType().Assembly.GetName().Name)).Select(p => p.GetType().Name).OrderBy(n => n).ToArray();
            Assert.Equal(new[] { "ArousalToolPlugin", "ImportExportPlugin", "SettingsImportExportToolPlugin", "SingleBodySourceToolPlugin", "SleepTimePlugin", "UpdatePLMPlugin", "UpdatePLMPlugin", "UpdatePLMPlugin" }, found);
        }

        [Fact]
        public void Sleep_time_tool_scores_epochs_mostly_upright_as_wake_and_the_rest_as_sleep()
        {
            // 120 s gives four 30 s epochs.
            var workspace = Open(120);
            var scoring = workspace.Recording.Scorings.Active;
            // epoch 0: 20 s upright
            scoring.Add(new Marker(new Period(Start, TimeSpan.FromSeconds(20)), FullTypes.Position.Upright));
            // epoch 1: exactly half
            scoring.Add(new Marker(new Period(Start.AddSeconds(30), TimeSpan.FromSeconds(15)), FullTypes.Position.Upright));
            // 20 s in epoch 2, 10 s in 3
            scoring.Add(new Marker(new Period(Start.AddSeconds(70), TimeSpan.FromSeconds(30)), FullTypes.Position.Upright));
            // old scoring, replaced
            scoring.Add(new Marker(new Period(Start.AddSeconds(90), TimeSpan.FromSeconds(30)), FullTypes.Sleep.Wake));

            // as /lorvitor … /sleeptool runs it: the task finds the plugin among the application's plugins by its ID
            var application = WorkspaceTests.Answers.Of<Lorvitor.ApplicationModel.IApplication>(m => m.Name == "get_Plugins"
                ? new AppPlugins(new IPlugin[] { new Lorvitor.SleepTimeTool.SleepTimePlugin() }) : null);
            // The context answers Application and Workspace; the task then takes the plugin from
            // the application's Plugins.
            var context = WorkspaceTests.Answers.Of<Lorvitor.ApplicationModel.ILorvitorCommandContext>(m => m.Name == "get_Application" ? application : m.Name == "get_Workspace" ? (object)workspace : null);
            Assert.True(new LorvitorSleepTimeToolTask().ExecuteWithOutput(context).Result);

            // Sleep and wake markers are read back as "offset in seconds:type", in time order.
            var stages = scoring.Find(Period.Any, Period.Relation.Overlaps, FullTypes.Sleep.AllSleep | FullTypes.Sleep.SleepType | FullTypes.Sleep.Wake)
                .ToMarkers().OrderBy(m => m.Period.From).Select(m => (m.Period.From - Start).TotalSeconds + ":" + m.Key.Type).ToArray();
            // Epoch 0 (20 of 30 s upright) and epoch 2 (20 s) become wake. Epoch 1 (exactly 15 s)
            // and epoch 3 (10 s) become sleep, so half is not enough for wake. The earlier Wake
            // marker at 90 s does not remain beside the new sleep marker.
            Assert.Equal(new[] { "0:sleep-wake", "30:sleep-sleep", "60:sleep-wake", "90:sleep-sleep" }, stages);

            // an active period inside one epoch gives that epoch once
            var inside = new RecordingPeriod(new Period(Start.AddSeconds(35), TimeSpan.FromSeconds(10)), "inside");
            // The period is added to the fixed periods and then made active.
            workspace.Periods.FixedPeriods = workspace.Periods.FixedPeriods.Concat(new[] { inside }).ToArray();
            workspace.Periods.SetActivePeriod(inside);
            // 35..45 s lies inside the epoch 30..60 s, which is returned once.
            Assert.Equal(Start.AddSeconds(30), Assert.Single(Lorvitor.SleepTimeTool.SleepTimeToolHelper.GetValidEpochsFromWorkspace(workspace)).From);
            // Close returns a task; waiting on it finishes the close before the next test opens a
            // workspace.
            workspace.Close().Wait();
        }
    

        [Fact]
        public void Arousal_tools_rules_relabel_an_arousal_after_an_apnea_in_the_workspaces_scoring()
        {
            var workspace = Open(300);
            var scoring = workspace.Recording.Scorings.Active;
            // The obstructive apnea runs from 100 to 120 s. One arousal starts 3 s after it ends,
            // and the other, at 200 s, follows no apnea.
            scoring.Add(new Marker(new Period(Start.AddSeconds(100), TimeSpan.FromSeconds(20)), FullTypes.Apnea.Obstructive));
            scoring.Add(new Marker(new Period(Start.AddSeconds(123), TimeSpan.FromSeconds(5)), FullTypes.Arousal.Default));
            scoring.Add(new Marker(new Period(Start.AddSeconds(200), TimeSpan.FromSeconds(5)), FullTypes.Arousal.Default));

            // the manager the tool's wizard runs (its results page calls RunBatchProcess)
            var results = workspace.ArousalManager.RunBatchProcess();

            // At least one rule result reports exactly one change.
            Assert.Contains(results, r => r.Changes == 1);
            var arousals = scoring.Find(Period.Any, Period.Relation.Overlaps, Expression.All).ToMarkers()
                .Where(m => m.Key.Type.ToString().StartsWith("arousal")).OrderBy(m => m.Period.From).Select(m => (m.Period.From - Start).TotalSeconds + ":" + m.Key.Type).ToArray();
            // The arousal right after the apnea becomes Respiratory and the one at 200 s becomes
            // Spontaneous.
            Assert.Equal(new[] { "123:" + FullTypes.Arousal.Respiratory, "200:" + FullTypes.Arousal.Spontaneous }, arousals);
            workspace.Close().Wait();
        }

        [Fact]
        public void Arousal_tools_rule_row_keeps_the_duration_chosen_in_its_value_dialog()
        {
            var rule = Associations.Core.Rules.AssociatedRule.RespiratoryArousalAssociatedRule(5);
            // a stored description whose window is the row's link (two characters open it, one closes it)
            rule.GetRuleSettings().DescriptionTemplate = "within [[{0}] s";
            var row = new Lorvitor.Framework.Associations.Arousals.RuleControl(rule);
            bool typed = false;
            // The link opens a modal dialog, so this timer's ticks run inside that dialog's
            // message loop.
            using (var timer = new System.Windows.Forms.Timer { Interval = 100 })
            {
                // types 7 and presses OK; a dialog still open after that is closed
                timer.Tick += (s, e) =>
                {
                    var dialog = System.Windows.Forms.Application.OpenForms.OfType<BraneRix.UI.Forms.Dialogs.ValueSelectionDialog>().FirstOrDefault(f => f.Visible);
                    if (dialog == null) return;
                    // A second visit means the dialog stayed open after OK, so it is closed to let
                    // the handler return.
                    if (typed) { dialog.Close(); return; }
                    typed = true;
                    dialog.Controls.Find("_valueTextBox", false).Single().Text = "7";
                    ((System.Windows.Forms.Button)dialog.Controls.Find("_okButton", false).Single()).PerformClick();
                };
                timer.Start();
                // the link's click handler
                typeof(Lorvitor.Framework.Associations.Arousals.RuleControl).GetMethod("LinkName_Click", System.Reflection.BindingFlags.NonPublic | System.Reflection.BindingFlags.Instance).Invoke(row, new object[] { null, null });
            }
            // The chosen value reaches rule.Duration only after Apply; the link text then shows
            // the template filled with 7.
            row.Apply();
            Assert.Equal(TimeSpan.FromSeconds(7), rule.Duration);
            Assert.Equal("within 7 s", row.Controls.OfType<System.Windows.Forms.LinkLabel>().Single().Text);
        }
    


        /// <summary>An application with the program's settings over in-memory databases and the leg and impedance groups of signal types.</summary>
        public class LegsAppProxy : WorkspaceTests.ApplicationProxy
        {
            /// <summary>
            /// ApplicationDataSettings is created by reflection over two in-memory databases, with
            /// null as its third argument.
            /// </summary>
            readonly object _settings = Activator.CreateInstance(typeof(Workspace).Assembly.GetType("BraneRix.UI.Core.ApplicationDataSettings"),
                BraneRix.Data.Sqlite.DefaultData.CreateInMemory(), BraneRix.Data.Sqlite.DefaultData.CreateInMemory(), null);
            readonly BraneRix.DataEngine.SignalTyping.SignalTypeManager _types = new BraneRix.DataEngine.SignalTyping.SignalTypeManager();
            public LegsAppProxy()
            {
                // Adds a limb-movement group and a left-impedance group under the LeftImpedanceRaw
                // name.
                _types.Groups.Add("LimbMovement", "LimbMovement", new[] { SignalTypes.LimbMovement });
                _types.Groups.Add(SignalTypes.LeftImpedanceRaw, SignalTypes.LeftImpedanceRaw, new[] { LeftImpedance });
            }
            /// <summary>
            /// Answers Settings and SignalTypes by accessor name and hands every other member to
            /// the base proxy.
            /// </summary>
            protected override object Invoke(System.Reflection.MethodInfo method, object[] args) =>
                method.Name == "get_Settings" ? _settings : method.Name == "get_SignalTypes" ? _types : base.Invoke(method, args);
        }

        /// <summary>
        /// One parsed type serves both the proxy's impedance group and the signal written in the
        /// single-body-source test.
        /// </summary>
        static readonly SignalType LeftImpedance = SignalType.Parse("Impedance", "Left");

        [Fact]
        public void Single_body_source_tool_finds_the_impedance_and_PPI_signals_of_one_body_day_by_day()
        {
            // 32 min of a 0.25 Hz wave in the PPI and left impedance signals (10 Hz): 16 epochs of 120 s, coherent
            var dir = LorvitorTasksTests.NewFolder();
            // 19200 samples at 10 Hz is 1920 s: a 0.25 Hz sine of amplitude 50 plus a small
            // index-based term below 1.
            var wave = Enumerable.Range(0, 19200).Select(i => 50 * Math.Sin(2 * Math.PI * 0.25 * i / 10.0) + (i * 7919 % 13) / 13.0).ToArray();
            LorvitorTasksTests.WriteSignal(dir, SignalType.Parse(SignalTypes.PPI), "PPI", 10, wave);
            // The impedance is 2v + 100, a linear copy of the PPI wave, so the two signals stay
            // coherent.
            LorvitorTasksTests.WriteSignal(dir, LeftImpedance, "Left", 10, wave.Select(v => 2 * v + 100).ToArray());
            var scan = new LorvitorScanResult();
            scan.Init(Directory.GetFiles(dir, "*.bin"), new RecordingStorage(dir, "Data"));
            // LegsAppProxy supplies the impedance signal type group to the workspace.
            var workspace = new Workspace(false, System.Reflection.DispatchProxy.Create<Lorvitor.ApplicationModel.IApplication, LegsAppProxy>()) { AddToLibrary = false };
            Assert.True(workspace.Open(scan).Result);

            // run silently (as without a UI): on its own thread, the result stored on the recording's info
            workspace.Recording.Info.SingleBodySourceInfo = null;
            new Lorvitor.DetectorUI.SingleBodySource.SingleBodySourceToolPlugin().RunTool(workspace, true);
            // Polls every 100 ms for at most 600 rounds, which is 60 s, while the tool runs on its
            // own thread.
            for (int i = 0; i < 600 && workspace.Recording.Info.SingleBodySourceInfo == null; i++)
                System.Threading.Thread.Sleep(100);
            // The recording fits in one day, so exactly one day's result is expected.
            var day = Assert.Single(workspace.Recording.Info.SingleBodySourceInfo);
            Assert.Equal(Lorvitor.ComponentModel.Status.SingleBodySourceStatus.SameBody, day.Status);
            // On failure, the coherence value is shown as the assertion's message.
            Assert.True(day.Coherence > 0.8, day.Coherence.ToString());
            workspace.Close().Wait();
        }

        /// <summary>Runs a tool as the Tools menu does, accepting its dialog (T) when it shows; a dialog left open is closed.</summary>
        internal static void RunAccepting<T>(Lorvitor.ApplicationModel.ToolPlugin tool, Workspace workspace, Action<T> accept) where T : System.Windows.Forms.Form
        {
            // Counts ticks without a visible dialog. After more than 100 ticks, about 10 s, any
            // open T forms are closed so the test can go on.
            int ticks = 0;
            using (var timer = new System.Windows.Forms.Timer { Interval = 100 })
            {
                timer.Tick += (s, e) =>
                {
                    var dialog = System.Windows.Forms.Application.OpenForms.OfType<T>().FirstOrDefault();
                    // The timer is stopped before accept runs, so a later tick cannot accept the
                    // dialog a second time.
                    if (dialog != null && dialog.Visible) { timer.Stop(); accept(dialog); }
                    else if (++ticks > 100) { timer.Stop(); foreach (var f in System.Windows.Forms.Application.OpenForms.OfType<T>().ToArray()) f.Close(); }
                };
                timer.Start();
                // Ticks are handled only while a message loop runs on this thread, such as the one
                // of a dialog shown by RunTool.
                tool.RunTool(workspace);
            }
        }

        [Fact]
        public void Older_PLM_tools_dialog_lists_the_leg_signal_and_its_join_marks_each_merged_limb_movement_periodic()
        {
            // The older PLM tool: one PLM joined over the chosen legs (the default). Its PLM-rule locator is fed nothing (its handler
            // is null in the part): each limb movement, merged with one within 0.5 s, becomes a periodic marker.
            var workspace = Open(300, type: SignalTypes.LimbMovement, application: System.Reflection.DispatchProxy.Create<Lorvitor.ApplicationModel.IApplication, LegsAppProxy>());
            var scoring = workspace.Recording.Scorings.Active;
            // The movement at 12.3 s starts 0.3 s after the one at 10..12 s ends, so the two merge
            // into 10..14.3 s.
            foreach (var at in new[] { 10.0, 12.3, 30, 50 })
                scoring.Add(new Marker(new Period(Start.AddSeconds(at), TimeSpan.FromSeconds(2)), FullTypes.LimbMovement.Default, SignalTypes.LimbMovement));
            string[] listed = null;
            RunAccepting<BraneRix.PSGDetectors.UpdatePLMToolDialog>(new BraneRix.PSGDetectors.UpdatePLMPlugin(), workspace, d =>
            {
                listed = d.Signals.Select(x => x.Info.Label).ToArray();
                d.AcceptButton.PerformClick();
            });
            // The dialog lists signals by label, and the only one is the limb-movement signal
            // labelled "Thorax".
            Assert.Equal(new[] { "Thorax" }, listed);
            var plms = scoring.Find(Period.Any, Period.Relation.Overlaps, FullTypes.LimbMovement.Periodic).ToMarkers().OrderBy(m => m.Period.From).ToArray();
            // Merging leaves three movements, each marked periodic at 10, 30 and 50 s.
            Assert.Equal(new[] { 10.0, 30, 50 }, plms.Select(m => (m.Period.From - Start).TotalSeconds));
            Assert.Equal(Start.AddSeconds(14.3), plms[0].Period.To);
            workspace.Close().Wait();
        }

        [Fact]
        public void DetectorUI_PLM_wizard_applied_scores_four_limb_movements_20_s_apart_on_the_leg_as_one_periodic()
        {
            // The PLM wizard: its settings page lists the leg signal; Finish applies it and its results page runs the PLM update
            var workspace = Open(300, type: SignalTypes.LimbMovement, application: System.Reflection.DispatchProxy.Create<Lorvitor.ApplicationModel.IApplication, LegsAppProxy>());
            var scoring = workspace.Recording.Scorings.Active;
            // The first four movements are 20 s apart; the pair at 200 and 220 s is only two
            // movements long.
            foreach (var at in new[] { 10, 30, 50, 70, 200, 220 })
                scoring.Add(new Marker(new Period(Start.AddSeconds(at), TimeSpan.FromSeconds(2)), FullTypes.LimbMovement.Default, SignalTypes.LimbMovement));
            RunAccepting<Lorvitor.DetectorUI.LimbMovement.PLMToolWizardDialog>(new Lorvitor.DetectorUI.LimbMovement.UpdatePLMPlugin(), workspace, d =>
            {
                // The Finish button is a private field of the WizardDialog base, read by
                // reflection.
                var finish = (System.Windows.Forms.Button)typeof(BraneRix.UI.Forms.WizardDialog).GetField("_finishButton", System.Reflection.BindingFlags.NonPublic | System.Reflection.BindingFlags.Instance).GetValue(d);
                // applies the settings page and runs the update on the results page
                finish.PerformClick();
                // closes
                finish.PerformClick();
            });
            var plm = Assert.Single(scoring.Find(Period.Any, Period.Relation.Overlaps, FullTypes.LimbMovements.Periodic).ToMarkers());
            Assert.Equal(Start.AddSeconds(10), plm.Period.From);
            // A single periodic marker spans the four-movement run, from 10 s to the end of the
            // movement at 70 s, which is 72 s; the later pair adds none.
            Assert.Equal(Start.AddSeconds(72), plm.Period.To);
            workspace.Close().Wait();
        }

        // an application answering its plugins and file-format mappings (a MappingManager over the given settings databases)
        static Lorvitor.ApplicationModel.IApplication SettingsApplication(IData local, IData global, IPlugin plugin, out IMappingManager mappings)
        {
            // Sets the process-wide settings databases. Calling this again with the same databases
            // builds a new manager that rereads what was stored.
            SettingsPropertiesManager.SetDatabases(local, global);
            // the mappings' load reads the event types
            Lorvitor.DataManagementFW.EventTypes.EventManager.SetDatabases(local);
            // The manager stores its mappings through the local and global settings databases.
            var manager = new Lorvitor.DataManagementFW.Mapping.MappingManager(new Lorvitor.LocalSettingsProviders.MappingsLocalSettingsProvider(local, global));
            manager.Load();
            mappings = manager;
            return WorkspaceTests.Answers.Of<Lorvitor.ApplicationModel.IApplication>(m => m.Name == "get_Plugins" ? new AppPlugins(new[] { plugin })
                : m.Name == "get_Mappings" ? (object)manager : null);
        }

        // the settings pages as a user runs them, each shown (its load lists the items) with its file dialog answered: Export's
        // button saves the ticked items to the chosen file; the import task (the command line's) or Import's load and import
        // buttons write them into a fresh settings database
        [Theory]
        [InlineData(false)]
        [InlineData(true)]
        public void Settings_exported_by_the_settings_dialog_import_back_into_a_fresh_settings_database(bool throughImportPage)
        {
            var plugin = new Lorvitor.FileFormatSettingsImportExportPlugin.ImportExportPlugin();
            var file = Path.Combine(LorvitorTasksTests.NewFolder(), "settings.ndb");
            // Hosts the page on a shown form so its load runs, and answers its file dialogs with
            // the settings file path. Each click either ticks _selectAllCheckBox or calls the
            // named private handler with a null sender and EventArgs.Empty.
            void Run(System.Windows.Forms.UserControl page, params string[] clicks)
            {
                var flags = System.Reflection.BindingFlags.NonPublic | System.Reflection.BindingFlags.Instance;
                using (var form = new System.Windows.Forms.Form())
                using (FileDialogAnswer.With(file))
                {
                    form.Controls.Add(page);
                    form.Show();
                    foreach (var click in clicks)
                        if (click == "_selectAllCheckBox") ((System.Windows.Forms.CheckBox)page.GetType().GetField(click, flags).GetValue(page)).Checked = true;
                        else page.GetType().GetMethod(click, flags).Invoke(page, new object[] { null, EventArgs.Empty });
                }
            }
            // The export side's databases are disposed before the import side's are made, so only
            // the file carries the settings across.
            using (var local = BraneRix.Data.Sqlite.DefaultData.CreateInMemory())
            using (var global = BraneRix.Data.Sqlite.DefaultData.CreateInMemory())
            {
                var application = SettingsApplication(local, global, plugin, out var mappings);
                // One EDF signal mapping, written to the databases by Save.
                mappings.AddCategory("EDF").AddSignalMapping("EEG C3-A2", "C3", "EEG", "uV");
                mappings.Save();
                // as the program starts: the mapping with its stored id
                mappings.Load();
                Run(new BraneRix.SettingsImportExport.ExportSettingsPage(application), "_selectAllCheckBox", "_exportButton_Click");
            }

            using (var local = BraneRix.Data.Sqlite.DefaultData.CreateInMemory())
            using (var global = BraneRix.Data.Sqlite.DefaultData.CreateInMemory())
            {
                var application = SettingsApplication(local, global, plugin, out _);
                // The page path loads the file, ticks all items and imports. The other path runs
                // the command line's import task.
                if (throughImportPage)
                {
                    var page = new BraneRix.SettingsImportExport.ImportSettingsPage(application);
                    Run(page, "_loadDatabaseButton_Click", "_selectAllCheckBox", "_importButton_Click");
                    // The page is cancelled after it has imported.
                    page.OnCancel();
                }
                else
                {
                    // The context answers Application, and answers Settings with the import file
                    // and the plugin's ID, as the command line fills them.
                    var context = WorkspaceTests.Answers.Of<Lorvitor.ApplicationModel.ILorvitorCommandContext>(m => m.Name == "get_Application" ? (object)application
                        : m.Name == "get_Settings" ? new LorvitorCommandLineSettings { ImportDatabase = file, ImportPluginId = plugin.ID } : null);
                    Assert.True(new LorvitorImportSettingsTask().ExecuteWithOutput(context).Result);
                }

                // A fresh manager over the same databases reads back what the import wrote.
                SettingsApplication(local, global, plugin, out var reloaded);
                // Entries with an empty source type are skipped; the imported mapping must be the
                // only other one.
                var mapping = reloaded.FindCategory("EDF").Mappings.Single(m => m.SourceType != "");
                Assert.Equal(new[] { "EEG C3-A2", "C3", "EEG", "uV" }, new[] { mapping.SourceType, mapping.Label, mapping.DestinationType, mapping.Unit });
                // Resets the process-wide databases so later tests do not use these databases once
                // they are disposed.
                Lorvitor.DataManagementFW.EventTypes.EventManager.SetDatabases(null);
                SettingsPropertiesManager.SetDatabases(null, null);
            }
        }

        // the filter presets' export, as the settings dialog runs it with a ticked preset that the program holds as global
        [Fact]
        public void Exporting_a_global_filter_preset_writes_it_and_leaves_it_global_in_the_program()
        {
            // The preset is flagged global before the export.
            var preset = new FilterPreference(0, "EEG", 0.3, 35.0, true) { IsGlobal = true };
            var settings = WorkspaceTests.Answers.Of<IAppSettings>(m => m.Name == "get_FilterPresets" ? new[] { preset } : null);
            var application = WorkspaceTests.Answers.Of<Lorvitor.ApplicationModel.IApplication>(m => m.Name == "get_Settings" ? settings : null);
            var nodes = new Lorvitor.ApplicationModel.SettingsExportNode();
            // An export tree with one ticked child for the "EEG" preset.
            nodes.AddChild("EEG", "EEG", true);
            using (var file = BraneRix.Data.Sqlite.DefaultData.CreateInMemory())
            {
                new BraneRix.SignalSheets.ImportExport.ImportExportFilterPresetsPlugin().Export(application, nodes, file);
                // Exactly one preset row named "EEG" is expected in the in-memory file.
                Assert.Equal("EEG", file.All<FilterPreference>().ConvertTo<FilterPreference>().Single().Name);
            }
            // The export leaves the program's own preset object marked global.
            Assert.True(preset.IsGlobal);
        }
    }
}
