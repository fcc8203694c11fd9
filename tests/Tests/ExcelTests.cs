/*
 * Writes a small xlsx the way the grid export does: Excel's attribute sets, style sheet and cell
 * writer, fed through the Open XML streaming writer. It then reopens the file to check cell text,
 * data types and the number of cell formats. A second test checks that a number cell gets a
 * decimal point while the thread culture uses a decimal comma.
 */
using System.IO;
using System.Linq;
using DocumentFormat.OpenXml;
using DocumentFormat.OpenXml.Packaging;
using DocumentFormat.OpenXml.Spreadsheet;
using Lorvitor.UI.ExportUtilities;
using Xunit;

namespace Tests
{
    public class ExcelTests
    {
        [Fact]
        public void Excel_writes_an_xlsx_whose_cells_read_back()
        {
            string path = Path.Combine(Path.GetTempPath(), Path.GetRandomFileName() + ".xlsx");
            // the way the grid sheets export: styles, attributes, streamed typed cells
            using (var document = SpreadsheetDocument.Create(path, SpreadsheetDocumentType.Workbook))
            {
                // The three attribute sets serve header, data and date cells, and only the first
                // two are used here.
                var (attributes, dataAttributes, dateAttributes) = Excel.CreateAttributes();
                document.AddWorkbookPart();
                var worksheetPart = document.WorkbookPart.AddNewPart<WorksheetPart>();
                // Adds the style part whose five cell formats are counted at the end.
                Excel.CreateWorkSheetStyles(document);

                var writer = OpenXmlWriter.Create(worksheetPart);
                writer.WriteStartElement(new Worksheet());
                writer.WriteStartElement(new SheetData());
                writer.WriteStartElement(new Row());
                Excel.WriteCell(attributes, writer, "Duration");
                Excel.WriteCell(dataAttributes, writer, 42, CellValues.Number);
                // Closes Row, SheetData and Worksheet in the reverse of their opening order.
                writer.WriteEndElement();
                writer.WriteEndElement();
                writer.WriteEndElement();
                writer.Close();

                // The workbook is written only after the worksheet part exists, since the sheet
                // entry needs that part's relationship id.
                writer = OpenXmlWriter.Create(document.WorkbookPart);
                writer.WriteStartElement(new Workbook());
                writer.WriteStartElement(new Sheets());
                writer.WriteElement(new Sheet { Name = "Sheet1", SheetId = 1, Id = document.WorkbookPart.GetIdOfPart(worksheetPart) });
                writer.WriteEndElement();
                writer.WriteEndElement();
                writer.Close();
            }

            using (var document = SpreadsheetDocument.Open(path, false))
            {
                var part = (WorksheetPart)document.WorkbookPart.GetPartById(document.WorkbookPart.Workbook.Sheets.Elements<Sheet>().Single().Id);
                var cells = part.Worksheet.Descendants<Cell>().ToList();
                Assert.Equal(new[] { "Duration", "42" }, cells.Select(c => c.CellValue.Text));
                Assert.Equal(CellValues.String, cells[0].DataType.Value);
                Assert.Equal(CellValues.Number, cells[1].DataType.Value);
                Assert.Equal(5, document.WorkbookPart.WorkbookStylesPart.Stylesheet.CellFormats.Count());
            }
        }

        [Fact]
        public void Excel_writes_a_number_cell_with_a_decimal_point_under_a_decimal_comma_culture()
        {
            var culture = System.Threading.Thread.CurrentThread.CurrentCulture;
            // de-DE formats 1.5 as 1,5, so a culture-dependent conversion would fail the check
            // below.
            System.Threading.Thread.CurrentThread.CurrentCulture = new System.Globalization.CultureInfo("de-DE");
            try
            {
                var (attributes, dataAttributes, dateAttributes) = Excel.CreateAttributes();
                using (var stream = new MemoryStream())
                {
                    // The writer is disposed before the stream is read, so its output has been
                    // flushed.
                    using (var writer = OpenXmlWriter.Create(stream))
                        Excel.WriteCell(dataAttributes, writer, 1.5, CellValues.Number);
                    Assert.Contains(">1.5</", System.Text.Encoding.UTF8.GetString(stream.ToArray()));
                }
            }
            finally { System.Threading.Thread.CurrentThread.CurrentCulture = culture; }
        }
    }
}
