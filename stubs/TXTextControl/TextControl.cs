// Stand-in for TX Text Control's WinForms TextControl (which can't be had here): the members the report
// editor calls. It edits ServerTextControl's plain document model (paragraphs of text and fields): typed text
// and fields go to the document's end, undo and redo are whole-document steps, it is shown as plain lines
// (fields shaded) and printed as plain text. No layout engine, formatting, tables or images.
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Drawing.Printing;
using System.Windows.Forms;

namespace TXTextControl
{
    public enum EditMode { Edit, ReadAndSelect, ReadOnly }

    public class TextControl : Control
    {
        private readonly Document _document;
        private readonly Stack<byte[]> _undo = new Stack<byte[]>(), _redo = new Stack<byte[]>();
        private EditMode _editMode = EditMode.Edit;

        public TextControl()
        {
            _document = new Document(this);
            _document.Create();
            BackColor = Color.White;
            SetStyle(ControlStyles.Selectable | ControlStyles.OptimizedDoubleBuffer | ControlStyles.ResizeRedraw, true);
        }

        public event EventHandler Changed;

        public EditMode EditMode { get => _editMode; set { _editMode = value; Invalidate(); } }
        public ApplicationFieldCollection ApplicationFields => _document.ApplicationFields;
        public List<TextField> TextFields { get; } = new List<TextField>();
        public DataVisualization.ChartCollection Charts => _document.Charts;
        public override string Text { get => _document.Text; set => _document.Text = value; }

        /// <summary>The input position: what is set as its text is inserted there (the document's end).</summary>
        public Selection Selection => new Selection(_document);

        /// <summary>A loaded document starts with no undo steps.</summary>
        public void Load(byte[] data, BinaryStreamType type, LoadSettings settings) { _document.Quietly(() => _document.Load(data, type, settings)); _undo.Clear(); _redo.Clear(); Invalidate(); }
        public void Load(string text, StringStreamType type, LoadSettings settings) { _document.Quietly(() => _document.Load(text, type, settings)); _undo.Clear(); _redo.Clear(); Invalidate(); }
        public void Save(out byte[] data, BinaryStreamType type, SaveSettings settings = null) => _document.Save(out data, type);
        public void Save(out string text, StringStreamType type, SaveSettings settings = null) => _document.Save(out text, type);
        public void Save(string path, StreamType type, SaveSettings settings = null) => _document.Save(path, type, settings);

        public bool CanUndo => _undo.Count > 0;
        public bool CanRedo => _redo.Count > 0;
        public void Undo() => Step(_undo, _redo);
        public void Redo() => Step(_redo, _undo);

        public void Print(PrintDocument document) => _document.Print(document);

        private void Step(Stack<byte[]> from, Stack<byte[]> to)
        {
            if (from.Count == 0) return;
            to.Push(Snapshot());
            var data = from.Pop();
            _document.Quietly(() => _document.Load(data, BinaryStreamType.InternalUnicodeFormat, null));
            OnChanged();
        }

        private byte[] Snapshot() { _document.Save(out byte[] data, BinaryStreamType.InternalUnicodeFormat); return data; }

        private void OnChanged() { Invalidate(); Changed?.Invoke(this, EventArgs.Empty); }

        protected override void OnKeyPress(KeyPressEventArgs e)
        {
            base.OnKeyPress(e);
            if (_editMode != EditMode.Edit) return;
            if (e.KeyChar == '\b') { var t = Text; if (t.Length > 0) Text = t.Substring(0, t.EndsWith("\r\n") ? t.Length - 2 : t.Length - 1); }
            else Selection.Text = e.KeyChar == '\r' ? "\n" : e.KeyChar.ToString();
            e.Handled = true;
        }

        protected override void OnMouseDown(MouseEventArgs e) { Focus(); base.OnMouseDown(e); }

        protected override void OnPaint(PaintEventArgs e)
        {
            base.OnPaint(e);
            float y = 4;
            var format = new StringFormat(StringFormat.GenericTypographic) { FormatFlags = StringFormatFlags.MeasureTrailingSpaces };
            foreach (var items in _document.Paragraphs)
            {
                float x = 4;
                foreach (var item in items)
                {
                    string text = item is ApplicationField f ? f.Text ?? "" : (string)item;
                    var size = e.Graphics.MeasureString(text, Font, PointF.Empty, format);
                    if (item is ApplicationField) e.Graphics.FillRectangle(Brushes.Gainsboro, x, y, size.Width, size.Height);
                    e.Graphics.DrawString(text, Font, Brushes.Black, x, y, format);
                    x += size.Width;
                }
                y += Font.Height;
            }
            // chart frames (a grey frame of their size) and images (their pictures) below the text, at 15 twips a pixel
            foreach (var frame in System.Linq.Enumerable.OrderBy(System.Linq.Enumerable.Concat<FrameBase>(_document.Charts, _document.Images), f => f.TextPosition))
            {
                var bounds = new RectangleF(4, y + 4, frame.Size.Width / 15f, frame.Size.Height / 15f);
                if (frame is Image image && image.Data != null)
                    using (var picture = System.Drawing.Image.FromStream(new System.IO.MemoryStream(image.Data))) e.Graphics.DrawImage(picture, bounds);
                else e.Graphics.DrawRectangle(Pens.LightGray, bounds.X, bounds.Y, bounds.Width, bounds.Height);
                y = bounds.Bottom;
            }
        }

        /// <summary>The control's document: every change first keeps an undo step.</summary>
        private class Document : ServerTextControl
        {
            private readonly TextControl _owner;
            private bool _restoring;
            public Document(TextControl owner) { _owner = owner; }

            internal override void Change()
            {
                if (_restoring) return;
                _owner._undo.Push(_owner.Snapshot());
                _owner._redo.Clear();
                _owner.BeginInvokeChanged();
            }

            /// <summary>Changes the document without keeping an undo step (loading, undo, redo).</summary>
            public void Quietly(Action change)
            {
                _restoring = true;
                try { change(); } finally { _restoring = false; }
            }
        }

        private void BeginInvokeChanged() { if (IsHandleCreated) BeginInvoke((Action)OnChanged); }
    }

    public class Selection
    {
        private readonly ServerTextControl _document;
        internal Selection(ServerTextControl document) { _document = document; }

        public string Text { get => ""; set { _document.Change(); _document.Insert(value ?? ""); } }
    }
}
