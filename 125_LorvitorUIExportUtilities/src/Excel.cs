/*
 * Builds the style and attribute pieces for a spreadsheet written with the Open XML SDK's
 * streaming writer. CreateWorkSheetStyles must run first, on a document that already has a
 * workbook part, because the style index handed out by CreateAttributes points into the cell
 * format list it saves. WriteCell then emits single cells through an OpenXmlWriter whose
 * surrounding elements the caller has already opened.
 */
using System.Collections.Generic;
using DocumentFormat.OpenXml;
using DocumentFormat.OpenXml.Packaging;
using DocumentFormat.OpenXml.Spreadsheet;
using System.Linq;

namespace Lorvitor.UI.ExportUtilities
{
    public static class Excel
    {
        /// <summary>
        /// Puts one font, one fill and one border at index 0, adds one custom numbering format and
        /// five cell formats, and saves them into a new styles part.
        /// </summary>
        public static void CreateWorkSheetStyles(SpreadsheetDocument workbook)
        {
            WorkbookStylesPart workbookstylesPart = workbook.WorkbookPart.AddNewPart<WorkbookStylesPart>();

            Stylesheet stylesheet = new Stylesheet();

            // font
            // Normal Font
            Font font0 = new Font()
            {
                FontName = new FontName() { Val = "Calibri" },
                FontSize = new FontSize() { Val = 11 },
            };

            // Bold font
            Font fontBold = font0;
            fontBold.Bold = new Bold() { Val = false };

            Fonts fonts = new Fonts(font0);

            // Fill
            Fill fill0 = new Fill()
            {
                PatternFill = new PatternFill() { PatternType = PatternValues.None }
            };

            Fills fills = new Fills(fill0);

            // number formats
            NumberingFormat numberingFormat = new NumberingFormat
            {
                NumberFormatId = UInt32Value.FromUInt32(164),
                FormatCode = StringValue.FromString("@"),
            };

            // place a number formatting entry into a collection
            NumberingFormats numberingFormats = new NumberingFormats(numberingFormat);
            // The count attribute mirrors the number of entries, here 1.
            numberingFormats.Count = (UInt32Value)(uint)numberingFormats.ChildElements.Count;


            // border
            Border border0 = new Border()
            {
                LeftBorder = new LeftBorder(),
                RightBorder = new RightBorder(),
                TopBorder = new TopBorder(),
                BottomBorder = new BottomBorder(),
                DiagonalBorder = new DiagonalBorder()
            };

            Borders borders = new Borders(border0);

            // Alignments
            Alignment alignment1 = new Alignment() { Horizontal = HorizontalAlignmentValues.Left, Vertical = VerticalAlignmentValues.Center };
            Alignment alignment2 = new Alignment() { Horizontal = HorizontalAlignmentValues.Center, Vertical = VerticalAlignmentValues.Center };
            Alignment alignment3 = new Alignment() { Horizontal = HorizontalAlignmentValues.Right, Vertical = VerticalAlignmentValues.Center };

            // Cell Formats
            CellFormat cellformat0 = new CellFormat() { NumberFormatId = 0U, FontId = 0U, FillId = 0U, BorderId = 0U, FormatId = 0U };
            // Formats 1 to 3 share built-in number format 4, are all vertically centered, and
            // differ only in horizontal alignment: left, center and right.
            CellFormat cellformat1 = new CellFormat(alignment1) { NumberFormatId = 4U, FontId = 0, FillId = 0, BorderId = 0U, ApplyAlignment = true, ApplyNumberFormat = true };
            CellFormat cellformat2 = new CellFormat(alignment2) { NumberFormatId = 4U, FontId = 0, FillId = 0, BorderId = 0U, ApplyAlignment = true, ApplyNumberFormat = true};
            CellFormat cellformat3 = new CellFormat(alignment3) { NumberFormatId = 4U, FontId = 0, FillId = 0, BorderId = 0U, ApplyAlignment = true, ApplyNumberFormat = true};
            // Custom numbering format ids start at 164, so this format uses the "@" entry above,
            // which shows the cell's content as text.
            CellFormat cellformat4 = new CellFormat { NumberFormatId = 164U, FontId = 0, FillId = 0, BorderId = 0U, ApplyNumberFormat = true };


            CellFormats cellformats = new CellFormats(cellformat0, cellformat1, cellformat2, cellformat3, cellformat4);
            // Count is set after all five formats exist, giving 5, so any format added later must
            // come before this line.
            cellformats.Count = (UInt32Value)(uint)cellformats.ChildElements.Count;


            // The append order follows the child order the spreadsheet schema requires for a
            // stylesheet, and reordering these lines can make the file unreadable.
            stylesheet.Append(numberingFormats);
            stylesheet.Append(fonts);
            stylesheet.Append(fills);
            stylesheet.Append(borders);
            stylesheet.Append(cellformats);

            workbookstylesPart.Stylesheet = stylesheet;
            workbookstylesPart.Stylesheet.Save();
        }

        /// <summary>
        /// Returns three lists by position: the style attribute, a lone max attribute, and max
        /// together with customWidth.
        /// </summary>
        public static (List<OpenXmlAttribute> styleSheetXfIdIndex, List<OpenXmlAttribute> columnWidthIndex, List<OpenXmlAttribute> columnIndex) CreateAttributes()
        {
            //Set style index of each column 
            List<OpenXmlAttribute> columnIndex = new List<OpenXmlAttribute>();
            // The style value is an index into the cell format list, so 4 selects the fifth entry.
            columnIndex.Add( new OpenXmlAttribute("style", namespaceUri: null, value: "4") ); // this is formatId="4" that set in createworksheetstyle


            // add default column width
            var columnWidthIndex = new List<OpenXmlAttribute>()
            {
                new OpenXmlAttribute("max", namespaceUri: null, "16384")
            };

            var styleSheetXfIdIndex = new List<OpenXmlAttribute>()
            {
                new OpenXmlAttribute("max", namespaceUri: null, "16384"),
                new OpenXmlAttribute("customWidth", namespaceUri: null, value: "1")
            };

            return new(columnIndex, columnWidthIndex, styleSheetXfIdIndex);
        }

        /// <summary>
        /// Writes one c element carrying the caller's attributes. Without a dataType the cell is
        /// typed as a string and the value goes through plain ToString, so an int 1234 is written
        /// as "1234".
        /// </summary>
        public static void WriteCell<T>(List<OpenXmlAttribute> attributes, OpenXmlWriter writer, T value, EnumValue<CellValues> dataType = null)
        {
            var cell = new Cell()
            {
                DataType = dataType ?? CellValues.String,
            };

            // given attributes replace the element's own, so its type (t) is passed along with them
            writer.WriteStartElement(cell, cell.GetAttributes().Concat(attributes));
            // a typed cell's number is read in the file's own invariant form ("1.5"), whatever the culture
            writer.WriteElement(new CellValue(dataType != null && value is System.IFormattable number
                ? number.ToString(null, System.Globalization.CultureInfo.InvariantCulture) : value.ToString()));
            // Closes only the cell, which leaves the writer at the level where it began, so calls
            // can follow one another inside one row.
            writer.WriteEndElement();
        }
    }
}
