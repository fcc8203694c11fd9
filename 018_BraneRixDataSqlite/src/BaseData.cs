/*
 * Stores IDbSerializable objects in SQLite by turning each object into a schema and a Record,
 * building SQL text, and passing it to the abstract execute hooks that a subclass implements. A
 * write gets the schema from the item, creates any missing tables and indexes, predicts the next
 * id, serializes and inserts the record, then writes related one-to-many items and their link
 * rows. Public members mostly lock PadLock. Private helpers wrap their work in
 * BeginExecute/EndExecute and BeginTransaction/CommitTransaction pairs, so those hooks must accept
 * being called in nested pairs. _existingTables is the shared record of which tables this instance
 * has created.
 */
using System;
using System.Collections.Generic;
using System.Data.Common;
using System.Linq;
using System.Text;
using System.Text.RegularExpressions;
using Lorvitor;
using Lorvitor.ComponentModel;

namespace BraneRix.Data.Sqlite
{
    public abstract class BaseData : IData, IDisposable
    {
        /// <summary>
        /// Prefixed to '%' and '_' in search words and named in each LIKE ... ESCAPE clause, so
        /// those characters match literally instead of acting as wildcards.
        /// </summary>
        const char Escape = '^';

        /// <summary>
        /// Names of tables this instance has created or been told about through AddExistingTable;
        /// DropTables removes entries. IsMissing checks only this list, not the database.
        /// </summary>
        readonly List<string> _existingTables = new List<string>(); 
        /// <summary>
        /// When true, every schema obtained here is passed through MakeTemporary before any SQL is
        /// built from it.
        /// </summary>
        readonly bool _isTemporary;
        /// <summary>
        /// Monitor locks are reentrant, so nested paths on one thread do not block each other, such
        /// as Write reaching Write again for child items, or Any calling CountQuery and
        /// ExecuteCount.
        /// </summary>
        protected readonly object PadLock = new object();

        protected abstract IData InternalNewTemporary();
        protected abstract Records Read(DbSchema schema, string condition, params object[] values);
        protected abstract void WriteOneToMany(long oneId, long[] manyIds, DbSchema connectionSchema, string oneFieldName, string manyFieldName);

        public abstract bool TableExists(string tableName);
        public abstract bool ColumnExists(string tableName, string columnName);

        protected abstract List<Record> Insert(DbSchema schema, IEnumerable<Record> records);

        public abstract void RunNonQuery(string query, params object[] values);
        protected abstract List<Record> RunQuery(string query, DbSchema schema, params object[] values);
        public abstract T[] RunQueryFiltered<T>(string query, params object[] values) where T : IDbSerializable;

        public abstract void BackupDatabase(string destination);

        protected abstract void BeginExecute();
        protected abstract void ExecuteNonQuery(string sql, params object[] values);
        protected abstract object ExecuteScalar(string sql, params object[] values);
        protected abstract void EndExecute();

        public abstract void BeginTransaction();
        public abstract void CommitTransaction();
        public abstract void CancelTransaction();
        

        protected BaseData()
        {
            _isTemporary = false;
        }

        protected BaseData(bool isTemporary)
        {
            _isTemporary = isTemporary;
        }

        protected bool IsTemporary
        {
            get { return _isTemporary; }
        }

        public bool TableExists<T>()
            where T : IDbSerializable
        {
            var dbSchema = SchemaFromType<T>();
            return TableExists(dbSchema.TableName);
        }

        /// <summary>
        /// Commits only if the action returns normally. If the action or the commit throws, the
        /// transaction is cancelled and the original exception is rethrown with its stack intact.
        /// </summary>
        public void ExecuteInTransaction(Action action)
        {
            BeginTransaction();
            try
            {
                action();
                CommitTransaction();
            }
            catch (Exception)
            {
                CancelTransaction();
                throw;
            }
        }

        #region Relations

        /// <summary>
        /// Builds the link-table schema between parent and child, plus the id column name for each
        /// side, and hands them with the parent id and child ids to the abstract overload. The work
        /// runs inside one execute scope and one transaction.
        /// </summary>
        void WriteOneToMany(DbSchema parentSchema, DbRelations.Many oneToMany, long oneId, long[] manyIds)
        {
            BeginTransaction();

            BeginExecute();

            var connectionSchema = parentSchema.CreateConnectionTo(oneToMany.Schema);

            var oneFieldName = DbSchema.ToIdFieldName(parentSchema);
            var manyFieldName = DbSchema.ToIdFieldName(oneToMany.Schema);

            WriteOneToMany(oneId, manyIds, connectionSchema, oneFieldName, manyFieldName);

            EndExecute();
            CommitTransaction();
        }

