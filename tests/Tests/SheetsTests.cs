/*
 * Shared fixtures for the sheet tests, together with the sheet plugin tests themselves.
 * OpenRecording writes two sine signals into a temporary folder, scans and opens it in a Workspace
 * whose application is AppProxy, then adds three markers. AppProxy is a DispatchProxy that answers
 * local data, event types, detectors, formatting editors and templates and passes every other call
 * to WorkspaceTests' proxy. Show hosts a sheet's UI in a form, pumps messages, runs the caller's
 * check and saves a picture of the screen; AddDialogs and AnswerProperties let a test drive the
 * formatting dialog the way a user does. Other test classes reuse OpenRecording, Show and Markers.
 */
using System;
using System.Drawing;
using System.Drawing.Imaging;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Windows.Forms;
using BraneRix.DataEngine;
using Workspace = BraneRix.UI.Core.Workspace;
using Lorvitor.ApplicationModel;
using Lorvitor.ComponentModel;
using Lorvitor.PriraRa;
using Xunit;

namespace Tests
{
    // The sheet plugins: each listed by the program's loader, and each sheet created through its plugin by
    // the Workspace holding a recording written by the writer, shown under Xvfb (a PNG of each in the temp folder).
    [Collection("PluginLoader")]
    public class SheetsTests
    {
        static readonly DateTime Start = new DateTime(2024, 3, 1, 22, 0, 0);

        // the application (a proxy, test only) answers WorkspaceTests' values and its local settings database
        public class AppProxy : WorkspaceTests.ApplicationProxy
        {
            /// <summary>
            /// Static, so one in-memory settings database is shared by every proxy instance.
            /// </summary>
            internal static readonly IData Local = BraneRix.Data.Sqlite.DefaultData.CreateInMemory();
            // the event types: each labelled "<type> label"
            static readonly IEventManager Events = Answer<IEventManager>((m, a) => m.Name == "get_Types" ? Answer<IEventTypes>((n, b) =>
                Answer<IEventType>((o, c) => o.Name == "get_Properties" ? Answer<IEventTemplate>((q, d) => q.Name == "get_Label" ? b[0] + " label" : null) : null)) : null);
            // the protocols' detectors: two detector plugins of build/Detectors
            internal static readonly IDetectorPlugin[] Detectors = { new Lorvitor.Detectors.Desaturation.DesaturationDetectorPlugin(), new Lorvitor.Detectors.BradyTachiCardia.BradyTachiCardiaDetectorPlugin() };
            /// <summary>
            /// FindDetector matches on ID, IsLicensed is always true, and the protocol list is
            /// empty.
            /// </summary>
            static readonly IAnalysisProtocolManager Protocols = Answer<IAnalysisProtocolManager>((m, a) => m.Name == "get_Detectors" ? Detectors
                : m.Name == "FindDetector" ? Detectors.FirstOrDefault(d => d.ID == (string)a[0]) : m.Name == "IsLicensed" ? (object)true
                : m.Name == "get_Protocols" ? Answer<IAnalysisProtocols>((n, b) => n.Name == "List" ? new IAnalysisProtocol[0] : null) : null);
            // the formatting editors that the sheet plugins register (their templates: none found)
            readonly IFormattingEditors _editors = new BraneRix.UI.Core.FormattingEditors();
            static readonly ITemplateManager Templates = Answering<ITemplateManager>.Make(new System.Collections.Generic.Dictionary<string, object>());
            /// <summary>
            /// get_ names are property getters; any other call falls through to the base proxy.
            /// </summary>
            protected override object Invoke(MethodInfo method, object[] args) =>
                method.Name == "get_LocalData" ? Local : method.Name == "get_Events" ? Events : method.Name == "get_AnalysisProtocolManager" ? Protocols
                : method.Name == "get_FormattingEditors" ? _editors : method.Name == "get_Templates" ? Templates : base.Invoke(method, args);
        }

        /// <summary>The main window's dialogs (its IAppService's form owns them), the sheet plugin registered with the application.</summary>
        internal static Form AddDialogs(Workspace workspace, IAppAddin plugin)
        {
            // The plugin registers its editors with the application before the dialog services
            // exist.
            plugin.Register(workspace.Application);
            var window = new Form();
            // The app service answers only get_MainForm, with the new window, which becomes the
            // dialogs' owner; the caller disposes the returned window.
            workspace.AddService(typeof(BraneRix.UI.Core.IAppService), Answering<BraneRix.UI.Core.IAppService>.Make(new System.Collections.Generic.Dictionary<string, object> { ["get_MainForm"] = window }));
            workspace.AddService(typeof(IDialogs), new BraneRix.UI.Forms.Controls.Dialogs { Workspace = workspace });
            return window;
        }

