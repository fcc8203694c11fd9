/*
 * Tests that open a written recording in a Workspace and check two sheets. The signal grid gets a
 * coverage marker column and formula columns, and the tests check its values, its CSV, text and
 * Excel exports, SUMIF, and the formula page's validation. The log viewer must list warnings
 * written through database loggers into the recording's and the application's databases. OpenGrid
 * builds the grid shared by three tests, and SheetsTestsAll walks a control tree to find the
 * editor's text box and the viewer's lists. RecordingDataAppProxy keeps the in-memory recording
 * database in a static field so the log test can match it against the workspace's data.
 */
using System;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Windows.Forms;
using BraneRix.DataSpreadSheet;
using Lorvitor.ComponentModel;
using Xunit;

namespace Tests
{
    // The signal grid, the log viewer and the start page sheets: each created through its plugin
    // by the Workspace over a recording written by the writer (SheetsTests.OpenRecording), shown under Xvfb.
    [Collection("PluginLoader")]
    public class SignalGridSheetTests
    {
        /// <summary>
        /// Invariant culture so the Excel cell text parses with '.' decimals on any machine
        /// culture.
        /// </summary>
        static readonly CultureInfo Inv = CultureInfo.InvariantCulture;
        // SheetsTests.OpenRecording's start
        static readonly DateTime Start = new DateTime(2024, 3, 1, 22, 0, 0);

        // the made recording's whole 30 s epochs (its last sample starts before 120 s): the share of each that its marker
        // (10-22 s, 40-55 s, 70-90 s) covers, in %
        static readonly double[] MarkersPerEpoch = { 40, 50, 66.666667 };

        /// <summary>
        /// The columns are added inside the Show callback, so the marker column is assigned to a
        /// local there and handed out afterwards; the grid has one row per whole epoch.
        /// </summary>
        static DataSheet OpenGrid(out Column markers)
        {
            var workspace = SheetsTests.OpenRecording();
            var sheet = (DataSheet)workspace.AddNewSheet(new DataSpreadSheetPlugin(), true);
            Column added = null;
            SheetsTests.Show(sheet, "signal-grid.png", c =>
            {
                // columns as the program's column dialogs and templates add them (IColumnSheet)
                sheet.TimeStampVisible = true;
                var properties = sheet.GetDefaultColumnProperties("SignalGrid.MarkerColumn");
                properties["MarkerTypes"] = SheetsTests.Markers.Select(m => m.Item3).ToArray();
                properties["MarkerProcessingMode"] = MarkerProcessingMode.Coverage;
                sheet.Add(added = (Column)sheet.Create("SignalGrid.MarkerColumn", properties));
                // The formula names the marker column in brackets; for epoch 0 it gives 40 * 2 + 1
                // = 81, the third CSV field.
                sheet.CreateFormulaColumn("[" + added.Name + "] * 2 + 1", true);
                Assert.Equal(MarkersPerEpoch.Length, sheet.Model.RowCount);
            });
            markers = added;
            return sheet;
        }

        [Fact]
        public void The_program_loader_lists_the_signal_grid_and_log_viewer_plugins()
        {
            string plugins = Path.Combine(Path.GetTempPath(), "sheets-" + Guid.NewGuid().ToString("N"), "Plugins");
            Directory.CreateDirectory(plugins);
            foreach (var type in new[] { typeof(DataSpreadSheetPlugin), typeof(BraneRix.LogViewer.LogViewerSheetPlugin) })
                File.Copy(type.Assembly.Location, Path.Combine(plugins, Path.GetFileName(type.Assembly.Location)));

            // Clears PluginLoader's private static cache so LoadPlugins scans this folder instead
            // of returning earlier results; the shared xUnit collection keeps tests touching this
            // static from running in parallel.
            typeof(PluginLoader).GetField("_plugins", System.Reflection.BindingFlags.NonPublic | System.Reflection.BindingFlags.Static).SetValue(null, null);
            var found = PluginLoader.LoadPlugins((PluginLoader.PluginLoadedEventHandler)null, plugins);

            // Names are sorted ordinally so the check does not depend on load order.
            Assert.Equal(new[] { "DataSpreadSheetPlugin", "LogViewerSheetPlugin" }, found.Select(p => p.GetType().Name).OrderBy(n => n, StringComparer.Ordinal));
            Assert.All(found, p => Assert.Equal(PluginType.Sheet, p.Type));
        }

