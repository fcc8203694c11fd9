/*
 * Provides SQLite-backed storage over an IDataSource, wrapping each public operation in PadLock
 * before calling private helpers. Reads load the main table into a DataSet through a data reader,
 * then recursively add one table per one-to-many relation, joined through a connection table.
 * Writes share the _command field: BeginExecute creates it on the source connection and enlists it
 * in the current transaction, the insert and execute methods reuse it, and EndExecute disposes it
 * and sets it to null, so those methods must run between the two. Table checks consult IsMissing
 * first, then query sqlite_master and record any table found with AddExistingTable.
 */
using System;
using System.Data;
using System.Data.Common;
using System.Diagnostics;
using System.Linq;
using System.Text;
using Microsoft.Data.Sqlite;
using Lorvitor.ComponentModel;
using Lorvitor.ComponentModel.Extensions;

namespace BraneRix.Data.Sqlite
{
	public class AdoData : BaseData
	{
		/// <summary>
		/// Used for those classes that need to be notified when this database connection is about to be closed.
		/// </summary>
		public delegate void DisposingDelegate(string dbFilePath);

		/// <summary>
		/// Raised at the end of Dispose, after the connection is closed, with the file path
		/// captured by the public constructor.
		/// </summary>
		public event DisposingDelegate OnDispose;


		private readonly IDataSource _source;
		private readonly string      _filePath;
		/// <summary>
		/// Holds a command only between BeginExecute and EndExecute; Insert, WriteOneToMany and
		/// PrepareCommand assume it is set.
		/// </summary>
		private DbCommand            _command;

		public AdoData(IDataSource source)
		{
			_source = source;
			_filePath = ((DbConnection)source.Connection).DataSource;
		}

		/// <summary>
		/// The temporary copy shares the parent's source and its current command reference, so both
		/// work on the same connection.
		/// </summary>
		protected AdoData(AdoData source, bool isTemporary)
			: base(isTemporary)
		{
			_source = source._source;
			_command = source._command;
		}

		private static System.Collections.Generic.Dictionary<string, DbParameter> InitializeParameterizedInsert(DbSchema schema, System.Collections.Generic.IEnumerable<string> fields, DbCommand command)
		{
			var parameters = new System.Collections.Generic.Dictionary<string, DbParameter>();

			var fieldNames = new StringBuilder();
			var fieldParams = new StringBuilder();

			foreach (string field in fields)
			{
				if (fieldNames.Length == 0)
				{
					fieldNames.Append(field);
					fieldParams.Append("@" + field);
				}
				else
				{
					fieldNames.Append(string.Format(", {0}", field));
					fieldParams.Append(", @" + field);
				}

				DbParameter parameter = command.CreateParameter();

				parameter.ParameterName = "@" + field;

				if (command.Parameters.Contains(parameter.ParameterName))
				{
					command.Parameters.Remove(command.Parameters[parameter.ParameterName]);
				}

				command.Parameters.Add(parameter);

				parameters.Add(field, parameter);
			}

			command.CommandText = string.Format("INSERT INTO {0}({1}) VALUES({2})", schema.TableName, fieldNames, fieldParams);

			return parameters;
		}

		public override bool TableExists(string tableName)
		{
			lock (PadLock)
			{
				return TableExistsInternal(tableName);
			}
		}

		public override bool ColumnExists(string tableName, string columnName)
		{
			lock (PadLock)
			{
				return ColumnExistsInternal(tableName, columnName);
			}
		}

		public override void RunNonQuery(string query, params object[] values)
		{
			lock (PadLock)
			{
				BeginExecute();
				ExecuteNonQuery(query, values);
				EndExecute();
			}
		}

		/// <summary>
		/// If the table for T does not exist, the query is not run and an empty array is returned.
		/// </summary>
		public override T[] RunQueryFiltered<T>(string query, params object[] values)
		{
			lock (PadLock)
			{
				DbSchema schema = this.SchemaFromType<T>();
				if (TableExistsInternal(schema.TableName))
				{
					System.Collections.Generic.List<Record> records = RunQuery(query, schema, values);
					return records.ConvertTo<T>();

				}
			}

			return new T[] { };
		}

