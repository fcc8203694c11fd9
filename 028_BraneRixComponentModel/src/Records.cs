namespace BraneRix.ComponentModel
{
    using System.Collections;
    using System.Collections.Generic;

    /// <summary>
    /// The records read for one schema: one <see cref="Record"/> per row of the schema's table in
    /// the container, in row order. Each record finds its own child rows in the same container.
    /// With no container, or no such table, the collection is empty.
    /// </summary>
    public class Records : IEnumerable<Record>
    {
        private readonly List<Record> _records = new List<Record>();

        public Records(DbSchema schema, IDbTableContainer container)
        {
            if (container != null && container.ContainsTable(schema.Id))
                foreach (IDbRow row in container.RowsIn(schema.Id))
                    _records.Add(new Record(row, schema, container));
        }

        public IEnumerator<Record> GetEnumerator()
        {
            return _records.GetEnumerator();
        }

        IEnumerator IEnumerable.GetEnumerator()
        {
            return GetEnumerator();
        }
    }
}