        /// <summary>Answers the next properties dialog as a user does: its tab named so selected, edited, then OK or Cancel.</summary>
        internal static System.Windows.Forms.Timer AnswerProperties(string tab, Action<Control> edit, DialogResult answer)
        {
            // Polls every 100 ms while the modal dialog runs its own message loop.
            var timer = new System.Windows.Forms.Timer { Interval = 100 };
            timer.Tick += (s, e) =>
            {
                var dialog = Application.OpenForms.OfType<BraneRix.UI.Forms.Dialogs.FormattingEditorsDialog>().FirstOrDefault(f => f.Visible);
                var tabs = dialog?.Controls.OfType<TabControl>().Single();
                // No visible dialog yet: wait for the next tick.
                if (tabs == null) return;
                // Selects the tab and returns, so the tab page is shown before it is edited on the
                // next tick.
                if (tabs.SelectedTab.Text != tab) { tabs.SelectedTab = tabs.TabPages.Cast<TabPage>().Single(p => p.Text == tab); return; }
                // Stopped before editing so the edit and the click happen once.
                timer.Stop();
                edit(tabs.SelectedTab);
                ((Button)(answer == DialogResult.OK ? dialog.AcceptButton : dialog.CancelButton)).PerformClick();
            };
            timer.Start();
            // The caller disposes the timer, after the action that opens the dialog has returned.
            return timer;
        }

        /// <summary>
        /// Makes a proxy of T that hands every call, with its MethodInfo and arguments, to the
        /// given function.
        /// </summary>
        static T Answer<T>(Func<MethodInfo, object[], object> answer)
        {
            var proxy = DispatchProxy.Create<T, ParametersAndTechNotesTests.ArgsProxy>();
            ((ParametersAndTechNotesTests.ArgsProxy)(object)proxy).Answer = answer;
            return proxy;
        }

        /// <summary>
        /// Every control below c, depth first; c itself is left out.
        /// </summary>
        static System.Collections.Generic.IEnumerable<Control> All(Control c) => c.Controls.Cast<Control>().SelectMany(x => new[] { x }.Concat(All(x)));

        // the made recording's markers: start (s from the recording's start), duration (s), type
        internal static readonly (int, int, MarkerType)[] Markers = { (10, 12, FullTypes.Apnea.Obstructive), (40, 15, FullTypes.Hypopnea.Default), (70, 20, FullTypes.Apnea.Central) };

        internal static Workspace OpenRecording()
        {
            var dir = Path.Combine(Path.GetTempPath(), "sheets-" + Guid.NewGuid().ToString("N"));
            Directory.CreateDirectory(dir);
            // Thorax at 10 Hz and Abdomen at 5 Hz.
            foreach (var (type, label, rate) in new[] { (SignalTypes.ThoraxBeltAC, "Thorax", 10.0), (SignalTypes.AbdomenBeltAC, "Abdomen", 5.0) })
            {
                var template = new ChannelTemplate { Type = type, Label = label, SamplingRate = rate, Format = DataFormat.Int16, Scale = 0.5, Offset = 1, HASH = "rec-1" };
                var signal = (LorvitorSignal3)new LorvitorFileFormat().CreateSignal(dir, template, true, false);
                signal.CreateSession(Start);
                // rate × 120 samples, 120 s for each signal (1200 and 600 samples), of a sine of
                // the time in seconds with amplitude 100.
                Assert.True(signal.ActiveSession.Write(Enumerable.Range(0, (int)(rate * 120)).Select(i => 100 * Math.Sin(i / rate)).ToArray()));
                signal.ActiveSession.Close();
                signal.Dispose();
            }
            var scan = new LorvitorScanResult();
            scan.Init(Directory.GetFiles(dir, "*.bin"), new RecordingStorage(dir, "Data"));
            var workspace = new Workspace(true, DispatchProxy.Create<IApplication, AppProxy>()) { AddToLibrary = false };
            // Open returns a task; Result blocks until the recording has loaded.
            Assert.True(workspace.Open(scan).Result);
            foreach (var (from, seconds, type) in Markers)
                Assert.True(workspace.Recording.Scorings.Active.Add(new Marker(new Period(Start.AddSeconds(from), TimeSpan.FromSeconds(seconds)), type)));
            return workspace;
        }