		/// <summary>
		/// String representing the file path or identifier to the backup location.
		/// </summary>
		public override void BackupDatabase(string destination)
		{
			lock (PadLock)
			{
				// Opens a separate source for the destination, copies the live database into it,
				// then closes every connection of that destination source.
				var destinationSource = new InteropDataSource(destination);
				_source?.Connection.BackupDatabase(destinationSource.Connection);
				destinationSource.CloseAll();
			}
		}

		public override void BeginTransaction()
		{
			lock (PadLock)
			{
				_source.BeginTransaction();
			}
		}

		public override void CommitTransaction()
		{
			lock (PadLock)
			{
				_source.CommitTransaction();
			}
		}

		public override void CancelTransaction()
		{
			lock (PadLock)
			{
				_source.CancelTransaction();
			}
		}

		protected override IData InternalNewTemporary()
		{
			return new AdoData(this, true);
		}

		protected override Records Read(DbSchema schema, string condition, params object[] values)
		{
			// A missing table yields a Records with a null container instead of running a query.
			if (!TableExistsInternal(schema.TableName))
			{
				return new Records(schema, null);
			}

			using (DbDataReader reader = CreateReader(schema, condition, values))
			{
				var  dataSet = FillDataSet(schema, reader);

				AddRelationalData(schema, dataSet);

				return new Records(schema, new DbDataSetTableContainer(dataSet));
			}
		}

        /// <summary>
        /// Runs its own BeginExecute/EndExecute pair and returns the input records in order. The
        /// statement is rebuilt only when a record's field list differs from the previous one, in
        /// content or order. For example, records with (id, name), (id, name) and then (id) prepare
        /// the statement twice.
        /// </summary>
        protected override System.Collections.Generic.List<Record> Insert(DbSchema schema, System.Collections.Generic.IEnumerable<Record> records)
		{
			var ids = new System.Collections.Generic.List<Record>();

			BeginExecute();

			System.Collections.Generic.Dictionary<string, DbParameter> parameters = null;

			foreach (Record record in records)
			{
                var fieldNames = new System.Collections.Generic.List<string>(record.FieldNames);

                var values = fieldNames.Select(field => record[field]).ToList();

				if (parameters == null || Enumerable.SequenceEqual<string>(parameters.Keys, fieldNames) == false)
				{
					parameters = InitializeParameterizedInsert(schema, fieldNames, _command);
				}

				// Prevents insertion of NaN.
				for (int i = 0; i < fieldNames.Count; i++)
				{
					// A NaN value (a time (Ticks) field's, or a double's such as an index entry's BMI without height
					// and weight) is stored as NULL, as SQLite itself does; Microsoft.Data.Sqlite refuses to bind NaN.
					if (schema.Fields.ContainsKey(fieldNames[i]) && values[i] is double && (double.IsNaN((double)values[i])))
					{
						values[i] = DBNull.Value;
					}

					// Parameter values are replaced in place, so the prepared text is reused for
					// every record with the same fields.
					parameters[fieldNames[i]].Value = values[i];
				}

				_command.ExecuteNonQuery();

				ids.Add(record);
			}


			EndExecute();

            return ids;
		}

		/// <summary>
		/// Uses the shared _command, so BeginExecute must have run first. oneId stays fixed while
		/// one row is written per many id; oneId 5 with manyIds {7, 9} inserts (5, 7) and (5, 9),
		/// and an empty array inserts nothing.
		/// </summary>
		protected override void WriteOneToMany(long oneId, long[] manyIds, DbSchema connectionSchema, string oneFieldName, string manyFieldName)
		{
			_command.CommandText = string.Format("INSERT INTO {0}({1}, {2}) VALUES(@{1}, @{2})", connectionSchema.TableName, oneFieldName, manyFieldName);

			var oneParameter = _command.CreateParameter();
			oneParameter.ParameterName = "@" + oneFieldName;

			var manyParameter = _command.CreateParameter();
			manyParameter.ParameterName = "@" + manyFieldName;

			_command.Parameters.Add(oneParameter);
			_command.Parameters.Add(manyParameter);

			oneParameter.Value = oneId;

			foreach (long value in manyIds)
			{
				manyParameter.Value = value;

				_command.ExecuteNonQuery();
			}
		}

