// Stand-in for ActiveReports' exports (DataDynamics.ActiveReports.Export.*), which are not served here: each writes the
// laid-out document's texts (Document.Lines, no rendered pages) as a file of its format, written here in its plainest
// form: PDF (Helvetica text pages), RTF (a paragraph a line), HTML (a paragraph a line) and XLS (an Excel 2003 XML
// spreadsheet, a row a line). The options the report sheet sets are kept and change nothing.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Net;
using System.Text;

namespace DataDynamics.ActiveReports.Export
{
    public interface IDocumentExport
    {
        void Export(Document.Document document, string filePath);
    }
}

namespace DataDynamics.ActiveReports.Export.Pdf
{
    public enum ImageQuality { Lowest, Medium, Highest }

    [Flags]
    public enum PdfPermissions { None = 0, AllowPrint = 1, AllowModifyContents = 2, AllowCopy = 4, AllowModifyAnnotations = 8, AllowFillIn = 16, AllowAccessibleReaders = 32, AllowAssembly = 64 }

    public class PdfSecurity { public PdfPermissions Permissions { get; set; } }

    public class PdfExport : IDocumentExport
    {
        private const int LinesPerPage = 60;
        public bool ConvertMetaToPng { get; set; }
        public ImageQuality ImageQuality { get; set; }
        public int ImageResolution { get; set; }
        public PdfSecurity Security { get; } = new PdfSecurity();

        /// <summary>A PDF of Letter pages, 60 lines of 10 pt Helvetica each; one empty page for an empty document.</summary>
        public void Export(Document.Document document, string filePath)
        {
            var pages = document.Lines.Select((l, i) => new { l, i }).GroupBy(x => x.i / LinesPerPage, x => x.l).Select(g => g.ToList()).ToList();
            if (pages.Count == 0) pages.Add(new List<string>());
            // objects: 1 catalog, 2 page tree, 3 font, then a page and its content stream per page
            var objects = new List<string> { "<< /Type /Catalog /Pages 2 0 R >>", null, "<< /Type /Font /Subtype /Type1 /BaseFont /Helvetica >>" };
            var kids = new List<string>();
            foreach (var page in pages)
            {
                var text = new StringBuilder("BT /F1 10 Tf 12 TL 50 742 Td\n");
                foreach (var line in page)
                    text.Append('(').Append(Escape(line)).Append(") Tj T*\n");
                text.Append("ET");
                kids.Add((objects.Count + 1) + " 0 R");
                objects.Add("<< /Type /Page /Parent 2 0 R /MediaBox [0 0 612 792] /Resources << /Font << /F1 3 0 R >> >> /Contents " + (objects.Count + 2) + " 0 R >>");
                objects.Add("<< /Length " + Encoding.GetEncoding(1252).GetByteCount(text.ToString()) + " >>\nstream\n" + text + "\nendstream");
            }
            objects[1] = "<< /Type /Pages /Kids [" + string.Join(" ", kids) + "] /Count " + pages.Count + " >>";

            var encoding = Encoding.GetEncoding(1252);
            using (var stream = File.Create(filePath))
            {
                var offsets = new List<long>();
                void Write(string s) { var b = encoding.GetBytes(s); stream.Write(b, 0, b.Length); }
                Write("%PDF-1.4\n");
                for (int i = 0; i < objects.Count; i++)
                {
                    offsets.Add(stream.Position);
                    Write((i + 1) + " 0 obj\n" + objects[i] + "\nendobj\n");
                }
                long xref = stream.Position;
                Write("xref\n0 " + (objects.Count + 1) + "\n0000000000 65535 f \n");
                foreach (var offset in offsets)
                    Write(offset.ToString("D10") + " 00000 n \n");
                Write("trailer\n<< /Size " + (objects.Count + 1) + " /Root 1 0 R >>\nstartxref\n" + xref + "\n%%EOF\n");
            }
        }

        private static string Escape(string line) =>
            line.Replace("\\", "\\\\").Replace("(", "\\(").Replace(")", "\\)").Replace("\r", " ").Replace("\n", " ");
    }
}

namespace DataDynamics.ActiveReports.Export.Rtf
{
    public class RtfExport : IDocumentExport
    {
        public void Export(Document.Document document, string filePath)
        {
            var rtf = new StringBuilder(@"{\rtf1\ansi\deff0{\fonttbl{\f0 Arial;}}\f0\fs20" + "\n");
            foreach (var line in document.Lines)
            {
                foreach (char c in line)
                    rtf.Append(c == '\\' || c == '{' || c == '}' ? "\\" + c : c == '\n' ? @"\line " : c > 127 ? @"\u" + (short)c + "?" : c.ToString());
                rtf.Append(@"\par" + "\n");
            }
            File.WriteAllText(filePath, rtf.Append('}').ToString(), Encoding.ASCII);
        }
    }
}

namespace DataDynamics.ActiveReports.Export.Html
{
    public class HtmlExport : IDocumentExport
    {
        public void Export(Document.Document document, string filePath) =>
            File.WriteAllText(filePath, "<html><head><meta charset=\"utf-8\"></head><body>\n" +
                string.Concat(document.Lines.Select(l => "<p>" + WebUtility.HtmlEncode(l) + "</p>\n")) + "</body></html>\n", Encoding.UTF8);
    }
}

namespace DataDynamics.ActiveReports.Export.Xls
{
    public class XlsExport : IDocumentExport
    {
        public bool UseCellMerging { get; set; }
        public bool DisplayGridLines { get; set; }

        public void Export(Document.Document document, string filePath) =>
            File.WriteAllText(filePath, "<?xml version=\"1.0\"?>\n<?mso-application progid=\"Excel.Sheet\"?>\n" +
                "<Workbook xmlns=\"urn:schemas-microsoft-com:office:spreadsheet\" xmlns:ss=\"urn:schemas-microsoft-com:office:spreadsheet\">\n" +
                "<Worksheet ss:Name=\"Report\"><Table>\n" +
                string.Concat(document.Lines.Select(l => "<Row><Cell><Data ss:Type=\"String\">" + WebUtility.HtmlEncode(l) + "</Data></Cell></Row>\n")) +
                "</Table></Worksheet></Workbook>\n", Encoding.UTF8);
    }
}
