/*
 * Describes a report template kept as a file on disk: the name is the file name without its
 * extension, and setting the name renames the file inside its folder. Content is read lazily. An
 * .xml file is returned as its raw bytes. An .rtf, .dot, .doc or .docx file is loaded into a
 * server text control, saved back as RTF and encoded in UTF-8. The result stays in the field until
 * Content is assigned. Global can be set only from inside the assembly.
 */
using System;
using System.ComponentModel;
using System.IO;
using System.Security;
using System.Text;
using Lorvitor.ComponentModel;

[assembly: SecurityRules(SecurityRuleSet.Level1)]

namespace BraneRix.ReportEngine
{
    public class FileReportDescription : IReportDescription
    {
        public FileReportDescription() {}

        /// <summary>
        /// No file is touched here; Name and Content read the path only when they are used.
        /// </summary>
        public FileReportDescription(string filePath, string category)
        {
            _filePath = filePath;
            _category = category;
        }

        private const int ERROR_SHARING_VIOLATION = 32;
        private const int ERROR_LOCK_VIOLATION = 33;

        #region IReportDescription Members

        private bool _global;
        /// <summary>
        /// Starts empty rather than null, so Name returns an empty string on an instance built
        /// without a path.
        /// </summary>
        private string _filePath = string.Empty;
        private string _category = string.Empty;
        /// <summary>
        /// Null or empty means not loaded yet; the Content getter fills it on first read.
        /// </summary>
        private byte[] _content;

        public bool Global
        {
            get { return _global; }
            internal set { _global = value; }
        }

        public string Name
        {
            get { return Path.GetFileNameWithoutExtension(_filePath); }
            set
            {
                // Only an existing file is renamed, and the new path keeps the old folder and
                // extension. If a file already exists at the new path, nothing moves and the name
                // silently stays as before.
                if (File.Exists(_filePath))
                {
                    var oldFilename = this._filePath;
                    var newFilename = ChangeFilename(this._filePath, value);
                    if (!File.Exists(newFilename))
                    {
                        File.Move(oldFilename, newFilename);
                        // The path is updated only after the move, so if File.Move throws, the
                        // description still points at the old, real file.
                        _filePath = newFilename;
                    }
                }
                else
                    ChangeFilename(_filePath, value);
            }
        }

        public string FilePath
        {
            get { return _filePath; }
            set { _filePath = value; }
        }
        
        public string Category
        {
            get { return _category; }
            set { _category = value; }
        }

        public virtual byte[] Content
        {
            get
            {
                // The converted RTF is cached in _content, so later changes to the file are not
                // picked up once content has been read once.
                // a report viewer template is its file's bytes
                if ((_content == null || _content.Length == 0) && File.Exists(_filePath) && Path.GetExtension(_filePath).ToLower() == ".xml")
                    _content = File.ReadAllBytes(_filePath);
                // Re-testing _content lets an .xml file read above skip conversion. An .xml file
                // with no bytes still falls through to here, and an extension the switch does not
                // list loads nothing before Save runs.
                if ((_content == null || _content.Length == 0) && 
                    !string.IsNullOrEmpty(_filePath) &&
                        File.Exists(_filePath))
                {
                    var textControl = new TXTextControl.ServerTextControl();
                    textControl.Create();
                    // The control is disposed in the finally block, so a Load that throws still
                    // releases it.
                    try
                    {
                        var loadSettings = new TXTextControl.LoadSettings();
                        // These load settings match TXUtil.ReadRtfFile, so both paths convert
                        // field markup the same way.
                        loadSettings.ApplicationFieldFormat = TXTextControl.ApplicationFieldFormat.MSWord;
                        switch (Path.GetExtension(_filePath).ToLower())
                        {
                            case ".rtf":
                                textControl.Load(_filePath, TXTextControl.StreamType.RichTextFormat, loadSettings);
                                break;
                            case ".dot":
                                textControl.Load(_filePath, TXTextControl.StreamType.MSWord, loadSettings);
                                break;
                            case ".doc":
                                textControl.Load(_filePath, TXTextControl.StreamType.MSWord, loadSettings);
                                break;
                            case ".docx":
                                textControl.Load(_filePath, TXTextControl.StreamType.WordprocessingML, loadSettings);
                                break;
                        }
                        // Saving out always yields RTF, whatever the source format; the new API keeps
                        // it as bytes (TXUtilities.IsRichTextFormat tells them from .docx content).
                        textControl.Save(out string rtf, TXTextControl.StringStreamType.RichTextFormat);
                        // The RTF is stored as UTF-8 bytes, so callers that decode Content must
                        // use the same encoding.
                        _content = Encoding.UTF8.GetBytes(rtf);
                    }
                    finally
                    {
                        textControl.Dispose();
                        textControl = null;
                    }
                }
                // Returns null when no path is set, the file does not exist and nothing was
                // assigned.
                return _content;
            }
            set { _content = value; }
        }

        public override string ToString()
        {
            return this.Name;
        }

        /// <summary>
        /// Example: path "reports/Old.rtf" with newFilename "New" gives "reports", the separator,
        /// "New" and ".rtf", so both folder and extension are kept.
        /// </summary>
        private static string ChangeFilename(string path, string newFilename)
        {
            var folder = Path.GetDirectoryName(path);
            var extension = Path.GetExtension(path);
            return string.Format("{0}{1}{2}{3}", folder, Path.DirectorySeparatorChar, newFilename, extension);
        }
        #endregion
    }
}
