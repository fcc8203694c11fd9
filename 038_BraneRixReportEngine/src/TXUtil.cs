/*
 * Converts between RTF strings and word-processor files on disk through a server text control.
 * WriteRtfFile saves RTF to the path with .docx appended. ReadRtfFile loads an .rtf, .doc or .docx
 * file and returns it as RTF, assuming .docx when the path has no extension. DeleteRtfFile removes
 * the path with .docx appended. So the same bare path given to all three refers to one file.
 */
namespace BraneRix.ReportEngine
{
    public static class TXUtil
    {
        public static void WriteRtfFile(string path, string rtf)
        {
            var textControl = new TXTextControl.ServerTextControl();
            textControl.Create();

            var loadSettings = new TXTextControl.LoadSettings();
            loadSettings.ApplicationFieldFormat = TXTextControl.ApplicationFieldFormat.MSWord;
            textControl.Load(rtf, TXTextControl.StringStreamType.RichTextFormat, loadSettings);

            var saveSettings = new TXTextControl.SaveSettings();
            // .docx is always appended: "notes" becomes "notes.docx", and "notes.docx" becomes
            // "notes.docx.docx".
            textControl.Save(path + ".docx", TXTextControl.StreamType.WordprocessingML, saveSettings);
            textControl.Dispose();
            textControl = null;
        }

        public static string ReadRtfFile (string path)
        {
            var textControl = new TXTextControl.ServerTextControl();
            textControl.Create();

            try
            {
                var loadSettings = new TXTextControl.LoadSettings();
                loadSettings.ApplicationFieldFormat = TXTextControl.ApplicationFieldFormat.MSWord;

                var ext = System.IO.Path.GetExtension(path).ToLower();
                // A path with no extension is taken to be a .docx written by WriteRtfFile and gets
                // the extension added.
                if (ext == string.Empty)
                {
                    ext = ".docx";
                    path = path + ext;
                }

                // Any other extension loads nothing before Save runs.
                switch (ext)
                {
                    case ".rtf":
                        textControl.Load(path, TXTextControl.StreamType.RichTextFormat, loadSettings);
                        break;

                    case ".doc":
                        textControl.Load(path, TXTextControl.StreamType.MSWord, loadSettings);
                        break;

                    case ".docx":
                        textControl.Load(path, TXTextControl.StreamType.WordprocessingML, loadSettings);
                        break;
                }

                var rtf = string.Empty;
                textControl.Save(out rtf, TXTextControl.StringStreamType.RichTextFormat);
                return rtf;
            }
            finally
            {
                // Disposing in finally releases the control even when Load or Save throws.
                textControl.Dispose();
                textControl = null;
            }
        }

        public static void DeleteRtfFile(string path)
        {
            try
            {
                // File.Delete raises no error for a missing file, and the empty catch swallows
                // other failures such as a locked file.
                System.IO.File.Delete(path + ".docx");
            }
            catch { ;}
        }
    }
}
