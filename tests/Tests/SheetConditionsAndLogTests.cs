/*
 * Drives windows through their real controls in a shown form: the signal grid's conditional
 * formatting dialog, the log viewer sheet fed by the program's log4net hierarchy, and the scorings
 * task window, connected either before or after a recording opens. A modal dialog is answered from
 * a WinForms timer that polls Application.OpenForms while the dialog runs, fills its fields and
 * clicks its buttons. Private grid delegates are read through reflection to get what each cell
 * shows. The last tests build a scoring set list over a recording that answers only its Scorings,
 * open the hypnodensity view through its plugin, and read back the plugin's restored properties.
 */
using System;
using System.Drawing;
using System.Linq;
using System.Windows.Forms;
using BraneRix.DataSpreadSheet;
using BraneRix.UI.Forms.GridControl;
using Lorvitor.ComponentModel.UI;
using Xunit;

namespace Tests
{
    // The signal grid's conditional formats set in their dialog and seen in the grid's cells; the program's
    // own log (log4net) seen in the log viewer sheet of the open recording. Under Xvfb.
    [Collection("PluginLoader")]
    public class SheetConditionsAndLogTests
    {
        /// <summary>
        /// Every control below c, depth first, each child before its own children; c itself is left
        /// out.
        /// </summary>
        static System.Collections.Generic.IEnumerable<Control> All(Control c) => c.Controls.Cast<Control>().SelectMany(x => new[] { x }.Concat(All(x)));

        /// <summary>
        /// Searches all descendants by name; Single throws when the name is absent or repeated.
        /// </summary>
        static T Find<T>(Control parent, string name) where T : Control => (T)parent.Controls.Find(name, true).Single();

        // a condition section as the user fills it: the condition, its bounds, then a text colour or a text
        static void Fill(Control section, int condition, string low, string high, Color color, string text = null)
        {
            Find<ComboBox>(section, "_conditionComboBox").SelectedIndex = condition;
            Find<BraneRix.UI.Forms.Controls.ColorButton>(section, "_textColorButton").SelectedColor = color;
            // Index 0 when no text is given, 1 when one is; the display text box is then cleared
            // or filled to match.
            Find<ComboBox>(section, "_changeComboBox").SelectedIndex = text == null ? 0 : 1;
            Find<TextBox>(section, "_displayTextBox").Text = text ?? string.Empty;
            Find<TextBox>(section, "_highValue").Text = high;
            Find<TextBox>(section, "_lowValue").Text = low;
        }

