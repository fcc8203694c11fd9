/*
 * Hosts a report editor control as a workspace sheet and moves the report document between a
 * temporary binary file, the editor and the report manager. Before the sheet is first shown, Load
 * and LoadReport park the document in a temp file. Initialize runs when the sheet becomes visible
 * and either pushes that document into the editor or starts background generation. After that,
 * _isInitialized tells Save, Run and Export to read the editor instead of the temp file. Templates
 * are stored through Workspace.Application.ReportManager by SaveTemplate and RenameTemplate,
 * export flattens fields before writing the chosen format, and Closing cancels generation and
 * deletes the temp file.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.IO;
using System.Linq;
using System.Text;
using System.Threading;
using System.Windows.Forms;
using Lorvitor;
using Lorvitor.ApplicationModel;
using Lorvitor.CommonImages;
using Lorvitor.CommonStrings;
using Lorvitor.ComponentModel;
using Lorvitor.ComponentModel.Extensions;
using Lorvitor.LocalSettingsProviders.Helpers;
using Lorvitor.SystemUI;
using BraneRix.ReportEngine;
using BraneRix.TXReportingSheets.Charts;
using TXTextControl;
using Image = System.Drawing.Image;
using log4net;

namespace BraneRix.TXReportingSheets
{
    public sealed class TXReportEditorSheet : SavableSheet, IReportSheet, IPrintableSheet, IUndoRedoSheet
    {
        private WordReportEditorControl1 _reportControl;
        private IReportDescription _reportDescription;
        /// <summary>
        /// False until the editor holds the document; while false, Save and Export read the temp
        /// file and Run treats its call as the first run.
        /// </summary>
        private bool _isInitialized;
        private readonly TXCharts _charts;
        /// <summary>
        /// Novel by default; GetModel returns a model only for Edited or EditNew, and Load sets
        /// Edited.
        /// </summary>
        private EditAction _editAction = EditAction.Novel;
        private int _groupCategory = 400;
        /// <summary>
        /// Path of the temp file last written by SaveTempBinFile; null until then, which
        /// File.Exists treats as missing.
        /// </summary>
        private string _tempFilePath;
        /// <summary>
        /// Run replaces this with a fresh source each time, so a Cancel from an earlier run doesn't
        /// stop the new one.
        /// </summary>
        private CancellationTokenSource _cancellationToken = new CancellationTokenSource();
        private string _reportPath;
        /// <summary>
        /// Keyboard input language captured at construction and restored each time the sheet
        /// becomes visible.
        /// </summary>
        private readonly InputLanguage _savedLanguage;
        private static readonly ILog _logger = LogManager.GetLogger(typeof(TXReportEditorSheet));

        public string Category { get; set; } = string.Empty;

        public event EventHandler RunCompleted;
        public event EventHandler RegenerateReport;

        /// <summary>
        /// While true, Initialize does nothing and setting IsVisible starts the progress display;
        /// Load sets it back to false.
        /// </summary>
        public bool Loading { get; set; }


        /// <summary>
        /// An empty name becomes Strings.NewReport, while null is passed on, unlike the other
        /// constructor; charts are created only when a workspace is given.
        /// </summary>
        public TXReportEditorSheet(IWorkspace workspace, string name): base(workspace, name == string.Empty?Strings.NewReport : name)
        {
            if (workspace != null)
            {
                SheetTabColor = Color.FromArgb(221, 218, 207);
                SheetTabColor = Color.FromArgb(241, 248, 247);
                _charts = new TXCharts();
            }
            _savedLanguage = InputLanguage.CurrentInputLanguage;
            ShowTab = true;
        }

        /// <summary>
        /// Name and Category come from reportDescription when one is given, overriding the name
        /// argument.
        /// </summary>
        public TXReportEditorSheet(IWorkspace workspace, string name, IReportDescription reportDescription): base(workspace, string.IsNullOrEmpty(name)?Strings.NewReport : name)
        {
            _charts = new TXCharts();
            if (reportDescription != null)
            {
                _reportDescription = reportDescription;
                Name = _reportDescription.Name;
                Category = reportDescription.Category;
            }

            SheetTabColor = Color.FromArgb(241, 248, 247);
            ShowTab = true;
        }

        public override Image TabImage
        {
            get
            {
                // A null control falls through to the note image.
                if (_reportControl != null && _reportControl.ReportEditMode == ReportEditMode.InterpretReport)
                {
                    return Images.EditReport;
                }
                else
                {
                    return Images.EditNote;
                }
            }
        }

        public void Cancel()
        {
            _cancellationToken?.Cancel();
        }

        /// <summary>
        /// Parks a stored report in the temp file and switches the editor to view mode; the stream
        /// is read from its current position, for up to its Length bytes.
        /// </summary>
        public void Load(MemoryStream stream)
        {
            _logger.DebugFormat("Loading report {0}", Name);
            _reportControl.ReportEditMode = ReportEditMode.ViewReport;
            var buffer = new BinaryReader(stream).ReadBytes((int) stream.Length);
            // RTF content is decoded as UTF-8 text and converted with TXUtilities.ConvertToBinary,
            // so the temp file holds converted bytes rather than RTF.
            if (buffer.IsRichTextFormat())
            {
                buffer = TXUtilities.ConvertToBinary(Encoding.UTF8.GetString(buffer, 0, buffer.Length));
            }
            SaveTempBinFile(buffer);
            _editAction = EditAction.Edited;
            // Loading must be false before Initialize, which returns early while it is set;
            // Initialize is called directly because the IsVisible setter does nothing when the
            // sheet is already visible.
            Loading = false;
            _reportControl.StopProgress();
            if (IsVisible)
            {
                Initialize();
            }
        }

        /// <summary>
        /// Before initialization the temp file bytes are copied unchanged; after it, the editor's
        /// live document is written as DOCX. Closing the BinaryWriter also closes the caller's
        /// stream, and with no temp file and no initialization nothing is written.
        /// </summary>
        public void Save(MemoryStream stream)
        {
            _logger.DebugFormat("Saving report {0}", Name);
            if (!_isInitialized)
            {
                if (File.Exists(_tempFilePath))
                {
                    var doc = File.ReadAllBytes(_tempFilePath);
                    var writer = new BinaryWriter(stream);
                    writer.Write(doc);
                    writer.Close();
                }
            }
            else
            {

                var writer = new BinaryWriter(stream);
                var doc = ReportControl.Document.AsDocx();
                writer.Write(doc);
                writer.Close();
            }
        }

        public override Control CreateUI()
        {
            _logger.DebugFormat("Create report UI");
            // The control receives the shared charts and a back-reference to this sheet, which
            // Closing clears.
            _reportControl = new WordReportEditorControl1(_charts) { Sheet = this };
            return _reportControl;
        }

        public override void Activated()
        {
            _logger.DebugFormat("Activated report {0}", Name);
            // base.Activated runs only once the UI exists, whereas Deactivated calls its base in
            // every case.
            if (_reportControl != null)
            {
                _reportControl.SheetActivated();
                base.Activated();
            }
        }

        public override void Deactivated()
        {
            _logger.DebugFormat("Deactivating report {0}", Name);
            _reportControl?.SheetDeActivated();
            base.Deactivated();
        }

        public EditAction Action
        {
            get => _editAction;
            set => _editAction = value;
        }

        /// <summary>
        /// Order: deactivate the editor, cancel running generation, let the base close, then detach
        /// the control and delete the temp file; errors in the last two steps are swallowed so
        /// closing still completes.
        /// </summary>
        public override void Closing()
        {
            _logger.DebugFormat("Closing report {0}", Name);
            Deactivated();
            Cancel();
            base.Closing();
            try
            {
                if (_reportControl != null)
                {
                    _reportControl.Sheet = null;
                }
            }
            catch {/*eat this exc*/}
            try
            {
                if (File.Exists(_tempFilePath))
                {
                    File.Delete(_tempFilePath);
                }
            }
            catch {/*eat this exc*/}
        }

        public override ISheetPlugin Plugin => new TXReportEditorSheetPlugin();

        public override bool IsLoaded => true;

        public override SheetModel GetModel()
        {
            // Every other action, Novel included, yields null, so no model is returned for it.
            if (_editAction == EditAction.Edited || _editAction == EditAction.EditNew)
            {
                return new TXReportModel(this);
            }
            return null;
        }

        /// <summary>
        /// Only template editing persists anything here; other edit modes save nothing.
        /// </summary>
        protected override void OnSave()
        {
            if (ReportControl.ReportEditMode == ReportEditMode.EditTemplate)
            {
                SaveTemplate();
            }
        }

        public override ShouldSave AskUserIfHeWantsToSaveSheet()
        {
            return Workspace.AskUserIfHeWantsToSaveSheet(this);
        }

        private void SaveTemplate()
        {
            // The first save creates the stored report and keeps the returned description; later
            // saves update that description's content, name and category in place and save it
            // again.
            if (_reportDescription == null)
            {
                _reportDescription = Workspace.Application.ReportManager.Save(Name, Category, _reportControl.Document);
            }
            else
            {
                _reportDescription.Content = _reportControl.Document;
                _reportDescription.Category = Category;
                _reportDescription.Name = Name;
                Workspace.Application.ReportManager.Save(_reportDescription);
            }
        }

        /// <summary>
        /// The sheet is renamed and marked dirty first. A description not found in
        /// ReportManager.Reports under its current name and category is only renamed locally. A
        /// stored one goes through ReportManager.Rename, and if that returns false the description
        /// keeps its old name while the sheet already has the new one.
        /// </summary>
        public void RenameTemplate(string newName, string newCategory)
        {
            MarkDirty();
            Name = newName;
            Category = newCategory;
            if (_reportDescription == null)
            {
                return;
            }
            if (!Workspace.Application.ReportManager.Reports.Any(r => r.Name == _reportDescription.Name && r.Category==_reportDescription.Category))
            {
                _reportDescription.Name = newName;
                _reportDescription.Category = newCategory;
                return;
            }
            if (!Workspace.Application.ReportManager.Rename(_reportDescription, newName, newCategory))
            {
                //something unexpected happened
                return;
            }

            _reportDescription.Name = newName;
            _reportDescription.Category = newCategory;

        }

        public override bool IsVisible
        {
            get => base.IsVisible;
            set
            {
                try
                {
                    // Progress starts on every set while loading, even when visibility doesn't
                    // change.
                    if (Loading)
                    {
                        _reportControl.StartProgress();
                    }

                    // Only a change of visibility continues, so Initialize runs on transitions to
                    // visible and not on repeated sets.
                    if (value == base.IsVisible)
                    {
                        return;
                    }

                    base.IsVisible = value;

                    // No initialization happens while the workspace is closing.
                    if (value && Workspace != null && !Workspace.IsClosing)
                    {
                        Initialize();
                    }

                    if (value)
                    {
                        InputLanguage.CurrentInputLanguage = _savedLanguage;
                    }
                }
                catch (Exception e)
                {
                    // Errors are logged here and not passed to the caller of the setter.
                    _logger.Error(e);
                }
            }
        }

        /// <summary>
        /// Loads the file at path by its extension into a ServerTextControl and writes it to the
        /// temp file in internal Unicode format; an unknown extension loads nothing, and the
        /// control is saved as it is.
        /// </summary>
        private void LoadReport(string path)
        {
            using (ServerTextControl tc = new ServerTextControl())
            {
                tc.Create();
                LoadSettings ls = new LoadSettings();
                ls.ApplicationFieldFormat = ApplicationFieldFormat.MSWordTXFormFields;
                var ext = Path.GetExtension(path);
                if (ext != null)
                {
                    switch (ext.ToLower())
                    {
                        case ".rtf":
                            tc.Load(path, StreamType.RichTextFormat, ls);
                            break;
                        case ".dot":
                            tc.Load(path, StreamType.MSWord, ls);
                            break;
                        case ".doc":
                            tc.Load(path, StreamType.MSWord, ls);
                            break;
                        case ".docx":
                            tc.Load(path, StreamType.WordprocessingML, ls);
                            break;
                        case ".txt":
                            tc.Load(path, StreamType.PlainText, ls);
                            break;
                        case ".htm":
                        case ".html":
                            tc.Load(path, StreamType.HTMLFormat, ls);
                            break;
                        case ".pdf":
                            tc.Load(path, StreamType.AdobePDF, ls);
                            break;
                        case ".tx":
                            tc.Load(path, StreamType.InternalUnicodeFormat, ls);
                            break;
                    }
                }
                Byte[] buffer;
                tc.Save(out buffer, BinaryStreamType.InternalUnicodeFormat);
                SaveTempBinFile(buffer);
            }
        }

        /// <summary>
        /// Takes the first source that applies: ReportPath, then the parked temp document, then a
        /// stored description with content, else an empty template to edit.
        /// </summary>
        private void Initialize()
        {
            if (_isInitialized || Loading)
            {
                return;
            }

            var doc = LoadTempBin();
            // ReportPath takes precedence; this path fills the editor and starts generation
            // without setting _isInitialized.
            if (!string.IsNullOrEmpty(_reportPath))
            {
                LoadReport(_reportPath);
                _reportControl.AddBinaryText(LoadTempBin(), true);
                _reportControl.GenerateReportInBackground();
                return;
            }

            // A parked document goes straight into the editor and is reported as a completed run.
            if (!doc.IsNullOrEmpty())
            {
                _isInitialized = true;
                _reportControl.AddBinaryText(doc, true);
                RunCompleted?.Invoke(this, EventArgs.Empty);
                return;
            }

            // A stored report with content is generated in the background; this branch leaves
            // _isInitialized false.
            if (_reportDescription?.Content != null &&
                (_reportDescription.Content?.Count() ?? 0) > 0 &&
                !_isInitialized)
            {
                _reportControl.GenerateReportInBackground();
            }
            else
            {
                // An empty new sheet becomes a template to edit, unless a mode was already set.
                if (ReportControl.ReportEditMode == ReportEditMode.NotSet)
                {
                    ReportControl.ReportEditMode = ReportEditMode.EditTemplate;
                }
                _isInitialized = true;
            }
        }

        /// <summary>
        /// Returns an empty array, not null, when no temp file exists; callers test the result with
        /// IsNullOrEmpty.
        /// </summary>
        public byte[] LoadTempDoc()
        {
            _logger.Debug("Loading temp doc for report " + Name);
            return File.Exists(_tempFilePath) ? File.ReadAllBytes(_tempFilePath) : new byte[0];
        }

        public void SaveTempBinFile(byte[] doc)
        {
            _logger.Debug("Saving temp binary file for " + Name);
            // Null or empty input is ignored and the previous temp path kept; otherwise each call
            // writes a new file from Path.GetTempFileName.
            if (!doc.IsNullOrEmpty())
            {
                _tempFilePath = Path.GetTempFileName();
                File.WriteAllBytes(_tempFilePath, doc);
            }
        }

        public byte[] LoadTempBin()
        {
            _logger.Debug("Loading temp binary file for report " + Name);
            var result = new byte[0];
            if (File.Exists(_tempFilePath))
            {
                result = _tempFilePath.ReadFile();
            }
            return result;
        }

        /// <summary>
        /// The setter accepts and discards the value.
        /// </summary>
        public RecordingPeriod RecordingPeriod { set { } }

        /// <summary>
        /// Returns the generated report bytes. Once initialized, the editor's document is generated
        /// on every call. A first call before initialization marks the sheet initialized and raises
        /// RunCompleted. For EditNew it generates from the temp file or, when that is empty, from
        /// the description; for any other action it returns the description's stored content
        /// without generating.
        /// </summary>
        public byte[] Run()
        {
            _logger.DebugFormat("Running report {0}", Name);
            _cancellationToken = new CancellationTokenSource();
            byte[] rtfResult;
            if (_isInitialized)
            {
                rtfResult = WordReportEditorControl.GenerateReport(_reportControl.Document, Workspace, _charts, _cancellationToken);
            }
            else
            {
                _isInitialized = true;


                if (Action == EditAction.EditNew)
                {
                    var doc = LoadTempDoc();
                    if (doc.IsNullOrEmpty())
                    {
                        rtfResult = WordReportEditorControl.GenerateReport(_reportDescription.Content, Workspace, _charts, _cancellationToken);
                    }
                    else
                    {
                        rtfResult = WordReportEditorControl.GenerateReport(doc, Workspace, _charts,  _cancellationToken);
                    }
                }
                else
                    rtfResult = _reportDescription.Content;
                RunCompleted?.Invoke(this, EventArgs.Empty);
            }

            return rtfResult;
        }

        /// <summary>
        /// Generation runs in the background, so RegenerateReport is raised as soon as it starts,
        /// not when it finishes.
        /// </summary>
        public void Regenerate()
        {
            _logger.DebugFormat("ReGenerating report {0}", Name);
            _reportControl.GenerateReportInBackground();
            RegenerateReport?.Invoke(this, EventArgs.Empty);
        }

        public IReportDescription ReportDescription
        {
            get => _reportDescription;
            // value must not be null; the sheet's name and category are taken from the
            // description.
            set
            {
                _reportDescription = value;
                Name = _reportDescription.Name;
                Category = _reportDescription.Category;
            }
        }

        /// <summary>
        /// doc must be in TX internal Unicode format; the PrintDocument given to the dialog carries
        /// the chosen printer settings into tx.Print, and cancelling the dialog prints nothing.
        /// </summary>
        public override void Print(byte[] doc)
        {
            using (ServerTextControl tx = new ServerTextControl())
            {
                tx.Create();

                var loadSettings = new LoadSettings
                    {ApplicationFieldFormat = ApplicationFieldFormat.MSWordTXFormFields};
                tx.Load(doc, BinaryStreamType.InternalUnicodeFormat, loadSettings);
                using (PrintDialog pd = new PrintDialog())
                {
                    pd.Document = new System.Drawing.Printing.PrintDocument();
                    if (pd.ShowDialog() == DialogResult.OK)
                    {
                        tx.Print(pd.Document);
                    }
                }
            }
        }

        public override void Print()
        {
            _reportControl.Print(false);
        }

        public override void PageSetup()
        {
            _reportControl.PrintSetup();
        }

        public override void ShowExportDialog()
        {
            _reportControl.ShowExportUI();
        }

        /// <summary>
        /// Generates from the description's content with the current cancellation source and stores
        /// the result back into the description before exporting it, so _reportDescription must be
        /// set.
        /// </summary>
        public override void GenerateAndExportSilent(string path)
        {
            var rtfResult = WordReportEditorControl.GenerateReport(_reportDescription.Content, Workspace, _charts,  _cancellationToken);
            _reportDescription.Content = rtfResult;
            ExportDocument(rtfResult, path);
        }

        /// <summary>
        /// Initialize is tried first but can leave the sheet uninitialized, either while loading or
        /// when it only started generation; then the temp file, and after that the description's
        /// content, supply the document.
        /// </summary>
        public override void Export(string filePath)
        {
            if (!_isInitialized)
            {
                Initialize();
            }

            var document = _isInitialized ? _reportControl.Document : LoadTempDoc();

            if (document.IsNullOrEmpty())
            {
                document = _reportDescription?.Content;
            }
            ExportDocument(document, filePath);
        }

        private void ExportAsServer(string filePath)
        {
            var document = LoadTempDoc();

            if (document.IsNullOrEmpty())
            {
                document = _reportDescription?.Content;
            }

            ExportDocument(document, filePath);
        }

        private void ExportDocument(Byte[] doc, string filePath)
        {
            // The lower-cased extension picks the output format; a missing or unsupported one
            // throws NotSupportedException after the document has been loaded.
            var ext = Path.GetExtension(filePath)?.ToLowerInvariant();
            using (ServerTextControl tx = new ServerTextControl())
            {
                tx.Create();

                var loadSettings = new LoadSettings() {ApplicationFieldFormat = ApplicationFieldFormat.MSWordTXFormFields};
                tx.Load(doc, BinaryStreamType.InternalUnicodeFormat, loadSettings);

                // Fields are flattened before saving so the exported file holds fixed content.
                FlattenFields(tx);

                switch (ext)
                {
                    case ".pdf":
                        tx.Save(filePath, StreamType.AdobePDF);
                        break;
                    case ".docx":
                        tx.Save(filePath, StreamType.WordprocessingML);
                        break;
                    case ".doc":
                        tx.Save(filePath, StreamType.MSWord);
                        break;
                    case ".rtf":
                        tx.Save(filePath, StreamType.RichTextFormat);
                        break;
                    case ".txt":
                        // .txt output is written as ANSI plain text.
                        tx.Save(filePath, StreamType.PlainAnsiText);
                        break;
                    default:
                        throw new NotSupportedException("extension not supported");
                }
            }
        }

        /// <summary>
        /// Removes every application field. The count is read once, and each pass takes a new
        /// enumerator and removes the first field, so no enumerator is used after its collection
        /// changes; with 3 fields the loop runs 3 times.
        /// </summary>
        private void FlattenFields(ServerTextControl server)
        {
            for (var i = server.ApplicationFields.Count; i > 0; i--)
            {
                var enumerator = server.ApplicationFields.GetEnumerator();
                enumerator.MoveNext();
                var textField =
                    (ApplicationField)enumerator.Current;
                server.ApplicationFields.Remove(textField, true);
            }

            FlattenControlFields(server);
        }

        /// <summary>
        /// Locks selection, check and date form fields against editing, deleting and input; other
        /// form field types are left as they are.
        /// </summary>
        private static void FlattenControlFields(ServerTextControl server)
        {
            foreach (FormField f in server.FormFields)
            {
                var field = f as SelectionFormField;
                if (field != null)
                {
                    field.Editable = false;
                    field.Deleteable = false;
                    field.Enabled = false;
                }
                else
                {
                    var field1 = f as CheckFormField;
                    if (field1 != null)
                    {
                        field1.Editable = false;
                        field1.Deleteable = false;
                        field1.Enabled = false;
                    }
                    else
                    {
                        if (f is DateFormField field2)
                        {
                            field2.Editable = false;
                            field2.Deleteable = false;
                            field2.Enabled = false;
                        }
                    }
                }
            } 
        }

        public override bool CanExport => true;
        public override bool CanPrint => true;
        /// <summary>
        /// Both read the editor control, so CreateUI must have run.
        /// </summary>
        public bool UndoAvailable => _reportControl.CanUndo;
        public bool RedoAvailable => _reportControl.CanRedo;

        public void UndoAction()
        {
            _reportControl.Undo();
        }

        public void RedoAction()
        {
            _reportControl.Redo();
        }

        public override Control Control => _reportControl;

        public WordReportEditorControl ReportControl => _reportControl;

        /// <summary>
        /// Outside template editing the sheet is always saved, since only EditTemplate mode counts
        /// as saveable.
        /// </summary>
        public override bool ShouldAlwaysSave => !IsSaveable;

        public override bool IsSaveable => ReportControl.ReportEditMode == ReportEditMode.EditTemplate;

        public override bool MainSheet => true;

        public override int GroupCategory => _groupCategory;

        /// <summary>
        /// Raising the change event lets the tab display pick up the new group.
        /// </summary>
        public override void SetGroupCategory(int category)
        {
            _groupCategory = category;
            RaiseSheetTabPropertiesChanged();
        }

        /// <summary>
        /// A path set before the sheet is shown makes Initialize load that file ahead of any other
        /// source.
        /// </summary>
        public string ReportPath
        {
            get => _reportPath;
            set => _reportPath = value;
        }
    }
}
