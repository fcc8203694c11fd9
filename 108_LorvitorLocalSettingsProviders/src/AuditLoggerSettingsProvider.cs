using System;
using System.Collections.Generic;
using System.Data;
using System.Text;
using Microsoft.Data.Sqlite;

namespace Lorvitor.LocalSettingsProviders
{
    public class AuditLoggerSettingsProvider
    {
        private string _connectionString;
        
        // Name of the table that holds the log information.
        private const string Table = "log4net";

        // local separator between fields - depends on the user settings
        private readonly string Separator = System.Globalization.CultureInfo.CurrentCulture.TextInfo.ListSeparator;

        // Encloses a field in double quotes when it holds the separator, a quote or a line break.
        private string Quote(string field)
        {
            if (field.Contains(Separator) || field.IndexOf('"') >= 0 || field.IndexOf('\r') >= 0 || field.IndexOf('\n') >= 0)
                return "\"" + field.Replace("\"", "\"\"") + "\"";
            return field;
        }
        
        /// <summary>
        /// Constructor. Sets the connection string to the specified argument.
        /// </summary>
        /// <param name="connectionString"></param>
        public AuditLoggerSettingsProvider(string connectionString)
        {
            _connectionString = connectionString;
        }
        
        /// <summary>
        /// Returns the number of events stored on the audit log table.
        /// </summary>
        /// <returns></returns>
        public int MessageCount()
        {
            using (SqliteConnection connection = new SqliteConnection(_connectionString))
            {
                // The table name is a fixed constant, so building the SQL text by interpolation
                // takes no outside input.
                using (SqliteCommand command = new SqliteCommand($"SELECT COUNT(*) FROM {Table}", connection))
                {
                    connection.Open();
                    return Convert.ToInt32(command.ExecuteScalar());
                }
            }
        }

        /// <summary>
        /// Returns a string with the header of the table separated by the local CSV separator
        /// </summary>
        /// <returns>A new string with the audit DB header</returns>
        public string HeaderRow()
        {
            using (SqliteConnection connection = new SqliteConnection(_connectionString))
            {
                using (SqliteCommand command = new SqliteCommand($"PRAGMA table_info('{Table}')", connection))
                {
                    connection.Open();

                    SqliteDataReader reader = command.ExecuteReader();
                    // An absent or empty-schema table gives an empty header instead of an error.
                    if (!reader.Read())
                        return string.Empty;

                    StringBuilder builder = new StringBuilder(reader.GetValue(1).ToString());
                    while (reader.Read())
                        builder.Append(Separator).Append(reader.GetValue(1).ToString());

                    connection.Close();
                    return builder.ToString();
                }
            }
        }

        /// <summary>
        /// Returns an enumerator of strings that contain all the audit DB rows separated by the local CSV separator.
        /// The enumerator is used to avoid having the whole audit DB in memory, as it can scale to GB in size.
        /// </summary>
        /// <returns></returns>
        public IEnumerable<string> TableRows()
        {
            using (SqliteConnection connection = new SqliteConnection(_connectionString))
            {
                using (SqliteCommand command = new SqliteCommand($"SELECT * FROM {Table}", connection))
                {
                    connection.Open();

                    SqliteDataReader reader = command.ExecuteReader();
                    while (reader.Read())
                    {
                        IDataRecord record = reader;
                        StringBuilder builder = new StringBuilder(Quote(record[0].ToString()));
                        int count = record.FieldCount;
                        // Rows with fewer than two fields are skipped, so a one-column table
                        // exports no rows even though the header would list it.
                        if (count < 2)
                            continue;
                        for (int i = 1; i < count; i++)
                            builder.Append(Separator).Append(Quote(record[i].ToString()));
                        yield return builder.ToString();
                    }

                    reader.Close();
                }
            }
        }
    }
}
