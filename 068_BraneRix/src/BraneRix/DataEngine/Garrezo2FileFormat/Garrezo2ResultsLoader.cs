/*
 * Reads analysed result parameters and their samples from a Garrezo SQLite database.
 * LoadChannelContextInfo opens its own connection from a file path, reads the schema version to
 * pick a query, and returns one context record per row. LoadSamples instead uses a connection the
 * caller keeps open and returns each sample as a period paired with its value. Sample times are
 * ticks that are read as UTC and moved into the given time zone when one is passed.
 */
using System;
using System.Collections.Generic;
using Lorvitor.ComponentModel;

namespace BraneRix.DataEngine.Garrezo2FileFormat
{
    /// <summary>
    /// Reads analysed result parameters and their time-stamped samples from a Garrezo SQLite
    /// database.
    /// </summary>
    public static class Garrezo2ResultsLoader
    {
        /// <summary>
        /// Loads informations over the channel context of available analyzed parameters. 
        /// </summary>
        public static Garrezo2ResultsChannelContextInfo[] LoadChannelContextInfo(String path)
        {
            List<Garrezo2ResultsChannelContextInfo> channelParameters = new List<Garrezo2ResultsChannelContextInfo>();
            // The path is placed into the connection string exactly as given.
            System.Data.SQLite.SQLiteConnection connection = new System.Data.SQLite.SQLiteConnection(String.Format(@"Data Source={0}", path));
            connection.Open();
            // The connection is closed in the finally block, so it is released even when the
            // version query or the reader throws.
            try
            {
                // The schema version decides which join is used; SchemaVersionForQuery holds both
                // forms.
                int schemaVersion = GetSchemaVersion(connection);
                string query = SchemaVersionForQuery(schemaVersion);
                System.Data.SQLite.SQLiteCommand command = new System.Data.SQLite.SQLiteCommand(query, connection);
                using (System.Data.SQLite.SQLiteDataReader reader = command.ExecuteReader())
                {
                    object[] values = new object[5];
                    while (reader.Read())
                    {
                        int fieldCount = reader.GetValues(values);
                        // Values are mapped by position: the first selected column goes to
                        // ChannelParameterId and the second to ParameterId, so reordering the
                        // select list changes which property gets which column. The first three
                        // cells must be integers, or the cast throws.
                        if (fieldCount == values.Length)
                        {
                            channelParameters.Add(new Garrezo2ResultsChannelContextInfo
                            {
                                ChannelParameterId = (long)values[0],
                                ParameterId = (long)values[1],
                                SubjectChannelId = (long)values[2],
                                AlgorithmLabel = values[3] as string,
                                ParameterName = values[4] as string
                            });
                        }
                    }
                }
            }
            finally
            {
                connection.Close();
            }

            return channelParameters.ToArray();
        }

        /// <summary>
        /// Loads samples of an analyzed parameter of the database.
        /// </summary>
        /// <param name="connection">The connection to use.</param>
        /// <param name="channelParameterID">The channel parameter ID to look for.</param>
        /// <param name="timeZone">TimeZoneInfo to convert dates to local time.</param>
        /// <returns>Returns a list of <see cref="KeyValuePair&lt;Period, float&gt;"/> entries.</returns>
        public static KeyValuePair<Period, float>[] LoadSamples(System.Data.SQLite.SQLiteConnection connection, Int64 channelParameterID, TimeZoneInfo timeZone)
        {
            List<KeyValuePair<Period, float>> samples = new List<KeyValuePair<Period, float>>();

            // The one parameter added below fills the single placeholder, and ordering by SampleId
            // returns the samples in the order they were stored.
            System.Data.SQLite.SQLiteCommand command = new System.Data.SQLite.SQLiteCommand(@"select StartTime, EndTime, Value from Samples where ChannelParameterId = ? order by SampleId", connection);
            command.Parameters.Add(GetDbParameter(@"ChannelParameterId", channelParameterID));

            using (System.Data.SQLite.SQLiteDataReader reader = command.ExecuteReader())
            {
                object[] values = new object[3];
                while (reader.Read())
                {
                    int fieldCount = reader.GetValues(values);
                    // Rows are skipped unless both times are integers and the value is a real
                    // number, so NULL or text cells are dropped instead of throwing.
                    if ((fieldCount == values.Length) && values[0] is Int64 && values[1] is Int64 && values[2] is Double)
                    {
                        DateTime start = new DateTime((Int64)values[0]);
                        DateTime end = new DateTime((Int64)values[1]);
                        if (timeZone != null)
                        {
                            start = TimeZoneInfo.ConvertTimeFromUtc(start, timeZone);
                            end = TimeZoneInfo.ConvertTimeFromUtc(end, timeZone);
                        }

                        // Zero ticks mark a missing time; such rows are dropped, and the check
                        // reads the stored ticks, so conversion does not affect it.
                        if (((Int64)values[0] != 0) && ((Int64)values[1] != 0))
                        {
                            // The value is narrowed from double to float, so precision beyond
                            // about seven significant digits is lost; for example 0.123456789 is
                            // kept as about 0.1234568.
                            samples.Add(new KeyValuePair<Period, float>(new Period(start, end), (float)(double)values[2]));
                        }
                    }
                }
            }
                
            return samples.ToArray();
        }

