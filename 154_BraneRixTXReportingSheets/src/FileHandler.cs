/*
 * Opens and saves documents for a WordReportEditorControl. FileOpen takes a file name, or asks for
 * one in a dialog, and loads the file by its extension into a separate ServerTextControl. It then
 * hands the content to the editor as an RTF string. FileSave writes the editor's content back
 * using the file name and format stored in DocumentFileName and m_DocumentStreamType, or goes
 * through the format-only save when no name is known. Both methods clear DocumentDirty after a
 * successful load or save.
 */
using System;
using System.IO;
using System.Windows.Forms;
using Lorvitor;
using Lorvitor.CommonStrings;
using Lorvitor.SystemUI;
using TXTextControl;

namespace BraneRix.TXReportingSheets
{
    public class FileHandler
    {
        /// <summary>
        /// Empty strings rather than null are stored, so later checks such as FileSave's name test
        /// see a defined value; DocumentDirty starts false.
        /// </summary>
        public FileHandler(WordReportEditorControl mainForm)
        {
            MainForm = mainForm;
            DocumentFileName = "";
            PDFCertFilePath = "";
            PDFCertPasswd = "";
            PDFUserPassword = "";
            PDFMasterPassword = "";
        }

        private const StreamType DefaultExportTypes = StreamType.CascadingStyleSheet |
                                                      StreamType.AdobePDF | StreamType.AdobePDFA;

        /// <summary>
        /// Format flags OR-ed together, passed as the set of allowed formats when FileSave has no
        /// file name to save to.
        /// </summary>
        private const StreamType DefaultSaveTypes = StreamType.PlainAnsiText | StreamType.InternalFormat |
                                                    StreamType.HTMLFormat | StreamType.RichTextFormat |
                                                    StreamType.PlainText | StreamType.InternalUnicodeFormat |
                                                    StreamType.MSWord | StreamType.XMLFormat |
                                                    StreamType.CascadingStyleSheet | StreamType.AdobePDF |
                                                    StreamType.WordprocessingML | StreamType.AdobePDFA |
                                                    StreamType.SpreadsheetML;

        public WordReportEditorControl MainForm { get; set; }
        public string DocumentFileName { get; set; }
        public bool DocumentDirty { get; set; }

        public string PDFMasterPassword { get; set; }
        public string PDFUserPassword { get; set; }
        public string PDFCertFilePath { get; set; }
        public string PDFCertPasswd { get; set; }

        /// <summary>
        /// Format of the last loaded or saved document, reused by FileSave when DocumentFileName is
        /// set. FileOpen updates it but not DocumentFileName, so the first save after an open still
        /// takes the no-name branch.
        /// </summary>
        private StreamType m_DocumentStreamType;

        /// <summary>
        /// Returns true only when a file was loaded and passed to the editor; a cancelled dialog or
        /// an exception returns false.
        /// </summary>
        public bool FileOpen(string fileName)
        {
            bool bDocChanged = false;

            // Form fields are read in the MS Word / TX form field format and PDF pages become text
            // frames; the same settings object is read back after Load for the loaded file and its
            // format.
            var loadSettings = new LoadSettings()
            {
                ApplicationFieldFormat = ApplicationFieldFormat.MSWordTXFormFields,
                PDFImportSettings = PDFImportSettings.GenerateTextFrames
            };

            try
            {
                // An empty name opens a dialog, and only a path chosen there is also stored in the
                // static WordReportEditorControl.ExternalDocumentFile; a name passed in by the
                // caller leaves it unchanged.
                if (string.IsNullOrEmpty(fileName))
                {
                    using (OpenFileDialog fd = new OpenFileDialog())
                    {
                        fd.Title = Strings.ImportTextDocument;
                        fd.Filter = Strings.WordFilesFilter;
                        // FilterIndex is one-based, so the second entry of Strings.WordFilesFilter
                        // is preselected.
                        fd.FilterIndex = 2;
                        fd.RestoreDirectory = true;

                        if (fd.ShowDialog(MainForm) == DialogResult.OK)
                        {
                            fileName = fd.FileName;
                            WordReportEditorControl.ExternalDocumentFile = fileName;
                        }
                        else
                        {
                            return false;
                        }
                    }
                }

                // The file goes into a windowless ServerTextControl rather than the editor so it
                // can be converted to RTF first; the using block disposes it afterwards.
                using (ServerTextControl tx = new ServerTextControl())
                {
                    tx.Create();

                    // The extension is lower-cased, so "Report.DOCX" matches ".docx"; .dot and
                    // .doc both load as MSWord. A name without an extension gives an empty string,
                    // which matches no case and loads nothing.
                    switch (Path.GetExtension(fileName).ToLower())
                    {
                        case ".rtf":
                            tx.Load(fileName, StreamType.RichTextFormat,
                                loadSettings);
                            break;
                        case ".dot":
                            tx.Load(fileName, StreamType.MSWord,
                                loadSettings);
                            break;
                        case ".doc":
                            tx.Load(fileName, StreamType.MSWord,
                                loadSettings);
                            break;
                        case ".docx":
                            tx.Load(fileName, StreamType.WordprocessingML, loadSettings);
                            break;
                        case ".txt":
                            tx.Load(fileName, StreamType.PlainText,
                                loadSettings);
                            break;
                        case ".htm":
                        case ".html":
                            tx.Load(fileName, StreamType.HTMLFormat,
                                loadSettings);
                            break;
                        case ".pdf":
                            tx.Load(fileName, StreamType.AdobePDF,
                                loadSettings);
                            break;
                        case ".tx":
                            tx.Load(fileName,
                                StreamType.InternalUnicodeFormat,
                                loadSettings);
                            break;
                    }

                    // Load records the file name and format in loadSettings; when a file name is
                    // present, that format is kept for saving, and the content is exported as an
                    // RTF string and added to the editor.
                    if (loadSettings.LoadedFile != "")
                    {
                        m_DocumentStreamType = loadSettings.LoadedStreamType;
                        DocumentDirty = false;
                        bDocChanged = true;
                        string result;
                        tx.Save(out result, StringStreamType.RichTextFormat);
                        MainForm.AddRichText(result, true, true);
                    }
                }
            }
            catch (Exception exc)
            {
                // Load errors are shown to the user and not rethrown, so callers only see false.
                MessageBoxEx.Show(exc.Message, Strings.ErrorLoadingDocument, MessageBoxButtons.OK, MessageBoxIcon.Error);
                bDocChanged = false;
            }
            return bDocChanged;
        }

        /// <summary>
        /// Saves through MainForm.EditorControl; on success it remembers the saved name and format
        /// for the next call and clears DocumentDirty.
        /// </summary>
        public void FileSave()
        {
            SaveSettings saveSettings = new SaveSettings();
            if ((DocumentFileName != null) && (DocumentFileName != ""))
            {
                MainForm.EditorControl.Save(DocumentFileName, m_DocumentStreamType, saveSettings);
            }
            else
            {
                // With no known file name only the allowed formats are passed, and the target file
                // and format come back in saveSettings.
                MainForm.EditorControl.Save(DefaultSaveTypes, saveSettings);
            }

            // saveSettings is passed to both Save calls, so this block sees the saved
            // file.
            if (saveSettings.SavedFile != "")
            {
                DocumentFileName = saveSettings.SavedFile;
                m_DocumentStreamType = saveSettings.SavedStreamType;
                DocumentDirty = false;
            }
        }
    }
}
