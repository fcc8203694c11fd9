// Written from their callers: the report template file provider the report editor's import uses, the file helper
// its sheet reads its temp document with, and its .docx conversion.
using System.IO;
using BraneRix.TXReportingSheets;
using Lorvitor.ComponentModel;

namespace Lorvitor.LocalSettingsProviders
{
    public static class ReportTemplateLocalSettingsProvider
    {
        /// <summary>A template from a document file (.rtf, .doc, .docx, .tx…): named after the file, in no category.</summary>
        public static IReportDescription LoadReportFromFile(string path)
        {
            return new ReportDescription(Path.GetFileNameWithoutExtension(path), string.Empty, ReportHelper.GetReportFromFile(path));
        }
    }
}

namespace Lorvitor.LocalSettingsProviders.Helpers
{
    public static class FileHelpers
    {
        public static byte[] ReadFile(this string path) => File.ReadAllBytes(path);
    }
}

namespace BraneRix.TXReportingSheets
{
    public static class DocumentExtensions
    {
        /// <summary>A document in the internal format as a .docx file's bytes.</summary>
        public static byte[] AsDocx(this byte[] doc)
        {
            using (var server = new TXTextControl.ServerTextControl())
            {
                server.Create();
                server.Load(doc, TXTextControl.BinaryStreamType.InternalUnicodeFormat, new TXTextControl.LoadSettings());
                server.Save(out byte[] docx, TXTextControl.BinaryStreamType.WordprocessingML);
                return docx;
            }
        }
    }
}
