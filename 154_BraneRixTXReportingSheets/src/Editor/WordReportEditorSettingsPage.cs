// Written from its caller (RecordingPropertiesControl): the recording's interpretation notes (RTF) in the Word editor.
using System.Linq;
using System.Threading.Tasks;
using System.Windows.Forms;
using Lorvitor.CommonImages;
using Lorvitor.CommonStrings;
using BraneRix.TXReportingSheets;
using BraneRix.TXReportingSheets.Charts;
using BraneRix.UI.Forms.Settings;
using TXTextControl;

namespace BraneRix.UI.Forms.Formatting
{
    internal class WordReportEditorSettingsPage : SettingsPage
    {
        private readonly TXNotesEditorSheet _sheet;

        public WordReportEditorSettingsPage(TXNotesEditorSheet sheet)
        {
            _sheet = sheet;
            Editor = new WordReportEditorControl1(new TXCharts()) { Sheet = sheet, Dock = DockStyle.Fill, ReportEditMode = ReportEditMode.InterpretReport };
            // Each TextControl placed directly among the editor's controls sets IsDirty on any
            // change to its text.
            foreach (var text in Editor.Controls.OfType<TextControl>())
                text.Changed += (s, e) => IsDirty = true;
            Controls.Add(Editor);
        }

        public WordReportEditorControl1 Editor { get; }

        public override string Heading => Strings.InterpretationNotes;

        public override System.Drawing.Image Image => Images.Notes;

        protected override Task InitializeSettings()
        {
            var notes = _sheet.Workspace.Recording.Info.InterpretationNotes;
            // Null or empty notes leave the editor as built; otherwise the RTF replaces whatever
            // it held (replaceCurrentText is true) without chart replacement or paste handling.
            if (!string.IsNullOrEmpty(notes))
                Editor.AddRichText(notes, true, false, false);
            // IsDirty is reset after loading, so the page starts clean whatever Changed events the
            // load raised.
            IsDirty = false;
            return Task.CompletedTask;
        }

        public override Task OnApply()
        {
            // The editor's internal-format document goes through a ServerTextControl that is never
            // shown and comes out as an RTF string, the form the notes are kept in; Create has to
            // run before Load.
            using (var server = new ServerTextControl())
            {
                server.Create();
                server.Load(Editor.Document, BinaryStreamType.InternalUnicodeFormat, null);
                server.Save(out string rtf, StringStreamType.RichTextFormat);
                _sheet.Workspace.Recording.Info.InterpretationNotes = rtf;
            }
            IsDirty = false;
            return Task.CompletedTask;
        }
    }
}
