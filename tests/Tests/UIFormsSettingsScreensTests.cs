/*
 * Runs settings pages, dialogs and controls of the Forms UI under a real message loop, then checks
 * what they show and what they write back. Each test builds its dependencies from DispatchProxy
 * objects whose one callback answers by method name, with getters arriving as "get_X". These
 * proxies chain workspace to application to managers and return null for anything a test does not
 * set up. Tests that use SettingsPropertiesManager point its static databases at in-memory ones
 * and reset them to null in finally. Private link handlers are invoked by reflection in place of
 * clicks, and Application.DoEvents after Show lets load-time code run before the assertions.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using System.Windows.Forms;
using BraneRix.Data.Sqlite;
using BraneRix.UI.Forms;
using BraneRix.UI.Forms.Controls;
using BraneRix.UI.Forms.Dialogs;
using BraneRix.UI.Forms.Settings;
using Lorvitor.ApplicationModel;
using Lorvitor.ComponentModel;
using Lorvitor.ComponentModel.SettingsProviders;
using Xunit;
using Application = System.Windows.Forms.Application;

namespace Tests
{
    // The sheet templates dialog, automation page, interpretation notes page and sleep head (impedance) control,
    // the marker notes and export progress dialogs, and the older About box, shown under Xvfb through their own classes; application, workspace and signals are answered by proxies.
    // the settings databases are process-wide too
    [Collection("PluginLoader")]
    public class UIFormsSettingsScreensTests
    {
        /// <summary>
        /// Returns every descendant of c, depth first: each child comes before its own children,
        /// and c itself is left out. A form holding a panel that holds a button yields panel, then
        /// button.
        /// </summary>
        private static IEnumerable<Control> All(Control c) => c.Controls.Cast<Control>().SelectMany(x => new[] { x }.Concat(All(x)));

        /// <summary>
        /// Builds a proxy of interface T that hands every call to answer, including property
        /// getters, indexers and event add accessors, along with its MethodInfo and argument array.
        /// The returned object must fit the method's return type.
        /// </summary>
        private static T Answer<T>(Func<MethodInfo, object[], object> answer)
        {
            // The object that DispatchProxy.Create returns is both a T and an ArgsProxy, so the
            // cast through object reaches Answer. Answer must be set before the proxy is used,
            // because any call made before then would find a null delegate.
            var proxy = DispatchProxy.Create<T, ArgsProxy>();
            ((ArgsProxy)(object)proxy).Answer = answer;
            return proxy;
        }

        /// <summary>
        /// Each proxy gets its own ArgsProxy instance, so each one keeps a separate callback.
        /// </summary>
        public class ArgsProxy : DispatchProxy
        {
            public Func<MethodInfo, object[], object> Answer;
            protected override object Invoke(MethodInfo method, object[] args) => Answer(method, args);
        }

        [Fact]
        public void Sheet_templates_dialog_shows_signal_overview_and_grid_pages_and_the_grid_page_lists_the_grid_templates()
        {
            // Kept in its own variable so that the grid page's item can be checked by reference.
            var grid = new BraneRix.UI.Core.SignalSheetTemplate { Name = "Events table", IsGridSheet = true };
            // The four templates are plain, overview, user grid and system grid. The grid page
            // must list only the user grid one, which is why Single is used below.
            var templates = new ISheetTemplate[]
            {
                new BraneRix.UI.Core.SignalSheetTemplate { Name = "My EEG" },
                new BraneRix.UI.Core.SignalSheetTemplate { Name = "Overview", IsOverviewSheet = true },
                grid,
                new BraneRix.UI.Core.SignalSheetTemplate { Name = "System grid", IsGridSheet = true, IsSystem = true },
            };
            // The chain runs from the workspace's Application, to its Templates, to
            // SheetTemplates. Every other member answers null.
            var manager = Answer<ITemplateManager>((m, a) => m.Name == "get_SheetTemplates" ? templates : null);
            var app = Answer<IApplication>((m, a) => m.Name == "get_Templates" ? manager : null);
            var workspace = Answer<IWorkspace>((m, a) => m.Name == "get_Application" ? app : null);
            using (var dialog = new SheetTemplatesDialog(workspace))
            {
                dialog.Show();
                // Switches to the tab at index 2 before the pages are collected.
                dialog.SetActiveTab(2);
                Application.DoEvents();

                var pages = All(dialog).OfType<SettingsPage>().ToList();
                // Sorting by type name makes the check independent of tab order.
                Assert.Equal(new[] { typeof(GridTemplatesPage), typeof(OverviewTemplatesPage), typeof(SignalTemplatesPage) }, pages.Select(p => p.GetType()).OrderBy(t => t.Name));
                var item = All(pages.OfType<GridTemplatesPage>().Single()).OfType<SheetTemplateControlItem>().Single();
                Assert.Same(grid, item.Template);
                // The delete link handler is called directly with a null sender and null event
                // args, so it must not depend on either.
                item.GetType().GetMethod("_deleteTemplateLink_LinkClicked", BindingFlags.Instance | BindingFlags.NonPublic).Invoke(item, new object[] { null, null });
                // The deletion is recorded in the dialog's DeletedTemplates list, which holds
                // exactly the one template.
                Assert.Equal(new ISheetTemplate[] { grid }, dialog.DeletedTemplates);
                dialog.Close();
            }
        }

        [Fact]
        public void Automation_page_lists_the_study_type_defaults_by_their_names_and_saves_a_deletion()
        {
            // A new Guid is used. The layout's ID is saved as the study type's default layout, and
            // the page must show it by its name.
            var layout = new WorkspacePerspective(Guid.NewGuid(), "Review layout");
            var protocol = Answer<IAnalysisProtocol>((m, a) => m.Name == "get_Name" ? "AASM scoring" : null);
            var protocols = Answer<IAnalysisProtocols>((m, a) => m.Name == "List" ? new[] { protocol } : null);
            var analysis = Answer<IAnalysisProtocolManager>((m, a) => m.Name == "get_Protocols" ? protocols : null);
            // Returns an entry only when asked for "Sleep report" and an empty list otherwise, so
            // the page must look the report up by the saved name.
            var reports = Answer<IReportManager>((m, a) => m.Name == "FindReportEntries" && (string)a[0] == "Sleep report"
                ? new List<ReportTemplateEntry> { new ReportTemplateEntry("Sleep report", "PSG", false) } : new List<ReportTemplateEntry>());
            // A real WorkspaceLayoutManager is used, over a proxied provider whose GetPerspectives
            // returns the one layout.
            var layouts = new WorkspaceLayoutManager(Answer<IWorkspaceLayoutSettingsProvider>((m, a) => m.Name == "GetPerspectives" ? new List<WorkspacePerspective> { layout } : null));
            // The settings proxy reads this variable each time it is called. It starts as null and
            // is later set to the page's own text before Apply runs.
            string downloadFolder = null;
            var settings = Answer<IAppSettings>((m, a) => m.Name == "get_DownloadFolder" ? downloadFolder : null);
            var app = Answer<IApplication>((m, a) => m.Name == "get_AnalysisProtocolManager" ? analysis : m.Name == "get_ReportManager" ? reports
                : m.Name == "get_WorkspaceLayoutManager" ? layouts : m.Name == "get_Settings" ? (object)settings : null);
            var workspace = Answer<IWorkspace>((m, a) => m.Name == "get_Application" ? app : null);
            var user = Lorvitor.ComponentModel.Constants.Settings.UserName;
            using (var local = DefaultData.CreateInMemory())
            using (var global = DefaultData.CreateInMemory())
            using (var form = new Form { Width = 600, Height = 500 })
            using (var page = new AutomationPage(workspace, new SettingsProperties("Settings", user)) { Dock = DockStyle.Fill })
            {
                // Writes the five values of study type "PSG" into the local database under the
                // "StudyTypeDefaults" section.
                foreach (var value in new[] { ("StudyType", "PSG"), ("StudyTypeLabel", "Adult PSG"), ("DefaultAnalysis", "AASM scoring"), ("DefaultReport", "Sleep report"), ("DefaultWorkspaceLayout", layout.ID.ToString()) })
                    SettingsPropertiesManager.SaveDirect(local, "StudyTypeDefaults", "PSG", value.Item1, value.Item2, false);
                // The page already exists at this point. The saved row can therefore only reach
                // the list once the page is shown with these databases in place.
                SettingsPropertiesManager.SetDatabases(local, global);
                try
                {
                    form.Controls.Add(page);
                    form.Show();
                    Application.DoEvents();

                    var list = All(page).OfType<ListView>().Single();
                    // The columns are study type, label, analysis, report and layout name. The
                    // layout appears as "Review layout" even though it is stored as a Guid string.
                    Assert.Equal(new[] { "PSG", "Adult PSG", "AASM scoring", "Sleep report", "Review layout" },
                        list.Items.Cast<ListViewItem>().Single().SubItems.Cast<ListViewItem.ListViewSubItem>().Select(s => s.Text));

                    // The delete handler is expected to act on the selected row.
                    list.Items[0].Selected = true;
                    page.GetType().GetMethod("_deleteAnalysisLink_LinkClicked", BindingFlags.Instance | BindingFlags.NonPublic).Invoke(page, new object[] { null, null });
                    Assert.Empty(list.Items);
                    // the folder is unchanged
                    downloadFolder = All(page).Single(c => c.Name == "_dataLocationTextBox").Text;
                    // OnApply returns a task. Waiting for it and then loading the section again
                    // shows that the deletion was saved and left no names behind.
                    page.OnApply().Wait();
                    Assert.Empty(SettingsPropertiesManager.Load("StudyTypeDefaults", user).GetNames());
                }
                finally
                {
                    // Clears the static databases so that later tests in the collection do not see
                    // these ones after they are disposed.
                    SettingsPropertiesManager.SetDatabases(null, null);
                }
                form.Close();
            }
        }

        [Fact]
        public void Interpretation_notes_page_shows_the_recording_notes_read_only_and_applies_them_back()
        {
            var notes = "Slept well.";
            // The setter stores whatever it is given in notes. This lets the test see exactly what
            // OnApply writes back.
            var info = Answer<IRecordingInfo>((m, a) => { if (m.Name == "set_InterpretationNotes") notes = (string)a[0]; return m.Name == "get_InterpretationNotes" ? notes : null; });
            var recording = Answer<IRecording>((m, a) => m.Name == "get_Info" ? info : null);
            var workspace = Answer<IWorkspace>((m, a) => m.Name == "get_Recording" ? recording : null);
            using (var form = new Form { Width = 500, Height = 500 })
            using (var page = new InterpretationNotesEditor(workspace))
            {
                form.Controls.Add(page);
                form.Show();
                Application.DoEvents();

                var box = All(page).OfType<RichTextBox>().Single();
                Assert.Equal("Slept well.", box.Text);
                // The notes are shown but cannot be edited in the box.
                Assert.True(box.ReadOnly);
                page.OnApply().Wait();
                // written back as they were, not as the box's RTF
                Assert.Equal("Slept well.", notes);
                form.Close();
            }
        }

        [Fact]
        public void Interpretation_notes_page_applies_rich_text_notes_back_with_their_fields()
        {
            // Stored notes in RTF containing a field. The box is expected to display the field's
            // result text after "Epochs:".
            var stored = @"{\rtf1\ansi Epochs: {\field{\*\fldinst{QUI=}}{\fldrslt{TST}}}\par}";
            var notes = stored;
            var info = Answer<IRecordingInfo>((m, a) => { if (m.Name == "set_InterpretationNotes") notes = (string)a[0]; return m.Name == "get_InterpretationNotes" ? notes : null; });
            var recording = Answer<IRecording>((m, a) => m.Name == "get_Info" ? info : null);
            // A parameter library that answers null to everything, exposed through the application
            // for the page to use.
            var parameters = Answer<Lorvitor.ParameterLibrary.IParameters>((m, a) => null);
            var app = Answer<IApplication>((m, a) => m.Name == "get_Parameters" ? parameters : null);
            var workspace = Answer<IWorkspace>((m, a) => m.Name == "get_Recording" ? recording : m.Name == "get_Application" ? (object)app : null);
            using (var form = new Form { Width = 500, Height = 500 })
            using (var page = new InterpretationNotesEditor(workspace))
            {
                form.Controls.Add(page);
                form.Show();
                Application.DoEvents();

                // Contains is used because the box's plain text may carry a trailing line break
                // after the paragraph.
                Assert.Contains("Epochs: TST", All(page).OfType<RichTextBox>().Single().Text);
                page.OnApply().Wait();
                // the field stays a field
                Assert.Equal(stored, notes);
                form.Close();
            }
        }

        [Fact]
        public void Marker_notes_dialog_shows_the_notes_of_a_marker_with_several_properties()
        {
            // The marker has two properties, with the notes second. The dialog must find the notes
            // among several properties instead of taking the first one.
            var marker = new Marker(new Period(DateTime.Today, TimeSpan.FromSeconds(30)), FullTypes.Technician.Note, null,
                new MarkerProperties(new[] { new MarkerProperty("autosize", "1"), MarkerProperty.CreateNotes("Leg moved") }));
            // The chain runs from Events, to Types, to the indexer, to Properties. It ends at a
            // template proxy that answers null to everything.
            var template = Answer<IEventTemplate>((m, a) => null);
            var type = Answer<IEventType>((m, a) => m.Name == "get_Properties" ? template : null);
            var types = Answer<IEventTypes>((m, a) => m.Name == "get_Item" ? type : null);
            var events = Answer<IEventManager>((m, a) => m.Name == "get_Types" ? types : null);
            var app = Answer<IApplication>((m, a) => m.Name == "get_Events" ? events : null);
            var workspace = Answer<IWorkspace>((m, a) => m.Name == "get_Application" ? app : null);
            using (var dialog = new MarkerNotesEditDialog(workspace, marker))
            {
                dialog.Show();
                Application.DoEvents();
                Assert.Equal("Leg moved", dialog.Notes);
                dialog.Close();
            }
        }

        [Fact]
        public void Export_progress_dialog_without_an_owner_closes_with_OK_when_an_async_export_finishes_on_another_thread()
        {
            // Gathers every handler that the dialog subscribes through the add_ExportFinished
            // accessor.
            EventHandler<ExportEventArgs> finished = null;
            var shown = new System.Threading.ManualResetEventSlim();
            IRecordingExport export = Answer<IRecordingExport>((m, a) =>
            {
                if (m.Name == "add_ExportFinished") finished += (EventHandler<ExportEventArgs>)a[0];
                // ExportAsync returns at once. A background thread waits until the dialog is shown
                // and then raises ExportFinished from outside the UI thread.
                if (m.Name == "ExportAsync") new System.Threading.Thread(() => { shown.Wait(); finished?.Invoke(null, new ExportEventArgs()); }) { IsBackground = true }.Start();
                return null;
            });
            // Caps reports signal export with async support. Every other call returns the export
            // proxy.
            var exporter = Answer<IRecordingExportPlugin>((m, a) => m.Name == "get_Caps" ? RecordingExportCaps.Signals | RecordingExportCaps.AsyncExport : (object)export);
            using (var dialog = new ExportProgressDialog(new ExportBridge { Export = exporter, Signals = new ISignal[0], Path = "out.edf" }))
            {
                dialog.Show();
                // the export finishes while the dialog is shown
                shown.Set();
                // Pumps messages up to 100 times, 20 ms apart, which is roughly two seconds,
                // stopping as soon as the dialog hides.
                for (var i = 0; i < 100 && dialog.Visible; i++) { Application.DoEvents(); System.Threading.Thread.Sleep(20); }
                Assert.Equal(DialogResult.OK, dialog.DialogResult);
            }
        }

        [Fact]
        public void Sleep_head_control_finds_a_sensors_impedance_signal_and_lists_its_impedance_and_state()
        {
            // Records the ReadOptions passed as the third argument of each ReadSamples call.
            var options = new List<ReadOptions>();
            var session = Answer<ISession>((m, a) =>
            {
                switch (m.Name)
                {
                    // A session of 10 samples in which the workspace time maps to index 4, and
                    // every read returns 3200.
                    case "get_NumberOfSamples": return 10L;
                    case "DateToIndex": return 4L;
                    case "ReadSamples": options.Add((ReadOptions)a[2]); return new[] { 3200.0 };
                    default: return null;
                }
            });
            // One session, returned both from Items and from FromTime.
            var sessions = Answer<ISessions>((m, a) => m.Name == "get_Count" ? 1 : m.Name == "get_Items" ? new[] { session } : m.Name == "FromTime" ? (object)session : null);
            var impedance = Answer<ISignal>((m, a) => m.Name == "get_Sessions" ? sessions : null);
            // C3 is a unipolar raw channel, number 3.
            var c3Info = Answer<IChannelTemplate>((m, a) => m.Name == "get_Type" ? SignalTypes.EEG_C3 : m.Name == "get_SourceType" ? SourceType.UniPolarRaw
                : m.Name == "get_ChannelNumber" ? 3 : (object)null);
            var c3 = Answer<ISignal>((m, a) => m.Name == "get_Info" ? c3Info : null);
            // The signals indexer answers by type for C3 and by name for "Imp." followed by C3's
            // type. This is how the control is expected to find the impedance signal.
            var signals = Answer<ISignals>((m, a) => m.Name != "get_Item" ? null
                : a[0] is SignalType type && type.Equals(SignalTypes.EEG_C3) ? c3
                : a[0] is string name && name == "Imp." + SignalTypes.EEG_C3 ? impedance : null);
            var recording = Answer<IRecording>((m, a) => m.Name == "get_Signals" ? signals : null);
            var workspace = Answer<IWorkspace>((m, a) => m.Name == "get_Recording" ? recording : m.Name == "get_SyncTime" ? (object)DateTime.Today : null);
            using (var form = new Form { Width = 700, Height = 600 })
            using (var control = new SleepHeadControl { Dock = DockStyle.Fill })
            {
                form.Controls.Add(control);
                form.Show();
                // Initialize runs after Show, with the flags false and true.
                control.Initialize(workspace, false, true);
                Application.DoEvents();

                // the sample at the workspace time (the 500 ms online timer reads it again)
                Assert.Equal(ReadOptions.None, options.First());
                var list = All(control).OfType<BraneRix.UI.Core.ImpedanceList>().Single();
                var rows = list.Rows.Cast<DataGridViewRow>().Select(r => string.Join(" ", r.Cells.Cast<DataGridViewCell>().Select(c => c.FormattedValue))).ToArray();
                // The single row shows channel C3, the value 3200 from ReadSamples displayed as
                // 3.2, and state OK.
                Assert.Equal(new[] { "C3 3.2 OK" }, rows);
                form.Close();
            }
        }
        [Fact]
        public void Older_about_box_shows_the_program_version_and_no_licensed_to_line_without_a_licence()
        {
            // A fresh, empty folder under the temp path.
            string dir = System.IO.Path.Combine(System.IO.Path.GetTempPath(), System.IO.Path.GetRandomFileName());
            System.IO.Directory.CreateDirectory(dir);
            // no licence installed there
            BraneRix.Licensing.BasicLicenseProvider.Path = dir;
            BraneRix.Licensing.LicenseReader.Reset();
            // what the program's GetVersion reads
            var v = new Version(Application.ProductVersion);
            using (var dialog = new BraneRix.Viewer.AboutDialog())
            {
                dialog.Show();
                Application.DoEvents();
                // The label must end with the localized "Version" word, a space, then Major.Minor,
                // " - " and Build, all taken from ProductVersion.
                Assert.EndsWith(BraneRix.CommonStrings.Strings.Version + " " + $"{v.Major}.{v.Minor} - {v.Build}", All(dialog).Single(c => c.Name == "_nameAndVersionLabel").Text);
                // With no licence, the licensed-to label is empty.
                Assert.Equal("", All(dialog).Single(c => c.Name == "_licensedToLabel").Text);
                dialog.Close();
            }
        }
        [Fact]
        public void Tools_options_dialog_builds_its_pages_and_opens_on_the_asked_one()
        {
            // The plugin list is empty.
            var app = Answer<IApplication>((m, a) => m.Name == "get_Plugins" ? new BraneRix.UI.Core.AppPlugins(new IPlugin[0]) : null);
            var workspace = Answer<IWorkspace>((m, a) => m.Name == "get_Application" ? app : null);
            using (var local = DefaultData.CreateInMemory())
            using (var global = DefaultData.CreateInMemory())
            {
                SettingsPropertiesManager.SetDatabases(local, global);
                try
                {
                    // The second argument asks the dialog to open on tab 2.
                    using (var dialog = new ToolsOptionsDialog(workspace, 2))
                    {
                        dialog.Show();
                        Application.DoEvents();
                        var pages = All(dialog).OfType<SettingsPage>().ToList();
                        // The dialog builds nine settings pages.
                        Assert.Equal(9, pages.Count);
                        // tab 2: the automation page
                        Assert.True(pages.OfType<AutomationPage>().Single().Visible);
                        // Only the requested page is visible.
                        Assert.Equal(1, pages.Count(p => p.Visible));
                        dialog.Close();
                    }
                }
                finally
                {
                    SettingsPropertiesManager.SetDatabases(null, null);
                }
            }
        }
    }
}
