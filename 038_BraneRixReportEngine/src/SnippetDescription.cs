/*
 * Holds a named, categorised text snippet and maps it to and from the reporting.snippet table,
 * with the text in the description column. It has the same fields, schema and RTF/HTML detection
 * as ReportDescription. It does not implement IReportDescription, and its copy constructor accepts
 * only another snippet.
 */
using BraneRix.ComponentModel;

namespace BraneRix.ReportEngine
{
    public class SnippetDescription : IDbSerializable
    {
        private const string TableName = "snippet";
        
        public SnippetDescription()
        {
            _name = string.Empty;
            _category = string.Empty;
            _content = string.Empty;
        }

        public SnippetDescription(string name, string category, string content)
        {
            _name = name;
            _category = category;
            _content = content;
        }

        /// <summary>
        /// Global is not copied and stays false on the new snippet.
        /// </summary>
        public SnippetDescription(SnippetDescription source)
        {
            _name = source.Name;
            _content = source.Content;
            _category = source.Category;
        }

        private string _name;
        private string _category;
        private string _content;
        private bool _global;

        public bool Global
        {
            get { return _global; }
            internal set { _global = value; }
        }

        public string Name
        {
            get { return _name; }
            set { _name = value; }
        }

        public string Category
        {
            get { return _category; }
            set { _category = value; }
        }

        public virtual string Content
        {
            get { return _content; }
            set { _content = value; }
        }

        public ReportType ReportType
        {
            // Text starting with {\rtf counts as RTF and anything else as HTML; _content must not
            // be null here.
            get { return _content.StartsWith("{\\rtf") ? ReportType.Rtf : ReportType.Html; }
        }

        DbSchema IDbSerializable.GetSchema()
        {
            var schema = new DbSchema("reporting", TableName);
            schema.AddField("name", FieldType.VarString, true);
            schema.AddField("category", FieldType.VarString);
            schema.AddField("description", FieldType.VarString);

            return schema;
        }

        void IDbSerializable.WriteTo(Record record)
        {
            // Column names must match GetSchema and ReadFrom, so renaming one means changing all
            // three.
            record["name"] = _name;
            record["category"] = _category;
            record["description"] = _content;
        }

        void IDbSerializable.ReadFrom(Record record)
        {
            // Each cast expects the column to hold a string or null.
            _name = (string) record["name"];
            _category = (string) record["category"];
            _content = (string) record["description"];
        }

        public override string ToString()
        {
            return _name;
        }
    }
}