        /// <summary>
        /// Runs after the link rows of deleted parents are removed. It deletes every child row
        /// whose id no longer appears in the link table's child-id column. For example, a child
        /// linked to parents 1 and 2 survives deleting parent 1, but not deleting both.
        /// </summary>
        void RemoveOrphanedItemsFromChildTable(DbSchema parent, DbSchema child)
        {
            var connectionScheme = parent.CreateConnectionTo(child);
            if (TableExists(connectionScheme.TableName))
            {
                var deleteOrphanContent = string.Format("DELETE FROM {0} WHERE {1} NOT IN (SELECT {2} FROM {3})", child.TableName, DbSqlConstants.Schema.ID, DbSchema.ToIdFieldName(child), connectionScheme.TableName);
                ExecuteNonQuery(deleteOrphanContent);
            }
        }

        /// <summary>
        /// parentSelect is a subquery that selects the ids of the parent rows about to be deleted.
        /// The values bind to placeholders in its condition, so the link rows are matched by that
        /// same condition.
        /// </summary>
        void RemoveFromConnectionTable(DbSchema parent, DbSchema child, string parentSelect, params object[] values)
        {
            var connectionSchema = parent.CreateConnectionTo(child);
            const string deleteFromParentConnectionSql = "DELETE FROM {0} WHERE {1} IN ({2})";
            if (TableExists(connectionSchema.TableName))
            {
                ExecuteNonQuery(string.Format(deleteFromParentConnectionSql, connectionSchema.TableName, DbSchema.ToIdFieldName(parent), parentSelect), values);
            }
        }

        /// <summary>
        /// Consults only the in-memory table list, never the database.
        /// </summary>
        protected bool IsMissing(DbSchema schema)
        {
            return IsMissing(schema.TableName);
        }

        protected bool IsMissing(string tableName)
        {
            return !_existingTables.Contains(tableName);
        }

        protected void AddExistingTable(string tableName)
        {
            _existingTables.Add(tableName);
        }

        /// <summary>
        /// Resolves the ids for one relation. Items already stored are matched first, and the
        /// fetched rows go to SetIdsOfExisting. Each item still unsaved is then written through
        /// Write, which also handles its own relations, and gets the returned id. The relation's
        /// full Ids are returned.
        /// </summary>
        long[] InsertMissingAndFetchAllIds(DbRelations.Many oneToMany)
        {
            // A relation without a schema has no child table to write, so its ids are used as
            // given.
            if (oneToMany.Schema == null) return oneToMany.Ids;

            var existingConnectionRecords = FetchExistingConnectionRecords(oneToMany);
            if (existingConnectionRecords != null)
            {
                oneToMany.SetIdsOfExisting(existingConnectionRecords);
            }

            foreach (var unsavedItem in oneToMany.UnsavedItems)
            {
                unsavedItem.Id = Write(unsavedItem.Value);
            }

            return oneToMany.Ids;
        }

        IEnumerable<Record> FetchExistingConnectionRecords(DbRelations.Many oneToMany)
        {
            var matcher = oneToMany.SqlForMatchingAnyOf;

            // An empty matcher would produce "WHERE " with nothing after it, which is invalid SQL,
            // so an empty list stands in for "nothing found".
            if (matcher.Length == 0) return new List<Record>();

            var query = string.Format("SELECT * FROM {0} WHERE {1}", oneToMany.Schema.TableName, matcher);

            return RunQuery(query, oneToMany.Schema);
        }

        #endregion

        #region Searching

        /// <summary>
        /// Prepares user text to be inlined into SQL string literals. It escapes the LIKE wildcards
        /// with Escape, doubles single quotes, then splits on runs of whitespace. Example: "50%
        /// it's" becomes ["50^%", "it''s"].
        /// </summary>
        static string[] ToSearchParts(string searchText)
        {
            var magicChars = new[] { '%', '_' };
            foreach (var magicChar in magicChars)
            {
                searchText = Regex.Replace(searchText, magicChar.ToString(), string.Format("{0}{1}", Escape, magicChar));
            }
            searchText = searchText.Replace("'", "''");
            return Regex.Split(searchText, @"\s+");
        }

