/*
 * Wraps one database row with an optional schema and table container, and reads typed values and
 * child records from it. Field reads turn DBNull into zero, false, empty or null defaults; the
 * indexer chooses these from the schema's field types. Child records are found lazily. The first
 * ContainsChildRecords call, which ReadMany, ChildRecords and ChildRecordsAsObjects also reach,
 * runs CreateRelations. That method scans the container for rows whose parent id equals this row's
 * Id and caches them per child table. Outgoing child data goes the other way: WriteMany gathers it
 * into a DbRelations object, exposed through Relations.
 */
using System;
using System.Collections.Generic;

using log4net;



namespace BraneRix.ComponentModel
{
    /// <summary>
    /// Wrapper around a database row
    /// </summary>
    public partial class Record : IComparable<Record>
    {
        #region Fields
        /// <summary>
        /// Holds the child items queued by WriteMany. It stays null until the first call, and
        /// ContainsRelatedContent checks exactly that.
        /// </summary>
        private DbRelations _manyRelationData;
        private IDbRow _row;
        /// <summary>
        /// Caches the child rows per child table Id and is built once by CreateRelations; null
        /// means the cache has not been built yet.
        /// </summary>
        private Dictionary<String, ChildRecordTable> _manyRelationsTableCap;
        private DbSchema _schema;
        /// <summary>
        /// Supplies the child table rows. It may be null, in which case no child records are found.
        /// </summary>
        private IDbTableContainer _data;
        #endregion

        #region Constructors
        /// <summary>
        /// Without a schema, DBNull reads through the indexer give null, and without a container no
        /// child records are found. Only the three-argument constructor sets the container.
        /// </summary>
        public Record() : this(new DbRow()) { }
        public Record(DbSchema schema) : this(new DbRow(), schema, null) { }
        public Record(IDbRow row) : this(row, null, null) { }        

        public Record(IDbRow row, DbSchema schema, IDbTableContainer data)
        {
            this._schema = schema;
            this._row = row;
            this._data = data;
        }
        #endregion

        /// <summary>
        /// Schema of this record
        /// </summary>
        internal DbSchema Schema
        {
            get
            {
                return this._schema;
            }
            private set
            {
                this._schema = value;
            }
        }

        internal IDbTableContainer Data
        {
            get
            {
                return this._data;
            }
            private set
            {
                this._data = value;
            }
        }

        #region IDataRecord and IDataReader implementation

        public object this[String name]
        {
            get
            {
                // DBNull maps to a typed default taken from the schema: Byte gives a boxed byte 0,
                // Long and Ticks a boxed long 0. Without a schema the result is null.
                object val = _row[name];
                if (val is DBNull)
                {
                    if (this.Schema == null)
                        return null;
                    switch (this.Schema.TypeOf(name))
                    {
                        case FieldType.Bool:
                            return false;
                        case FieldType.Byte:
                            return (byte)0;
                        case FieldType.Long:
                            return (long)0;
                        case FieldType.Double:
                            return (double)0;
                        case FieldType.Ticks:
                            return (long)0;
                        case FieldType.Text:
                            return string.Empty;
                        case FieldType.Blob:
                            return null;
                        default:
                            return null;
                    }
                }
                else
                    return _row[name];
            }
            set 
            {
                // Assigning null is ignored and keeps the old value; assigning DBNull.Value does
                // store a database null.
                if (value != null)
                    _row[name] = value;
            }
        }

        public bool Boolean(String name) 
        { 
            object val = _row[name]; 
            if (val is DBNull)
                return false;
            // Strings must match bool.TrueString ("True") exactly, so "true" or "1" read as false.
            // Other values go through Convert.ToBoolean, where any nonzero number is true.
            if (val is string)
                return (string)val == bool.TrueString;
            else
                return Convert.ToBoolean(val);
        }
        public long Long(String name) 
        {
            object val = _row[name];
            // DBNull reads as 0 without a schema lookup; values that Convert cannot turn into a
            // long throw.
            if (val is DBNull)
                return 0;
            return Convert.ToInt64(val);
        }
        public double Double(string name)
        {
            object val = _row[name];
            if (val is DBNull)
                return 0;
            return Convert.ToDouble(val);
        }

        public virtual IEnumerable<string> FieldNames
        {
            get
            {
                return _row.ColumnNames;
            }
        }

        public bool ContainsColumn(string columnName)
        {
            return _row.ContainsColumn(columnName);
        }
        #endregion

        #region IDbSerializable implementation
        public bool ContainsRelatedContent
        {
            get
            {
                return (_manyRelationData != null);
            }
        }