        /// <summary>Shows the sheet's control in a form and saves a picture of it.</summary>
        internal static void Show(ISheet sheet, string png, Action<Control> check)
        {
            var control = sheet.CreateUI();
            // xvfb-run's screen is 640x480
            using (var form = new Form { Width = 640, Height = 480, StartPosition = FormStartPosition.Manual, Location = Point.Empty })
            {
                control.Dock = DockStyle.Fill;
                form.Controls.Add(control);
                form.Show();
                // About 0.4 s of message pumping for layout and painting before the check; the
                // second loop lets changes made by the check be painted before the picture is
                // taken.
                for (var i = 0; i < 20; i++) { Application.DoEvents(); System.Threading.Thread.Sleep(20); }
                check(control);
                for (var i = 0; i < 20; i++) { Application.DoEvents(); System.Threading.Thread.Sleep(20); }
                using (var bmp = new Bitmap(form.Width, form.Height))
                {
                    // Mono's DrawToBitmap leaves the child controls out: a picture of the screen under the form
                    using (var g = Graphics.FromImage(bmp)) g.CopyFromScreen(form.Location, Point.Empty, form.Size);
                    bmp.Save(Path.Combine(Path.GetTempPath(), png), ImageFormat.Png);
                }
                form.Close();
            }
        }

        [Fact]
        public void The_program_loader_lists_the_sheet_plugins()
        {
            string plugins = Path.Combine(Path.GetTempPath(), "sheets-" + Guid.NewGuid().ToString("N"), "Plugins");
            Directory.CreateDirectory(plugins);
            // Copies the assemblies of the three sheet plugins into a folder of their own.
            foreach (var type in new[] { typeof(BraneRix.NotesEditorSheet.NotesSheetPlugin), typeof(BraneRix.MarkerGridSheet.MarkerGridSheetPlugin), typeof(BraneRix.AnalysisProtocolSheet.AnalysisProtocolSheetPlugin) })
                File.Copy(type.Assembly.Location, Path.Combine(plugins, Path.GetFileName(type.Assembly.Location)));

            // Clears the loader's static cache so this folder is scanned.
            typeof(PluginLoader).GetField("_plugins", BindingFlags.NonPublic | BindingFlags.Static).SetValue(null, null);
            var found = PluginLoader.LoadPlugins((PluginLoader.PluginLoadedEventHandler)null, plugins);

            // Sorted by ordinal comparison so the loader's order does not matter.
            Assert.Equal(new[] { "AnalysisConsolePlugin", "AnalysisProtocolSheetPlugin", "ImportExportAnalysisPlugin", "MarkerGridSheetPlugin", "NotesSheetPlugin" },
                found.Select(p => p.GetType().Name).OrderBy(n => n, StringComparer.Ordinal));
            // Only the types whose names end in SheetPlugin must report the Sheet type.
            Assert.All(found.Where(p => p.GetType().Name.EndsWith("SheetPlugin")), p => Assert.Equal(PluginType.Sheet, p.Type));
        }

        [Fact]
        public void The_notes_sheet_shows_the_recording_notes()
        {
            var workspace = OpenRecording();
            workspace.Recording.Info.InterpretationNotes = "Slept well. Snored in the first hour.";
            var sheet = workspace.AddNewSheet(new BraneRix.NotesEditorSheet.NotesSheetPlugin(), true);
            // AddNewSheet with true makes the new sheet the active one.
            Assert.Same(sheet, workspace.ActiveSheet);
            Show(sheet, "notes-sheet.png", c => Assert.Equal("Slept well. Snored in the first hour.", All(c).OfType<RichTextBox>().Single().Text));
        }
    