        /// <summary>
        /// Each search word must match at least one text column, and all words must match. With
        /// text columns Name and Note, "red car" becomes "(Name LIKE ('%red%') ESCAPE '^' OR Note
        /// LIKE ('%red%') ESCAPE '^') AND (...car...)".
        /// </summary>
        string CreateFilter(DbSchema schema, string searchText)
        {
            var result = new StringBuilder();
            var searchParts = ToSearchParts(searchText);
            if (searchParts.Length != 0)
            {
                var format = CreateSearchFormat(schema);
                foreach (var part in searchParts)
                {
                    var condition = "(" + string.Format(format, part, Escape) + ")";
                    if (result.Length == 0)
                    {
                        result.Append(condition);
                    }
                    else
                    {
                        result.Append(string.Format(" AND {0}", condition));
                    }
                }
            }

            return result.ToString();
        }

        /// <summary>
        /// Returns a composite format string in which {0} is the search word and {1} the escape
        /// character, with one LIKE test per Text field joined by OR.
        /// </summary>
        static string CreateSearchFormat(DbSchema schema)
        {
            var defaultFormat = new StringBuilder();
            var fieldNames = schema.ListFieldsByType(FieldType.Text);
            foreach (var fieldName in fieldNames)
            {
                var format = fieldName + " LIKE ('%{0}%') ESCAPE '{1}'";
                if (defaultFormat.Length == 0)
                {
                    defaultFormat.Append(format);
                }
                else
                {
                    defaultFormat.Append(" OR " + format);
                }
            }
            return defaultFormat.ToString();
        }

        #endregion

        /// <summary>
        /// Activator.CreateInstance&lt;T&gt; requires a public parameterless constructor. The
        /// instance is created only to ask it for its schema.
        /// </summary>
        protected DbSchema SchemaFromType<T>()
            where T : IDbSerializable
        {
            var schema = Activator.CreateInstance<T>().GetSchema();
            if (_isTemporary)
            {
                schema.MakeTemporary();
            }
            return schema;
        }

        /// <summary>
        /// Tables are created first, so the id query never runs against a missing table. The next
        /// id is the highest stored id plus one: highest 41 gives 42, and an empty table gives a
        /// null scalar, counted as 0, which gives 1. The result is -1 when the schema has no id
        /// column.
        /// </summary>
        long InitializeWrite(DbSchema schema)
        {
            CreateMissingTables(schema);

            var id = -1L;
            if (schema.HasIdColumn)
            {
                var query = string.Format("SELECT {0} FROM {1} ORDER BY {0} DESC LIMIT 1", DbSqlConstants.Schema.ID, schema.TableName);
                id = ExecuteCount(query) + 1;
            }
            return id;
        }

        /// <summary>
        /// Each item writes its values into a fresh Record. The optional rowInfoAdder can then add
        /// to the record before the whole batch goes to the abstract Insert, whose list is
        /// returned.
        /// </summary>
        List<Record> Insert<T>(DbSchema schema, IEnumerable<T> items, AddRowInfoDelegate rowInfoAdder)
            where T : IDbSerializable
        {
            var addedRecords = new List<Record>();
            foreach (var each in items)
            {
                var serializable = (IDbSerializable)each;
                var record = new Record(schema);
                serializable.WriteTo(record);
                if (rowInfoAdder != null) { rowInfoAdder(record); }

                addedRecords.Add(record);
            }

            return Insert(schema, addedRecords);
        }

        /// <summary>
        /// The returned id is the value predicted by InitializeWrite, not one read back from the
        /// insert. schema and record are handed out so the caller can write the record's related
        /// content.
        /// </summary>
        long WriteItem<T>(T item, AddRowInfoDelegate rowInfoAdder, out DbSchema schema, out Record record)
            where T : IDbSerializable
        {
            schema = item.GetSchema();
            if (_isTemporary)
            {
                schema.MakeTemporary();
            }

            var id = InitializeWrite(schema);
            var inserted = Insert(schema, new[] { item }, rowInfoAdder);

            record = inserted[0];
            return id;
        }

