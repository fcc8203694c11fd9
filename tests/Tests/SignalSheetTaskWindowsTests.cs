/*
 * Checks the program's task windows (signal selection, event list, technician notes), the settings
 * sheet and the data grid's conditional formats, each as a real WinForms control docked in a form
 * and driven through the message loop. A recording is opened through a DispatchProxy IApplication:
 * AppProxy answers the event manager and plugin lists the windows read, and EventsAppProxy adds
 * the event classes and signal types the event manager page needs. ShowBesideSheet puts a signal
 * sheet on screen with SheetsTests.Show, docks the plugin's control beside it, pumps events, runs
 * the check and closes the sheet. Modal dialogs are driven by a WinForms Timer whose ticks run
 * inside the dialog's own message loop, while the click that opened the dialog blocks. The
 * settings databases are set for one test and reset in its finally block.
 */
using System;
using System.Linq;
using System.Windows.Forms;
using BraneRix.SignalSheets.Core;
using Lorvitor.ApplicationModel;
using Xunit;

namespace Tests
{
    // The task windows and settings sheet, each created through its plugin as the main window creates it, over a
    // recording written by the writer (SignalSheetViewsTests.OpenRecording: thorax and abdomen, 120 s), shown under Xvfb.
    [Collection("PluginLoader")]
    public class SignalSheetTaskWindowsTests
    {
        // the control docked in a form at the screen's corner; a picture of the screen under it in the temp folder
        internal static void Show(Control control, string png, Action check)
        {
            // The form is placed at the screen origin, so CopyFromScreen from form.Location
            // captures exactly the form.
            using (var form = new Form { Width = 640, Height = 480, StartPosition = FormStartPosition.Manual, Location = System.Drawing.Point.Empty })
            {
                control.Dock = DockStyle.Fill;
                form.Controls.Add(control);
                form.Show();
                // About 400 ms of pumped messages (20 × 20 ms) let the control lay out and paint
                // before the check reads it.
                for (var i = 0; i < 20; i++) { Application.DoEvents(); System.Threading.Thread.Sleep(20); }
                check();
                // The screenshot is taken after the check, so it shows the state that was
                // asserted; the file in the temp folder is overwritten each run.
                using (var bmp = new System.Drawing.Bitmap(form.Width, form.Height))
                {
                    using (var g = System.Drawing.Graphics.FromImage(bmp)) g.CopyFromScreen(form.Location, System.Drawing.Point.Empty, form.Size);
                    bmp.Save(System.IO.Path.Combine(System.IO.Path.GetTempPath(), png), System.Drawing.Imaging.ImageFormat.Png);
                }
                form.Close();
            }
        }

        // a signal sheet of all signals open in the workspace, and the task window's control beside it (as the main window docks it)
        static void ShowBesideSheet(IWorkspace workspace, ITaskWindowPlugin plugin, string png, Action<Control> check)
        {
            var sheet = (SignalSheet)workspace.AddNewSheet(new SignalSheetPlugin(), true);
            sheet.CreateTemplate = new AllSignalsTemplate();
            // The callback's control sits inside the sheet's host, so the task control is added to
            // its parent and docks to the right of the sheet.
            SheetsTests.Show(sheet, png, c =>
            {
                // The template is applied only once the sheet is on screen, as in the other sheet
                // tests.
                sheet.CreateTemplate.Apply(sheet);
                var control = plugin.CreateControl(workspace);
                control.Dock = DockStyle.Right;
                control.Width = 300;
                c.Parent.Controls.Add(control);
                for (var i = 0; i < 20; i++) { Application.DoEvents(); System.Threading.Thread.Sleep(20); }
                check(control);
            });
            // The sheet is closed only after Show has returned, once the form holding it is gone.
            workspace.Sheets.Close(sheet);
        }