        [Fact]
        public void The_marker_grid_shows_a_row_per_marker_and_its_excel_export_holds_them()
        {
            var workspace = OpenRecording();
            var sheet = (BraneRix.MarkerGridSheet.MarkerGridSheet)workspace.AddNewSheet(new BraneRix.MarkerGridSheet.MarkerGridSheetPlugin(), true);
            Show(sheet, "marker-grid.png", c =>
            {
                // columns as the program's column dialogs add them (IColumnSheet)
                foreach (var type in new[] { "MarkerGrid.MarkerInfoColumn", "MarkerGrid.MarkerStartTimeColumn", "MarkerGrid.MarkerDurationColumn" })
                    sheet.Add(sheet.Create(type, sheet.GetDefaultColumnProperties(type)));
                // One model row per marker, three in all.
                Assert.Equal(Markers.Length, sheet.Model.MarkerCount);
            });

            var path = Path.Combine(Path.GetTempPath(), Guid.NewGuid().ToString("N") + ".xlsx");
            // Exported after the form has closed.
            sheet.Export(path);
            using (var document = DocumentFormat.OpenXml.Packaging.SpreadsheetDocument.Open(path, false))
            {
                // Each row as cell texts: the cell value when present, otherwise its inner text.
                var rows = document.WorkbookPart.WorksheetParts.Single().Worksheet.Descendants<DocumentFormat.OpenXml.Spreadsheet.Row>()
                    .Select(r => r.Elements<DocumentFormat.OpenXml.Spreadsheet.Cell>().Select(c => c.CellValue?.Text ?? c.InnerText).ToArray()).ToList();
                // labels, units, one row per marker
                Assert.Equal(2 + Markers.Length, rows.Count);
                for (var i = 0; i < Markers.Length; i++)
                {
                    var (from, seconds, _) = Markers[i];
                    // The start time is stored as an OLE Automation date and compared to six
                    // decimal places; column 0 holds the label and column 2 the duration in
                    // seconds.
                    Assert.Equal(Start.AddSeconds(from).ToOADate(), double.Parse(rows[2 + i][1], System.Globalization.CultureInfo.InvariantCulture), 6);
                    Assert.Equal(Markers[i].Item3 + " label", rows[2 + i][0]);
                    Assert.Equal(seconds, double.Parse(rows[2 + i][2], System.Globalization.CultureInfo.InvariantCulture), 6);
                }
            }
        }
    

        [Fact]
        public void A_marker_grid_columns_Properties_applies_the_format_chosen_in_its_dialog()
        {
            var workspace = OpenRecording();
            var plugin = new BraneRix.MarkerGridSheet.MarkerGridSheetPlugin();
            var sheet = (BraneRix.MarkerGridSheet.MarkerGridSheet)workspace.AddNewSheet(plugin, true);
            // Disposing the returned window when done.
            using (AddDialogs(workspace, plugin))
                Show(sheet, "marker-grid-properties.png", c =>
                {
                    var duration = sheet.Create("MarkerGrid.MarkerDurationColumn", sheet.GetDefaultColumnProperties("MarkerGrid.MarkerDurationColumn"));
                    sheet.Add(duration);
                    // The default format has four decimals; the expected text is built with
                    // ToString so it follows the current culture.
                    Assert.Equal(12.0.ToString("n4"), duration.GetFormattedValues(0)[0]);
                    // the column's header double-clicked; the dialog's Number tab: one decimal place, OK
                    var grid = All(c).OfType<BraneRix.UI.Forms.GridControl.Grid>().Single();
                    // A left double click at (60, 5), in the header row over the column.
                    var header = new MouseEventArgs(MouseButtons.Left, 2, 60, 5, 0);
                    // The tab is found by the editor's Name; the double click opens the dialog
                    // modally and the timer answers it.
                    using (AnswerProperties(new BraneRix.MarkerGridSheet.Formats.MarkerNumberFormatEditor().Name, p => All(p).OfType<NumericUpDown>().Single().Value = 1, DialogResult.OK))
                        foreach (var name in new[] { "OnMouseDown", "OnMouseDoubleClick" })
                            typeof(Control).GetMethod(name, BindingFlags.NonPublic | BindingFlags.Instance).Invoke(grid, new object[] { header });
                    // After OK, the same value shows one decimal.
                    Assert.Equal(12.0.ToString("n1"), duration.GetFormattedValues(0)[0]);
                });
        }

