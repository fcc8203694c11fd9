// Stand-in for TX Text Control's ServerTextControl, which can't be had here. It holds a document as
// paragraphs of text and fields; .docx is read and written with DocumentFormat.OpenXml (text, tabs,
// breaks, simple and complex fields, chart frames and images: DataVisualization.cs), RTF as plain paragraphs with \field
// groups. Formatting and tables are not kept; binary Word (.doc/.dot) is not read. Its internal format (InternalUnicodeFormat) is .docx here.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Text;
using DocumentFormat.OpenXml;
using DocumentFormat.OpenXml.Packaging;
using W = DocumentFormat.OpenXml.Wordprocessing;

namespace TXTextControl
{
    public class ServerTextControl : IDisposable
    {
        // Each paragraph holds strings and ApplicationFields in document order.
        private List<List<object>> _paragraphs = new List<List<object>>();

        /// <summary>
        /// This only empties the document, charts and images, and every other member works without
        /// it. TX Text Control's ServerTextControl must be set up with Create before it is used.
        /// </summary>
        public void Create() { _paragraphs = new List<List<object>>(); Charts.Clear(); Images.Clear(); }

        public ApplicationFieldCollection ApplicationFields =>
            new ApplicationFieldCollection(_paragraphs.SelectMany(p => p.OfType<ApplicationField>()).ToList(), this);

        /// <summary>Form fields (kept in memory only), chart frames and images (kept in the internal format, .docx).</summary>
        public List<FormField> FormFields { get; } = new List<FormField>();
        public DataVisualization.ChartCollection Charts { get; } = new DataVisualization.ChartCollection();
        public ImageCollection Images { get; } = new ImageCollection();

        internal List<List<object>> Paragraphs => _paragraphs;

        /// <summary>Called before the document changes (the WinForms control keeps its undo steps here).</summary>
        internal virtual void Change() { }

        /// <summary>Puts text or a field at the input position, the document's end; "\n" in text begins a new paragraph.</summary>
        internal void Insert(object item)
        {
            if (_paragraphs.Count == 0) _paragraphs.Add(new List<object>());
            if (item is string text)
            {
                var lines = text.Replace("\r\n", "\n").Split('\n');
                for (int i = 0; i < lines.Length; i++)
                {
                    if (i > 0) _paragraphs.Add(new List<object>());
                    var last = _paragraphs[_paragraphs.Count - 1];
                    if (last.Count > 0 && last[last.Count - 1] is string s) last[last.Count - 1] = s + lines[i];
                    else if (lines[i].Length > 0) last.Add(lines[i]);
                }
            }
            else _paragraphs[_paragraphs.Count - 1].Add(item);
        }

        /// <summary>The document as plain text: one line a paragraph, a field as its text.</summary>
        public string Text
        {
            get => string.Join("\r\n", _paragraphs.Select(p => string.Concat(p.Select(i => i is ApplicationField f ? f.Text : (string)i))));
            set { Change(); _paragraphs = new List<List<object>>(); Insert(value ?? ""); }
        }

        /// <summary>Prints the plain text, one paragraph a line, onto the given document's pages.</summary>
        public void Print(System.Drawing.Printing.PrintDocument document)
        {
            var lines = Text.Split(new[] { "\r\n" }, StringSplitOptions.None);
            int next = 0;
            document.PrintPage += (s, e) =>
            {
                using (var font = new System.Drawing.Font("Arial", 11))
                {
                    float y = e.MarginBounds.Top;
                    // Lines are drawn in Arial 11 without wrapping, so a line wider than the
                    // margins runs past the right edge. TX Text Control lays out and wraps the
                    // formatted text instead.
                    while (next < lines.Length && y + font.Height <= e.MarginBounds.Bottom)
                    { e.Graphics.DrawString(lines[next++], font, System.Drawing.Brushes.Black, e.MarginBounds.Left, y); y += font.Height; }
                }
                e.HasMorePages = next < lines.Length;
            };
            document.Print();
        }

        public void Load(string path, StreamType type, LoadSettings settings)
        {
            if (type == StreamType.PlainText) Text = File.ReadAllText(path);
            else if (type == StreamType.InternalUnicodeFormat) Load(File.ReadAllBytes(path), BinaryStreamType.InternalUnicodeFormat, settings);
            else if (type == StreamType.AdobePDF) Text = Pdf.Read(path);
            else if (type == StreamType.HTMLFormat) throw new NotSupportedException("The TX Text Control stand-in reads no " + type + " files: " + path);
            else if (type == StreamType.RichTextFormat) Load(File.ReadAllText(path, Encoding.Default), StringStreamType.RichTextFormat, settings);
            else if (type == StreamType.WordprocessingML) Load(File.ReadAllBytes(path), BinaryStreamType.WordprocessingML, settings);
            else throw new NotSupportedException("The TX Text Control stand-in reads no binary Word files: " + path);
        }

        /// <summary>
        /// The type and settings are ignored, so every string is parsed as RTF, whereas TX Text
        /// Control also loads HTML and plain-text strings. Charts and images are left as they were.
        /// </summary>
        public void Load(string text, StringStreamType type, LoadSettings settings) { Change(); _paragraphs = Rtf.Read(text); }

