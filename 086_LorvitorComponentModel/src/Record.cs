using System.Collections.Generic;
using System;

namespace Lorvitor.ComponentModel
{
    /// <summary>
    /// Wrapper for data contained in a row in a database.
    /// </summary>
    public class Record : IComparable<Record>
    {
        /// <summary>
        /// Initializes an instance of a Record.
        /// </summary>
        public Record() : this(new DbRow(), null, null, 0) { }

        /// <summary>
        /// Initializes an instance of a Record with a schema.
        /// </summary>
        /// <param name="schema">The schema of the record.</param>
        public Record(DbSchema schema) : this(new DbRow(), schema, null, 0) { }

        /// <summary>
        /// Initializes an instance of a Record from a DbRow.
        /// </summary>
        /// <param name="row">The DbRow to create the Record object from.</param>
        public Record(IDbRow row) : this(row, null, null, 0) { }

        /// <summary>
        /// Initializes an instance of a Record from a row in a database.
        /// </summary>
        /// <param name="row">The row to use as the datasource.</param>
        /// <param name="schema">The schema of the table.</param>
        public Record(IDbRow row, DbSchema schema, IDbTableContainer data, int orderNumber)
        {
            Schema = schema;
            _row = row;
            Data = data;
            _childRows = new Dictionary<string, List<Record>>();
            OrderNumber = orderNumber;
        }

        internal DbSchema Schema { get; private set; }

        internal IDbTableContainer Data { get; private set; }

        /// <summary>
        /// Order number of a record.
        /// - used in sorting record in export.
        /// </summary>
        public int OrderNumber { get; private set; }

        /// <summary>
        /// Returns the value of a column in the Record.
        /// </summary>
        /// <param name="name">The name of the column to return.</param>
        public object this[string name]
        {
            get
            {
                // When the stored value is DBNull, a typed default is returned if a schema is set,
                // and null if it is not.
                if (_row[name] is DBNull)
                {
                    if (Schema == null) return null;
                    switch (Schema.TypeOf(name))
                    {
                        case FieldType.Bool:
                            return false;
                        case FieldType.Byte:
                            return (byte)0;
                        case FieldType.Long:
                            return 0L;
                        case FieldType.Double:
                            return 0.0;
                        case FieldType.Ticks:
                            return 0L;
                        case FieldType.Text:
                            return string.Empty;
                        case FieldType.Blob:
                            return null;
                        default:
                            return null;
                    }
                }
                else return _row[name];
            }
            // Null is ignored, so a column can never be cleared through the indexer.
            set { if (value != null) _row[name] = value; }
        }

        /// <summary>
        /// Returns the value of the column as a bool.
        /// </summary>
        /// <param name="name">The name of the column to return.</param>
        /// <returns>The value of the column if it exists in the table; otherwise false.</returns>
        public bool Boolean(string name)
        {
            var value = _row[name];
            if (value is DBNull) return false;
            else if (value is string) return (string) value == "1";
            else return Convert.ToBoolean(value);
        }

        /// <summary>
        /// Returns the value of the column as a long.
        /// </summary>
        /// <param name="name">The name of the column to return.</param>
        /// <returns>The value of the column if it exists in the table; otherwise 0.</returns>
        public long Long(string name)
        {
            var value = _row[name];
            if (value is DBNull) return 0L;
            else return Convert.ToInt64(value);
        }

        /// <summary>
        /// Returns the value of the column as a double.
        /// </summary>
        /// <param name="name">The name of the column to return.</param>
        /// <returns>The value of the column if it exists in the table; otherwise 0.0.</returns>
        public double Double(string name)
        {
            var value = _row[name];
            if (value is DBNull) return 0.0;
            return Convert.ToDouble(value);
        }

        /// <summary>
        /// Gets the names of the columns in the table.
        /// </summary>
        public virtual IEnumerable<string> FieldNames
        {
            get
            {
                // Returns nothing when there is no row, instead of failing.
                if (_row != null)
                {
                    foreach (var name in _row.ColumnNames)
                    {
                        yield return name;
                    }
                }
            }
        }

        /// <summary>
        /// Checks if the Record instance contains a column.
        /// </summary>
        /// <param name="columnName">Name of the column</param>
        /// <returns>True if the column exists in the records; otherwise false.</returns>
        public bool ContainsColumn(string columnName)
        {
            return _row.ContainsColumn(columnName);
        }

        /// <summary>
        /// Check if the column contains a value.
        /// </summary>
        /// <param name="columnName">Name of the column</param>
        /// <returns>True if the column has a value.</returns>
        public bool HasValue(string columnName)
        {
            return !(_row[columnName] is DBNull);
        }

        /// <summary>
        /// Returns true if the record contains related records.
        /// </summary>
        public bool ContainsRelatedContent => _relations != null;