        [Fact]
        public void The_signal_grid_shows_an_epoch_row_and_its_exports_hold_them()
        {
            var sheet = OpenGrid(out var markers);
            // Rounding to six decimals lets epoch 2's 20 s of 30 s, 66.666..., equal the listed
            // 66.666667.
            Assert.Equal(MarkersPerEpoch, Enumerable.Range(0, MarkersPerEpoch.Length).Select(i => Math.Round((double)markers.GetRawValue(i), 6)));

            var dir = Path.Combine(Path.GetTempPath(), "signal-grid-" + Guid.NewGuid().ToString("N"));
            Directory.CreateDirectory(dir);
            sheet.Export(Path.Combine(dir, "grid.csv"));
            sheet.Export(Path.Combine(dir, "grid.txt"));
            // no extension: Excel
            sheet.Export(Path.Combine(dir, "grid"));
            var csv = File.ReadAllLines(Path.Combine(dir, "grid.csv"));
            var txt = File.ReadAllLines(Path.Combine(dir, "grid.txt"));
            Console.WriteLine(string.Join(Environment.NewLine, csv.Concat(txt)));
            // labels, units, then per epoch its time, the covered share (two decimals) and the formula's value
            Assert.Equal(new[] { "22:00:00,40,81,", "22:00:30,50,101,", "22:01:00,66.67,134.3," }, csv.Skip(2));
            // The text export is the CSV without its trailing comma and with tabs, e.g.
            // "22:00:00\t40\t81".
            Assert.Equal(csv.Skip(2).Select(l => l.TrimEnd(',').Replace(',', '\t')), txt.Skip(2));
            // The extensionless export is read back as grid.xlsx, so Export must have added the
            // Excel extension.
            using (var document = DocumentFormat.OpenXml.Packaging.SpreadsheetDocument.Open(Path.Combine(dir, "grid.xlsx"), false))
            {
                // Each cell's text comes from its CellValue, or from its inner text when it has
                // none.
                var rows = document.WorkbookPart.WorksheetParts.Single().Worksheet.Descendants<DocumentFormat.OpenXml.Spreadsheet.Row>()
                    .Select(r => r.Elements<DocumentFormat.OpenXml.Spreadsheet.Cell>().Select(c => c.CellValue?.Text ?? c.InnerText).ToArray()).ToList();
                // labels, units, one row per epoch
                Assert.Equal(2 + MarkersPerEpoch.Length, rows.Count);
                for (var i = 0; i < MarkersPerEpoch.Length; i++)
                {
                    // The time column is stored as an OLE Automation date; epoch i starts 30·i s
                    // after Start, e.g. i = 1 gives 22:00:30.
                    Assert.Equal(Start.AddSeconds(30 * i).ToOADate(), double.Parse(rows[2 + i][0], Inv), 6);
                    Assert.Equal(MarkersPerEpoch[i], double.Parse(rows[2 + i][1], Inv), 5);
                    // Unlike the two-decimal CSV, the workbook keeps the full value: epoch 2 gives
                    // 66.666667 * 2 + 1 ≈ 134.33333.
                    Assert.Equal(MarkersPerEpoch[i] * 2 + 1, double.Parse(rows[2 + i][2], Inv), 5);
                }
            }
        }
    
        [Fact]
        public void A_sumif_formula_column_sums_the_rows_whose_value_meets_its_criterion()
        {
            var sheet = OpenGrid(out var markers);
            // Per row, only epoch 1's share, exactly 50, meets the criterion, so that row yields
            // 50 and the others 0.
            var sumif = (Column)sheet.CreateFormulaColumn("SUMIF([" + markers.Name + "], 50, [" + markers.Name + "])", true);
            Assert.Equal(new[] { 0, 50, 0.0 }, Enumerable.Range(0, MarkersPerEpoch.Length).Select(i => (double)sumif.GetRawValue(i)));
        }

        [Fact]
        public void The_formula_page_refuses_a_malformed_formula_and_an_unknown_column()
        {
            var sheet = OpenGrid(out var markers);
            // The page is built over the sheet's model so bracketed column names can resolve;
            // IsValid is read after each change of the box's text.
            using (var page = new FormualEditorWizardPage(sheet.Model))
            {
                var box = SheetsTestsAll(page).OfType<TextBox>().Single();
                bool Valid(string formula) { box.Text = formula; return page.IsValid; }
                Assert.True(Valid("[" + markers.Name + "] * 2 + 1"));
                // An unbalanced opening parenthesis must be refused.
                Assert.False(Valid("([" + markers.Name + "] * 2"));
                // A name the model has no column for must be refused.
                Assert.False(Valid("[nosuchcolumn] + 1"));
            }
        }

