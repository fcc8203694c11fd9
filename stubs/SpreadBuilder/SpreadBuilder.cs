// Stand-in for DataDynamics.SpreadBuilder: the workbook, sheet and cell members the Excel export (ExcelExportItem,
// DistinctItemWalker) calls. Save writes the workbook's cells as an Excel XML spreadsheet (SpreadsheetML 2003, which
// Excel opens), not as BIFF: FileVersion is kept but not used.
using System.Collections.Generic;
using System.Globalization;
using System.Security;
using System.Text;
using DataDynamics.SpreadBuilder.Cells;

namespace DataDynamics.SpreadBuilder
{
    public enum BiffVersion { Biff7, Biff8 }

    public class Workbook
    {
        public BiffVersion FileVersion { get; set; }
        public Sheets Sheets { get; } = new Sheets();

        /// <summary>
        /// Only each cell's value and bold flag reach the file. A bottom border set on a cell is
        /// kept in the cell but never written, unlike SpreadBuilder, which saves cell borders.
        /// </summary>
        public void Save(string fileName)
        {
            var xml = new StringBuilder("<?xml version=\"1.0\"?>\n<Workbook xmlns=\"urn:schemas-microsoft-com:office:spreadsheet\" " +
                "xmlns:ss=\"urn:schemas-microsoft-com:office:spreadsheet\">\n<Styles><Style ss:ID=\"b\"><Font ss:Bold=\"1\"/></Style></Styles>\n");
            int number = 1;
            foreach (var sheet in Sheets.Items)
            {
                xml.Append("<Worksheet ss:Name=\"Sheet" + number++ + "\"><Table>\n");
                foreach (var row in sheet.Rows)
                {
                    xml.Append("<Row>");
                    foreach (var cell in row.Value.Values)
                        xml.Append("<Cell ss:Index=\"" + (cell.Column + 1) + "\"" + (cell.FontBold ? " ss:StyleID=\"b\"" : "") + "><Data ss:Type=\"" +
                            (cell.Value is double ? "Number" : "String") + "\">" + SecurityElement.Escape(System.Convert.ToString(cell.Value, CultureInfo.InvariantCulture)) + "</Data></Cell>");
                    xml.Append("</Row>\n");
                }
                xml.Append("</Table></Worksheet>\n");
            }
            System.IO.File.WriteAllText(fileName, xml.Append("</Workbook>\n").ToString(), Encoding.UTF8);
        }
    }

    public class Sheets
    {
        internal readonly List<DDSheet> Items = new List<DDSheet>();

        public DDSheet AddNew()
        {
            var sheet = new DDSheet();
            Items.Add(sheet);
            return sheet;
        }
    }

    public class DDSheet
    {
        internal readonly SortedDictionary<int, SortedDictionary<int, DDCell>> Rows = new SortedDictionary<int, SortedDictionary<int, DDCell>>();

        public DDCell Cell(int row, int column)
        {
            if (!Rows.TryGetValue(row, out var cells))
                Rows[row] = cells = new SortedDictionary<int, DDCell>();
            if (!cells.TryGetValue(column, out var cell))
                cells[column] = cell = new DDCell(column);
            return cell;
        }
    }

    namespace Style
    {
        public enum BorderLineStyle { None, Thin, Medium, Thick }
    }

    namespace Cells
    {
        public class DDCell
        {
            internal readonly int Column;
            internal object Value;
            internal DDCell(int column) { Column = column; }

            public bool FontBold { get; set; }
            public Style.BorderLineStyle BorderBottomStyle { get; set; }
            public void SetValue(string value) { Value = value; }
            public void SetValue(double value) { Value = value; }
        }
    }
}
