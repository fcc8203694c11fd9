/*
 * Converts report templates between files and the text control's internal binary format, each time
 * using a fresh ServerTextControl. Reading accepts RTF, DOT, DOC and DOCX, chosen by file
 * extension, and keeps Word form fields as application fields. Writing always saves as DOCX.
 */
using System.IO;
using TXTextControl;

namespace BraneRix.TXReportingSheets
{
    public static class ReportHelper
    {
        public static byte[] GetReportFromFile(string fileName)
        {
            using (var server = new ServerTextControl())
            {
                // Create is called before any load or save on the server control.
                server.Create();

                // Word form fields in the file are loaded as application fields, so they can later
                // be handled as report fields.
                var loadSettings = new LoadSettings {ApplicationFieldFormat = ApplicationFieldFormat.MSWordTXFormFields};

                // Extensions are compared in lower case, so ".DOCX" is accepted too. A null path
                // or one without an extension reaches the default case.
                switch (Path.GetExtension(fileName)?.ToLower())
                {
                    case ".rtf":
                        {
                            server.Load(fileName, StreamType.RichTextFormat, loadSettings);
                            break;
                        }
                    case ".dot":
                        {
                            server.Load(fileName, StreamType.MSWord, loadSettings);
                            break;
                        }
                    case ".doc":
                        {
                            server.Load(fileName, StreamType.MSWord, loadSettings);
                            break;
                        }
                    case ".docx":
                        {
                            server.Load(fileName, StreamType.WordprocessingML, loadSettings);
                            break;
                        }
                    default:
                        {
                            // Any other extension is rejected instead of guessing a format.
                            throw new FileFormatException();
                        }
                }

                byte[] output;

                server.Save(out output, BinaryStreamType.InternalUnicodeFormat);

                return output;
            }
        }

        public static void SaveReportToFile(string fileName, byte[] content)
        {
            using (var server = new ServerTextControl())
            {
                server.Create();

                // No application field conversion is applied when loading the internal content for
                // export.
                var loadSettings = new LoadSettings {ApplicationFieldFormat = ApplicationFieldFormat.None};

                server.Load(content, BinaryStreamType.InternalUnicodeFormat, loadSettings);

                // The content is always written as WordprocessingML (.docx), whatever extension
                // fileName has.
                server.Save(fileName, StreamType.WordprocessingML);
            }
        }
    }
}