        /// <summary>
        /// The type is ignored and the bytes are always opened as a .docx package. TX Text
        /// Control's own internal-format data and binary Word data therefore fail to open here.
        /// </summary>
        public void Load(byte[] data, BinaryStreamType type, LoadSettings settings)
        {
            Change();
            _paragraphs = new List<List<object>>();
            using (var stream = new MemoryStream(data))
            using (var doc = WordprocessingDocument.Open(stream, false))
            {
                Charts.Clear(); Images.Clear();
                foreach (var p in doc.MainDocumentPart.Document.Body.Descendants<W.Paragraph>())
                {
                    var frame = p.Ancestors<W.SdtBlock>().Select(b => b.SdtProperties?.GetFirstChild<W.Tag>()?.Val?.Value).FirstOrDefault(t => t != null && t.StartsWith(ChartTag));
                    var drawing = p.Descendants<W.Drawing>().FirstOrDefault();
                    if (frame != null)
                    {
                        var n = frame.Split(' ').Skip(1).Select(int.Parse).ToArray();
                        Charts.Add(new DataVisualization.ChartFrame(null) { Name = p.Ancestors<W.SdtBlock>().First().SdtProperties.GetFirstChild<W.SdtAlias>().Val, Size = new System.Drawing.Size(n[0], n[1]), TextPosition = n[2] });
                    }
                    else if (drawing != null)
                    {
                        var docPr = drawing.Descendants<DocumentFormat.OpenXml.Drawing.Wordprocessing.DocProperties>().First();
                        var extent = drawing.Descendants<DocumentFormat.OpenXml.Drawing.Wordprocessing.Extent>().First();
                        var part = doc.MainDocumentPart.GetPartById(drawing.Descendants<DocumentFormat.OpenXml.Drawing.Blip>().First().Embed);
                        using (var bytes = new MemoryStream()) { using (var s = part.GetStream()) s.CopyTo(bytes);
                            Images.Add(new Image(bytes.ToArray()) { Name = docPr.Name, Size = new System.Drawing.Size((int)(extent.Cx / 635), (int)(extent.Cy / 635)) }, int.Parse(docPr.Description ?? "0")); }
                    }
                    else
                    {
                        var items = new List<object>();
                        new DocxFieldReader(items).Walk(p);
                        _paragraphs.Add(items);
                    }
                }
            }
        }

        private const string ChartTag = "TXChartFrame";

        /// <summary>
        /// The type is ignored and the string is always RTF, unlike TX Text Control, which returns
        /// HTML or plain text for those stream types.
        /// </summary>
        public void Save(out string text, StringStreamType type) { text = Rtf.Write(_paragraphs); }

        public void Save(out byte[] data, BinaryStreamType type)
        {
            using (var stream = new MemoryStream())
            {
                using (var doc = WordprocessingDocument.Create(stream, WordprocessingDocumentType.Document))
                {
                    var body = new W.Body();
                    foreach (var items in _paragraphs)
                        body.Append(new W.Paragraph(items.Select(i => i is ApplicationField f
                            ? (OpenXmlElement)new W.SimpleField(TextRun(f.Text)) { Instruction = Instruction(f) }
                            : TextRun((string)i))));
                    var main = doc.AddMainDocumentPart();
                    // Chart frames and then images are appended after all the text. Their text
                    // positions are stored only in the tag or the description, whereas TX Text
                    // Control places each one at its position.
                    foreach (var c in Charts)
                        body.Append(new W.SdtBlock(new W.SdtProperties(new W.SdtAlias { Val = c.Name }, new W.Tag { Val = $"{ChartTag} {c.Size.Width} {c.Size.Height} {c.TextPosition}" }),
                            new W.SdtContentBlock(new W.Paragraph())));
                    int id = 0;
                    foreach (var image in Images.Where(i => i.Data != null))
                    {
                        var part = main.AddImagePart(image.Data[0] == 0x89 ? ImagePartType.Png : ImagePartType.Emf);
                        using (var bytes = new MemoryStream(image.Data)) part.FeedData(bytes);
                        body.Append(new W.Paragraph(new W.Run(Picture(++id, main.GetIdOfPart(part), image))));
                    }
                    main.Document = new W.Document(body);
                }
                data = stream.ToArray();
            }
        }

        public void Save(string path, StreamType type) => Save(path, type, null);

        /// <summary>
        /// SaveSettings is ignored. HTMLFormat gives one unstyled paragraph element per line, and
        /// binary Word formats throw, where TX Text Control writes them with their formatting.
        /// </summary>
        public void Save(string path, StreamType type, SaveSettings settings)
        {
            if (type == StreamType.PlainText || type == StreamType.PlainAnsiText) File.WriteAllText(path, Text, type == StreamType.PlainAnsiText ? Encoding.Default : Encoding.UTF8);
            else if (type == StreamType.InternalUnicodeFormat) Save(path, StreamType.WordprocessingML, settings);
            else if (type == StreamType.HTMLFormat)
                File.WriteAllText(path, "<html><body>" + string.Concat(Text.Split(new[] { "\r\n" }, StringSplitOptions.None).Select(l => "<p>" + System.Net.WebUtility.HtmlEncode(l) + "</p>")) + "</body></html>");
            else if (type == StreamType.AdobePDF) Pdf.Write(path, Text);
            else if (type == StreamType.RichTextFormat) { Save(out string rtf, StringStreamType.RichTextFormat); File.WriteAllText(path, rtf, Encoding.Default); }
            else if (type == StreamType.WordprocessingML) { Save(out byte[] data, BinaryStreamType.WordprocessingML); File.WriteAllBytes(path, data); }
            else throw new NotSupportedException("The TX Text Control stand-in writes no binary Word files: " + path);
        }