        /// <summary>
        /// Builds the child-row cache once. The dictionary is assigned before the schema check, so
        /// a record without a schema gets an empty cache and later calls return at once.
        /// </summary>
        private void CreateRelations()
        {
            if (_manyRelationsTableCap != null)
                return;
            _manyRelationsTableCap = new Dictionary<string, ChildRecordTable>();
            if (this.Schema == null)
                return;
            foreach (DbSchema schema in this.Schema.Many)
            {
                if (this.Data != null && this.Data.ContainsTable(schema.Id))
                {
                    List<IDbRow> rows = new List<IDbRow>();
                    foreach (IDbRow row in Data.RowsIn(schema.Id))
                    {
                        // Each child row names its parent through an id column whose name
                        // DbSchema.ToIdFieldName derives from this record's schema.
                        object id = row[DbSchema.ToIdFieldName(this.Schema)];
                        if (id is DBNull)
                            continue;
                        long i = Convert.ToInt64(id);
                        // The scan assumes child rows are sorted by parent id: smaller ids are
                        // skipped, equal ids are collected, and the first larger id ends the scan.
                        // For Id 5 and parent ids 3, 5, 5, 7, 5, only the first two 5s are taken.
                        if (i < Convert.ToInt64(_row["Id"]))
                            continue;
                        if (i == Convert.ToInt64(_row["Id"]))
                            rows.Add(row);
                        else
                            break;
                    }
                    // Tables with no matching rows get no entry, so ContainsChildRecords reports
                    // false for them.
                    if (rows.Count > 0)
                        _manyRelationsTableCap[schema.Id] = new ChildRecordTable(schema, rows);
                }
            }
        }

        public bool ContainsChildRecords<T>() where T : IDbSerializable
        {
            // The instance of T exists only to learn its table Id from GetSchema. T needs a public
            // parameterless constructor, or Activator throws MissingMethodException.
            T p = Activator.CreateInstance<T>();
            string tableName = p.GetSchema().Id;
            CreateRelations();

            return _manyRelationsTableCap.ContainsKey(tableName);
        }

        public T[] ReadMany<T>() where T : IDbSerializable
        {
            // Each child record is read into a fresh T through ReadFrom. When there is no child
            // table the returned array is empty, never null.
            List<T> data = new List<T>();
            if (this.ContainsChildRecords<T>())
            {
                T dummyObject;
                foreach (Record r in this.ChildRecords<T>())
                {
                    dummyObject = (T)Activator.CreateInstance(typeof(T));
                    dummyObject.ReadFrom(r);
                    data.Add(dummyObject);
                }
            }
            return data.ToArray();
        }

        /// <summary>
        /// This is an iterator, so nothing runs, including creating the instance of T and calling
        /// CreateRelations, until enumeration starts.
        /// </summary>
        public IEnumerable<Record> ChildRecords<T>() where T : IDbSerializable
        {
            T p = Activator.CreateInstance<T>();
            string tableName = p.GetSchema().Id;
            if (this.ContainsChildRecords<T>())
            {
                foreach (Record record in _manyRelationsTableCap[tableName].Rows)
                    yield return record;
            }
        }

        public IEnumerable<T> ChildRecordsAsObjects<T>() where T : IDbSerializable
        {
            List<T> output = new List<T>();

            foreach (Record childRecord in this.ChildRecords<T>())
            {
                try
                {
                    T serializable = Activator.CreateInstance<T>();
                    serializable.ReadFrom(childRecord);
                    output.Add(serializable);
                }
                catch (Exception ex)
                {
                    // A MissingMethodException raised while building or reading an item is
                    // rethrown with a message naming T. Any other exception is rethrown with its
                    // stack intact.
                    if (ex is MissingMethodException)
                    {
                        string msg = String.Format("No suitable constructor for class '{0}'.", typeof(T));
                        throw new MissingMethodException(msg, ex);
                    }
                    else
                        throw;
                }


            }
            return output;
        }        

        /// <summary>
        /// Stays null until WriteMany has been called.
        /// </summary>
        public DbRelations Relations
        {
            get
            {
                return _manyRelationData;
            }
        }

        public void WriteMany<T>(IEnumerable<T> items) where T : IDbSerializable
        {
            if (_manyRelationData == null)
                _manyRelationData = new DbRelations();
            // How the items are stored for each T is decided by DbRelations.One.
            _manyRelationData.One<T>(items);
        }
        #endregion

        #region IComparable<Record> Members

        /// <summary>
        /// Compares the two records field by field in this record's FieldNames order and returns
        /// the first nonzero result. If either raw value is a string, both are compared as text,
        /// culture-sensitively. Otherwise the indexer values, with DBNull already mapped to
        /// defaults, are compared through IComparable. Any exception, such as a column missing from
        /// the other record, a null value or a type that is not IComparable, gives -1. Records with
        /// no fields compare as 0.
        /// </summary>
        public int CompareTo(Record record)
        {
            int result = 0;
            try
            {
                foreach (string key in this.FieldNames)
                {
                    object val1 = _row[key];
                    object val2 = record._row[key];
                    if (val1 is string || val2 is string)
                        result = val1.ToString().CompareTo(val2.ToString());
                    else
                        result = ((IComparable)this[key]).CompareTo(record[key]);
                    if (result != 0)
                        break;
                }
            }
            catch
            {
                result = -1;
            }
            return result;
        }
        #endregion

        #region ChildRecordTable (renamed from ChildRecords: the name is taken by the method ChildRecords<T>)
        private sealed partial class ChildRecordTable
        {
            /// <summary>
            /// Holds the schema of the child table and the rows that CreateRelations matched to
            /// this record.
            /// </summary>
            private DbSchema _schema;
            private List<IDbRow> _rows;

            public ChildRecordTable(DbSchema schema, List<IDbRow> rows)
            {
                _schema = schema;
                _rows = rows;
            }
        }
        #endregion
    }
}
