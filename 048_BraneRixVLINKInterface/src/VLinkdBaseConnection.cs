/*
 * Reads dBase tables through the ODBC dBase driver, treating each .dbf file in a folder as a
 * table. Table names become file paths under that folder. A name containing a quote, bracket,
 * semicolon, whitespace or an invalid file-name character is rejected with ArgumentException.
 * TestConnection opens and closes its own connection, while GetDataReader leaves its connection to
 * close together with the reader.
 */
using log4net;
using System;
using System.Collections.Generic;
using System.Data;
using System.Data.Common;
using System.Data.Odbc;
using System.IO;

namespace BraneRix.VLINKInterface
{
    internal class VLinkdBaseConnection : VLinkConnection
    {
        private static readonly ILog _logger = LogManager.GetLogger(typeof(VLinkdBaseConnection));

        /// <summary>
        /// These characters are refused because the table name is placed straight into the SQL
        /// text.
        /// </summary>
        private static readonly char[] _unsafeTableNameChars = { ';', '\'', '"', '`', '[', ']', ' ', '\t', '\r', '\n' };

        private readonly string _path;

        public VLinkdBaseConnection(string path)
        {
            _path = path;
        }

        public override bool TestConnection(string table)
        {
            OdbcConnection connection = null;
            try
            {
                connection = GetConnection();

                string query = string.Format("SELECT * FROM {0}", GetDatabaseFileName(table));

                connection.Open();
                OdbcCommand command = new OdbcCommand(query, connection);
                // Success only means the query ran, since the reader is never read; any error is
                // logged and reported as false.
                command.ExecuteReader();

                return true;
            }
            catch (Exception ex)
            {
                _logger.Error("Failed to connect to data base, test.", ex);
                return false;
            }
            finally
            {
                if (connection != null)
                {
                    connection.Close();
                }
            }
        }

        public override string[] GetTables()
        {
            // List files
            if (Directory.Exists(_path))
            {
                // Only *.dbf files count, and names come back without the extension, so
                // PATIENTS.dbf gives PATIENTS; a missing folder yields an empty array.
                string[] files = Directory.GetFiles(_path,"*.dbf");
                List<string> tables = new List<string>();
                foreach (string file in files)
                {
                    tables.Add(Path.GetFileNameWithoutExtension(file));
                }
                return tables.ToArray();
            }
            return new string[0];
        }

        /// <summary>
        /// The connection stays open with the reader; callers must pass the reader to
        /// CloseDataReader, and closing it also closes the connection.
        /// </summary>
        public override DbDataReader GetDataReader(string table)
        {
            OdbcConnection connection = GetConnection();
            string query = string.Format("SELECT * FROM {0}", GetDatabaseFileName(table));

            connection.Open();
            OdbcCommand command = new OdbcCommand(query, connection);
            return command.ExecuteReader(CommandBehavior.CloseConnection);
        }

        public override void CloseDataReader(DbDataReader reader)
        {
            if (reader != null)
            {
                reader.Close();
            }
        }

        private OdbcConnection GetConnection()
        {
            return new OdbcConnection(GetConnectionString());
        }

        private string GetConnectionString()
        {
            // Doubled braces give literal braces under string.Format, and SourceDB receives the
            // folder with exactly one trailing backslash.
            return string.Format("Driver={{Microsoft dBase Driver (*.dbf)}};SourceType=DBF;SourceDB={0}\\;Exclusive=No; Collate=Machine;NULL=NO;DELETED=NO;BACKGROUNDFETCH=NO;", GetDatabasePath());
        }

        private string GetDatabasePath()
        {
            // Trailing slashes are trimmed so the connection string adds exactly one; for example,
            // C:\data\ becomes C:\data before the backslash is appended.
            return _path.TrimEnd('\\','/');
        }

        private string GetDatabaseFileName(string databaseName)
        {
            if (databaseName != null &&
                (databaseName.IndexOfAny(_unsafeTableNameChars) >= 0 ||
                 databaseName.IndexOfAny(Path.GetInvalidFileNameChars()) >= 0))
                throw new ArgumentException("Invalid table name.", "databaseName");
            // A null name passes the check and yields the path of a file named .dbf in the folder.
            return Path.Combine(_path, databaseName + ".dbf");
        }
    }
}