        public void Dispose() { }

        /// <summary>An inline picture of the image's part, its size (twips) in EMUs, named as the image, its text position as its description.</summary>
        private static W.Drawing Picture(int id, string part, Image image)
        {
            string name = System.Security.SecurityElement.Escape(image.Name ?? ""), size = $"cx=\"{image.Size.Width * 635L}\" cy=\"{image.Size.Height * 635L}\"";
            return new W.Drawing("<w:drawing xmlns:w=\"http://schemas.openxmlformats.org/wordprocessingml/2006/main\"><wp:inline xmlns:wp=\"http://schemas.openxmlformats.org/drawingml/2006/wordprocessingDrawing\">"
                + $"<wp:extent {size}/><wp:docPr id=\"{id}\" name=\"{name}\" descr=\"{image.TextPosition}\"/><a:graphic xmlns:a=\"http://schemas.openxmlformats.org/drawingml/2006/main\">"
                + "<a:graphicData uri=\"http://schemas.openxmlformats.org/drawingml/2006/picture\"><pic:pic xmlns:pic=\"http://schemas.openxmlformats.org/drawingml/2006/picture\">"
                + $"<pic:nvPicPr><pic:cNvPr id=\"{id}\" name=\"{name}\"/><pic:cNvPicPr/></pic:nvPicPr><pic:blipFill><a:blip r:embed=\"{part}\" xmlns:r=\"http://schemas.openxmlformats.org/officeDocument/2006/relationships\"/>"
                + $"<a:stretch><a:fillRect/></a:stretch></pic:blipFill><pic:spPr><a:xfrm><a:off x=\"0\" y=\"0\"/><a:ext {size}/></a:xfrm><a:prstGeom prst=\"rect\"/></pic:spPr>"
                + "</pic:pic></a:graphicData></a:graphic></wp:inline></w:drawing>");
        }

        private static W.Run TextRun(string text) => new W.Run(new W.Text(text ?? "") { Space = SpaceProcessingModeValues.Preserve });

        internal static string Instruction(ApplicationField f) => string.Join(" ", new[] { f.TypeName }.Concat(f.Parameters));

        /// <summary>" MERGEFIELD  "Lorvitor Field" \* MERGEFORMAT " gives MERGEFIELD with { "Lorvitor Field", "\*", "MERGEFORMAT" }.</summary>
        internal static ApplicationField ParseField(string instruction, string result)
        {
            var tokens = new List<string>();
            var parts = instruction.Trim().Split('"');
            for (int i = 0; i < parts.Length; i++)
                if (i % 2 == 1) tokens.Add(parts[i]);
                else tokens.AddRange(parts[i].Split(new[] { ' ', '\t' }, StringSplitOptions.RemoveEmptyEntries));
            return new ApplicationField(ApplicationFieldFormat.MSWord, tokens.Count > 0 ? tokens[0].ToUpperInvariant() : "", result, tokens.Skip(1).ToArray());
        }

        /// <summary>Collects a paragraph's text and its fields: w:fldSimple, and w:fldChar begin/separate/end with w:instrText.</summary>
        private class DocxFieldReader
        {
            private readonly List<object> _items;
            private StringBuilder _instruction, _result;
            public DocxFieldReader(List<object> items) { _items = items; }

            public void Walk(OpenXmlElement element)
            {
                foreach (var e in element.ChildElements)
                {
                    if (e is W.SimpleField sf) _items.Add(ParseField(sf.Instruction?.Value ?? "", sf.InnerText));
                    else if (e is W.FieldChar fc)
                    {
                        if (fc.FieldCharType?.Value == W.FieldCharValues.Begin) { _instruction = new StringBuilder(); _result = null; }
                        else if (fc.FieldCharType?.Value == W.FieldCharValues.Separate) _result = new StringBuilder();
                        else if (_instruction != null) { _items.Add(ParseField(_instruction.ToString(), _result?.ToString() ?? "")); _instruction = _result = null; }
                    }
                    else if (e is W.FieldCode code) _instruction?.Append(code.Text);
                    else if (e is W.Text t) Append(t.Text);
                    else if (e is W.TabChar) Append("\t");
                    else if (e is W.Break) Append("\n");
                    else Walk(e);
                }
            }

            private void Append(string text)
            {
                if (_instruction != null) { _result?.Append(text); return; }
                if (_items.Count > 0 && _items[_items.Count - 1] is string last) _items[_items.Count - 1] = last + text;
                else _items.Add(text);
            }
        }
    }
}
