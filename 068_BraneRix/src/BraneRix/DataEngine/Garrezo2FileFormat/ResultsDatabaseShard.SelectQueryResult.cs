/*
 * Runs raw SQL text on the shard's connection and yields each result row as a map from column name
 * to value text.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Data.Common;
using System.Data.SQLite;

namespace BraneRix.DataEngine.Garrezo2FileFormat
{
	public partial class ResultsDatabaseShard : IDisposable {
		/// <summary>
		/// This is an iterator, so the query runs only once enumeration starts, and the connection
		/// must still be open then. The command and reader are disposed when enumeration ends or is
		/// abandoned.
		/// </summary>
		public IEnumerable<Dictionary<string, string>> SelectQueryResult(string query) {
			using (DbCommand dbCommand = connection.CreateCommand()) {
				dbCommand.CommandText = query;
				using (DbDataReader dataReader = dbCommand.ExecuteReader()) {
					while (dataReader.Read()) {
						Dictionary<string, string> row = new Dictionary<string, string>();
						for (int i = 0; i < dataReader.FieldCount; i++) {
							// A database NULL becomes "" here. Two columns with the same name,
							// such as a.id and b.id, make Add throw.
							row.Add(dataReader.GetName(i), dataReader.GetValue(i).ToString());
						}
						yield return row;
					}
				}
			}
		}

	}

}
