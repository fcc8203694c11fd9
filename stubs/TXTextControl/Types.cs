// Stand-in for TX Text Control (TXTextControl namespace), which can't be had here: the settings, format
// enums and the field class with only the members 038_BraneRixReportEngine (and its test) use.
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;

namespace TXTextControl
{
    [Flags]
    public enum ApplicationFieldFormat { None = 0, MSWord = 1, UIActive = 2, UIVisible = 4, MSWordTXFormFields = 8 }

    /// <summary>File formats: MSWord (.doc/.dot) is binary Word, which this stand-in cannot read.</summary>
    public enum StreamType { RichTextFormat, MSWord, WordprocessingML }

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
    public class ApplicationField
    {
        public ApplicationField(ApplicationFieldFormat format, string typeName, string text, string[] parameters)
        {
            TypeName = typeName;
            Text = text;
            Parameters = parameters;
        }

        public string TypeName { get; }
        public string Text { get; set; }
        public string[] Parameters { get; }
    }

    public class ApplicationFieldCollection : ReadOnlyCollection<ApplicationField>
    {
        internal ApplicationFieldCollection(IList<ApplicationField> fields) : base(fields) { }
    }
}
