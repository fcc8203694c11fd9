// Stand-in for ActiveReports (DataDynamics.ActiveReports), which is not served here: the report, its sections and
// controls as far as the built report parts call them. Run() lays out the report: it raises ReportStart, then each
// section's Format event in order (a sub-report's own report runs within its section), so a part's code fills its
// controls; the values are read back from the controls. No page is rendered: Document keeps the laid-out texts, line by
// line, which its printer and the exports (Export.cs) write out.
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Linq;

namespace DataDynamics.ActiveReports
{
    public enum BorderLineStyle { None, Solid, Dash, Dot, DashDot, DashDotDot, Double, ThickSolid, ThickDash, ThickDot, ThickDashDot, ThickDashDotDot, ThickDouble, ExtraThickSolid }
    public enum TextAlignment { Left, Center, Right, Justify }
    public enum VerticalTextAlignment { Top, Middle, Bottom }
    public enum FieldTypeEnum { None, Unknown, UnboundData, Text, Normal, String }
    public enum SizeModes { Clip, Stretch, Zoom }
    public enum LineStyle { Transparent, Solid, Dash, Dot, DashDot, DashDotDot }
    public enum ShapeType { Rectangle, Ellipse, RoundRect }
    public enum PictureAlignment { TopLeft, TopRight, Center, BottomLeft, BottomRight }
    public enum RepeatStyle { None, OnPage, All, OnColumn, OnPageIncludeNoDetail }
    public enum NewPage { None, Before, After, BeforeAfter }

    public class Border
    {
        public BorderLineStyle TopStyle { get; set; }
        public BorderLineStyle BottomStyle { get; set; }
        public BorderLineStyle LeftStyle { get; set; }
        public BorderLineStyle RightStyle { get; set; }
        public Color TopColor { get; set; }
        public Color BottomColor { get; set; }
        public Color LeftColor { get; set; }
        public Color RightColor { get; set; }
        public Color Color { get; set; }
        public BorderLineStyle Style { get; set; }
        public Color ShadowColor { get; set; }
        public BorderLineStyle ShadowStyle { get; set; }
    }

    /// <summary>A control laid out in a section.</summary>
    public class ARControl : Component, ISupportInitialize
    {
        public string Name { get; set; }
        public float Left { get; set; }
        public float Top { get; set; }
        public float Width { get; set; }
        public float Height { get; set; }
        public object Tag { get; set; }
        public bool Visible { get; set; } = true;
        public string DataField { get; set; }
        public Border Border { get; } = new Border();
        public PointF Location { get => new PointF(Left, Top); set { Left = value.X; Top = value.Y; } }
        public SizeF Size { get => new SizeF(Width, Height); set { Width = value.Width; Height = value.Height; } }
        public RectangleF Bounds => new RectangleF(Left, Top, Width, Height);
        public Section Parent { get; internal set; }
        public void BeginInit() { }
        public void EndInit() { }
    }

    public class Label : ARControl
    {
        public string Text { get; set; } = string.Empty;
        public string Style { get; set; }
        public string HyperLink { get; set; }
        public bool MultiLine { get; set; }
        public bool WordWrap { get; set; }
        public TextAlignment Alignment { get; set; }
        public VerticalTextAlignment VerticalAlignment { get; set; }
        public Color ForeColor { get; set; }
        public Color BackColor { get; set; }
        public Font Font { get; set; } = new Font("Arial", 10f);
        public string ClassName { get; set; }
    }

    /// <summary>Page information ("{PageNumber} / {PageCount}"): no pages are laid out, so it shows no text.</summary>
    public class ReportInfo : Label
    {
        public string FormatString { get; set; }
    }

    public class TextBox : Label
    {
        public bool CanGrow { get; set; }
        public bool CanShrink { get; set; }
        public string OutputFormat { get; set; }
        /// <summary>
        /// Value is kept only as its string in Text, so reading it back gives a string and
        /// OutputFormat is never applied, unlike ActiveReports, which holds the object and formats
        /// it for display.
        /// </summary>
        public object Value { get => Text; set => Text = value?.ToString(); }
        public string SummaryGroup { get; set; }
        public object SummaryType { get; set; }
        public object SummaryRunning { get; set; }
        public object SummaryFunc { get; set; }
        public string DistinctField { get; set; }
    }

