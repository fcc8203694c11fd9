namespace BraneRix.ComponentModel
{
    using System;
    using System.Collections.Generic;

    public partial class Record : IComparable<Record>
    {
        /// <summary>
        /// Lists the child records stored for the schema of the given type
        /// </summary>
        public IEnumerable<Record> Children<T>() where T : IDbSerializable
        {
            EnsureLoaded();
            // Builds a throwaway instance of T only to read its schema id, so T needs a public
            // parameterless constructor.
            var schemaId = Activator.CreateInstance<T>().GetSchema().Id;
            // No child table for this schema yields an empty sequence instead of throwing.
            if (!_children.ContainsKey(schemaId))
                yield break;
            var table = _children[schemaId];
            foreach (var row in table.GetRows())
                yield return new Record(row, table.GetSchema(), GetContext());
        }

        /// <summary>
        /// Lists the names of the record's columns
        /// </summary>
        public IEnumerable<string> ColumnNames
        {
            get
            {
                // A record without a table has no columns and yields nothing.
                if (_table != null)
                    foreach (var name in _table.ColumnNames)
                        yield return name;
            }
        }
    }
}
