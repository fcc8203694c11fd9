using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using System.Text.RegularExpressions;

namespace BraneRix.ComponentModel {
	/// <summary>Basic SQL connection</summary>
	public abstract class BaseData : IDisposable, IData {
		/// <summary>Synchronization lock</summary>
		protected static readonly object PadLock = new object();

		/// <summary>
		/// Static, so it would be shared by every store instance; nothing shown here reads or
		/// writes it.
		/// </summary>
		private static Dictionary<string, DbSchema> _schemaCache = new Dictionary<string, DbSchema>();

		/// <summary>
		/// Per-instance list of table names already created or confirmed, used so CREATE statements
		/// run only once.
		/// </summary>
		private readonly List<string> _existingTables = new List<string>();

		private readonly bool _isTemporary;

		/// <summary>
		/// Constructor
		/// </summary>
		protected BaseData() {
		}

		/// <summary>
		/// Constructor
		/// </summary>
		/// <param name="isTemporary">Temporary</param>
		protected BaseData(bool isTemporary) {
			_isTemporary = isTemporary;
		}

		/// <summary>In-use as temporary</summary>
		protected bool IsTemporary {
			get { return _isTemporary; }
		}

		/// <summary>Closes all files or connections</summary>
		protected abstract void InternalCloseAll();

		/// <summary>Closes the currently active file or connection</summary>
		protected abstract void InternalCloseActive();

		/// <summary>Creates a new temporary database</summary>
		/// <returns>New temporary database</returns>
		protected abstract IData InternalNewTemporary();

		/// <summary>Queries a table to build records</summary>
		/// <param name="schema">The schema being read</param>
		/// <param name="condition">A query condition</param>
		/// <param name="values">Query fill values</param>
		/// <returns>Read records</returns>
		protected abstract Records Read(DbSchema schema, string condition, params object[] values);

		/// <summary>Writes one-to-many relations, writing one record and returning multiple related records</summary>
		/// <param name="oneId">The id of the main record</param>
		/// <param name="manyIds">The ids of the records related to the main record</param>
		/// <param name="connectionSchema">The connection schema</param>
		/// <param name="oneFieldName">The name of the main one-id column in the connection table</param>
		/// <param name="manyFieldName">The name of the related many-id columns in the connection table</param>
		protected abstract void WriteOneToMany(long oneId, long[] manyIds, DbSchema connectionSchema,
			string oneFieldName, string manyFieldName);

		/// <summary>Checks if a specific table exists</summary>
		/// <param name="tableName">Name of the table to check</param>
		/// <returns>True if exists</returns>
		public abstract bool TableExists(string tableName);

		/// <summary>Checks if a table has a specific column of the provided name</summary>
		/// <param name="tableName">Name of the table to check</param>
		/// <param name="columnName">Name of the column to match</param>
		/// <returns>True if exists</returns>
		public abstract bool ColumnExists(string tableName, string columnName);

		/// <summary>Inserts an added records</summary>
		/// <param name="schema">Schema being inserted into</param>
		/// <param name="records">Records to insert</param>
		/// <returns>Updated records</returns>
		protected abstract List<Record> Insert(DbSchema schema, IEnumerable<Record> records);

		/// <summary>Runs a query that does not return anything</summary>
		/// <param name="query">The SQL query</param>
		public abstract void RunNonQuery(string query);

		/// <summary>Runs a query and returns the resulting query or records</summary>
		/// <param name="query">The SQL query</param>
		/// <returns>Resulting query records</returns>
		protected abstract List<Record> RunQuery(string query);

		/// <summary>Runs a user query and returns an array of strong-typed data structures</summary>
		/// <typeparam name="T">Serialized-but-unfilled data structure type</typeparam>
		/// <param name="query">The SQL query</param>
		/// <returns>Resulting records filled into objects</returns>
		public abstract T[] RunQueryFiltered<T>(string query)
			where T : IDbSerializable;

		/// <summary>Begins execution</summary>
		protected abstract void BeginExecute();

		/// <summary>Executes a query that does not return anything</summary>
		/// <param name="sql">Query to run</param>
		protected abstract void ExecuteNonQuery(string sql);

