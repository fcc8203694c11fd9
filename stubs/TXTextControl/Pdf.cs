// Part of the TX Text Control stand-in (which can't be had here): PDF export and import of the plain text
// document through the served PdfPig package: one line a paragraph in Helvetica 11 on A4 pages; reading
// takes each page's text as one paragraph.
using System.IO;
using System.Linq;
using UglyToad.PdfPig;
using UglyToad.PdfPig.Content;
using UglyToad.PdfPig.Core;
using UglyToad.PdfPig.Fonts.Standard14Fonts;
using UglyToad.PdfPig.Writer;

namespace TXTextControl
{
    internal static class Pdf
    {
        public static void Write(string path, string text)
        {
            var builder = new PdfDocumentBuilder();
            var font = builder.AddStandard14Font(Standard14Font.Helvetica);
            PdfPageBuilder page = null;
            double y = 0;
            foreach (var line in text.Split(new[] { "\r\n" }, System.StringSplitOptions.None))
            {
                if (page == null || y < 50) { page = builder.AddPage(PageSize.A4); y = 790; }
                page.AddText(new string(line.Select(c => c < 32 || c > 126 ? ' ' : c).ToArray()), 11, new PdfPoint(50, y), font);
                y -= 14;
            }
            if (page == null) builder.AddPage(PageSize.A4);
            File.WriteAllBytes(path, builder.Build());
        }

        public static string Read(string path)
        {
            using (var document = PdfDocument.Open(path))
                return string.Join("\r\n", document.GetPages().Select(p => string.Join(" ", p.GetWords().Select(w => w.Text))));
        }
    }
}