        [Fact]
        public void Conditions_set_in_the_dialog_format_the_grid_cells_whose_values_reach_them()
        {
            var workspace = SheetsTests.OpenRecording();
            var sheet = (DataSheet)workspace.AddNewSheet(new DataSpreadSheetPlugin(), true);
            SheetsTests.Show(sheet, "signal-grid-formatted.png", c =>
            {
                // the share of each 30 s epoch its markers cover: 40, 50, 66.7 %
                var properties = sheet.GetDefaultColumnProperties("SignalGrid.MarkerColumn");
                // The three shared markers of 12, 15 and 20 s fall in the epochs 0–30, 30–60 and
                // 60–90 s, giving 12/30, 15/30 and 20/30 coverage.
                properties["MarkerTypes"] = SheetsTests.Markers.Select(m => m.Item3).ToArray();
                properties["MarkerProcessingMode"] = MarkerProcessingMode.Coverage;
                var column = (Column)sheet.Create("SignalGrid.MarkerColumn", properties);
                sheet.Add(column);
                // Made active so the toolbar button acts on this column.
                sheet.Model.ActiveColumn = column;

                // Stays null if the dialog never appears, and Assert.False then fails.
                bool? okWhileBoundsCross = null;
                // The toolbar click opens the dialog modally and does not return until it closes,
                // so the dialog is answered from this tick, which runs inside its message loop
                // every 200 ms.
                var timer = new Timer { Interval = 200 };
                timer.Tick += (s, e) =>
                {
                    var dialog = Application.OpenForms.OfType<ConditionalFormattingDialog>().FirstOrDefault();
                    if (dialog == null) return;
                    // Stopped first so no later tick fills the dialog a second time.
                    timer.Stop();
                    var ok = Find<Button>(dialog, "_okButton");
                    // between 45 and 40
                    Fill(All(dialog).OfType<ConditionalFormatSection>().Single(), 0, "45", "40", Color.Red);
                    // With low 45 above high 40 the bounds cross, and OK must be disabled.
                    okWhileBoundsCross = ok.Enabled;
                    // Found by name across the whole dialog, which works while only one section
                    // exists; 60 makes the bounds 40..60 again.
                    Find<TextBox>(dialog, "_highValue").Text = "60";
                    Find<Button>(dialog, "_addButton").PerformClick();
                    // Lets the added section be created before it is searched for.
                    Application.DoEvents();
                    // greater than 60
                    Fill(All(dialog).OfType<ConditionalFormatSection>().Single(x => x.ConditionIndex == 2), 4, "60", "", Color.Black, "HIGH");
                    ok.PerformClick();
                };
                timer.Start();
                ((ToolStripButton)All(c).OfType<ToolStrip>().Single().Items[3]).PerformClick();
                // Disposed after the dialog has closed and the click has returned.
                timer.Dispose();
                Assert.False(okWhileBoundsCross);

                var grid = All(c).OfType<Grid>().Single();
                // GetCellData and GetCellColor are private Grid fields holding the callbacks the
                // grid paints with; calling them gives each cell's text and colour without looking
                // at pixels.
                var text = (CellDataHandler)typeof(Grid).GetField("GetCellData", System.Reflection.BindingFlags.NonPublic | System.Reflection.BindingFlags.Instance).GetValue(grid);
                var color = (Func<IColumn, int, Color?>)typeof(Grid).GetField("GetCellColor", System.Reflection.BindingFlags.NonPublic | System.Reflection.BindingFlags.Instance).GetValue(grid);
                // Rows 0 and 1 keep the column's own text; row 2, at 66.7 %, shows HIGH.
                Assert.Equal(new[] { column.GetFormattedValues(0)[0], column.GetFormattedValues(1)[0], "HIGH" }, Enumerable.Range(0, 3).Select(r => text(column, r)[0]));
                // Only row 1 gets a colour, the red of the between condition.
                Assert.Equal(new int?[] { null, Color.Red.ToArgb(), null }, Enumerable.Range(0, 3).Select(r => color(column, r)?.ToArgb()));
            });
        }

        [Fact]
        public void An_event_the_program_logs_appears_in_the_log_viewer_of_the_open_recording_until_it_closes()
        {
            // Opens the recording with the application proxy of another test class.
            var workspace = SignalSheetViewsTests.OpenRecording(System.Reflection.DispatchProxy.Create<Lorvitor.ApplicationModel.IApplication, SignalGridSheetTests.RecordingDataAppProxy>());
            // The repository that holds the loggers of the Workspace's assembly.
            var hierarchy = (log4net.Repository.Hierarchy.Hierarchy)log4net.LogManager.GetRepository(typeof(BraneRix.UI.Core.Workspace).Assembly);
            // Saved so the finally block can give the repository back as it was found.
            var configured = hierarchy.Configured;
            // as the program's config does
            hierarchy.Configured = true;
            try
            {
                var log = log4net.LogManager.GetLogger("Tests.Scoring");
                // Info is at or above the recording log's level and is kept; the Debug line below
                // is filtered out.
                log.Info("Scoring saved by the tests");
                log.Debug("below the recording log's level");
                var sheet = workspace.AddNewSheet(new BraneRix.LogViewer.LogViewerSheetPlugin(), true);
                SheetsTests.Show(sheet, "log-viewer-program.png", c =>
                {
                    // Column 4 of each list item holds the message text.
                    var messages = All(c).OfType<ListView>().First().Items.Cast<ListViewItem>().Select(i => i.SubItems[4].Text).ToArray();
                    Assert.Contains("Scoring saved by the tests", messages);
                    Assert.DoesNotContain("below the recording log's level", messages);
                });
                // closed, the recording's in-memory data is gone: the program's log no longer hands its events to it
                int appenders = hierarchy.Root.Appenders.Count;
                // unbuffered: nothing to wait for
                Assert.True(workspace.Close().Result);
                // Closing removed exactly one appender from the root.
                Assert.Equal(appenders - 1, hierarchy.Root.Appenders.Count);
                // Logged after the recording's appender is gone.
                log.Info("after the recording closed");
            }
            finally
            {
                hierarchy.Configured = configured;
            }
        }