        /// <summary>
        /// Depth-first: each child comes before its own descendants, and the root itself is left
        /// out.
        /// </summary>
        static System.Collections.Generic.IEnumerable<Control> SheetsTestsAll(Control c) => c.Controls.Cast<Control>().SelectMany(x => new[] { x }.Concat(SheetsTestsAll(x)));
    
        // the application as SheetsTests' proxy, its recording databases as the program makes them (in memory)
        public class RecordingDataAppProxy : SheetsTests.AppProxy
        {
            /// <summary>
            /// Static so the test can reach the database the workspace asked for; each call to
            /// CreateLocalRecordingDataWrapper replaces it.
            /// </summary>
            internal static Lorvitor.ComponentModel.IData RecordingData;
            /// <summary>
            /// Every other call goes to the base proxy.
            /// </summary>
            protected override object Invoke(System.Reflection.MethodInfo method, object[] args) => method.Name == "CreateLocalRecordingDataWrapper"
                ? new BraneRix.UI.Core.LocalRecordingDataWrapper(RecordingData = BraneRix.Data.Sqlite.DefaultData.CreateInMemory(), false) : base.Invoke(method, args);
        }

        [Fact]
        public void The_log_viewer_lists_the_recording_and_application_log_entries()
        {
            // a recording written by the writer, opened by the Workspace
            var dir = Path.Combine(Path.GetTempPath(), "log-viewer-" + Guid.NewGuid().ToString("N"));
            Directory.CreateDirectory(dir);
            // At 10 Hz, the 600 zero samples written below make 60 s of signal.
            var template = new ChannelTemplate { Type = SignalTypes.ThoraxBeltAC, Label = "Thorax", SamplingRate = 10, Format = DataFormat.Int16, Scale = 0.5, Offset = 1, HASH = "rec-1" };
            var signal = (Lorvitor.PriraRa.LorvitorSignal3)new Lorvitor.PriraRa.LorvitorFileFormat().CreateSignal(dir, template, true, false);
            signal.CreateSession(Start);
            Assert.True(signal.ActiveSession.Write(new double[600]));
            signal.ActiveSession.Close();
            signal.Dispose();
            var scan = new Lorvitor.PriraRa.LorvitorScanResult();
            // The scan picks up the .bin files the writer left in the folder.
            scan.Init(Directory.GetFiles(dir, "*.bin"), new RecordingStorage(dir, "Data"));
            // AddToLibrary is off, so opening the recording does not add it to the library.
            var workspace = new BraneRix.UI.Core.Workspace(true, System.Reflection.DispatchProxy.Create<Lorvitor.ApplicationModel.IApplication, RecordingDataAppProxy>()) { AddToLibrary = false };
            Assert.True(workspace.Open(scan).Result);

            // entries written through the program's database logger into the recording's and the application's databases
            var logs = ((Lorvitor.ApplicationModel.IWorkspace)workspace).LogManager;
            // Confirms that the recording logger writes into the same database the workspace, and
            // so the viewer, reads.
            Assert.Same(RecordingDataAppProxy.RecordingData, ((Lorvitor.ApplicationModel.IWorkspace)workspace).Data);
            // The application message carries this run's folder, so the later check matches only
            // this run's entry.
            foreach (var (id, data, message) in new[] { ("recording", RecordingDataAppProxy.RecordingData, "Recording scored"), ("application", SheetsTests.AppProxy.Local, "Settings saved " + dir) })
            {
                // The logger is opened before it is registered, and it is unregistered after its
                // single warning.
                var logger = new BraneRix.Logging.Loggers.DbLogger(data, null);
                logger.Open();
                Assert.True(logs.RegisterLogger(id, logger));
                logs.Logger.Warning(message, "tests");
                Assert.True(logs.UnregisterLogger(id, true));
            }

            var sheet = workspace.AddNewSheet(new BraneRix.LogViewer.LogViewerSheetPlugin(), true);
            SheetsTests.Show(sheet, "log-viewer.png", c =>
            {
                var lists = SheetsTestsAll(c).OfType<ListView>().ToArray();
                // The first list shows the recording's entries and the second the application's;
                // sub-item 4 holds the message.
                Assert.Equal(2, lists.Length);
                // also the workspace's own logger writes it
                Assert.Contains("Recording scored", lists[0].Items.Cast<ListViewItem>().Select(i => i.SubItems[4].Text));
                Assert.Contains("Settings saved " + dir, lists[1].Items.Cast<ListViewItem>().Select(i => i.SubItems[4].Text));
            });
        }
    }
}