        /// <summary>
        /// For each one-to-many relation on the record, the child ids are resolved (inserting
        /// unsaved children), then the link rows tying addedId to those ids are written.
        /// </summary>
        void WriteRelatedContent(DbSchema schema, Record added, long addedId)
        {
            if (!added.ContainsRelatedContent) return;

            foreach (var pair in added.Relations.ManyItems)
            {
                if (_isTemporary)
                {
                    pair.Schema.MakeTemporary();
                }

                var ids = InsertMissingAndFetchAllIds(pair);

                WriteOneToMany(schema, pair, addedId, ids);
            }
        }

        /// <summary>
        /// Covers the schema's own table and the tables of its Many children. A table is added to
        /// the cache right after its CREATE runs. Index SQL comes back as one text with one
        /// statement per line; it is split on Environment.NewLine and blank lines are dropped, so
        /// each statement runs as its own command.
        /// </summary>
        void CreateMissingTables(DbSchema schema)
        {
            var tablesToCreate = new List<DbSchema>();
            if (IsMissing(schema))
            {
                tablesToCreate.Add(schema);
            }
            tablesToCreate.AddRange(schema.Many.Where(IsMissing));

            // Nothing to create, so no empty transaction is opened.
            if (tablesToCreate.Count <= 0) return;

            BeginTransaction();
            BeginExecute();

            foreach (var eachTable in tablesToCreate)
            {
                ExecuteNonQuery(eachTable.CreateTableSql());
                _existingTables.Add(eachTable.TableName);

                var createIndexSql = eachTable.CreateIndexSql().Split(new[] { Environment.NewLine }, StringSplitOptions.None).Where(a => !string.IsNullOrEmpty(a));
                foreach (var indexSql in createIndexSql)
                {
                    ExecuteNonQuery(indexSql);
                }
            }

            EndExecute();
            CommitTransaction();
        }

        /// <summary>
        /// Returns the first column of the first row as a long. A null scalar gives 0, and any
        /// exception from the query is caught and also gives 0. InitializeWrite uses this for the
        /// highest id, and the count methods use it for counts.
        /// </summary>
        [System.Diagnostics.DebuggerStepThrough]
        protected long ExecuteCount(string sql, params object[] values)
        {
            lock (PadLock)
            {
                var count = 0L;
                try
                {
                    BeginExecute();
                    var result = ExecuteScalar(sql, values);
                    count = result != null ? Convert.ToInt64(result) : 0L;
                }
                catch (Exception)
                {
                }
                finally
                {
                    EndExecute();
                }
                return count;
            }
        }

        /// <summary>
        /// The order matters. Link rows are removed while the parent rows still exist, so the
        /// parentSelect subquery can still find them. Orphaned children are removed next, and the
        /// parent rows last. Deleting the parents first would leave the subquery with nothing to
        /// match.
        /// </summary>
        void Delete(string condition, object[] values, DbSchema schema)
        {
            lock (PadLock)
            {
                if (!TableExists(schema.TableName)) return;

                try
                {
                    BeginExecute();

                    var parentSelect = string.Format("SELECT {0} FROM {1} WHERE {2}", DbSqlConstants.Schema.ID, schema.TableName, condition);
                    foreach (var child in schema.Many)
                    {
                        RemoveFromConnectionTable(schema, child, parentSelect, values);
                        RemoveOrphanedItemsFromChildTable(schema, child);
                    }

                    var deleteSql = string.Format("DELETE FROM {0} WHERE {1}", schema.TableName, condition);
                    ExecuteNonQuery(deleteSql, values);
                }
                finally
                {
                    EndExecute();
                }
            }
        }

        /// <summary>
        /// DROP TABLE IF EXISTS leaves missing tables harmless. Dropped names leave the cache, so
        /// the next write recreates the table.
        /// </summary>
        void DropTables(params string[] tables)
        {
            lock (PadLock)
            {
                if (tables.Length != 0)
                {
                    BeginTransaction();
                    BeginExecute();

                    foreach (var table in tables)
                    {
                        ExecuteNonQuery(string.Format("DROP TABLE IF EXISTS \"{0}\"", table));
                        if (_existingTables.Contains(table))
                        {
                            _existingTables.Remove(table);
                        }
                    }

                    EndExecute();
                    CommitTransaction();
                }
            }
        }

