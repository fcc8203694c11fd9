// Stand-in for TX Text Control's ServerTextControl, which can't be had here. It holds a document as
// paragraphs of text and fields; .docx is read and written with DocumentFormat.OpenXml (text, tabs,
// breaks, simple and complex fields), RTF as plain paragraphs with \field groups. Formatting, tables
// and images are not kept; binary Word (.doc/.dot) is not read. Its internal format (InternalUnicodeFormat) is .docx here.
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

        public void Create() { _paragraphs = new List<List<object>>(); }

        public ApplicationFieldCollection ApplicationFields =>
            new ApplicationFieldCollection(_paragraphs.SelectMany(p => p.OfType<ApplicationField>()).ToList());

        public void Load(string path, StreamType type, LoadSettings settings)
        {
            if (type == StreamType.RichTextFormat) Load(File.ReadAllText(path, Encoding.Default), StringStreamType.RichTextFormat, settings);
            else if (type == StreamType.WordprocessingML) Load(File.ReadAllBytes(path), BinaryStreamType.WordprocessingML, settings);
            else throw new NotSupportedException("The TX Text Control stand-in reads no binary Word files: " + path);
        }

        public void Load(string text, StringStreamType type, LoadSettings settings) { _paragraphs = Rtf.Read(text); }

        public void Load(byte[] data, BinaryStreamType type, LoadSettings settings)
        {
            _paragraphs = new List<List<object>>();
            using (var stream = new MemoryStream(data))
            using (var doc = WordprocessingDocument.Open(stream, false))
                foreach (var p in doc.MainDocumentPart.Document.Body.Descendants<W.Paragraph>())
                {
                    var items = new List<object>();
                    new DocxFieldReader(items).Walk(p);
                    _paragraphs.Add(items);
                }
        }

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
                    doc.AddMainDocumentPart().Document = new W.Document(body);
                }
                data = stream.ToArray();
            }
        }

        public void Save(string path, StreamType type) => Save(path, type, null);

        public void Save(string path, StreamType type, SaveSettings settings)
        {
            if (type == StreamType.RichTextFormat) { Save(out string rtf, StringStreamType.RichTextFormat); File.WriteAllText(path, rtf, Encoding.Default); }
            else if (type == StreamType.WordprocessingML) { Save(out byte[] data, BinaryStreamType.WordprocessingML); File.WriteAllBytes(path, data); }
            else throw new NotSupportedException("The TX Text Control stand-in writes no binary Word files: " + path);
        }

        public void Dispose() { }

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
            private StringBuilder _instruction, _result;   // set while inside a complex field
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