		/// <summary>Executes a query, expecting one object to be returned</summary>
		/// <param name="sql">Query to run</param>
		/// <returns>The first object encountered</returns>
		protected abstract object ExecuteScalar(string sql);

		/// <summary>Finishes execution</summary>
		protected abstract void EndExecute();

		/// <summary>Begins a data transaction</summary>
		public abstract void BeginTransaction();

		/// <summary>Commits the data transaction</summary>
		public abstract void CommitTransaction();

		/// <summary>Cancels the data transaction</summary>
		public abstract void CancelTransaction();

		/// <summary>
		/// Runs in its own transaction with execute scope, around one owner and all its related
		/// ids.
		/// </summary>
		private void WriteRelations(DbSchema schema, DbRelations.Many many, long oneId, long[] manyIds) {
			BeginTransaction();

			BeginExecute();
			DbSchema connectionSchema = schema.CreateConnectionTo(many.Schema);

			// Id column names in the connection table are taken from each schema, so both sides
			// must have an Id column.
			string oneFieldName = DbSchema.ToIdFieldName(schema);
			string manyFieldName = DbSchema.ToIdFieldName(many.Schema);
			WriteOneToMany(oneId, manyIds, connectionSchema, oneFieldName, manyFieldName);
			EndExecute();

			CommitTransaction();
		}

		/// <summary>
		/// Runs only when the connection table exists, since deleting from a table that was never
		/// created would fail.
		/// </summary>
		private void DeleteRelatedItems(DbSchema incomingSchema, DbSchema outgoingSchema) {
			DbSchema connectionSchema = incomingSchema.CreateConnectionTo(outgoingSchema);

			if (TableExists(connectionSchema.TableName)) {
				string deleteQuery =
					string.Format(
						@"DELETE FROM {0} 
WHERE EXISTS(SELECT One.{2} FROM {3} A WHERE A.Id={0}.{2})",
						outgoingSchema.TableName, "Id", DbSchema.ToIdFieldName(outgoingSchema),
						connectionSchema.TableName);

				ExecuteNonQuery(deleteQuery);
			}
		}

		/// <summary>
		/// The id query is embedded as a subquery, so it must select only the Id column.
		/// </summary>
		private void DeleteConnections(DbSchema schema, DbSchema related, string idQuery) {
			DbSchema connectionSchema = schema.CreateConnectionTo(related);

			if (TableExists(connectionSchema.TableName)) {
				ExecuteNonQuery(
					string.Format(@"DELETE FROM {0} WHERE {1} IN ({2})", connectionSchema.TableName,
						DbSchema.ToIdFieldName(schema), idQuery));
			}
		}

		/// <summary>Determines if a schema is not being tracked</summary>
		/// <param name="schema">Schema</param>
		/// <returns>True if not found in the existing list</returns>
		protected bool IsMissing(DbSchema schema) {
			return IsMissing(schema.TableName);
		}

		/// <summary>Determines if a table is not being tracked</summary>
		/// <param name="tableName">Table name</param>
		/// <returns>True if not found in the existing list</returns>
		protected bool IsMissing(string tableName) {
			return !_existingTables.Contains(tableName);
		}

		/// <summary>Marks a table as existing</summary>
		/// <param name="tableName">Table name</param>
		protected void AddExistingtable(string tableName) {
			_existingTables.Add(tableName);
		}

		/// <summary>
		/// Existing related rows are matched first so their ids are reused; only unsaved items are
		/// written again, each getting a new id.
		/// </summary>
		private long[] SaveRelatedItems(DbRelations.Many many) {
			if (many.Schema != null) {
				IEnumerable<Record> existing = FindExistingRelated(many);
				if (existing != null) {
					many.SetIdsOfExisting(existing);
				}
				foreach (DbRelations.ItemWithId item in many.UnsavedItems) {
					item.Id = this.Write<IDbSerializable>(item.Value);
				}
			}
			return many.Ids;
		}

		private IEnumerable<Record> FindExistingRelated(DbRelations.Many many) {
			List<Record> records = new List<Record>();
			string condition = many.SqlForMatchingAnyOf;
			// An empty condition means there is nothing to match, so no query runs and an empty
			// list is returned.
			if (condition.Length > 0) {
				string query = string.Format(@"SELECT * FROM {0} WHERE {1}", many.Schema.TableName, condition);
				records = RunQuery(query);
			}
			return records;
		}