        /// <summary>
        /// Check if the Record instance contains related records.
        /// </summary>
        /// <typeparam name="T">The type of the related content.</typeparam>
        /// <returns>True if related content of the given type exists.</returns>
        public bool ContainsChildRecords<T>() where T : IDbSerializable
        {
            // Builds a throwaway T only to read its schema id, so T needs a parameterless
            // constructor.
            var schema = Activator.CreateInstance<T>().GetSchema();
            return _childRows.ContainsKey(schema.Id);
        }

        /// <summary>
        /// Gets a set of related records.
        /// </summary>
        /// <typeparam name="T">The type of the related records.</typeparam>
        public IEnumerable<Record> ChildRecords<T>() where T : IDbSerializable
        {
            var schema = Activator.CreateInstance<T>().GetSchema();
            if (_childRows.ContainsKey(schema.Id))
                return _childRows[schema.Id];
            return new List<Record>();
        }

        /// <summary>
        /// Returns a list of child records as a set of objects of a given type.
        /// </summary>
        public IEnumerable<T> ChildRecordsAsObjects<T>() where T : IDbSerializable
        {
            var list = new List<T>();
            foreach (var record in ChildRecords<T>())
            {
                try
                {
                    var t = Activator.CreateInstance<T>();
                    t.ReadFrom(record);
                    list.Add(t);
                }
                catch (Exception e)
                {
                    // Wraps a missing-constructor failure with the type name. Any other failure is
                    // rethrown unchanged.
                    if (e is MissingMethodException)
                        throw (new MissingMethodException(string.Format(
                            "Type {0} that implements IDbSerializable needs to have a parameterless constructor",
                            typeof(T)), e));
                    throw;
                }
            }

            return list;
        }

        /// <summary>
        /// Adds a new related record.
        /// </summary>
        /// <param name="table">The name of the table where the row is stored.</param>
        /// <param name="record">The related data.</param>
        public void AddChildRow(string table, Record record)
        {
            // Child rows are grouped by table name. ChildRecords looks them up by schema id, so
            // the two must match.
            if (!_childRows.ContainsKey(table))
                _childRows[table] = new List<Record>();
            _childRows[table].Add(record);
        }

        /// <summary>
        /// Adds a list of related records.
        /// </summary>
        /// <param name="records">The list of related records.</param>
        public void AddChildRows(List<Record> records)
        {
            // Each record's own schema id is used as the key; a record without a schema fails
            // here.
            records.ForEach((record) => AddChildRow(record.Schema.Id, record));
        }

        /// <summary>
        /// Gets the relations associated with the record.
        /// </summary>
        public DbRelations Relations => _relations;

        /// <summary>
        /// Writes a one-to-many relation to relations object.
        /// </summary>
        /// <typeparam name="T">The type of the items.</typeparam>
        /// <param name="items">The items to associate with.</param>
        public void WriteMany<T>(IEnumerable<T> items) where T : IDbSerializable
        {
            if (_relations == null)
                _relations = new DbRelations();
            // The method is named WriteMany, but it records the items through AddManyToMany.
            _relations.AddManyToMany<T>(items);
        }

        /// <summary>
        /// Reads one-to-many association from relations object.
        /// </summary>
        /// <typeparam name="T">The type of the items.</typeparam>
        public T[] ReadMany<T>() where T : IDbSerializable
        {
            var list = new List<T>();
            // Reads child rows, not the relations object filled in by WriteMany.
            if (ContainsChildRecords<T>())
            {
                foreach (var record in ChildRecords<T>())
                {
                    var item = (T)Activator.CreateInstance(typeof(T));
                    item.ReadFrom(record);
                    list.Add(item);
                }
            }

            return list.ToArray();
        }

        /// <summary>
        /// CompareTo override, used in sorting. It compares records base don their fields, from first 
        /// to last, ignoring schema.
        /// </summary>
        public int CompareTo(Record record)
        {
            var res = 0;
            try
            {
                foreach (var name in FieldNames)
                {
                    var a = _row[name];
                    var b = record._row[name];

                    // When either value is a string, both are compared as text. A null value here
                    // throws, and the catch turns that into -1.
                    if (a is string || b is string)
                    {
                        res = a.ToString().CompareTo(b.ToString());
                    }
                    else
                    {
                        // Goes through the indexer, so DBNull values are replaced by their typed
                        // defaults before comparing.
                        res = ((IComparable)this[name]).CompareTo(record[name]);
                    }

                    if (res != 0)
                        break;
                }
            }
            catch
            {
                // Any failure, such as a missing column or types that cannot be compared, makes
                // this record sort first. This breaks symmetry, so sorts may give an unstable
                // order.
                res = -1;
            }

            return res;
        }

        private DbRelations _relations;
        private IDbRow _row;
        private Dictionary<string, List<Record>> _childRows;
    }
}
