// Written from its callers: the Word-style report editor control that the report editor sheet hosts through
// WordReportEditorControl1. It holds TX's TextControl with a tool strip:
// save as, undo/redo, insert a Lorvitor field (the workspace's parameters), print, page setup, export.
// The static GenerateReport fills a template's Lorvitor fields from the workspace and draws its charts.
using System;
using System.IO;
using System.Linq;
using System.Text;
using System.Threading;
using System.Windows.Forms;
using BraneRix.ReportEngine;
using BraneRix.TXReportingSheets.Charts;
using Lorvitor.ApplicationModel;
using Lorvitor.CommonStrings;
using Lorvitor.ComponentModel;
using TXTextControl;

namespace BraneRix.TXReportingSheets
{
    /// <summary>How the editor shows its document: a template with its fields, or a generated report.</summary>
    public enum ReportEditMode { NotSet, EditTemplate, ViewReport, InterpretReport }

    /// <summary>The report sheet tab groups (the sheet's default group is the template's, 400).</summary>
    public enum SheetGroupCategory { Template = 400, Document = 401, RecordingInfo = 402 }

    public class WordReportEditorControl : UserControl
    {
        protected TextControl _textControl;
        private ReportEditMode _reportEditMode;
        private ToolStripDropDownButton _fieldsButton;
        private TXCharts _charts;
        private readonly PageSetupDialog _pageSetup = new PageSetupDialog { PageSettings = new System.Drawing.Printing.PageSettings() };

        public ISheet Sheet { get; set; }

        protected void Initialize(TXCharts charts)
        {
            _charts = charts;
            _textControl = new TextControl { Dock = DockStyle.Fill };
            _textControl.Changed += (s, e) => (Sheet as SavableSheet)?.MarkDirty();
            var tools = new ToolStrip { Dock = DockStyle.Top };
            tools.Items.Add(new ToolStripButton("Save as...", null, (s, e) => SaveAs()));
            tools.Items.Add(new ToolStripButton(Strings.Undo, null, (s, e) => Undo()));
            tools.Items.Add(new ToolStripButton("Redo", null, (s, e) => Redo()));
            _fieldsButton = new ToolStripDropDownButton(Strings.Parameters);
            _fieldsButton.DropDownOpening += (s, e) => ListFields();
            tools.Items.Add(_fieldsButton);
            tools.Items.Add(new ToolStripButton(Strings.Print, null, (s, e) => Print(false)));
            tools.Items.Add(new ToolStripButton("Export...", null, (s, e) => ShowExportUI()));
            Controls.Add(_textControl);
            Controls.Add(tools);
        }

        public ReportEditMode ReportEditMode
        {
            get => _reportEditMode;
            set { _reportEditMode = value; UpdateEditMode(); }
        }

        /// <summary>The document in the internal format.</summary>
        public byte[] Document
        {
            get { _textControl.Save(out byte[] doc, BinaryStreamType.InternalUnicodeFormat); return doc; }
        }

        public bool CanUndo => _textControl.CanUndo;
        public bool CanRedo => _textControl.CanRedo;
        public void Undo() => _textControl.Undo();
        public void Redo() => _textControl.Redo();

        public virtual void SheetActivated() => _textControl.Focus();
        public virtual void SheetDeActivated() { }

        /// <summary>A template is edited; a generated report is read only.</summary>
        protected virtual void UpdateEditMode()
        {
            _textControl.EditMode = _reportEditMode == ReportEditMode.ViewReport ? EditMode.ReadAndSelect : EditMode.Edit;
            _fieldsButton.Enabled = _reportEditMode != ReportEditMode.ViewReport;
        }

        public void AddBinaryText(byte[] doc, bool replaceCurrentText) => AddBinaryText(doc, replaceCurrentText, false, false);

        public void AddBinaryText(byte[] doc, bool replaceCurrentText, bool replaceImagesWithCharts, bool pasting)
        {
            if (doc.IsRichTextFormat()) AddRichText(Encoding.UTF8.GetString(doc), replaceCurrentText, replaceImagesWithCharts, pasting);
            else AddText(() => _textControl.Load(doc, BinaryStreamType.InternalUnicodeFormat, new LoadSettings { ApplicationFieldFormat = ApplicationFieldFormat.MSWordTXFormFields }), replaceCurrentText);
        }

