using System;
using System.Collections.Generic;
using System.Data;
using System.Data.Common;
using System.Diagnostics;
using System.Diagnostics.CodeAnalysis;
using System.Linq;
using System.Text;

namespace BraneRix.ComponentModel
{
	/// <include path='Docs/AdoData.xmldoc' file='Type[@name="AdoData"]/*'/>
	public class AdoData : BaseData
	{
		readonly IDataSource _source;
		DbCommand _dbCommand;

		/// <include path='Docs/AdoData.xmldoc' file='Constructor[@name="PublicConstructor"]/*'/>
		public AdoData(IDataSource source)
		{
			_source = source;
		}

		/// <include path='Docs/AdoData.xmldoc' file='Constructor[@name="ProtectedConstructor"]/*'/>
		protected AdoData(AdoData source, bool isTemporary)
			: base(isTemporary)
		{
			_source = source._source;
			_dbCommand = source._dbCommand;
		}

		/// <summary>
		/// Fills a DataSet with all the records from an ADO.NET query.
		/// </summary>
		/// <param name="schema">The <see cref="DbSchema"/> for the records.</param>
		/// <param name="adapter">The <see cref="DbDataAdapter"/> to fill the <see cref="DataSet"/>.</param>
		/// <returns>The <see cref="DataSet"/> with loaded records.</returns>
		static DataSet FillDataSet(DbSchema schema, DbDataAdapter adapter)
		{
			DataSet ds = new DataSet();
			return FillDataSet(ds, schema, adapter);
		}

		/// <summary>
		/// Fills a DataSet with all the records from an ADO.NET query.
		/// </summary>
		/// <param name="ds">The <see cref="DataSet"/> to be filled by <paramref name="adapter"/>.</param>
		/// <param name="schema">The <see cref="DbSchema"/> for the records.</param>
		/// <param name="adapter">The <see cref="DbDataAdapter"/> to fill the <see cref="DataSet"/>.</param>
		/// <returns>The <see cref="DataSet"/> with loaded records.</returns>
		static DataSet FillDataSet(DataSet ds, DbSchema schema, DbDataAdapter adapter)
		{
			adapter.Fill(ds, schema.Id);
			return ds;
		}

		/// <summary>
		/// Creates DbParameters for every field in the supplied column list.
		/// </summary>
		/// <param name="schema">The <see cref="DbSchema"/> object for for the records.</param>
		/// <param name="columns">An enumerable list of columns to create parameters for.</param>
		/// <param name="command">The DbCommand to associate the created parameters with.</param>
		static Dictionary<string, DbParameter> CreateParameters(DbSchema schema, IList<string> columns, DbCommand command)
		{
			Dictionary<string, DbParameter> ret = new Dictionary<string, DbParameter>();

			StringBuilder columnList = new StringBuilder() ;
			StringBuilder valueList = new StringBuilder() ;

			foreach (string column in columns)
			{
				if (columnList.Length == 0)
				{
					columnList.Append(column);
					valueList.Append('?');
				}
				else
				{
					columnList.Append(String.Format(", {0}", column));
					valueList.Append(", ?");
				}
				DbParameter parameter = command.CreateParameter();
				command.Parameters.Add(parameter);
				ret.Add(column, parameter);
			}
			command.CommandText = string.Format("INSERT INTO [{0}] ( {1} ) VALUES ( {2} )", schema.TableName, columnList, valueList);

			return ret;
		}

		/// <summary>
		/// Closes all open datasources.
		/// </summary>
		protected override void InternalCloseAll()
		{
			_source.CloseAll();
		}

		/// <summary>
		/// Closes the current datasource.
		/// </summary>
		protected override void InternalCloseActive()
		{
			_source.CloseActive();
		}

		/// <summary>
		/// Creates a new temporary <see cref="IData"/> instance to save recordsets in memory.
		/// </summary>
		/// <returns>A new, uninitialized <see cref="IData"/> instance for the temporary recordsets.</returns>
		protected override IData InternalNewTemporary()
		{
			return new AdoData(this, true);
		}