		protected override System.Collections.Generic.List<Record> RunQuery(string query, DbSchema schema, params object[] values)
		{
            var records = new System.Collections.Generic.List<Record>();

			// The query and its values go to the source's own reader, not to _command, so no
			// BeginExecute is needed here.
			using (SqliteDataReader reader = _source.CreateReader(query, values))
			{
				var dataTable = FillDataTable(schema, reader);
				records.AddRange(dataTable.Rows.Cast<DataRow>().Select(row => new Record((IDbRow) new DbDataRow(row), schema, null, 0)));
			}

			return records;
		}

		/// <summary>
		/// The table is named after schema.Id so FillDataSet can detect a repeated schema. Only the
		/// first column with a given name is kept.
		/// </summary>
		private static DataTable FillDataTable(DbSchema schema, DbDataReader reader)
		{
			var dataTable = new DataTable();
			dataTable.TableName = schema.Id;

            var columnNames = new System.Collections.Generic.List<string>();

			var columnDataTypes = new System.Collections.Generic.Dictionary<string, Type>();

			int columnCount = 0;
			for (var i = 0; i < reader.FieldCount; i++)
			{
				var columnName = reader.GetName(i);

				if (!dataTable.Columns.Contains(columnName))
				{
					var column = new DataColumn(columnName, reader.GetFieldType(i));

					dataTable.Columns.Add(column);

					columnNames.Add(column.ColumnName);

					columnDataTypes.Add(column.ColumnName, column.DataType);

					columnCount++;
				}
			}

			while (reader.Read())
			{
				var newRow = dataTable.NewRow();

				foreach (var columnName in columnNames)
				{
					var value = reader[columnName];

					// A value whose runtime type differs from the type reported by GetFieldType is
					// stored as DBNull; for example, text in a column typed long. A SQL NULL
					// arrives as DBNull.Value, whose type never matches, so it also stays DBNull.
					if (columnDataTypes[columnName] == value.GetType())
					{
						newRow[columnName] = value;
					}
					else
					{
						newRow[columnName] = DBNull.Value;
					}
				}

				dataTable.Rows.Add(newRow);
			}

			return dataTable;
		}

        private static DataSet FillDataSet(DbSchema schema, DbDataReader reader)
		{
			var dataSet = new DataSet();

			return FillDataSet(dataSet, schema, reader);
		}

		/// <summary>
		/// When a table with the same name is already present, an empty one is replaced, but one
		/// with rows is kept and the newly read table is dropped. This matters when the recursion
		/// reaches the same schema twice.
		/// </summary>
		private static DataSet FillDataSet(DataSet dataSet, DbSchema schema, DbDataReader reader)
		{
			var table = FillDataTable(schema, reader);
			if (dataSet.Tables.Contains(table.TableName))
			{
				if (dataSet.Tables[table.TableName].Rows.Count == 0)
				{
					dataSet.Tables.Remove(dataSet.Tables[table.TableName]);
				}
				else
				{
					return dataSet;
				}
			}

			dataSet.Tables.Add(table);

			return dataSet;
		}

		private void PrepareCommand(string sql, object[] values)
		{
			// Clearing first keeps parameters of an earlier statement from being sent with this
			// one.
			_command.Parameters.Clear();

			_command.CommandText = sql;

			SetParametersOn(_command, values);
		}

		private bool TableExistsInternal(string tableName)
		{
			// A table not reported missing is taken as existing without querying the database.
			if (IsMissing(tableName) == false)
			{
				return true;
			}

			if (MatchingTableExists(tableName))
			{
				AddExistingTable(tableName);
				return true;
			}

			return false;
		}

		private bool ColumnExistsInternal(string tableName, string columnName)
		{
			// Unlike TableExistsInternal, this path always queries the database and does not
			// update any record of known tables.
			return MatchingTableExists(tableName) && MatchingColumnExistsInTable(tableName, columnName);
		}

		private bool MatchingTableExists(string tableName)
		{
			// The command is enlisted in the source's current transaction, because
			// Microsoft.Data.Sqlite refuses to execute a command without it while the connection
			// has a pending transaction.
			var command = _source.Connection.CreateCommand();
			command.CommandText = "SELECT name FROM sqlite_master WHERE type = 'table' AND name = @name;";
			((DbCommand)command).Transaction = (DbTransaction) _source.Transaction;
			command.Parameters.AddWithValue("@name", (object)tableName ?? DBNull.Value);

			try
			{
				var value = command.ExecuteScalar();
				if (value == null)
				{
					return false;
				}
				// The name must match exactly, and any error during the lookup counts as absent.
				return value.ToString() == tableName;
			}
			catch
			{
				return false;
			}
		}