        // the application of SignalSheetTests, whose event manager answers an empty list of event groups and event types
        // labelled "label" and shown
        public class AppProxy : SignalSheetTests.AppProxy
        {
            /// <summary>
            /// Apart from Label and Visible, every member of this template answers null or the
            /// default of its value type.
            /// </summary>
            static readonly Lorvitor.ComponentModel.IEventTemplate Template = Answer<Lorvitor.ComponentModel.IEventTemplate>((m, a) => m.Name == "get_Label" ? "label" : m.Name == "get_Visible" ? (object)true : null);
            static readonly Lorvitor.ComponentModel.IEventType Type = Answer<Lorvitor.ComponentModel.IEventType>((m, a) => m.Name == "get_Properties" ? Template : null);
            /// <summary>
            /// Groups and Types both enumerate as empty, but the Types indexer hands back Type for
            /// any key, so a window can look up a type it was never shown in the list.
            /// </summary>
            static readonly Lorvitor.ComponentModel.IEventManager Events = Answer<Lorvitor.ComponentModel.IEventManager>((m, a) =>
                m.Name == "get_Groups" ? Answer<Lorvitor.ComponentModel.IEventGroups>((n, b) => n.Name == "GetEnumerator" ? Enumerable.Empty<Lorvitor.ComponentModel.IEventGroup>().GetEnumerator() : null)
                : m.Name == "get_Types" ? Answer<Lorvitor.ComponentModel.IEventTypes>((n, b) => n.Name == "GetEnumerator" ? Enumerable.Empty<Lorvitor.ComponentModel.IEventType>().GetEnumerator() : n.Name == "get_Item" ? Type : null) : null);
            // and plugins: none of any type
            static readonly IAppPlugins Plugins = Answer<IAppPlugins>((m, a) => m.ReturnType.IsArray ? Array.CreateInstance(m.ReturnType.GetElementType(), 0) : null);
            /// <summary>
            /// Members not answered here fall through to SignalSheetTests.AppProxy.
            /// </summary>
            protected override object Invoke(System.Reflection.MethodInfo method, object[] args) =>
                method.Name == "get_Events" ? Events : method.Name == "get_Plugins" ? Plugins : base.Invoke(method, args);
        }

        // a proxy answering through answer, value types not answered with their default
        static T Answer<T>(Func<System.Reflection.MethodInfo, object[], object> answer)
        {
            // ArgsProxy forwards each call to its Answer delegate, which is set right after
            // creation.
            var proxy = System.Reflection.DispatchProxy.Create<T, ParametersAndTechNotesTests.ArgsProxy>();
            ((ParametersAndTechNotesTests.ArgsProxy)(object)proxy).Answer = (m, a) => answer(m, a)
                ?? (m.ReturnType.IsValueType && m.ReturnType != typeof(void) ? Activator.CreateInstance(m.ReturnType) : null);
            return proxy;
        }

        static BraneRix.UI.Core.Workspace OpenRecording() => SignalSheetViewsTests.OpenRecording(System.Reflection.DispatchProxy.Create<IApplication, AppProxy>());

        [Fact]
        public void The_signal_selection_window_lists_the_recording_signals()
        {
            var workspace = OpenRecording();
            // Item texts from every ListView in the control's tree are sorted, so the assert does
            // not depend on the order the window lists them in.
            ShowBesideSheet(workspace, new SignalSelectionControlPlugin(), "signal-selection.png", control =>
                Assert.Equal(new[] { "Abdomen", "Thorax" }, All(control).OfType<ListView>().SelectMany(l => l.Items.Cast<ListViewItem>()).Select(i => i.Text).OrderBy(t => t)));
        }

        // OpenRecording's start
        static readonly DateTime Start = DateTime.Parse("2024-03-01 22:00:00");

        [Fact]
        public void The_event_list_window_lists_the_scored_events()
        {
            var workspace = OpenRecording();
            foreach (var (from, seconds, type) in SheetsTests.Markers)
                Assert.True(workspace.Recording.Scorings.Active.Add(new Lorvitor.ComponentModel.Marker(new Lorvitor.ComponentModel.Period(Start.AddSeconds(from), TimeSpan.FromSeconds(seconds)), type)));
            ShowBesideSheet(workspace, new EventListControlPlugin(), "event-list.png", control =>
            {
                // the list is filled by a background search, then on the UI thread
                for (var i = 0; i < 100 && All(control).OfType<ListView>().Sum(l => l.Items.Count) == 0; i++) { Application.DoEvents(); System.Threading.Thread.Sleep(20); }
                Assert.Equal(SheetsTests.Markers.Length, All(control).OfType<ListView>().Sum(l => l.Items.Count));
            });
        }