        public static void SetParametersOn(DbCommand command, params object[] parameters)
        {
            var parameterNames = new List<string>();
            // Placeholders written after '=' or '(' are found ("= @a", "LIKE (@a)", "IN (@a)");
            // "> @a" would not be counted.
            for (var match = Regex.Match(command.CommandText, @"[=(] *@\w+"); match.Success; match = match.NextMatch())
            {
                // Drops the leading '=' or '(' and any spaces, so "=  @name" becomes "@name".
                var parameterName = match.Value.Substring(1).Trim();
                parameterNames.Add(parameterName);
            }

            var index = 0;
            // A mismatch throws before any parameter is added to the command.
            if (parameterNames.Count != parameters.Length)
            {
                throw new ArgumentOutOfRangeException("parameters", "Not same count of parameters");
            }

            foreach (var value in parameters)
            {
                var parameter = command.CreateParameter();
                // Guid values are bound as their string text; all other values are bound
                // unchanged.
                parameter.Value = value is Guid ? value.ToString() : value;
                parameter.ParameterName = parameterNames[index];
                command.Parameters.Add(parameter);
                index++;
            }
        }

        public IData Temporary
        {
            get
            {
                lock (PadLock)
                {
                    // Each access asks the subclass for a new temporary instance.
                    return InternalNewTemporary();
                }
            }
        }

        public Records Filtered<T>(string condition, params object[] values)
            where T : IDbSerializable
        {
            lock (PadLock)
            {
                var schema = SchemaFromType<T>();
                return Read(schema, condition, values);
            }
        }

        /// <summary>
        /// The item's own values form the match condition. There is no table-existence check, but
        /// if the query fails because the table is missing, ExecuteCount returns 0, so the result
        /// is false.
        /// </summary>
        public bool Contains<T>(T item)
            where T : IDbSerializable
        {
            var schema = item.GetSchema();
            if (_isTemporary)
            {
                schema.MakeTemporary();
            }
            var record = new Record(schema);
            item.WriteTo(record);
            var condition = schema.CreateSqlMatchCondition(record);
            var query = string.Format("SELECT count() FROM {0} WHERE {1}", schema.TableName, condition);
            return ExecuteCount(query) > 0;
        }

        public long Count<T>()
            where T : IDbSerializable
        {
            return CountFiltered<T>(string.Empty);
        }

        /// <summary>
        /// A table that does not exist counts as 0 without a query being run. An empty condition
        /// counts every row.
        /// </summary>
        public long CountFiltered<T>(string condition, params object[] values)
            where T : IDbSerializable
        {
            var tableName = SchemaFromType<T>().TableName;
            if (!TableExists(tableName)) return 0;

            var query = string.Format("SELECT count() FROM {0}", tableName);
            if (!string.IsNullOrEmpty(condition))
            {
                query = string.Format("{0} WHERE {1}", query, condition);
            }
            return ExecuteCount(query, values);
        }

        /// <summary>
        /// The query runs as given. T is used only to check that its table exists.
        /// </summary>
        public long CountQuery<T>(string query)
            where T : IDbSerializable
        {
            var tableName = SchemaFromType<T>().TableName;
            if (!TableExists(tableName)) return 0;

            return ExecuteCount(query);
        }

        public Records Search<T>(string searchText)
            where T : IDbSerializable
        {
            lock (PadLock)
            {
                var schema = SchemaFromType<T>();
                // Schemas without an id column yield null rather than an empty result.
                if (!schema.HasIdColumn) return null;

                var filter = CreateFilter(schema, searchText);
                return Read(schema, filter);
            }
        }

        public Records All<T>()
            where T : IDbSerializable
        {
            lock (PadLock)
            {
                var schema = SchemaFromType<T>();
                return Read(schema, null);
            }
        }

        public bool Any<T>()
            where T : IDbSerializable
        {
            lock (PadLock)
            {
                var schema = SchemaFromType<T>();
                var query = string.Format("SELECT count() FROM {0}", schema.TableName);
                return CountQuery<T>(query) > 0;
            }
        }

        /// <summary>
        /// Returns the rows that match none of the items. Item conditions are ORed and the whole is
        /// negated, e.g. NOT ((a) OR (b)). Items with an empty condition are skipped, and if none
        /// remain the condition is null and every row is read.
        /// </summary>
        public Records NonMatching<T>(IEnumerable<T> items)
            where T : IDbSerializable
        {
            lock (PadLock)
            {
                var schema = SchemaFromType<T>();
                var matches = new StringBuilder();
                foreach (var item in items)
                {
                    var record = new Record(schema);
                    item.WriteTo(record);
                    var match = schema.CreateSqlMatchCondition(record);
                    if (match.Length > 0)
                    {
                        matches.Append(matches.Length == 0 ? string.Format("({0})", match) : string.Format(" OR ({0})", match));
                    }
                }

                var condition = matches.Length == 0 ? null : string.Format("NOT ({0})", matches);
                return Read(schema, condition);
            }
        }