		/// <summary>
		/// Checks to see if a specific table exists in the active datasource.
		/// </summary>
		/// <param name="tableName">The name of the table to see if it exists.</param>
		/// <returns>A boolean value indicating wheter or not the table exists.</returns>
		public override bool TableExists(string tableName)
		{
			lock (PadLock)
				return TableExistsInternal(tableName);
		}

		bool TableExistsInternal(string tableName)
		{
			// Check all of the tableNames that are already known to exist.
			if (!IsMissing(tableName))
				return true;

			// Unknown table, see if the table actually exists.
			DataRow[] rows = _source.Connection.GetSchema("Tables").Select(string.Format("TABLE_name = '{0}'", EscapeFilterValue(tableName)));
			if (rows.Length > 0)
			{
				AddExistingtable(tableName);
				return true;
			}
			return false;
		}

		static string EscapeFilterValue(string value)
		{
			return value == null ? null : value.Replace("'", "''");
		}

		/// <summary>
		/// Checks to see if a specific column exists in the supplied <paramref name="tableName"/> in the active datasource.
		/// </summary>
		/// <param name="tableName">The name of the table to check for the existance of <paramref name="columnName"/>.</param>
		/// <param name="columnName">The name of the column that might exist in table <paramref name="tableName"/>.</param>
		/// <returns>A boolean indicating whether or not the <paramref name="columnName"/> exists in table <paramref name="tableName"/></returns>
		public override bool ColumnExists(string tableName, string columnName)
		{
			lock (PadLock)
				return ColumnExistsInternal(tableName, columnName);
		}

		bool ColumnExistsInternal(string tableName, string columnName)
		{
			DataRow[] rows = _source.Connection.GetSchema("Columns").Select(string.Format("TABLE_NAME = '{0}' AND COLUMN_NAME = '{1}'", EscapeFilterValue(tableName), EscapeFilterValue(columnName)));
			if (rows.Length > 0)
			{
				DataRow row = rows.First();

				//table exists
				bool exists = false;
				row.ItemArray.ToList().ForEach(item =>
				{
					if (item.Equals(columnName))
						exists = true;
				});
				return exists;
			}
			return false;
		}

		/// <summary>
		/// Handles the reading of a single recordset from the active datasource.
		/// </summary>
		/// <param name="schema">The <see cref="DbSchema"/> object that defines the DbRecord to read.</param>
		/// <param name="condition">The SQL filter that will be appended to the query.</param>
		/// <param name="values">Optional parameter values that may refernced in the <paramref name="condition"/>.</param>
		/// <returns>A <see cref="Records"/> object containg all records that matched the <paramref name="condition"/>.</returns>
		protected override Records Read(DbSchema schema, string condition, params object[] values)
		{
			if (TableExistsInternal(schema.TableName))
			{
				using (DbDataAdapter adabter = CreateDataAdapter(schema, condition, values))
				{
					DataSet ds = FillDataSet(schema, adabter);
					LoadConnections(schema, ds);

					return new Records(schema, new DbDataSetTableContainer(ds));
				}
			}
			return new Records(schema, null);
		}

		/// <summary>
		/// Implements inserting of new records into the supplied schema.
		/// </summary>
		/// <param name="schema">The schema of the records.</param>
		/// <param name="records">The enumerable list of records to be inserted.</param>
		/// <returns>The list of inserted records.</returns>
		protected override List<Record> Insert(DbSchema schema, IEnumerable<Record> records)
		{
			List<Record> ret = new List<Record>();

			BeginExecute();
			Dictionary<string, DbParameter> parameters = null;

			foreach (Record record in records)
			{
				List<string> columns = new List<string>(record.FieldNames);

				List<object> values = columns.Select(column => record[column]).ToList();

				if (parameters == null)
					parameters = CreateParameters(schema, columns, _dbCommand);

				for (int i = 0; i < columns.Count; i++)
					parameters[columns[i]].Value = values[i];

				_dbCommand.ExecuteNonQuery();

				ret.Add(record);
			}

			EndExecute();

			return ret;
		}

