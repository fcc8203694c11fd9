// Stand-in for TX Text Control (TXTextControl namespace), which can't be had here: the settings, format enums and the
// field class with only the members the report engine and the Lorvitor field use.
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;

namespace TXTextControl
{
    [Flags]
    public enum ApplicationFieldFormat { None = 0, MSWord = 1, UIActive = 2, UIVisible = 4, MSWordTXFormFields = 8, REF = 16, HtmlInvisible = 32 }

    /// <summary>File formats: MSWord (.doc/.dot) is binary Word, which this stand-in cannot read.</summary>
    public enum StreamType { RichTextFormat, MSWord, WordprocessingML, InternalUnicodeFormat, PlainText, PlainAnsiText, HTMLFormat, AdobePDF }

    public enum StringStreamType { RichTextFormat }

    public enum BinaryStreamType { WordprocessingML, InternalUnicodeFormat }

    public class LoadSettings
    {
        public ApplicationFieldFormat ApplicationFieldFormat { get; set; }
    }

    public class SaveSettings
    {
    }

    /// <summary>A field of the document, e.g. MERGEFIELD with Parameters { "LorvitorField_Name" }.</summary>
    public class ApplicationField : TextField
    {
        public ApplicationField(ApplicationFieldFormat format, string typeName, string text, params string[] parameters)
        {
            TypeName = typeName;
            Text = text;
            Parameters = parameters;
        }

        public string TypeName { get; set; }
        public string[] Parameters { get; set; }
    }

    /// <summary>When a field's text is shaded in the editor.</summary>
    public enum HighlightMode { Never, Activated, Always }

    /// <summary>A marked piece of text; only what the editor's field classes set (not written to files).</summary>
    public class TextField
    {
        public string Text { get; set; }
        public HighlightMode HighlightMode { get; set; }
        public bool Deleteable { get; set; } = true;
        public bool Editable { get; set; } = true;
        public bool DoubledInputPosition { get; set; }
    }

    public class ApplicationFieldCollection : ReadOnlyCollection<ApplicationField>
    {
        private readonly ServerTextControl _owner;
        internal ApplicationFieldCollection(IList<ApplicationField> fields, ServerTextControl owner = null) : base(fields) { _owner = owner; }

        /// <summary>Inserts the field at the input position (the document's end).</summary>
        public bool Add(ApplicationField field) { _owner.Change(); _owner.Insert(field); return true; }

        /// <summary>Takes the field out of the document; with keepText its text stays in its place.</summary>
        public bool Remove(ApplicationField field, bool keepText)
        {
            _owner.Change();
            foreach (var items in _owner.Paragraphs)
            {
                int i = items.IndexOf(field);
                if (i < 0) continue;
                if (keepText) items[i] = field.Text ?? ""; else items.RemoveAt(i);
                return true;
            }
            return false;
        }
    }

    /// <summary>A form field (check box, drop-down, date); the stand-in's documents hold none.</summary>
    public class FormField : TextField { public bool Enabled { get; set; } = true; }
    public class SelectionFormField : FormField { }
    public class CheckFormField : FormField { }
    public class DateFormField : FormField { }
}
