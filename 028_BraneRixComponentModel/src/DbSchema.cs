/*
 * Describes one SQLite table and generates its SQL text. The group and name are lowercased into a
 * qualified table name, and typed fields are kept in a dictionary keyed by name. A parent schema
 * adds a foreign-key column, and HasMany children each get a connection table. Fields, parent and
 * children must be set before any SQL is built, because CreateTableSql, CreateIndexSql,
 * FieldListingSql, CreateSqlInsertStatementFor and CreateSqlMatchCondition all read those settings
 * each time they are called. ParentIs and HasMany build the related schemas by creating an
 * instance of the type and calling its GetSchema.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Globalization;
using BraneRix.ComponentModel;
using System.Text;

namespace BraneRix.ComponentModel
{
    public class DbSchema
    {
        /// <summary>
        /// Both parts are lowercased here, so a null group or name throws at once; field names are
        /// kept as given and looked up case-sensitively.
        /// </summary>
        public DbSchema(string group, string name)
        {
            this.group = group.ToLower();
            this.name = name.ToLower();
            fields = new Dictionary<string, DbField>();
            manyTables = new List<DbSchema>();
        }

        /// <summary>
        /// Name of the auto-increment key column, and also the suffix ToIdFieldName appends to
        /// build foreign-key names, e.g. schema "person" gives "personid".
        /// </summary>
        public const string ID = "id";

        /// <summary>
        /// Write-only: setting true drops the "id" primary-key column from the column listing and
        /// the create statement; connection tables use this.
        /// </summary>
        public bool IsConnectionTable
        {
            set { hasIDColumn = !value; }
        }

        private readonly string group;
        private string name;
        private DbSchema parent;
        private bool hasIDColumn = true;
        private readonly List<DbSchema> manyTables;
        private readonly Dictionary<string, DbField> fields;
        private bool isTemporary = false;

        /// <summary>
        /// Uses the raw group, so Id stays "data.event" after MakeTemporary while TableName becomes
        /// "temp.data.event".
        /// </summary>
        public string Id
        {
            get { return String.Format("{0}.{1}",group,name); }
        }

        public string TableName
        {
            get { return String.Format("{0}.{1}", Group, name); }
        }

        /// <summary>
        /// Adds the "temp." prefix only once MakeTemporary has run.
        /// </summary>
        public string Group
        {
            get { return isTemporary ? String.Format("temp.{0}", group) : group; }
        }

        public string Name
        {
            get { return name; }
            set { name = value.ToLower(); }
        }

        public bool HasIdColumn
        {
            get { return hasIDColumn; }
        }

        public IEnumerable<DbSchema> Many
        {
            get { return manyTables; }
        }

        /// <summary>
        /// The dictionary indexer throws KeyNotFoundException for a field that was never added.
        /// </summary>
        public FieldType TypeOf(string fieldName)
        {
            return fields[fieldName].Type;
        }

        /// <summary>
        /// Creates a T through its parameterless constructor only to get its schema; the parent's
        /// key then becomes an extra column of this table.
        /// </summary>
        public void ParentIs<T>() where T: IDbSerializable
        {
            parent = Activator.CreateInstance<T>().GetSchema();
        }

        /// <summary>
        /// Gives "&lt;parent name&gt;id" when a parent is set, otherwise an empty string, which
        /// every SQL builder treats as "no parent column".
        /// </summary>
        public string ParentIdColumnName
        {
            get
            { 
                if (parent != null)
                    return ToIdFieldName(parent);
                
                return string.Empty;
            }
        }

        public void AddField(string name, FieldType type)
        {
            AddField(name, type, false, false);
        }

        public void AddField(string name, FieldType type, bool isIdentifier)
        {
            // Indexer assignment, so adding an existing name replaces its type and flags instead
            // of throwing.
            fields[name] = new DbField(type, isIdentifier, false);
        }

        public void AddField(string name, FieldType type, bool isIdentifier, bool isIndexed)
        {
            fields[name] = new DbField(type, isIdentifier, isIndexed);
        }

        public void HasMany<T>() where T : IDbSerializable
        {
            IDbSerializable instance = Activator.CreateInstance<T>();
            manyTables.Add(instance.GetSchema());
        }

        /// <summary>
        /// Names come back in the dictionary's enumeration order; an empty array when no field has
        /// the type.
        /// </summary>
        public string[] ListFieldsByType(FieldType type)
        {
            var result = new List<string>();

            foreach (var name in fields.Keys)
            {
                if (fields[name].Type == type)
                    result.Add(name);
            }

            return result.ToArray();
        }

        /// <summary>
        /// Maps field types to SQLite storage classes: Bool, Long and Ticks share INTEGER, and Byte
        /// and Blob share BLOB; an unlisted type yields an empty string, leaving the column without
        /// a declared type.
        /// </summary>
        private static string SqliteTypeFromFieldType(FieldType type)
        {
            string tableType = string.Empty;

            switch (type)
            {
                case FieldType.Bool:
                    tableType = "INTEGER";
                    break;

                case FieldType.Byte:
                    tableType = "BLOB";
                    break;

                case FieldType.Long:
                    tableType = "INTEGER";
                    break;

                case FieldType.Double:
                    tableType = "REAL";
                    break;

                case FieldType.Ticks:
                    tableType = "INTEGER";
                    break;

                case FieldType.Text:
                    tableType = "TEXT";
                    break;

                case FieldType.Blob:
                    tableType = "BLOB";
                    break;
            }

            return tableType;
        }

        /// <summary>
        /// Columns are listed as "id" (if present), then the fields, then the parent key, e.g.
        /// fields name, age and parent "person" give "id, name, age, personid". With no fields the
        /// result is empty even if id or parent would apply.
        /// </summary>
        public string FieldListingSql()
        {
            if (fields.Count > 0)
            {
                StringBuilder sql = null;
                if (hasIDColumn)
                    sql = new StringBuilder(ID);

                foreach (var name in fields.Keys)
                {
                    if (sql == null)
                        sql = new StringBuilder(name);
                    else
                        sql.AppendFormat(", {0}", name);
                }

                string parentIdName = ParentIdColumnName;
                if (!string.IsNullOrEmpty(parentIdName))
                    sql.AppendFormat(", {0}", parentIdName);

                return sql.ToString();
            }

            return string.Empty;
        }

        /// <summary>
        /// Emits this table's create statement, then the parent's full script (recursively, so
        /// grandparents follow), then one connection table per HasMany child. For "main.track" with
        /// a child "point", the connection table is "main.trackpoint" with Long columns trackid and
        /// pointid and no id column.
        /// </summary>
        public string CreateTableSql()
        {
            if (fields.Count > 0)
            {
                StringBuilder sql = null;
                if (hasIDColumn)
                    sql = new StringBuilder(string.Format("{0} {1}", ID, "integer primary key autoincrement"));

                foreach (var field in fields.Keys)
                {
                    var rawType = SqliteTypeFromFieldType(fields[field].Type);
                    var fieldSql = string.Format("{0} {1}",field,rawType);
                    if (sql == null)
                        sql = new StringBuilder(fieldSql);
                    else
                        sql.Append(string.Format(", {0}", fieldSql));
                }

                string parentIdName = ParentIdColumnName;
                if (!string.IsNullOrEmpty(parentIdName))
                    sql.Append(string.Format(" ,{0} integer", parentIdName));

                var str = new StringBuilder();
                str.AppendLine(string.Format("create table {0}({1});", TableName, sql));

                // The parent's statements are repeated in the script of every schema that names it
                // as parent.
                if (parent != null)
                    str.AppendLine(parent.CreateTableSql());

                foreach (var child in manyTables)
                {
                    var conn = CreateConnectionTo(child);
                    conn.AddField(ToIdFieldName(this), FieldType.Long);
                    conn.AddField(ToIdFieldName(child), FieldType.Long);
                    str.AppendLine(conn.CreateTableSql());
                }

                return str.ToString();
            }

            return string.Empty;
        }

        /// <summary>
        /// One statement per field flagged as indexed. The index name is TableName, field and "idx"
        /// run together, e.g. "main.track" and "name" give "main.tracknameidx".
        /// </summary>
        public string CreateIndexSql()
        {
            if(fields.Count > 0)
            {
                var str = new StringBuilder();

                var indexedField = from pair in fields
                                   where pair.Value.IsIndexed
                                   select pair;

                foreach (var field in indexedField)
                {
                    str.AppendLine(String.Format("create index {0} on {1}({2});", TableName + field.Key + "idx", TableName, field.Key));
                }
                    
                return str.ToString();
            }

            return string.Empty;
        }

        /// <summary>
        /// The new schema takes Group, so a temporary schema's connection table already carries the
        /// "temp." prefix in its own group.
        /// </summary>
        public DbSchema CreateConnectionTo(DbSchema schema)
        {
            var result = new DbSchema(Group, string.Format("{0}{1}", name, schema.Name));
            result.IsConnectionTable = true;
            return result;
        }

        /// <summary>
        /// Joins one equality per identifier field with " and ", e.g. "name='x' and age=3". Fields
        /// whose record value is an empty string add nothing, and with no usable identifiers the
        /// result is empty.
        /// </summary>
        public string CreateSqlMatchCondition(Record record)
        {
            var sql = new StringBuilder();

            foreach (var key in fields.Keys)
            {
                // Blob columns are never matched on, even when flagged as identifiers.
                var isIdentifier = (fields[key].Type != FieldType.Blob) ? fields[key].IsIdentifier : false;
                if (isIdentifier)
                {
                    var condition = CreateSqlMatchConditionForColumn(record, key);
                    if (condition.Length > 0)
                    {
                        if (sql.Length == 0)
                            sql.Append(condition);
                        else
                            sql.Append(string.Format(" and {0}", condition));
                    }
                }
            }

            return sql.ToString();
        }

        /// <summary>
        /// Only columns present in the record are written. Text is wrapped in quotes after
        /// QuoteSql, and Bool becomes 1 or 0. A byte[] becomes a hex literal, and any other value
        /// goes out through its invariant-culture string, so 1.5 stays "1.5" under any locale.
        /// </summary>
        public string CreateSqlInsertStatementFor(Record record)
        {
            // insert into foo(a, b, c) values(1,2,3);

            List<string> fieldNames = new List<string>();
            List<object> values = new List<object>();
            foreach (var field in fields.Keys)
            {
                if (record.ContainsColumn(field))
                {
                    fieldNames.Add(field);
                    if (fields[field].Type == FieldType.Text)
                        values.Add(String.Format("'{0}'", Convert.ToString(record[field]).QuoteSql()));
                    else if (fields[field].Type == FieldType.Bool)
                    {
                        int val = (record.Boolean(field)) ? 1 : 0;
                        values.Add((int)val);
                    }
                    else if (record[field] is byte[])
                        values.Add(String.Format("X'{0}'", BitConverter.ToString((byte[])record[field]).Replace("-", "")));
                    else
                        values.Add(record[field]);
                    }
            }

            // The parent key is appended only when the record carries it, and its value is written
            // without quoting.
            var parentID = ParentIdColumnName;
            if (!string.IsNullOrEmpty(parentID) && record.ContainsColumn(parentID))
            {
                fieldNames.Add(parentID);
                values.Add(record[parentID]);
            }

            var fientListStr = new StringBuilder();
            var valueStr = new StringBuilder();

            // Names and values are built in step so position i in both lists refers to the same
            // column; the first entry gets no leading comma.
            for(int i=0;i<fieldNames.Count; i++)
            {
                var fieldvalue = fieldNames[i];
                var valueString = Convert.ToString(values[i], CultureInfo.InvariantCulture);

                if (i == 0)
                {
                    fientListStr.Append(fieldvalue);
                    valueStr.Append(String.Format("{0}",valueString));
                    continue;
                }

                fientListStr.Append(String.Format(", {0}", fieldvalue));
                valueStr.Append(String.Format(", {0}", valueString));
            }

            return String.Format("insert into {0}({1}) values ({2});", TableName, fientListStr.ToString(), valueStr.ToString());
        }

        /// <summary>
        /// Reads the value through ToString, so a missing or null value throws here; an empty
        /// string yields no condition.
        /// </summary>
        private string CreateSqlMatchConditionForColumn(Record record, string key)
        {
            string val = record[key].ToString();
            if (val.Length == 0)
                return string.Empty;

            if (fields[key].Type == FieldType.Text)
                val = val.QuoteSql();

            var condition = fields[key].Type == FieldType.Text ? String.Format("'{0}'", val) : val;

            return String.Format("{0}={1}", key, condition);
        }

        public static string ToIdFieldName(DbSchema schema)
        {
            return String.Format("{0}{1}", schema.Name, ID);
        }

        /// <summary>
        /// Propagates to HasMany children but not to the parent, whose table name keeps its plain
        /// group.
        /// </summary>
        public void MakeTemporary()
        {
            isTemporary = true;

            foreach (var table in manyTables)
                table.MakeTemporary();
        }
    }
}