		private bool MatchingColumnExistsInTable(string tableName, string columnName)
		{
			var command = _source.Connection.CreateCommand();

			try
			{
				// Double quotes in the name are doubled inside the quoted identifier. Only the
				// column names of the result are read, never its rows.
				command.CommandText = "SELECT * FROM \"" + tableName.Replace("\"", "\"\"") + "\"";
				((DbCommand)command).Transaction = (DbTransaction) _source.Transaction;

				var columnNames = new System.Collections.Generic.List<string>();
				using (var reader = command.ExecuteReader())
				{
					for (int i = 0; i < reader.FieldCount; i++)
					{
						columnNames.Add(reader.GetName(i));
					}
				}

				return columnNames.Contains(columnName);
			}
			catch
			{
				return false;
			}
			finally
			{
				command.Dispose();
			}
		}

		protected override void BeginExecute()
		{
			_command = _source.Connection.CreateCommand();

			if (_source.Transaction != null)
			{
				_command.Transaction = (DbTransaction) _source.Transaction;
			}
		}

		[DebuggerStepThrough]
		protected override void ExecuteNonQuery(string sql, params object[] values)
		{
			PrepareCommand(sql, values);
			_command.ExecuteNonQuery();
		}

		protected override object ExecuteScalar(string sql, params object[] values)
		{
			PrepareCommand(sql, values);
			return _command.ExecuteScalar();
		}

		protected override void EndExecute()
		{
			_command?.Dispose();
			_command = null;
		}

        private DbDataReader CreateReader(DbSchema schema, string condition, params object[] parameters)
		{
			// The condition is inserted verbatim; its values are bound as parameters by the source
			// reader.
			string appendix = string.IsNullOrEmpty(condition) ? string.Empty : string.Format(" WHERE {0}", condition);

			// The table name is quoted: names such as "3423423_marker type info" hold spaces or start with a digit.
			string sql = string.Format("SELECT * FROM \"{0}\"{1}", schema.TableName, appendix);

			return _source.CreateReader(sql, parameters);
		}

		/// <summary>
		/// For each many schema, if both it and its connection table exist, this reads the
		/// connection table left-joined to the many table and adds the result to dataSet, then
		/// recurses into that schema's own relations. The query has the form SELECT {parentId},
		/// {childId}, M.* FROM C LEFT JOIN M ON C.{childId} = M.id ORDER BY {parentId}. In a
		/// temporary instance, each many schema is first made temporary.
		/// </summary>
		private void AddRelationalData(DbSchema schema, DataSet dataSet)
		{
			foreach (var manySchema in schema.Many)
			{
				if (IsTemporary)
				{
					manySchema.MakeTemporary();
				}

				var connectionSchema = schema.CreateConnectionTo(manySchema);

				if (TableExistsInternal(manySchema.TableName) && TableExistsInternal(connectionSchema.TableName))
				{
					var sql = string.Format("SELECT {0}, {1}, {2}.* FROM {3}\r\n" +
											"\t\t\t\t\t\t\t\t\t\t\t   LEFT JOIN {2}\r\n" +
											"\t\t\t\t\t\t\t\t\t\t\t   ON {3}.{1} = {2}.{4}\r\n" +
											"\t\t\t\t\t\t\t\t\t\t\t   ORDER BY {0} ASC",
						DbSchema.ToIdFieldName(schema),
						DbSchema.ToIdFieldName(manySchema),
						manySchema.TableName,
						connectionSchema.TableName,
						"id");

					using (SqliteDataReader reader = _source.CreateReader(sql))
					{
						FillDataSet(dataSet, manySchema, reader);

						AddRelationalData(manySchema, dataSet);
					}
				}
			}
		}

		public void CloseConnectionsAndCommands()
		{
			lock (PadLock)
			{
				_source?.CloseAll();
				_command?.Dispose();
			}
		}

		/// <summary>
		/// The event is raised outside the lock, so handlers run without holding PadLock. Only the
		/// active connection is closed.
		/// </summary>
		public override void Dispose()
		{
			lock (PadLock)
			{
				_source.CloseActive();
			}

			OnDispose?.Invoke(_filePath);
		}

		public override string ToString()
		{
			return "AdoData: " + _source?.Connection?.ConnectionString;
		}
	}
}