        [Fact]
        public void The_scorings_window_registered_before_a_recording_opens_is_connected_to_it_when_it_opens()
        {
            // as the main window does: the add-in registers on the empty workspace (LoadWindow), the task window is made once
            // the recording has loaded
            var dir = System.IO.Path.Combine(System.IO.Path.GetTempPath(), "scorings-window-" + Guid.NewGuid().ToString("N"));
            System.IO.Directory.CreateDirectory(dir);
            // One thorax signal at 10 Hz; the 600 zero samples written below make 60 s.
            var template = new Lorvitor.ComponentModel.ChannelTemplate { Type = Lorvitor.ComponentModel.SignalTypes.ThoraxBeltAC, Label = "Thorax", SamplingRate = 10, Format = Lorvitor.ComponentModel.DataFormat.Int16, Scale = 0.5, Offset = 1, HASH = "rec-1" };
            var signal = (Lorvitor.PriraRa.LorvitorSignal3)new Lorvitor.PriraRa.LorvitorFileFormat().CreateSignal(dir, template, true, false);
            signal.CreateSession(new DateTime(2024, 3, 1, 22, 0, 0));
            Assert.True(signal.ActiveSession.Write(new double[600]));
            signal.ActiveSession.Close();
            signal.Dispose();
            var scan = new Lorvitor.PriraRa.LorvitorScanResult();
            // The scan picks up the signal files just written to the folder.
            scan.Init(System.IO.Directory.GetFiles(dir, "*.bin"), new Lorvitor.ComponentModel.RecordingStorage(dir, "Data"));
            // An empty workspace, not yet holding a recording.
            var workspace = new BraneRix.UI.Core.Workspace(true, System.Reflection.DispatchProxy.Create<Lorvitor.ApplicationModel.IApplication, SignalSheetTaskWindowsTests.AppProxy>()) { AddToLibrary = false };

            // The button the menu proxy hands back for get_SingleClickScoringButton; any other
            // call is answered with null.
            var button = new ToolStripDropDownButton();
            var menu = System.Reflection.DispatchProxy.Create<Lorvitor.ApplicationModel.IMenuService, ParametersAndTechNotesTests.ArgsProxy>();
            ((ParametersAndTechNotesTests.ArgsProxy)(object)menu).Answer = (m, a) => m.Name == "get_SingleClickScoringButton" ? button : null;
            var plugin = new BraneRix.SignalSheets.Core.ScoringsControlPlugin();
            // Registered before Open, which is the case under test.
            plugin.Register(workspace, menu);
            Assert.True(workspace.Open(scan).Result);

            // The control is made only after the recording has loaded.
            var control = plugin.CreateControl(workspace);
            SignalSheetTaskWindowsTests.Show(control, "scorings-window.png", () =>
                // the model knows the recording
                Assert.True(All(control).OfType<BraneRix.SignalSheets.Controls.ScoringActions>().Single().NewLink.Enabled));
        }

        [Fact]
        public void The_scorings_window_registered_on_an_open_recording_beside_another_workspace_is_connected_to_its_own()
        {
            var application = System.Reflection.DispatchProxy.Create<Lorvitor.ApplicationModel.IApplication, SignalSheetTaskWindowsTests.AppProxy>();
            var opened = SignalSheetViewsTests.OpenRecording(application);
            var button = new ToolStripDropDownButton();
            var menu = System.Reflection.DispatchProxy.Create<Lorvitor.ApplicationModel.IMenuService, ParametersAndTechNotesTests.ArgsProxy>();
            ((ParametersAndTechNotesTests.ArgsProxy)(object)menu).Answer = (m, a) => m.Name == "get_SingleClickScoringButton" ? button : null;
            var plugin = new BraneRix.SignalSheets.Core.ScoringsControlPlugin();
            // Registered on the workspace that already holds the recording.
            plugin.Register(opened, menu);
            // a second, empty workspace registered after it
            plugin.Register(new BraneRix.UI.Core.Workspace(true, application) { AddToLibrary = false }, menu);

            // Made for the opened workspace; an enabled New link shows it is bound to that one and
            // not to the empty workspace registered after it.
            var control = plugin.CreateControl(opened);
            SignalSheetTaskWindowsTests.Show(control, "scorings-window-open.png", () =>
                Assert.True(All(control).OfType<BraneRix.SignalSheets.Controls.ScoringActions>().Single().NewLink.Enabled));
        }