        // AppProxy with the event classes, groups and types the event manager page reads (each type labelled "label") and signal types
        public class EventsAppProxy : AppProxy
        {
            /// <summary>
            /// AppProxy's static fields are private, so this class builds its own template, event
            /// manager and listings.
            /// </summary>
            static readonly Lorvitor.ComponentModel.IEventTemplate Template = Answer<Lorvitor.ComponentModel.IEventTemplate>((m, a) => m.Name == "get_Label" ? "label" : m.Name == "get_Visible" ? (object)true : null);
            /// <summary>
            /// Listing enumerates as empty, and its indexer answers whatever item returns, for any
            /// argument.
            /// </summary>
            static T Listing<T, E>(Func<object> item) => Answer<T>((m, a) => m.Name == "GetEnumerator" ? Enumerable.Empty<E>().GetEnumerator() : m.Name == "get_Item" ? item() : null);
            static readonly Lorvitor.ComponentModel.IEventManager Events = Answer<Lorvitor.ComponentModel.IEventManager>((m, a) =>
                m.Name == "get_Types" ? Listing<Lorvitor.ComponentModel.IEventTypes, Lorvitor.ComponentModel.IEventType>(() => Answer<Lorvitor.ComponentModel.IEventType>((n, b) => n.Name == "get_Properties" ? Template : null))
                : m.Name == "get_Classes" ? Listing<Lorvitor.ComponentModel.IEventClasses, Lorvitor.ComponentModel.IEventClass>(() => null)
                : m.Name == "get_Groups" ? (object)Listing<Lorvitor.ComponentModel.IEventGroups, Lorvitor.ComponentModel.IEventGroup>(() => null) : null);
            /// <summary>
            /// One SignalTypeManager is kept per proxy instance, so every get_SignalTypes call on
            /// the same application gets the same manager.
            /// </summary>
            readonly BraneRix.DataEngine.SignalTyping.SignalTypeManager _types = new BraneRix.DataEngine.SignalTyping.SignalTypeManager();
            protected override object Invoke(System.Reflection.MethodInfo method, object[] args) =>
                method.Name == "get_Events" ? Events : method.Name == "get_SignalTypes" ? _types : base.Invoke(method, args);
        }

