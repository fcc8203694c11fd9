namespace BraneRix.ComponentModel
{
    using System.Collections.Generic;

    public partial class Record
    {
        private sealed partial class ChildRecordTable
        {
            /// <summary>
            /// The child rows of one parent, each as a Record of the child schema (read by
            /// Record.ChildRecords&lt;T&gt;).
            /// </summary>
            public IEnumerable<Record> Rows
            {
                get
                {
                    foreach (IDbRow row in _rows)
                        yield return new Record(row, _schema, null);
                }
            }
        }
    }
}