		private long GetMaxId(DbSchema schema) {
			string query = string.Format(@"SELECT MAX({0}) AS {0} FROM {1}", "Id", schema.TableName);
			List<Record> records = RunQuery(query);
			if (records.Count == 0) {
				// Returns -1 when no row comes back; the shown code never calls this method.
				return -1L;
			}
			return Convert.ToInt64(records[0]["Id"]);
		}

		/// <summary>
		/// Escapes the LIKE wildcards % and _ with '^' and doubles single quotes, then splits on
		/// single spaces. Example: "50% a_b" gives "50^%" and "a^_b".
		/// </summary>
		private static string[] SplitSearchTerms(string searchText) {
			char[] wildcards = new char[] { '%', '_' };
			foreach (char wildcard in wildcards) {
				searchText = Regex.Replace(searchText, wildcard.ToString(),
					string.Format(@"{0}{1}", '^', wildcard));
			}
			searchText = searchText.Replace("'", "''");
			// Consecutive spaces produce empty terms, and an empty term matches every non-null
			// text value.
			return Regex.Split(searchText, " ");
		}

		private string BuildSearchCondition(DbSchema schema, string searchText) {
			StringBuilder condition = new StringBuilder();
			string[] terms = SplitSearchTerms(searchText);
			// Regex.Split always returns at least one element, so this test always passes.
			if (terms.Length > 0) {
				string termCondition;
				string pattern = BuildTextFieldPattern(schema);
				foreach (string term in terms) {
					// The leading text, the pattern with the term and '^', and the ESCAPE '^'
					// clause are joined; terms are combined with OR, so a row matching any term is
					// returned.
					termCondition = @"""" + string.Format(pattern, term, '^') + @" ESCAPE '^'";
					if (condition.Length == 0) {
						condition.Append(termCondition);
					} else {
						condition.Append(string.Format(@" OR {0}", termCondition));
					}
				}
			}
			return condition.ToString();
		}

		private static string BuildTextFieldPattern(DbSchema schema) {
			StringBuilder pattern = new StringBuilder();
			// Only Text fields are searched. {0} is the term and {1} the escape slot, so each
			// field reads "Field LIKE '%term%' ^".
			foreach (string field in schema.ListFieldsByType(FieldType.Text)) {
				string fieldPattern = field + @" LIKE '%{0}%' {1}";
				if (pattern.Length == 0) {
					pattern.Append(fieldPattern);
				} else {
					pattern.Append(@" OR " + fieldPattern);
				}
			}
			return pattern.ToString();
		}

		/// <summary>Builds a database schema from a type</summary>
		/// <typeparam name="T">Type of serialized data structure</typeparam>
		/// <returns>Serialized database schema</returns>
		protected DbSchema SchemaFromType<T>()
			where T : IDbSerializable {
			DbSchema schema = null;
			string typeName = typeof(T).FullName;
			// schema is always null at this point, so a fresh instance is created on every call; T
			// needs a public parameterless constructor.
			if (schema == null) {
				IDbSerializable instance = (IDbSerializable) Activator.CreateInstance<T>();
				schema = instance.GetSchema();
			}
			// Temporary stores change the schema before it is used, so every query targets the
			// temporary tables.
			if (_isTemporary) {
				schema.MakeTemporary();
			}
			return schema;
		}

		private long PrepareNextId<T>(DbSchema schema) {
			// Tables are created before the id is read, because MAX on a table that does not exist
			// would fail.
			EnsureTables(schema);
			long nextId = -1L;
			if (schema.HasIdColumn) {
				string query = string.Format(@"SELECT MAX({0}) AS {0} FROM {1}", "Id", schema.TableName);
				// Example: with a largest Id of 41 the next id is 42. With an empty table MAX is
				// null, ExecuteCount returns 0, and the next id is 1.
				nextId = ExecuteCount(query) + 1L;
			}
			return nextId;
		}

		private List<Record> InsertItems<T>(DbSchema schema, IEnumerable<T> items, AddRowInfoDelegate rowInfoAdder)
			where T : IDbSerializable {
			List<Record> records = new List<Record>();

			foreach (T item in items) {
				IDbSerializable serializable = item;
				Record record = new Record(schema);
				serializable.WriteTo(record);

				// The optional callback can add extra columns to each record after the item has
				// written its own fields.
				if (rowInfoAdder != null)
					rowInfoAdder(record);

				records.Add(record);
			}
			return Insert(schema, records);
		}

		private long WriteItem<T>(T item, AddRowInfoDelegate rowInfoAdder, out DbSchema schema, out Record record)
			where T : IDbSerializable {
			schema = this.SchemaFromItem<T>(item);
			if (_isTemporary) {
				schema.MakeTemporary();
			}
			long id = this.PrepareNextId<T>(schema);

			// The returned id is the predicted one from PrepareNextId, not a value read back from
			// Insert.
			List<Record> records = this.InsertItems<T>(schema, new T[1] { item }, rowInfoAdder);
			record = records[0];
			return id;
		}

		private void WriteRelatedContent(DbSchema schema, Record record, long id) {
			// Relations are written only after the main row, since the connection rows hold the
			// owner's id.
			if (record.ContainsRelatedContent) {
				foreach (DbRelations.Many many in record.Relations.ManyItems) {
					if (_isTemporary) {
						many.Schema.MakeTemporary();
					}
					long[] manyIds = this.SaveRelatedItems(many);
					this.WriteRelations(schema, many, id, manyIds);
				}
			}
		}

		private void EnsureTables(DbSchema schema) {
			List<DbSchema> missing = new List<DbSchema>();
			// The main table and each related table are checked; connection tables are not created
			// here.
			if (IsMissing(schema)) {
				missing.Add(schema);
			}
			foreach (DbSchema related in schema.Many) {
				if (IsMissing(related)) {
					missing.Add(related);
				}
			}
			if (missing.Count > 0) {
				BeginTransaction();
				BeginExecute();
				foreach (DbSchema table in missing) {
					ExecuteNonQuery(table.CreateTableSql());
					// Marked as existing right after creation, before its indexes are built.
					_existingTables.Add(table.TableName);
					string indexSql = table.CreateIndexSql();
					// Index SQL holds one statement per line and each is run on its own. A blank
					// line would be run as an empty statement.
					string[] statements = indexSql.Split(new string[] { Environment.NewLine },
						StringSplitOptions.None);
					for (int index = 0; index < statements.Length; index++) {
						ExecuteNonQuery(statements[index]);
					}
				}
				EndExecute();
				CommitTransaction();
			}
		}

		/// <summary>Executes a query that returns a single count integer</summary>
		/// <param name="sql">Query statement</param>
		/// <returns>Query count result</returns>
		protected long ExecuteCount(string sql) {
			long result;

			// Any failure is swallowed and counts as 0, so a missing table or a bad query reads
			// the same as no rows.
			lock (PadLock) {
				result = 0;

				try {
					BeginExecute();

					object o = ExecuteScalar(sql);

					result = (o == null)? 0 : Convert.ToInt64(o);
				} catch {
				} finally {
					EndExecute();
				}
			}

			return result;
		}

		private void DeleteWhere(string condition, object[] values, DbSchema schema) {
			string idQuery;
			lock (PadLock) {
				// Returns quietly if the table does not exist.
				if (TableExists(schema.TableName)) {
					try {
						BeginExecute();
						idQuery = string.Format(@"SELECT {0} FROM {1} WHERE {2}", "Id", schema.TableName,
							DataExtensions.ApplyValues(condition, values));
						// Connection rows are removed before related items and the main rows, so
						// no connection is left pointing at a deleted row.
						foreach (DbSchema related in schema.Many) {
							this.DeleteConnections(schema, related, idQuery);
							this.DeleteRelatedItems(schema, related);
						}
						ExecuteNonQuery(string.Format(@"DELETE FROM {0} WHERE {1} IN ({2})",
							schema.TableName, "Id", idQuery));
					} finally {
						EndExecute();
					}
				}
			}
		}

		/// <summary>
		/// Truncating drops the table from the existing list, so the next write runs the CREATE
		/// statements again.
		/// </summary>
		private void ClearTables(string[] tableNames) {
			lock (PadLock) {
				// An empty array does nothing, so no transaction is opened.
				if (tableNames.Length > 0) {
					BeginTransaction();
					BeginExecute();
					foreach (string tableName in tableNames) {
						ExecuteNonQuery(string.Format("DELETE FROM {0}", tableName));
						if (_existingTables.Contains(tableName)) {
							_existingTables.Remove(tableName);
						}
					}
					EndExecute();
					CommitTransaction();
				}
			}
		}

		/// <summary>Makes a temporary database instance</summary>
		public IData Temporary {
			get {
				IData data;

				lock (PadLock) {
					data = InternalNewTemporary();
				}

				return data;
			}
		}

		/// <summary>Closes all files or connections</summary>
		public void CloseAll() {
			lock (PadLock) {
				InternalCloseAll();
			}
		}

		/// <summary>Closes the currently active file or connection</summary>
		public void Close() {
			lock (PadLock) {
				InternalCloseActive();
			}
		}

		/// <summary>Filtered objects</summary>
		/// <typeparam name="T">Serialized-but-unfilled data structure type</typeparam>
		/// <param name="condition">An SQL query condition</param>
		/// <param name="values">Additional and optional query values</param>
		/// <returns>Filtered objects</returns>
		public Records Filtered<T>(string condition, params object[] values)
			where T : IDbSerializable {
			DbSchema schema;
			Records records;
			lock (PadLock) {
				schema = this.SchemaFromType<T>();
				records = Read(schema, condition, values);
			}
			return records;
		}

		/// <summary>Contains searched item</summary>
		/// <typeparam name="T">Serialized-but-unfilled data structure type</typeparam>
		/// <param name="item">Desired object</param>
		/// <returns>True if table contains deisred object</returns>
		public bool Contains<T>(T item)
			where T : IDbSerializable {
			// Matching is done by the item's written field values, not by its id.
			DbSchema schema = this.SchemaFromItem<T>(item);
			if (_isTemporary)
				schema.MakeTemporary();
			Record r = new Record(schema);

			item.WriteTo(r);

			string condition = schema.CreateSqlMatchCondition(r);

			string selectQuery =
				string.Format(
					@"SELECT Id FROM {0}
WHERE {1}
", schema.TableName, condition);

			// This counts through a scalar query, so it gives the first Id found; an Id of 0 would
			// count as not contained.
			return (this.ExecuteCount(selectQuery) > 0);
		}

		/// <summary>Count of all items</summary>
		/// <typeparam name="T">Serialized-but-unfilled data structure type</typeparam>
		/// <returns>Number of items</returns>
		public long Count<T>()
			where T : IDbSerializable {
			return CountFiltered<T>(string.Empty);
		}

		/// <summary>Count of items matching the filter</summary>
		/// <typeparam name="T">Serialized-but-unfilled data structure type</typeparam>
		/// <param name="filter">An SQL query condition</param>
		/// <returns>Count of items matching the filter</returns>
		public long CountFiltered<T>(string filter)
			where T : IDbSerializable {
			string tableName = SchemaFromType<T>().TableName;

			// A missing table reports 0 instead of failing.
			if (!TableExists(tableName))
				return 0;

			string baseQuery = string.Format(@"SELECT Id FROM {0}", tableName);

			if (!string.IsNullOrEmpty(filter))
				baseQuery = string.Format(@"{0} WHERE {1}", baseQuery, filter);

			// ExecuteScalar returns the first selected Id, not a row count; see the comment on
			// ExecuteCount.
			return this.ExecuteCount(baseQuery);
		}

		/// <summary>Count of items fitting the query</summary>
		/// <typeparam name="T">Serialized-but-unfilled data structure type</typeparam>
		/// <param name="query">The SQL query</param>
		/// <returns>Query count</returns>
		public long CountQuery<T>(string query)
			where T : IDbSerializable {
			string tableName = SchemaFromType<T>().TableName;

			return TableExists(tableName) ? this.ExecuteCount(query) : 0;
		}

		/// <summary>Matching search items</summary>
		/// <typeparam name="T">Serialized-but-unfilled data structure type</typeparam>
		/// <param name="searchText">An SQL search condition</param>
		/// <returns>Matching search items</returns>
		public Records Search<T>(string searchText)
			where T : IDbSerializable {
			DbSchema schema;
			string condition;
			Records records;
			lock (PadLock) {
				schema = this.SchemaFromType<T>();
				// Search needs an Id column; otherwise null is returned, not an empty set.
				if (schema.HasIdColumn) {
					condition = this.BuildSearchCondition(schema, searchText);
					records = Read(schema, condition, new object[0]);
				} else {
					records = null;
				}
			}
			return records;
		}

		/// <summary>All objects</summary>
		/// <typeparam name="T">Serialized-but-unfilled data structure type</typeparam>
		/// <returns>All objects of desired type</returns>
		public Records All<T>()
			where T : IDbSerializable {
			DbSchema schema;
			Records records;
			lock (PadLock) {
				schema = this.SchemaFromType<T>();
				records = Read(schema, null, new object[0]);
			}
			return records;
		}

		/// <summary>Retrieves desired objects that have no matches</summary>
		/// <typeparam name="T">Serialized-but-unfilled data structure type</typeparam>
		/// <param name="items">Items to check</param>
		/// <returns>Possible unmatched objects</returns>
		public Records NonMatching<T>(IEnumerable<T> items)
			where T : IDbSerializable {
			StringBuilder conditions;
			Records records;
			lock (PadLock) {
				DbSchema schema = this.SchemaFromType<T>();
				conditions = new StringBuilder();

				// Item conditions are joined with AND, so the query excludes only rows that match
				// every item.
				foreach (T item in items) {
					Record r = new Record(schema);
					item.WriteTo(r);

					string c = schema.CreateSqlMatchCondition(r);
					if (c.Length > 0) {
						if (conditions.Length == 0) {
							conditions.Append(string.Format("WHERE {0}", c));
						} else {
							conditions.Append(string.Format(" and {0}", c));
						}
					}
				}
				// With no usable conditions, null is passed and all rows are read.
				string query = conditions.Length == 0 ? null : string.Format(@" NOT ({0})", conditions.ToString());

				records = Read(schema, query, new object[0]);
			}
			return records;
		}

		/// <summary>Lists objects assigned to the selected parent</summary>
		/// <typeparam name="T">Serialized-but-unfilled data structure type</typeparam>
		/// <param name="parentId">Desired parent</param>
		/// <returns>Matching child records</returns>
		public Records Children<T>(long parentId)
			where T : IDbSerializable {
			DbSchema schema;
			string condition;
			Records records;
			lock (PadLock) {
				schema = this.SchemaFromType<T>();
				// The parent id is written straight into the condition text; no value array is
				// used.
				condition = string.Format("WHERE {0}=@{1}", schema.ParentIdColumnName, parentId);
				records = this.Read(schema, condition, new object[0]);
			}
			return records;
		}

		/// <summary>
		/// Writes the incoming object
		/// </summary>
		/// <typeparam name="T">Serialized-but-unfilled data structure type</typeparam>
		/// <param name="item">Object to write</param>
		/// <param name="rowInfoAdder">Method to additionally configure row info of written object</param>
		/// <returns>Id assigned to the object that has been written</returns>
		public long Write<T>(T item, AddRowInfoDelegate rowInfoAdder)
			where T : IDbSerializable {
			long result;
			lock (PadLock) {
				DbSchema schema;

				Record r;
				result = this.WriteItem<T>(item, rowInfoAdder, out schema, out r);
				this.WriteRelatedContent(schema, r, result);
			}
			return result;
		}

		/// <summary>Checks database for the existence of the table which holds the serialized type</summary>
		/// <typeparam name="T">Type of serialized data structure</typeparam>
		/// <returns>True if table found</returns>
		public bool ContainsTable<T>()
			where T : IDbSerializable {
			DbSchema schema;

			lock (PadLock) {
				schema = this.SchemaFromType<T>();
				this.BeginExecute();

				// The "limit 1" syntax must be understood by the engine behind this store. A table
				// that exists but holds no rows reports false.
				string query = string.Format("SELECT * FROM {0} limit 1", schema.TableName);

				object value = this.ExecuteScalar(query);
				this.EndExecute();
				return value != null;
			}
		}

		/// <summary>
		/// Writes incoming object
		/// </summary>
		/// <typeparam name="T">Serialized-but-unfilled data structure type</typeparam>
		/// <param name="item">Object to write</param>
		/// <returns>Id of object that has been written</returns>
		public long Write<T>(T item)
			where T : IDbSerializable {
			return this.Write<T>(item, null);
		}

		/// <summary>Writes a set of objects to the data base</summary>
		/// <typeparam name="T">Serialized-but-unfilled data structure type</typeparam>
		/// <param name="items">Items to be written</param>
		/// <param name="addition">Optional method to configure each object's row info</param>
		/// <returns>Key-value database records list of added objects</returns>
		public List<Record> Write<T>(IEnumerable<T> items, AddRowInfoDelegate addition)
			where T : IDbSerializable {
			List<Record> result;
			lock (PadLock) {
				DbSchema schema = null;

				long nextId = -1;

				// With an empty sequence the schema stays null and Insert receives an empty list
				// with a null schema.
				T firstItem = items.FirstOrDefault();

				if (firstItem != null) {
					schema = this.SchemaFromItem<T>(firstItem);
					if (_isTemporary)
						schema.MakeTemporary();

					// Ids for the batch are expected to follow one another, starting at nextId.
					nextId = this.PrepareNextId<T>(schema);
				}

				BeginTransaction();

				List<Record> list = this.InsertItems(schema, items, addition);
				foreach (Record item in list) {
					this.WriteRelatedContent(schema, item, nextId);

					// Each record is paired with an id one greater than the one before it, in
					// insertion order.
					nextId++;
				}

				CommitTransaction();

				result = list;
			}
			return result;
		}

		/// <summary>Writes a set of objects to the data base</summary>
		/// <typeparam name="T">Serialized-but-unfilled data structure type</typeparam>
		/// <param name="content">Objects to write</param>
		/// <returns>Key-value database records list of added objects</returns>
		public List<Record> Write<T>(IEnumerable<T> content)
			where T : IDbSerializable {
			return Write(content, null);
		}

		/// <summary>Deletes all matching objects</summary>
		/// <typeparam name="T">Serialized-but-unfilled data structure type</typeparam>
		public void DeleteAll<T>()
			where T : IDbSerializable {
			List<string> list = new List<string>();

			// Clears the main table, every related table and their connection tables, all in one
			// transaction.
			DbSchema schema = SchemaFromType<T>();
			list.Add(schema.TableName);
			foreach (DbSchema item in schema.Many) {
				list.Add(item.TableName);
				DbSchema schema2 = schema.CreateConnectionTo(item);
				list.Add(schema2.TableName);
			}

			this.ClearTables(list.ToArray());
		}

		/// <summary>Deletes filtered objects</summary>
		/// <typeparam name="T">Serialized-but-unfilled data structure type</typeparam>
		/// <param name="condition">Query condition</param>
		/// <param name="values">Optional additional values</param>
		public void Delete<T>(string condition, params object[] values)
			where T : IDbSerializable {
			lock (PadLock) {
				DbSchema schema = this.SchemaFromType<T>();
				// Applied here as well as in SchemaFromType, so a temporary store targets
				// temporary tables.
				if (_isTemporary)
					schema.MakeTemporary();

				this.DeleteWhere(condition, values, schema);
			}
		}

		/// <summary>Deletes specific object</summary>
		/// <typeparam name="T">Serialized-but-unfilled data structure type</typeparam>
		/// <param name="item">Desired object to delete from the database</param>
		public void Delete<T>(T item)
			where T : IDbSerializable {
			lock (PadLock) {
				DbSchema sch = null;
				// sch is always null at this point, so the schema always comes from the item.
				if (sch == null)
					sch = this.SchemaFromItem<T>(item);
				if (_isTemporary)
					sch.MakeTemporary();

				Record r = new Record(sch);
				item.WriteTo(r);

				string condition = sch.CreateSqlMatchCondition(r);
				this.DeleteWhere(condition, new object[0], sch);
			}
		}

		private DbSchema SchemaFromItem<T>(T item)
			where T : IDbSerializable {
			DbSchema result = null;
			if (result == null) {
				result = item.GetSchema();
			}
			return result;
		}

		/// <summary>Closes the data base</summary>
		public void Dispose() {
			// Dispose only closes the active connection; CloseAll must be called separately to
			// close everything.
			this.Close();
		}
	}
}