        public virtual void AddRichText(string rtf, bool replaceCurrentText, bool replaceImagesWithCharts, bool pasting)
        {
            AddText(() => _textControl.Load(rtf, StringStreamType.RichTextFormat, new LoadSettings { ApplicationFieldFormat = ApplicationFieldFormat.MSWordTXFormFields }), replaceCurrentText);
        }

        /// <summary>Loads into the control, or appends the loaded text to what it held.</summary>
        private void AddText(Action load, bool replaceCurrentText)
        {
            if (replaceCurrentText) { load(); return; }
            var before = Document;
            load();
            var added = Document;
            _textControl.Load(before, BinaryStreamType.InternalUnicodeFormat, null);
            using (var server = new ServerTextControl())
            {
                server.Create();
                server.Load(added, BinaryStreamType.InternalUnicodeFormat, null);
                _textControl.Selection.Text = "\n" + server.Text;
            }
        }

        /// <summary>Inserts the parameter as a Lorvitor field at the input position.</summary>
        public void InsertField(IParameter parameter)
        {
            _textControl.ApplicationFields.Add(new LorvitorField(parameter, true).ToCoreField());
        }

        private void ListFields()
        {
            _fieldsButton.DropDownItems.Clear();
            var parameters = (Sheet as AppSheet)?.Workspace?.Application.Parameters;
            if (parameters == null) return;
            foreach (IParameter parameter in parameters)
                _fieldsButton.DropDownItems.Add(parameter.Label, null, (s, e) => InsertField(parameter));
        }

        /// <summary>
        /// Fills the template's Lorvitor fields with the workspace's values and replaces its charts; gives the
        /// document in the internal format. Stops between fields once cancelled.
        /// </summary>
        public static byte[] GenerateReport(byte[] doc, IWorkspace workspace, TXCharts charts, CancellationTokenSource cancellation)
        {
            using (var server = new ServerTextControl())
            {
                server.Create();
                var loadSettings = new LoadSettings { ApplicationFieldFormat = ApplicationFieldFormat.MSWordTXFormFields };
                if (doc.IsRichTextFormat()) server.Load(Encoding.UTF8.GetString(doc), StringStreamType.RichTextFormat, loadSettings);
                else server.Load(doc, BinaryStreamType.InternalUnicodeFormat, loadSettings);
                foreach (var field in server.ApplicationFields.Where(f => f.IsALorvitorField()))
                {
                    cancellation.Token.ThrowIfCancellationRequested();
                    var lorvitorField = new LorvitorField(field);
                    lorvitorField.GenerateValueAsync(workspace);
                    lorvitorField.UpdateFieldWithValue(server, workspace, false);
                }
                foreach (var frame in server.Charts.ToList())
                    charts?.FindChart(frame.Name)?.ReplaceChart(workspace, charts, frame.Name, server);
                server.Save(out byte[] result, BinaryStreamType.InternalUnicodeFormat);
                return result;
            }
        }

        /// <summary>Prints the document; with showDialog false on the default printer.</summary>
        public void Print(bool showDialog)
        {
            using (var document = new System.Drawing.Printing.PrintDocument { DefaultPageSettings = _pageSetup.PageSettings, DocumentName = Sheet?.Name })
                _textControl.Print(document);
        }

        public void PrintSetup() => _pageSetup.ShowDialog(this);

        /// <summary>Asks for a file and exports the document to it through the sheet (its format from the extension).</summary>
        public void ShowExportUI()
        {
            using (var dialog = new SaveFileDialog { Filter = "PDF (*.pdf)|*.pdf|Word (*.docx)|*.docx|RTF (*.rtf)|*.rtf|Text (*.txt)|*.txt", FileName = Sheet?.Name })
                if (dialog.ShowDialog(this) == DialogResult.OK)
                    (Sheet as AppSheet)?.Export(dialog.FileName);
        }

        protected virtual void SaveAs() { }
    }
}
