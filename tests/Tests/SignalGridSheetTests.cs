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
    // The signal grid (047), the log viewer (074) and the start page (078) sheets (issue 18): each created through its plugin
    // by 155's Workspace over a recording written by 111's writer (SheetsTests.OpenRecording), shown under Xvfb.
    [Collection("PluginLoader")]
    public class SignalGridSheetTests
    {
        static readonly CultureInfo Inv = CultureInfo.InvariantCulture;
        static readonly DateTime Start = new DateTime(2024, 3, 1, 22, 0, 0); // SheetsTests.OpenRecording's start

        // the made recording's whole 30 s epochs (its last sample starts before 120 s): the share of each that its marker
        // (10-22 s, 40-55 s, 70-90 s) covers, in %
        static readonly double[] MarkersPerEpoch = { 40, 50, 66.666667 };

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
                sheet.CreateFormulaColumn("[" + added.Name + "] * 2 + 1", true);
                Assert.Equal(MarkersPerEpoch.Length, sheet.Model.RowCount);
            });
            markers = added;
            return sheet;
        }

        [Fact]
        public void The_signal_grid_shows_an_epoch_row_and_its_exports_hold_them()
        {
            var sheet = OpenGrid(out var markers);
            Assert.Equal(MarkersPerEpoch, Enumerable.Range(0, MarkersPerEpoch.Length).Select(i => Math.Round((double)markers.GetRawValue(i), 6)));

            var dir = Path.Combine(Path.GetTempPath(), "signal-grid-" + Guid.NewGuid().ToString("N"));
            Directory.CreateDirectory(dir);
            sheet.Export(Path.Combine(dir, "grid.csv"));
            sheet.Export(Path.Combine(dir, "grid.txt"));
            sheet.Export(Path.Combine(dir, "grid"));   // no extension: Excel
            var csv = File.ReadAllLines(Path.Combine(dir, "grid.csv"));
            var txt = File.ReadAllLines(Path.Combine(dir, "grid.txt"));
            Console.WriteLine(string.Join(Environment.NewLine, csv.Concat(txt)));
            // labels, units, then per epoch its time, the covered share (two decimals) and the formula's value
            Assert.Equal(new[] { "22:00:00,40,81,", "22:00:30,50,101,", "22:01:00,66.67,134.3," }, csv.Skip(2));
            Assert.Equal(csv.Skip(2).Select(l => l.TrimEnd(',').Replace(',', '\t')), txt.Skip(2));
            using (var document = DocumentFormat.OpenXml.Packaging.SpreadsheetDocument.Open(Path.Combine(dir, "grid.xlsx"), false))
            {
                var rows = document.WorkbookPart.WorksheetParts.Single().Worksheet.Descendants<DocumentFormat.OpenXml.Spreadsheet.Row>()
                    .Select(r => r.Elements<DocumentFormat.OpenXml.Spreadsheet.Cell>().Select(c => c.CellValue?.Text ?? c.InnerText).ToArray()).ToList();
                Assert.Equal(2 + MarkersPerEpoch.Length, rows.Count); // labels, units, one row per epoch
                for (var i = 0; i < MarkersPerEpoch.Length; i++)
                {
                    Assert.Equal(Start.AddSeconds(30 * i).ToOADate(), double.Parse(rows[2 + i][0], Inv), 6);
                    Assert.Equal(MarkersPerEpoch[i], double.Parse(rows[2 + i][1], Inv), 5);
                    Assert.Equal(MarkersPerEpoch[i] * 2 + 1, double.Parse(rows[2 + i][2], Inv), 5);
                }
            }
        }
    
        [Fact]
        public void The_formula_page_refuses_a_malformed_formula_and_an_unknown_column()
        {
            var sheet = OpenGrid(out var markers);
            using (var page = new FormualEditorWizardPage(sheet.Model))
            {
                var box = SheetsTestsAll(page).OfType<TextBox>().Single();
                bool Valid(string formula) { box.Text = formula; return page.IsValid; }
                Assert.True(Valid("[" + markers.Name + "] * 2 + 1"));
                Assert.False(Valid("([" + markers.Name + "] * 2"));
                Assert.False(Valid("[nosuchcolumn] + 1"));
            }
        }

        static System.Collections.Generic.IEnumerable<Control> SheetsTestsAll(Control c) => c.Controls.Cast<Control>().SelectMany(x => new[] { x }.Concat(SheetsTestsAll(x)));
    }
}