        [Fact]
        public void A_scoring_columns_panel_made_without_a_workspace_applies_back_the_columns_settings()
        {
            // A chain of minimal proxies, workspace to application to event manager to an empty
            // group list, enough for the column to be built.
            var groups = WorkspaceTests.Answers.Of<IEventGroups>(m => m.Name == "GetEnumerator" ? Enumerable.Empty<IEventGroup>().GetEnumerator() : null);
            var events = WorkspaceTests.Answers.Of<IEventManager>(m => m.Name == "get_Groups" ? groups : null);
            var application = WorkspaceTests.Answers.Of<IApplication>(m => m.Name == "get_Events" ? events : null);
            var workspace = WorkspaceTests.Answers.Of<IWorkspace>(m => m.Name == "get_Application" ? application : null);
            var format = new BraneRix.MarkerGridSheet.Formats.MarkerScoringFormat { ShowAsNumbers = true };
            var editor = new BraneRix.MarkerGridSheet.Formats.MarkerScoringFormatEditor();
            Assert.True(editor.CanEditObject(new BraneRix.MarkerGridSheet.MarkerScoringColumn(workspace, "scoring", null, format)));
            // Made with no workspace, the case under test.
            using (var panel = editor.CreateUI(null))
            {
                // OnLoad is called through reflection since the panel is never shown; it loads the
                // format into the controls, which ApplyChanges then writes back.
                typeof(UserControl).GetMethod("OnLoad", BindingFlags.NonPublic | BindingFlags.Instance).Invoke(panel, new object[] { EventArgs.Empty });
                editor.ApplyChanges();
            }
            // Both flags come back true after the round trip.
            Assert.Equal((true, true), (format.ShowAsNumbers, format.ShowMostCommonSleepStage));
        }

        [Fact]
        public void The_marker_grid_formula_page_refuses_a_malformed_formula_and_an_unknown_column()
        {
            var workspace = OpenRecording();
            var sheet = (BraneRix.MarkerGridSheet.MarkerGridSheet)workspace.AddNewSheet(new BraneRix.MarkerGridSheet.MarkerGridSheetPlugin(), true);
            var duration = sheet.Create("MarkerGrid.MarkerDurationColumn", sheet.GetDefaultColumnProperties("MarkerGrid.MarkerDurationColumn"));
            sheet.Add(duration);
            using (var page = new BraneRix.MarkerGridSheet.MarkerFormualEditorWizardPage(sheet.Model))
            {
                var box = All(page).OfType<TextBox>().Single();
                // Sets the formula text and reads the page's verdict.
                bool Valid(string formula) { box.Text = formula; return page.IsValid; }
                // A known column in a well-formed formula is accepted.
                Assert.True(Valid("[" + duration.Name + "] * 2 + 1"));
                // An unbalanced bracket is refused.
                Assert.False(Valid("([" + duration.Name + "] * 2"));
                // A column name the sheet does not have is refused.
                Assert.False(Valid("[nosuchcolumn] + 1"));
            }
        }
    

        [Fact]
        public void The_protocol_sheet_edits_a_protocol_showing_its_steps()
        {
            var workspace = OpenRecording();
            var protocol = new Lorvitor.ComponentModel.AnalysisProtocol("Night");
            // The protocol gets the two detectors the application proxy lists.
            foreach (var detector in AppProxy.Detectors)
                protocol.AddDetector(detector);
            var sheet = (BraneRix.AnalysisProtocolSheet.AnalysisProtocolSheet)workspace.AddNewSheet(new BraneRix.AnalysisProtocolSheet.AnalysisProtocolSheetPlugin(), true);
            sheet.Action = BraneRix.AnalysisProtocolSheet.AnalysisProtocolSheet.EditAction.Edit;
            sheet.Protocol = protocol;
            // The sheet takes its name from the protocol.
            Assert.Equal("Night", sheet.Name);
            Show(sheet, "protocol-sheet.png", c =>
            {
                // a working copy
                var edited = ((BraneRix.AnalysisProtocolSheet.AnalysisProtocolManager)c).ActiveProtocol;
                Assert.Equal("Night", edited.Name);
                // The copy holds the same detectors in the same order.
                Assert.Equal(protocol.DetectorEntries.Select(d => d.Name), edited.DetectorEntries.Select(d => d.Name));
                // a pane per step: the protocol's properties, then each detector
                Assert.Equal(new[] { "BradyTachyDetectorname", "Desaturation" }, All(c).OfType<BraneRix.AnalysisProtocolSheet.AnalysisTaskContainer>().Select(p => p.Title).OrderBy(t => t));
            });
        }
    }
}