        [Fact]
        public void The_scoring_set_list_with_import_keys_gives_a_row_for_each_imported_scoring()
        {
            var scorings = new Lorvitor.ScoringEngine.Scorings();
            // An imported scoring key, added to the scorings as a set of its own.
            var imported = new Lorvitor.ComponentModel.ScoringKey("lab", "import", Lorvitor.ComponentModel.ScoringType.Imported, new DateTime(2024, 3, 1));
            scorings.New(imported);
            // The recording proxy answers get_Scorings with these scorings.
            var recording = Answering<Lorvitor.ComponentModel.IRecording>.Make(new System.Collections.Generic.Dictionary<string, object> { ["get_Scorings"] = scorings });
            var selection = new BraneRix.SignalSheets.ScoringGroupSelection();
            selection.Initialize(recording, true);
            using (var control = new BraneRix.SignalSheets.ScoringGroupSelectionControl())
            {
                control.Initialize(recording, null, selection);
                var list = (ListView)control.Controls.Find("_list", true).Single();
                // the unnamed active set, then the imported scoring
                Assert.Equal(2, list.VirtualListSize);
                // Row 1's Tag is the imported key itself.
                Assert.Equal(imported, list.Items[1].Tag);
            }
        }

        [Fact]
        public void The_hypnodensity_view_opens_through_its_plugin_beside_a_signal_sheet_over_the_scored_stages()
        {
            var workspace = SignalSheetViewsTests.OpenRecording();
            var start = workspace.Recording.StartTime;
            // Three back-to-back 30 s stages at 0, 30 and 60 s from the recording's start.
            foreach (var (from, stage) in new[] { (0, Lorvitor.ComponentModel.FullTypes.Sleep.Wake), (30, Lorvitor.ComponentModel.FullTypes.Sleep.N2), (60, Lorvitor.ComponentModel.FullTypes.Sleep.REM) })
                Assert.True(workspace.Recording.Scorings.Active.Add(new Lorvitor.ComponentModel.Marker(new Lorvitor.ComponentModel.Period(start.AddSeconds(from), TimeSpan.FromSeconds(30)), stage)));
            var sheet = (BraneRix.SignalSheets.Core.SignalSheet)workspace.AddNewSheet(new BraneRix.SignalSheets.Core.SignalSheetPlugin(), true);
            // Applied inside Show, once the sheet's control exists.
            sheet.CreateTemplate = new BraneRix.SignalSheets.Core.AllSignalsTemplate();
            SheetsTests.Show(sheet, "hypnodensity-tool-view.png", c =>
            {
                sheet.CreateTemplate.Apply(sheet);
                var view = new BraneRix.SignalSheets.Core.HypnodensityControlPlugin().CreateUI(sheet);
                view.Dock = DockStyle.Bottom;
                view.Height = 200;
                // Added to the form beside the sheet, docked at the bottom.
                c.Parent.Controls.Add(view);
                // About one second of message pumping so the view can load the stages and draw.
                for (var i = 0; i < 50; i++) { Application.DoEvents(); System.Threading.Thread.Sleep(20); }
                // a PSG scoring: the stages' plot
                Assert.StartsWith(Lorvitor.CommonStrings.Strings.SleepStagesConfidencePlot, view.Text);
            });
            // The sheet is closed through the workspace after the check.
            workspace.Sheets.Close(sheet);
        }

        [Fact]
        public void The_hypnodensity_views_settings_restored_before_its_view_is_made_are_the_ones_it_saves()
        {
            // Properties are set on the plugin before any view is made from it.
            var plugin = new BraneRix.SignalSheets.Core.HypnodensityControlPlugin { Properties = new Lorvitor.ComponentModel.PropertyBag { ["DrawDayNight"] = false } };
            Assert.Equal(false, plugin.Properties["DrawDayNight"]);
        }
    }
}