        #region Privates
        /// <summary>
        /// Wraps a value as a SQLite parameter. Null and empty strings become database NULL, and
        /// byte arrays are typed as binary. Any other value lets the provider infer the type, so a
        /// long id stays an integer.
        /// </summary>
        private static System.Data.SQLite.SQLiteParameter GetDbParameter(String parameterName, Object value)
        {
            if (value == null) { return new System.Data.SQLite.SQLiteParameter(parameterName, System.DBNull.Value); }
            if ((value is String) && String.IsNullOrEmpty((String)value)) { return new System.Data.SQLite.SQLiteParameter(parameterName, System.DBNull.Value); }
            if (value is Byte[]) { return new System.Data.SQLite.SQLiteParameter(parameterName, System.Data.DbType.Binary) { Value = value }; }
            return new System.Data.SQLite.SQLiteParameter(parameterName, value);
        }

        private static int GetSchemaVersion(System.Data.SQLite.SQLiteConnection connection)
        {
            System.Data.SQLite.SQLiteCommand command = new System.Data.SQLite.SQLiteCommand(@"select SchemaVersion from CreationInfo", connection);
            // ExecuteScalar yields the first column of the first row, or null when the table has
            // no rows, which the next lines map to -1.
            object returnValue = command.ExecuteScalar();
            if (returnValue != null)
                return Convert.ToInt32(returnValue);
            return -1;
        }
        /// <summary>
        /// Versions 5 and up also join the algorithm category tables and keep only parameters whose
        /// category is named 'Results'. Lower versions, including the -1 returned for a missing
        /// version row, list every parameter without that filter; version 4, for example, gets the
        /// shorter query.
        /// </summary>
        private static string SchemaVersionForQuery(int version)
        {
            if (version >= 5)
                return @"select ParameterId, ParameterSignalId, SubjectChannelId, AlgorithmLabel, ParameterName from Parameters Param, ChannelParameters CP, AlgorithmRevisionHistories ARH, Algorithms A, AlgorithmCategoryDefinitions ACD, AlgorithmCategories AC where Param.Id = CP.ParameterId and ARH.AlgorithmRevisionHistoryId = Param.AlgorithmRevisionHistoryId and ARH.AlgorithmId = A.AlgorithmId and AC.AlgorithmCategoryId = A.AlgorithmCategoryId and ACD.AlgorithmCategoryId = AC.AlgorithmCategoryId and ACD.AlgorithmCategoryName = 'Results'";
            return @"select ParameterId, ParameterSignalId, SubjectChannelId, AlgorithmLabel, ParameterName from Parameters Param, ChannelParameters CP, AlgorithmRevisionHistories ARH, Algorithms A where Param.Id = CP.ParameterId and ARH.AlgorithmRevisionHistoryId = Param.AlgorithmRevisionHistoryId and ARH.AlgorithmId = A.AlgorithmId";
        }
        #endregion Privates
    }
}
