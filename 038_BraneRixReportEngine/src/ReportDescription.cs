/*
 * Holds a report template as a string in memory and maps it to and from a row of the
 * reporting.report table, where the template text goes in the description column. An instance can
 * be built empty, from explicit values, or as a copy of another IReportDescription. ReportType
 * tells RTF from HTML by the content's first characters.
 */
using BraneRix.ComponentModel;

namespace BraneRix.ReportEngine
{
    public class ReportDescription : IReportDescription, IDbSerializable
    {
        private const string TableName = "report";

        /// <summary>
        /// Empty strings rather than null keep ReportType usable on a new instance, because it
        /// calls StartsWith on _content.
        /// </summary>
        public ReportDescription()
        {
            _name = string.Empty;
            _category = string.Empty;
            _content = string.Empty;
        }

        public ReportDescription(string name, string category, string content)
        {
            _name = name;
            _category = category;
            _content = content;
        }

        /// <summary>
        /// Global is not copied from the source and stays false.
        /// </summary>
        public ReportDescription(IReportDescription source)
        {
            _name = source.Name;
            _content = source.Content;
            _category = source.Category;
        }

        #region IReportDescription Members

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
            // Content that starts with the RTF header {\rtf counts as RTF; everything else,
            // including an empty string, counts as HTML. _content must not be null here.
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
            // WriteTo, ReadFrom and GetSchema use the same three column names, so renaming a
            // column means changing all three methods.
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

        #endregion
    }
}