        [Fact]
        public void A_marker_types_properties_in_the_event_list_open_the_event_manager_page_whose_edit_of_the_type_is_saved()
        {
            var workspace = SignalSheetViewsTests.OpenRecording(System.Reflection.DispatchProxy.Create<IApplication, EventsAppProxy>());
            // Item3 of each marker entry is its marker type.
            var type = SheetsTests.Markers[0].Item3;
            var name = type.ToString();
            Assert.True(workspace.Recording.Scorings.Active.Add(new Lorvitor.ComponentModel.Marker(new Lorvitor.ComponentModel.Period(Start, TimeSpan.FromSeconds(10)), type)));
            // the user's settings: the type and its class under the names the page reads
            var data = BraneRix.Data.Sqlite.DefaultData.CreateInMemory();
            Lorvitor.ComponentModel.SettingsPropertiesManager.SetDatabases(data, null);
            Lorvitor.ComponentModel.SettingsPropertiesManager.SaveDirect(data, "EventClass", Lorvitor.ComponentModel.MarkerType.Parse(name).Name.ToString(), "Label", "Family", false);
            Lorvitor.ComponentModel.SettingsPropertiesManager.SaveDirect(data, "EventType", name, "Label", "Event", false);
            // The finally block resets the settings databases, so later tests in the collection do
            // not read this one's.
            try
            {
                ShowBesideSheet(workspace, new EventListControlPlugin(), "event-list-properties.png", control =>
                {
                    // The application service's MainForm is the test form, so the program's
                    // dialogs open owned by it.
                    workspace.AddService(typeof(BraneRix.UI.Core.IAppService), Answering<BraneRix.UI.Core.IAppService>.Make(new System.Collections.Generic.Dictionary<string, object> { ["get_MainForm"] = control.FindForm() }));
                    workspace.AddService(typeof(IDialogs), new BraneRix.UI.Forms.Controls.Dialogs { Workspace = workspace });
                    // Only the event list itself has a context menu, which tells it apart from any
                    // other ListView in the window.
                    var list = All(control).OfType<ListView>().Single(l => l.ContextMenuStrip != null);
                    for (var i = 0; i < 100 && list.Items.Count == 0; i++) { Application.DoEvents(); System.Threading.Thread.Sleep(20); }
                    // The first row is selected so that Properties acts on its marker type.
                    list.Items[0].Selected = true;
                    // the user: the type's row edited (its default duration 25 s), OK there and in the dialog: saved in the user's settings
                    bool editing = false, edited = false;
                    var flags = System.Reflection.BindingFlags.NonPublic | System.Reflection.BindingFlags.Instance;
                    // The ticks run inside the settings dialog's modal loop, while the menu click
                    // below blocks until that dialog closes.
                    using (var timer = new Timer { Interval = 200 })
                    {
                        timer.Tick += (s, e) =>
                        {
                            // The type dialog is looked for first, because while it is open it
                            // sits on top of the settings dialog.
                            var typeDialog = Application.OpenForms.OfType<BraneRix.UI.Forms.Settings.EventTypeDialog>().FirstOrDefault();
                            if (typeDialog != null)
                            {
                                typeDialog.Controls.OfType<NumericUpDown>().Single().Value = 25;
                                ((Button)typeDialog.AcceptButton).PerformClick();
                                edited = true;
                                return;
                            }
                            var settings = Application.OpenForms.OfType<BraneRix.UI.Forms.Settings.SettingsDialog>().FirstOrDefault();
                            var page = settings == null ? null : All(settings).OfType<BraneRix.UI.Forms.Settings.EventTypeEditor>().SingleOrDefault();
                            // Ticks do nothing until the page has initialised, nor while the type
                            // dialog is opening and not yet done.
                            if (page == null || !page.IsInitialized || editing && !edited) return;
                            if (!editing)
                            {
                                editing = true;
                                All(page).OfType<ListView>().Single().Items.Cast<ListViewItem>().Single(item => (string)item.Tag == name).Selected = true;
                                // OnEdit is posted so this tick returns before the edit's dialog
                                // opens; later ticks then find that dialog.
                                settings.BeginInvoke(new Action(() => typeof(BraneRix.UI.Forms.Settings.EventTypeEditor).GetMethod("OnEdit", flags).Invoke(page, null)));
                                return;
                            }
                            // The timer is stopped before the settings dialog's OK, so no tick
                            // runs while it closes.
                            timer.Stop();
                            ((Button)typeof(BraneRix.UI.Forms.Settings.SettingsDialog).GetField("_okButton", flags).GetValue(settings)).PerformClick();
                        };
                        timer.Start();
                        list.ContextMenuStrip.Items.Cast<ToolStripItem>().Single(i => i.Name == "_propertiesToolStripMenuItem").PerformClick();
                    }
                    // edited is only set when the type dialog was found and confirmed, so this
                    // shows the edit went through that dialog.
                    Assert.True(edited);
                    var saved = Lorvitor.ComponentModel.SettingsPropertiesManager.Load("EventType", Lorvitor.ComponentModel.Constants.Settings.UserName);
                    saved.Name = name;
                    // The default duration is stored in ticks: 25 s is 250,000,000.
                    Assert.Equal(TimeSpan.FromSeconds(25).Ticks, Lorvitor.ComponentModel.SettingsPropertiesExtensions.GetLongValue(saved, "DefaultDuration", 0));
                });
            }
            finally { Lorvitor.ComponentModel.SettingsPropertiesManager.SetDatabases(null, null); }
        }

