/*
 * Reads a folder of dBase files through the 64-bit OLE DB provider, treating each .dbf file in the
 * folder as a table. Table listing reads the file system directly, while testing and reading run a
 * SELECT against the table's file path.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Data.Common;
using System.Data.OleDb;
using System.IO;

namespace BraneRix.VLINKInterface
{
    class VLinkdBase64Connection : VLinkConnection
    {
        private readonly string _path;
        public VLinkdBase64Connection(string path)
        {
            _path = path;
        }

        /// <summary>
        /// Succeeds only if a SELECT on the named table's .dbf file runs. Any exception, such as a
        /// missing file or provider, gives false.
        /// </summary>
        public override bool TestConnection(string table)
        {
            OleDbConnection con = null;
            try
            {
                con = GetConnection();
                var sqlQuery = string.Format(VLinkConstants.dBaseSelectStatement, GetDatabaseFileName(table));
     
                con.Open();
                OleDbCommand cmd = new OleDbCommand(sqlQuery, con);
                cmd.ExecuteReader();
                return true;
            }
            catch(Exception)
            {
                return false;
            }
            finally
            {
                if(con != null)
                    con.Close();
            }
        }

        public override string[] GetTables()
        {
            // A missing folder gives an empty array. Otherwise each .dbf file name, without its
            // extension, is one table.
            if(Directory.Exists(_path))
            {
                var files = Directory.GetFiles(_path, "*.dbf");
                List<string> tables = new List<string>();
                foreach(var path in files)
                {
                    tables.Add(Path.GetFileNameWithoutExtension(path));
                }
                return tables.ToArray();
            }

            return new string[0];
        }

        public override DbDataReader GetDataReader(string table)
        {
            OleDbConnection con = GetConnection();
            // The query uses the full .dbf path rather than the bare table name. CloseConnection
            // ties the connection's lifetime to the reader returned to the caller.
            var query = string.Format(VLinkConstants.dBaseSelectStatement, GetDatabaseFileName(table));
            con.Open();
            OleDbCommand cmd = new OleDbCommand(query, con);
            return cmd.ExecuteReader(CommandBehavior.CloseConnection);
        }

        public override void CloseDataReader(DbDataReader reader)
        {
            if(reader != null)
                reader.Close();
        }

        private OleDbConnection GetConnection()
        {
            return new OleDbConnection(GetConnectionString());
        }

        private string GetConnectionString()
        {   
            // The provider's Data Source is the folder itself, not a file.
            return string.Format(VLinkConstants.dBase64ConnectionString, GetDatabasePath());
        }

        private string GetDatabasePath()
        {
            // Strips trailing separators, so "C:\data\" becomes "C:\data".
            return _path.TrimEnd('\\', '/');
        }

        private string GetDatabaseFileName(string databaseName)
        {
            // For example, a table named PATIENTS in folder C:\data gives C:\data\PATIENTS.dbf.
            return Path.Combine(_path, databaseName+VLinkConstants.dBaseExtension);
        }
    }
}