		/// <summary>
		/// Implements the writing of one to many mapping information.
		/// </summary>
		/// <param name="oneId">The ID of the one side of the one to many map.</param>
		/// <param name="manyIds">The IDs of hte many side of the one to mapy map.</param>
		/// <param name="connectionSchema">The schema to use to create the one to many map.</param>
		/// <param name="oneFieldName">The name of the field for the one side of the map.</param>
		/// <param name="manyFieldName">The name of the field for the many side of the map.</param>
		protected override void WriteOneToMany(long oneId, long[] manyIds, DbSchema connectionSchema, string oneFieldName, string manyFieldName)
		{
			_dbCommand.CommandText = string.Format("INSERT INTO [{0}] ( {1}, {2} ) VALUES ( ?, ?)", connectionSchema.TableName, oneFieldName, manyFieldName);

			DbParameter oneParameter = _dbCommand.CreateParameter();
			DbParameter manyParameter = _dbCommand.CreateParameter();

			_dbCommand.Parameters.Add(oneParameter);
			_dbCommand.Parameters.Add(manyParameter);

			oneParameter.Value = oneId;

			foreach (long manyId in manyIds)
			{
				manyParameter.Value = manyId;

				_dbCommand.ExecuteNonQuery();
			}
		}

		/// <summary>
		/// Runs a simple query that returns a list of <see cref="Record"/> instances.
		/// </summary>
		/// <param name="query">The query to be executed.</param>
		/// <returns>A generic list containing <see cref="Record"/> instances for the returned data.</returns>
		protected override List<Record> RunQuery(string query)
		{
			List<Record> records = new List<Record>();
			using (DbDataAdapter adapter = _source.CreateAdapter(query))
			{
				DataTable table = new DataTable();
				adapter.Fill(table);
				records.AddRange(table.Rows.Cast<DataRow>().Select<DataRow, Record>(ToRecord));
			}
			return records;
		}

		/// <summary>
		/// Method used to execute general SQL that does not have
		/// a specific db provider implementation (i.e. create triggers).
		/// </summary>
		[SuppressMessage("Microsoft.Security", "CA2100:Review SQL queries for security vulnerabilities")]
		public override void RunNonQuery(string query)
		{
			lock (PadLock)
			{
				BeginExecute();
				ExecuteNonQuery(query);
				EndExecute();
			}
		}

		/// <summary>
		/// Implements converting records queried by a specified query string into
		/// a list of typed records. Used by linq.
		/// </summary>
		/// <typeparam name="T">The type of record to be converted and returned.</typeparam>
		/// <param name="query">The query used to retrieve raw records.</param>
		/// <returns>An array of records converted to the type specified in the input template parameter.</returns>
		public override T[] RunQueryFiltered<T>(string query)
		{
			lock (PadLock)
			{
				DbSchema schema = SchemaFromType<T>();

				if (TableExistsInternal(schema.TableName))
				{
					IEnumerable<Record> records = RunQuery(query);
					T[] ret = records.ConvertTo<T>();
					return ret;
				}
				return new T[0];
			}
		}

		/// <summary>
		/// Handles pre-execution logic so that transaction will work propery.
		/// </summary>
		[SuppressMessage("Microsoft.Security", "CA2100:Review SQL queries for security vulnerabilities")]
		protected override void BeginExecute()
		{
			_dbCommand = _source.Connection.CreateCommand();
			if (_source.Transaction != null)
				_dbCommand.Transaction = _source.Transaction;
		}

		/// <summary>
		/// Execute a provided query without expecting a result.
		/// </summary>
		/// <param name="sql">The SQL statement to be run.</param>
		[DebuggerStepThrough()]
		protected override void ExecuteNonQuery(string sql)
		{
			_dbCommand.CommandText = sql;
			_dbCommand.ExecuteNonQuery();
		}