        [Fact]
        public void The_technician_notes_window_shows_the_recording_notes()
        {
            var workspace = OpenRecording();
            var properties = new Lorvitor.ComponentModel.MarkerProperties();
            properties.Add("notes", "Patient restless");
            // The note's text sits in its "notes" property, which is what the window lists.
            var note = new Lorvitor.ComponentModel.Marker(new Lorvitor.ComponentModel.Period(Start.AddSeconds(20), TimeSpan.FromSeconds(1)), Lorvitor.ComponentModel.FullTypes.Technician.Note, null, properties);
            Assert.True(workspace.Recording.Scorings.Active.Add(note));
            // a note marker without its text is not listed
            Assert.True(workspace.Recording.Scorings.Active.Add(new Lorvitor.ComponentModel.Marker(new Lorvitor.ComponentModel.Period(Start.AddSeconds(40), TimeSpan.FromSeconds(1)), Lorvitor.ComponentModel.FullTypes.Technician.Note)));
            ShowBesideSheet(workspace, new TechnicianNotesControlPlugin(), "technician-notes.png", control =>
            {
                // Exactly one control across the FlowLayoutPanels means the 40 s note, which has
                // no text, was left out.
                var shown = Assert.IsType<BraneRix.SignalSheets.Controls.TechnicianNoteControl>(Assert.Single(All(control).OfType<FlowLayoutPanel>().SelectMany(p => p.Controls.Cast<Control>())));
                Assert.Equal(Start.AddSeconds(20), shown.Marker.Period.From);
                Assert.Equal("Patient restless", shown.Marker.Properties["notes"].Value);
            });
        }

        [Fact]
        public void The_settings_sheet_opens_through_its_plugin_with_its_pages()
        {
            var workspace = OpenRecording();
            var sheet = workspace.AddNewSheet(new BraneRix.SignalSheets.Settings.SettingsSheetPlugin(), true);
            // A GeneralPage anywhere in the sheet's control tree shows the settings pages were
            // built.
            SheetsTests.Show(sheet, "settings-sheet.png", c =>
                Assert.Contains(All(c), x => x is BraneRix.UI.Forms.Settings.GeneralPage));
        }

        [Fact]
        public void The_signal_grid_opens_its_conditional_formats_for_a_column_of_numbers()
        {
            // This test opens its recording through SheetsTests rather than the proxy application
            // used by the tests above.
            var workspace = SheetsTests.OpenRecording();
            var sheet = (BraneRix.DataSpreadSheet.DataSheet)workspace.AddNewSheet(new BraneRix.DataSpreadSheet.DataSpreadSheetPlugin(), true);
            SheetsTests.Show(sheet, "signal-grid-conditions.png", c =>
            {
                // after new column, remove and properties
                var button = (ToolStripButton)All(c).OfType<ToolStrip>().Single().Items[3];
                // The fourth toolbar button stays disabled until a column is active.
                Assert.False(button.Enabled);
                var properties = sheet.GetDefaultColumnProperties("SignalGrid.MarkerColumn");
                // The marker column counts the markers of the given types, which gives the column
                // the numbers the conditions work on.
                properties["MarkerTypes"] = SheetsTests.Markers.Select(m => m.Item3).ToArray();
                var column = (BraneRix.DataSpreadSheet.Column)sheet.Create("SignalGrid.MarkerColumn", properties);
                sheet.Add(column);
                sheet.Model.ActiveColumn = column;
                Assert.True(button.Enabled);
                Form shown = null;
                // Each tick records the conditional formatting dialog once it is open and closes
                // it, which ends the blocking click below.
                var timer = new Timer { Interval = 200 };
                timer.Tick += (s, e) => { shown = Application.OpenForms.OfType<BraneRix.DataSpreadSheet.ConditionalFormattingDialog>().FirstOrDefault(); shown?.Close(); };
                timer.Start();
                button.PerformClick();
                // Disposing the timer stops it, so no tick runs after the test.
                timer.Dispose();
                Assert.NotNull(shown);
            });
        }

        /// <summary>
        /// Yields each child and then all of its descendants, recursively, so a search reaches
        /// every control at any depth.
        /// </summary>
        static System.Collections.Generic.IEnumerable<Control> All(Control c) => c.Controls.Cast<Control>().SelectMany(x => new[] { x }.Concat(All(x)));
    }
}