    public class RichTextBox : ARControl
    {
        public string Text { get; set; } = string.Empty;
        public bool CanGrow { get; set; }
        public bool CanShrink { get; set; }
        public bool AutoReplaceFields { get; set; }
        public Font Font { get; set; }
        public Color BackColor { get; set; }
        public Color ForeColor { get; set; }
        public bool MultiLine { get; set; }
        public string RTF { get; set; }
        /// <summary>
        /// The type argument is ignored and the stream's text always goes to RTF, where
        /// ActiveReports loads the content according to the type given.
        /// </summary>
        public void LoadFile(System.IO.Stream stream, RichTextType type) { RTF = new System.IO.StreamReader(stream).ReadToEnd(); }
        public void InsertField(string name) { Text += "[" + name + "]"; }
    }
    public enum RichTextType { RichText, PlainText, Html, AnsiText }

    public class Line : ARControl
    {
        public float X1 { get; set; }
        public float X2 { get; set; }
        public float Y1 { get; set; }
        public float Y2 { get; set; }
        public float LineWeight { get; set; }
        public Color LineColor { get; set; }
        public LineStyle LineStyle { get; set; }
        public bool AnchorBottom { get; set; }
    }

    public class Shape : ARControl
    {
        public ShapeType Style { get; set; }
        public float LineWeight { get; set; }
        public Color LineColor { get; set; }
        public LineStyle LineStyle { get; set; }
        public Color BackColor { get; set; }
        public float RoundingRadius { get; set; }
    }

    public class Picture : ARControl
    {
        public Image Image { get; set; }
        public object ImageData { get; set; }
        public SizeModes SizeMode { get; set; }
        public PictureAlignment PictureAlignment { get; set; }
        public float LineWeight { get; set; }
        public Color LineColor { get; set; }
        public LineStyle LineStyle { get; set; }
        public string HyperLink { get; set; }
        public Color BackColor { get; set; }
    }

    public class PageBreak : ARControl
    {
        public bool Enabled { get; set; } = true;
    }

    /// <summary>A control that lays out another report within its section.</summary>
    public class SubReport : ARControl
    {
        public ActiveReport Report { get; set; }
        public bool CanGrow { get; set; }
        public bool CanShrink { get; set; }
        public bool CloseBorder { get; set; }
        public string ReportName { get; set; }
        public string SubReportName { get; set; }
    }

    public class Field
    {
        public string Name { get; set; }
        public string Formula { get; set; }
        public object DefaultValue { get; set; }
        public FieldTypeEnum FieldType { get; set; }
        public object Value { get; set; }
        public object Tag { get; set; }
    }

    public class FieldCollection : List<Field>
    {
        public Field this[string name] => Find(f => f.Name == name);
        public void Add(string name) => Add(new Field { Name = name });
    }

    public class ControlCollection : List<ARControl>
    {
        private readonly Section _owner;
        internal ControlCollection(Section owner) { _owner = owner; }
        public ARControl this[string name] => Find(c => c.Name == name);
        public new void Add(ARControl control) { control.Parent = _owner; base.Add(control); }
        public void AddRange(ARControl[] controls) { foreach (var c in controls) Add(c); }
    }

    public class Section : Component
    {
        public Section() { Controls = new ControlCollection(this); }
        public string Name { get; set; }
        public float Height { get; set; }
        public bool Visible { get; set; } = true;
        public bool CanGrow { get; set; } = true;
        public bool CanShrink { get; set; }
        public bool KeepTogether { get; set; }
        public Color BackColor { get; set; }
        public NewPage NewPage { get; set; }
        public float ColumnSpacing { get; set; }
        public int ColumnCount { get; set; }
        public RepeatStyle RepeatStyle { get; set; }
        public ControlCollection Controls { get; }
        public event EventHandler Format;
        public event EventHandler BeforePrint;
        public event EventHandler AfterPrint;

        /// <summary>Raises Format (the part fills its controls), runs the sub-reports laid out here, then the print events.</summary>
        internal void Run(Document.Document document)
        {
            // Format is raised once for each run of the report, whereas ActiveReports raises it
            // again for every record and page that the section is laid out for.
            Format?.Invoke(this, EventArgs.Empty);
            foreach (var sub in Controls)
                if (sub is SubReport s && s.Report != null) s.Report.Run();
            BeforePrint?.Invoke(this, EventArgs.Empty);
            AfterPrint?.Invoke(this, EventArgs.Empty);
            // the section's texts in their order on it (top, then left); a sub-report's lines where it stands
            foreach (var control in Controls.Where(c => c.Visible).OrderBy(c => c.Top).ThenBy(c => c.Left))
            {
                if (control is SubReport s && s.Report != null) document.Lines.AddRange(s.Report.Document.Lines);
                var text = control is Label l ? l.Text : control is RichTextBox r ? r.Text : null;
                if (!string.IsNullOrEmpty(text)) document.Lines.Add(text);
            }
        }
    }