		/// <summary>
		/// Execute a provided query and read a single return value result.
		/// </summary>
		/// <param name="sql">The SQL statement to be run.</param>
		protected override object ExecuteScalar(string sql)
		{
			_dbCommand.CommandText = sql;
			return _dbCommand.ExecuteScalar();
		}

		/// <summary>
		/// Handles post-execution logic so that transaction will work propery.
		/// </summary>
		protected override void EndExecute()
		{
			_dbCommand.Dispose();
			_dbCommand = null;
		}

		/// <summary>
		/// Starts a database transaction.
		/// </summary>
		public override void BeginTransaction()
		{
			lock (PadLock)
				_source.BeginTransaction();
		}

		/// <summary>
		/// Commits a currently open database transaction.
		/// </summary>
		public override void CommitTransaction()
		{
			lock (PadLock)
				_source.CommitTransaction();
		}

		/// <summary>
		/// Cancels a currently open database transaction.
		/// </summary>
		public override void CancelTransaction()
		{
			lock (PadLock)
				_source.CancelTransaction();
		}

		/// <summary>
		/// Creates a <see cref="DbDataAdapter"/> instance based on a schema and conditions.
		/// </summary>
		/// <param name="schema">The <see cref="DbSchema"/> object for the instance.</param>
		/// <param name="condition">The SQL filter to be applied to <see cref="DbDataAdapter"/>'s query.</param>
		/// <param name="values">Optional parameter values may be used in the SQL filter.</param>
		/// <returns>A configured DbDataAdapter instance.</returns>
		DbDataAdapter CreateDataAdapter(DbSchema schema, string condition, object[] values)
		{
			string formattedFilter = DataExtensions.pq(condition, values);
			string whereClause = string.IsNullOrEmpty(formattedFilter) ? string.Empty : string.Format("WHERE {0}", formattedFilter);

			string sql = string.Format("SELECT * FROM [{0}] {1}", schema.TableName, whereClause);

			return _source.CreateAdapter(sql);
		}

		/// <summary>
		/// Handles the loading of any records that are connected to/from the specified schema.
		/// </summary>
		/// <param name="schema">The <see cref="DbSchema"/> instance that describes the connections.</param>
		/// <param name="ds">The <see cref="DataSet"/> instance to fill with the connected records.</param>
		[SuppressMessage("Microsoft.Security", "CA2100:Review SQL queries for security vulnerabilities")]
		void LoadConnections(DbSchema schema, DataSet ds)
		{
			//Load schema connection recordsets.
			foreach (DbSchema connectionSchema in schema.Many)
			{
				if (IsTemporary)
					connectionSchema.MakeTemporary();

				DbSchema conSchema = schema.CreateConnectionTo(connectionSchema);

				// Only load the related recordset if the tables exist in the DB.
				if (TableExistsInternal(connectionSchema.TableName) && TableExistsInternal(conSchema.TableName))
				{
					//Build sql string to get related records for our recordset. (
					// Each related row carries its owner's id, ordered by it, as Record's child lookup reads them.
					string sql = string.Format("SELECT C.[{0}], R.* FROM [{2}] AS R INNER JOIN [{3}] AS C ON R.[Id] = C.[{1}]\r\nORDER BY C.[{0}]",
						DbSchema.ToIdFieldName(schema),
						DbSchema.ToIdFieldName(connectionSchema),
						connectionSchema.TableName,
						conSchema.TableName);

					DbDataAdapter adapter = _source.CreateAdapter(sql);
					FillDataSet(ds, connectionSchema, adapter);

					// Recursivly process any children of the connected schema.
					LoadConnections(connectionSchema, ds);
					adapter.Dispose();
				}
			}
		}

		/// <summary>
		/// Converts a <see cref="DataRow"/> into a <see cref="Record"/>
		/// </summary>
		/// <param name="dataRow">The DataRow to convert.</param>
		/// <returns>The Record object with the same values as <paramref name="dataRow"/>.</returns>
		static Record ToRecord(DataRow dataRow)
		{
			return new Record(new DbDataRow(dataRow));
		}
	}
}