        public Records Children<T>(long parentId)
            where T : IDbSerializable
        {
            lock (PadLock)
            {
                var schema = SchemaFromType<T>();
                // parentId is written into the SQL as a number, with no parameter.
                var condition = string.Format("{0} = {1}", schema.ParentIdColumnName, parentId);
                return Read(schema, condition);
            }
        }

        public long Write<T>(T item, AddRowInfoDelegate rowInfoAdder)
            where T : IDbSerializable
        {
            lock (PadLock)
            {
                DbSchema schema;
                Record record;
                var id = WriteItem(item, rowInfoAdder, out schema, out record);
                WriteRelatedContent(schema, record, id);
                return id;
            }
        }

        /// <summary>
        /// Asks sqlite_master directly instead of the table cache, with the table name inlined
        /// between quotes.
        /// </summary>
        public bool ContainsTable<T>()
            where T : IDbSerializable
        {
            lock (PadLock)
            {
                var schema = SchemaFromType<T>();
                BeginExecute();
                var query = string.Format("SELECT name FROM sqlite_master WHERE type='table' AND name='{0}'", schema.TableName);
                var result = ExecuteScalar(query);
                EndExecute();
                return result != null;
            }
        }

        public long Write<T>(T item)
            where T : IDbSerializable
        {
            return Write(item, (AddRowInfoDelegate)null);
        }

        /// <summary>
        /// The schema of the first item is used for all items. Ids are assumed to be consecutive in
        /// insertion order, starting at the id predicted for the first item: with a predicted 10,
        /// the records get 10, 11, 12 for their related content. Inserts and related writes share
        /// one transaction.
        /// </summary>
        public List<Record> Write<T>(IEnumerable<T> items, AddRowInfoDelegate addition)
            where T : IDbSerializable
        {
            lock (PadLock)
            {
                DbSchema schema = null;
                var id = -1L;
                var first = items.FirstOrDefault();
                if (first != null)
                {
                    schema = first.GetSchema();
                    if (_isTemporary)
                    {
                        schema.MakeTemporary();
                    }
                    id = InitializeWrite(schema);
                }

                BeginTransaction();

                var added = Insert(schema, items, addition);
                foreach (var record in added)
                {
                    WriteRelatedContent(schema, record, id);
                    id++;
                }

                CommitTransaction();
                return added;
            }
        }

        public List<Record> Write<T>(IEnumerable<T> content)
            where T : IDbSerializable
        {
            return Write(content, (AddRowInfoDelegate)null);
        }

        /// <summary>
        /// Drops the type's table, each Many child table, and each link table, rather than deleting
        /// rows.
        /// </summary>
        public void DeleteAll<T>()
            where T : IDbSerializable
        {
            var tables = new List<string>();
            var schema = SchemaFromType<T>();
            tables.Add(schema.TableName);
            foreach (var child in schema.Many)
            {
                tables.Add(child.TableName);
                var connectionSchema = schema.CreateConnectionTo(child);
                tables.Add(connectionSchema.TableName);
            }
            DropTables(tables.ToArray());
        }

        public void Delete<T>(string condition, params object[] values)
            where T : IDbSerializable
        {
            lock (PadLock)
            {
                var schema = SchemaFromType<T>();
                if (_isTemporary)
                {
                    schema.MakeTemporary();
                }
                Delete(condition, values, schema);
            }
        }

        /// <summary>
        /// The condition is built from the item's own field values, and no extra parameters are
        /// passed.
        /// </summary>
        public void Delete<T>(T item)
            where T : IDbSerializable
        {
            lock (PadLock)
            {
                var schema = item.GetSchema();
                if (_isTemporary)
                {
                    schema.MakeTemporary();
                }
                var record = new Record(schema);
                item.WriteTo(record);
                var condition = schema.CreateSqlMatchCondition(record);
                Delete(condition, new object[0], schema);
            }
        }

        /// <summary>
        /// Does nothing here; subclasses override it to release their resources.
        /// </summary>
        public virtual void Dispose()
        {
        }
    }
}