    public class Detail : Section { }
    public class PageHeader : Section { }
    public class PageFooter : Section { }
    public class ReportHeader : Section { }
    public class ReportFooter : Section { }
    public class GroupHeader : Section { public string DataField { get; set; } public object GroupKeepTogether { get; set; } }
    public class GroupFooter : Section { }

    public class SectionCollection : List<Section>
    {
        public Section this[string name] => Find(s => s.Name == name);
        public void Add(SectionType type, string name)
        {
            Section s;
            switch (type)
            {
                case SectionType.Detail: s = new Detail(); break;
                case SectionType.PageHeader: s = new PageHeader(); break;
                case SectionType.PageFooter: s = new PageFooter(); break;
                case SectionType.ReportHeader: s = new ReportHeader(); break;
                case SectionType.ReportFooter: s = new ReportFooter(); break;
                case SectionType.GroupHeader: s = new GroupHeader(); break;
                default: s = new GroupFooter(); break;
            }
            s.Name = name;
            Add(s);
        }
    }
    public enum SectionType { ReportHeader, ReportFooter, PageHeader, PageFooter, GroupHeader, GroupFooter, Detail }

    public class PageSettings
    {
        public float PaperWidth { get; set; } = 8.5f;
        public float PaperHeight { get; set; } = 11f;
        public PageMargins Margins { get; } = new PageMargins();
        public System.Drawing.Printing.PaperKind PaperKind { get; set; }
        public PageOrientation Orientation { get; set; }
        public string PaperName { get; set; }
        public bool DefaultPaperSize { get; set; }
        public bool DefaultPaperSource { get; set; }
        public bool MirrorMargins { get; set; }
    }
    public class PageMargins { public float Top { get; set; } = 1; public float Bottom { get; set; } = 1; public float Left { get; set; } = 1; public float Right { get; set; } = 1; }
    public enum PageOrientation { Default, Portrait, Landscape }

    public class StyleSheetCollection : List<object>
    {
        public void Add(object style, params object[] more) { base.Add(style); }
    }

    /// <summary>A report: its sections run in order by Run().</summary>
    public class ActiveReport : Component, ISupportInitialize
    {
        public ActiveReport() { Document = new Document.Document(); }
        public SectionCollection Sections { get; } = new SectionCollection();
        public FieldCollection CalculatedFields { get; } = new FieldCollection();
        public FieldCollection Fields { get; } = new FieldCollection();
        public PageSettings PageSettings { get; } = new PageSettings();
        public StyleSheetCollection StyleSheet { get; } = new StyleSheetCollection();
        public float PrintWidth { get; set; } = 6.5f;
        public bool MasterReport { get; set; }
        public Document.Document Document { get; private set; }
        public object DataSource { get; set; }
        public string DataMember { get; set; }
        public string Name { get; set; }
        public string ScriptLanguage { get; set; }
        public string Script { get; set; }
        public object UserData { get; set; }
        public event EventHandler ReportStart;
        public event EventHandler ReportEnd;
        public event EventHandler DataInitialize;
        public event FetchEventHandler FetchData;

        public void BeginInit() { }
        public void EndInit() { }

        /// <summary>Lays out the report: ReportStart, DataInitialize, one record (FetchData), each section's Format, ReportEnd.</summary>
        public void Run() => Run(false);
        public void Run(bool syncDocument)
        {
            ReportStart?.Invoke(this, EventArgs.Empty);
            DataInitialize?.Invoke(this, EventArgs.Empty);
            // FetchData is raised once and its EOF is not read, so the report gets a single
            // record, unlike ActiveReports, which keeps raising FetchData and repeating the detail
            // section until EOF is set.
            FetchData?.Invoke(this, new FetchEventArgs());
            Document.Lines.Clear();
            // No page is made here: Pages stays empty and each visible section's texts go into
            // Document.Lines, where ActiveReports renders the sections into pages in
            // Document.Pages.
            foreach (var section in Sections.ToArray())
                if (section.Visible) section.Run(Document);
            ReportEnd?.Invoke(this, EventArgs.Empty);
        }

