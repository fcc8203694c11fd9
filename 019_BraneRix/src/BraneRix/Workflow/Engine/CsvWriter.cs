using System.IO;
using System.Data;

namespace BraneRix.Workflow.Engine
{
    /// <summary>
    /// exports dataset to comma-separated file
    /// </summary>
    public class CsvWriter
    {
        /// <summary>
        /// write table to datastring
        /// </summary>
        /// <param name="table">source table</param>
        /// <param name="header">include header</param>
        /// <param name="quoteall">quote all columns</param>
        public static string WriteToString(DataTable table, bool header, bool quoteall)
        {
            StringWriter wr = new StringWriter();
            WriteToStream(wr, table, header, quoteall);            
            return wr.ToString();
        }

        /// <summary>
        /// write table to stream
        /// </summary>
        /// <param name="stream">target stream</param>
        /// <param name="table">source table</param>
        /// <param name="header">include header</param>
        /// <param name="quoteall">quote all columns</param>
        public static void WriteToStream(TextWriter stream, DataTable table, bool header, bool quoteall)
        {
            if (header)
            {
                for (int i = 0; i < table.Columns.Count; i++)
                {
                    // Header cells use the column caption, not the column name.
                    WriteItem(stream, table.Columns[i].Caption, quoteall);
                    if (i < table.Columns.Count - 1)
                        stream.Write(',');
                    else
                        stream.Write('\n');
                }
            }

            foreach (DataRow row in table.Rows)
            {
                for (int i = 0; i < table.Columns.Count; i++)
                {
                    WriteItem(stream, row[i], quoteall);
                    if (i < table.Columns.Count - 1)
                        stream.Write(',');
                    else
                        stream.Write('\n');
                }
            }
        }
        /// <summary>
        /// write item
        /// </summary>
        private static void WriteItem(TextWriter stream, object item, bool quoteall)
        {
            // A null value writes an empty cell. DBNull is not null, so it goes through ToString,
            // which gives an empty string.
            if (item == null)
            {
                return;
            }
            string s = item.ToString();
            // A field is quoted when it contains a quote, comma, CR or LF, or when quoteall is
            // set. Embedded quotes are doubled, so a"b becomes "a""b".
            if (quoteall || s.IndexOfAny("\",\n\r".ToCharArray()) > -1)
            {
                stream.Write("\"" + s.Replace("\"", "\"\"") + "\"");
            }
            else
            {
                stream.Write(s);
            }
        }
    }
}
