/*
 * Implements the data source over ODBC, using the stored connection string as given. Every
 * operation builds a fresh OdbcConnection. Readers keep their connection open until the reader is
 * closed.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Data.Common;
using System.Data.Odbc;
using log4net;

namespace BraneRix.VLINKInterface
{
    class VLinkODBCConnection : VLinkConnection
    {
        private readonly string _connectionString;
        public VLinkODBCConnection(string connectionString)
        {
            _connectionString = connectionString;
        }

        /// <summary>
        /// Succeeds as soon as the connection opens; the table argument is not consulted. A failure
        /// is logged and reported as false. The finally block closes any connection that was
        /// created.
        /// </summary>
        public override bool TestConnection(string table)
        {
            OdbcConnection con = null;
            try
            {
                con = GetConnection();
                con.Open();
                return true;
            }
            catch(Exception e)
            {
                _logger.Error("Failed to connect to ODBC database", e);
                return false;
            }
            finally
            {
                if(con != null)
                    con.Close();
            }
        }

        /// <summary>
        /// Reads table names from the driver's Tables schema collection. Any error is swallowed,
        /// and the names gathered so far are returned, which may be none.
        /// </summary>
        public override string[] GetTables()
        {
            List<string> tables = new List<string>();
            OdbcConnection con = GetConnection();
            try
            {
                con.Open();
                var schema = con.GetSchema(OdbcMetaDataCollectionNames.Tables);
                foreach(DataRow row in schema.Rows)
                {
                    tables.Add(row["TABLE_NAME"] as string);
                }

            }
            catch
            {
            }
            finally
            {
                con.Close();
            }
            return tables.ToArray();
        }

        /// <summary>
        /// The table name is placed directly into the SELECT. With CloseConnection, closing the
        /// reader also closes its connection, so callers must release it through CloseDataReader.
        /// </summary>
        public override DbDataReader GetDataReader(string table)
        {
            OdbcConnection con = GetConnection();
            var query = string.Format(VLinkConstants.dBaseSelectStatement, table);
            con.Open();
            OdbcCommand cmd = new OdbcCommand(query, con);
            return cmd.ExecuteReader(CommandBehavior.CloseConnection);
        }

        public override void CloseDataReader(DbDataReader reader)
        {
            // A null reader is ignored.
            if(reader != null)
                reader.Close();
        }

        /// <summary>
        /// Each call returns a new, unopened connection; the caller opens and closes it.
        /// </summary>
        private OdbcConnection GetConnection()
        {
            return new OdbcConnection(_connectionString);
        }

        private static readonly ILog _logger = LogManager.GetLogger(typeof(VLinkODBCConnection));
    }
}