        /// <summary>
        /// Stop does nothing in this stub; in ActiveReports it halts a report that is running.
        /// </summary>
        public void Stop() { }
        public void Restart() => Document = new Document.Document();
        protected virtual void Dispose(bool disposing, bool unused) { }
    }

    public delegate void FetchEventHandler(object sender, FetchEventArgs eArgs);
    public class FetchEventArgs : EventArgs { public bool EOF { get; set; } = true; }
}

namespace DataDynamics.ActiveReports.Document
{
    /// <summary>The laid-out document: no page is rendered; it keeps the report's texts line by line (Lines), which
    /// its printer prints and Save/Load keep.</summary>
    public class Document : System.ComponentModel.Component
    {
        public Document() { Printer = new TextPrinter(this); }
        public PagesCollection Pages { get; } = new PagesCollection();
        public System.Collections.Generic.List<string> Lines { get; } = new System.Collections.Generic.List<string>();
        public System.Collections.Generic.List<object> Bookmarks { get; } = new System.Collections.Generic.List<object>();
        public System.Drawing.Printing.PrintDocument Printer { get; }
        public string Name { get; set; }
        public bool Print() { Printer.Print(); return true; }
        /// <summary>
        /// The dialog arguments are ignored: this stub prints at once with neither a print dialog
        /// nor a progress dialog, where ActiveReports shows them when asked.
        /// </summary>
        public void Print(bool showPrintDialog, bool showPrintProgressDialog) => Print();
        public bool Print(bool showPrintDialog, bool showPrintProgressDialog, bool usePrintingThread) => Print();
        /// <summary>
        /// Writes the lines as plain text, one per line, with line breaks inside a line turned to
        /// spaces, where ActiveReports saves the document's rendered pages in its RDF format.
        /// </summary>
        public void Save(System.IO.Stream stream) { var w = new System.IO.StreamWriter(stream); foreach (var l in Lines) w.WriteLine(l.Replace("\n", " ")); w.Flush(); }
        public void Save(string fileName) { using (var f = System.IO.File.Create(fileName)) Save(f); }
        /// <summary>
        /// Reads the stream back as plain text lines, replacing Lines, where ActiveReports loads a
        /// saved RDF document with its pages.
        /// </summary>
        public void Load(System.IO.Stream stream) { Lines.Clear(); var r = new System.IO.StreamReader(stream); string l; while ((l = r.ReadLine()) != null) Lines.Add(l); }

        /// <summary>Prints the lines top to bottom, a page at a time.</summary>
        private class TextPrinter : System.Drawing.Printing.PrintDocument
        {
            private readonly Document _document;
            private int _next;
            public TextPrinter(Document document) { _document = document; }
            protected override void OnBeginPrint(System.Drawing.Printing.PrintEventArgs e) { _next = 0; base.OnBeginPrint(e); }
            protected override void OnPrintPage(System.Drawing.Printing.PrintPageEventArgs e)
            {
                using (var font = new System.Drawing.Font("Arial", 10f))
                {
                    float y = e.MarginBounds.Top;
                    for (; _next < _document.Lines.Count && y + font.GetHeight(e.Graphics) <= e.MarginBounds.Bottom; _next++, y += font.GetHeight(e.Graphics))
                        e.Graphics.DrawString(_document.Lines[_next], font, System.Drawing.Brushes.Black, e.MarginBounds.Left, y);
                }
                e.HasMorePages = _next < _document.Lines.Count;
                base.OnPrintPage(e);
            }
        }
    }
    public class Page { }
    public class PagesCollection : System.Collections.Generic.List<Page> { }
}

namespace DDCssLib
{
    /// <summary>A style rule of the report's style sheet: kept as given, applied to nothing (no rendering).</summary>
    public class StyleSheetRule
    {
        public StyleSheetRule(string text, string name, string parent = null) { Text = text; Name = name; Parent = parent; }
        public string Text { get; }
        public string Name { get; }
        public string Parent { get; }
    }
}

namespace DataDynamics.ActiveReports
{
    /// <summary>The report base of the library's later version: the same report.</summary>
    public class ActiveReport3 : ActiveReport { }
}
