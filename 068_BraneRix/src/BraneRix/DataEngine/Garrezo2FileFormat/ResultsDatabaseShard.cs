/*
 * Keeps one SQLite results file per subject, named from a base path, the subject id and the
 * subject name. OpenShard has to run first: it stores the path and subject, then either creates
 * the file from an embedded schema or opens the existing one. It prepares the two reused insert
 * commands and checks that DATAVERSION holds 4, loading SUBJECTALGORITHM rows into the channel
 * maps on the way; a file that fails the check is set aside and rebuilt. ConfigureChannel then
 * ties a subject channel to a SUBJECTALGORITHM row, which the scalar and vector inserts look up
 * before writing. Span ids are looked up or inserted and metric ids looked up, each behind a small
 * cache.
 */
using System;
using System.Collections.Generic;
using System.Data.SQLite;
using System.IO;
using System.Linq;
using System.Reflection;

using log4net;

namespace BraneRix.DataEngine.Garrezo2FileFormat
{
    // This object represents a fragment of the science data stored in the database. 
    // 
    // It is designed to limit its role to performing basic CRUD-style operations
    // on individual parts of the database. It does not enforce any cohesion 
    // between any operations it exposes outside of basic necessary lookup 
    // operations for performance. This way, the class treats the database as a
    // blackboard upon which the calling plug-ins can write data themselves.
    // 
    // Methods in plug-ins should go through the public interface to add data
    // to the database fragment. No internal variables should be managed by the 
    // plug-in code itself.
    public class ResultsDatabaseShard : IDisposable
    {
        private static readonly ILog logger = LogManager.GetLogger(typeof(ResultsDatabaseShard));
        
        /// <summary>
        /// Set by OpenShard or CreateShard before anything else; DatabaseFilePath() builds the file
        /// name from this and subject.
        /// </summary>
        private string resultsBasePath;
        private Garrezo2Subject subject;
        /// <summary>
        /// Null until OpenShard runs and again after CloseConnection; every query method calls
        /// connection.CreateCommand and so needs it open.
        /// </summary>
        private SQLiteConnection connection = null;

        // Algorithm result writers.
        private SQLiteCommand insertSampleCommand = null;
        /// <summary>
        /// Built once per open by PrepareCommands and reused by every insert, with parameters
        /// cleared and re-added on each call.
        /// </summary>
        private SQLiteCommand insertValueCommand = null;

        // These are essentially writer buffers
        private readonly Dictionary<int, Tuple<long, int>> channelsById = new Dictionary<int, Tuple<long, int>>();
        /// <summary>
        /// Maps a subject channel id to its SUBJECTALGORITHMID. The dictionary above maps that id
        /// back to (channel id, algorithm id). Both are filled together, so every value here is
        /// also a key of channelsById.
        /// </summary>
        private readonly Dictionary<long, int> channelIdBySubject = new Dictionary<long, int>();

        /// <summary>
        /// Keyed by (SUBJECTALGORITHMID from channelIdBySubject, algorithm id); holds the id that
        /// GetChannelId found with FindChannelId.
        /// </summary>
        private readonly Dictionary<Tuple<int, int>, int> channelIdByPair = new Dictionary<Tuple<int, int>, int>();
        /// <summary>
        /// Maps a metric id to its RESULTSMETRICID. ResetResults leaves it alone, as it does not
        /// delete RESULTSMETRIC rows.
        /// </summary>
        private readonly Dictionary<int, int> channelIndexCache = new Dictionary<int, int>();

        // The most recent timespan configuration.
        private Tuple<int, Tuple<DateTime, DateTime, string>> cachedEventKey = null;

        // Cached database timespan.
        private Tuple<int, Tuple<DateTime, DateTime>> cachedRangeKey = null;

        /// <summary>
        /// Does no work; OpenShard supplies the path, subject and connection that the other members
        /// use.
        /// </summary>
        public ResultsDatabaseShard()
        { }

        public string DatabaseFilePath()
        {
            // Reads resultsBasePath and subject, so before OpenShard the null subject makes the
            // static overload throw.
            return DatabaseFilePath(resultsBasePath, subject);
        }

        /// <summary>
        /// Returns the database path for this subject.
        /// </summary>
        public static string DatabaseFilePath(string resultsBaseString, Garrezo2Subject subject)
        {
            return DatabaseFilePath(resultsBaseString, subject.SubjectId, subject.Name);
        }

        public static string DatabaseFilePath(string resultsBaseString, long subjectId, string subjectName)
        {
            // For base "results/run", subject id 12 and name "S1" the result is
            // "results/run_12_S1" followed by SqliteConstants.FileExtension.
            return string.Format("{0}_{1}_{2}{3}", resultsBaseString, subjectId, subjectName, SqliteConstants.FileExtension);
        }

        /// <summary>
        /// Runs a query and returns each row as a map of column names to values.
        /// </summary>
        internal IEnumerable<Dictionary<string, string>> EnumerateRows(string sql)
        {
            // Because the method uses yield, none of this body runs until the caller starts
            // enumerating, and each row is read as the caller advances.
            SQLiteCommand command;
            SQLiteDataReader reader;
            command = connection.CreateCommand();
            command.CommandText = sql;
            reader = command.ExecuteReader();
            string[] fields = null;
            while (reader.Read())
            {
                // Column names are read once, on the first row; a query with no rows yields
                // nothing and never reads them.
                if (fields == null)
                {
                    fields = new string[reader.FieldCount];
                    for (int i = 0; i < reader.FieldCount; i++)
                        fields[i] = reader.GetName(i);
                }
                Dictionary<string, string> dict = new Dictionary<string, string>();
                for (int i = 0; i < reader.FieldCount; i++)
                    dict[fields[i]] = reader.IsDBNull(i) ? null : Convert.ToString(reader.GetValue(i));
                yield return dict;
            }
        }

        /// <summary>
        /// Create the results database.
        /// </summary>
        private void CreateShard(string resultsBaseString, Garrezo2Subject subject)
        {
            // Both fields are set before DatabaseFilePath() is called, since that method reads
            // them.
            resultsBasePath = resultsBaseString;
            this.subject = subject;

            string databasePath = DatabaseFilePath();

            // Create Database file
            SQLiteConnection.CreateFile(databasePath);
            logger.InfoFormat("Create Results database for Streams for '{0}' at '{1}'", subject, databasePath);

            // Open and create schema 
            connection = new SQLiteConnection(string.Format("Data Source={0};Pooling=false;Synchronous=Off;pooling=false", databasePath));
            connection.Open();

            using (SQLiteCommand create = connection.CreateCommand())
            {
                // The whole schema script is one embedded resource and runs as a single command
                // text.
                create.CommandText = LoadEmbeddedSql("CreateGarrezo2FileSchema.sql");
                create.ExecuteNonQuery();
            }

            // Build associations for any prepared statements.
            PrepareCommands();

            // Write 'dataversion' to indicate a new database.
            WriteFormatVersion();

            // Done.
            return;
        }

        /// <summary>
        /// Loads and opens a database connection.
        /// </summary>
        /// <param name="subject">The subject.</param>
        /// <param name="bIsFix">Whether database integrity is currently under "fix" checks.</param>
        public void OpenShard(string resultsBaseString, Garrezo2Subject subject, bool bIsFix, string experimentTimeZone)
        {
            resultsBasePath = resultsBaseString;
            this.subject = subject;

            logger.InfoFormat("Load Results database for subject {0}", subject.SubjectId);

            // If this Results database doesn't exist, create it and return.
            string databasePath = DatabaseFilePath();
            // A missing file is created with a fresh schema and version 4, and the method returns
            // without the integrity check, so the channel maps start empty.
            if (!File.Exists(databasePath))
            {
                logger.InfoFormat("Results database doesn't exist, creating it...");
                CreateShard(resultsBasePath, subject);
                return;
            }

            // Create the connection.
            connection = new SQLiteConnection(string.Format("Data Source={0};Pooling=false;Synchronous=Off;pooling=false", databasePath));
            // Opened before PrepareCommands, because the prepared commands are bound to this
            // connection object.
            connection.Open();

            // Build prepared statement associations.
            PrepareCommands();

            // Verify integrity of the database.
            if (!CheckDatabaseIntegrity(bIsFix))
            {
                logger.InfoFormat("Database needs to be recreated: Corrupted altogether or from an older version of the Data Engine.");
                // The connection is closed and set to null before the file is moved or deleted, so
                // no handle stays open on it.
                CloseConnection();

                // When the path has a directory, the old file is renamed to "<new guid>.invalid"
                // in that folder and kept; a bare file name gives an empty directory, and the file
                // is deleted instead.
                string folder = Path.GetDirectoryName(databasePath);
                if (!string.IsNullOrEmpty(folder))
                    File.Move(databasePath, Path.Combine(folder, string.Format("{0}.{1}", Guid.NewGuid(), "invalid")));
                else
                    File.Delete(databasePath);

                // CreateShard opens a new connection, rebuilds the prepared commands and writes
                // version 4, so the second check reads a valid DATAVERSION.
                CreateShard(resultsBaseString, subject);

                if (!CheckDatabaseIntegrity(bIsFix))
                    throw new Exception("Something is wrong with the code: database integrity should be preserved after database is recreated");
            }
        }

        /// <summary>
        /// Returns true only when DATAVERSION reads 4 and SUBJECTALGORITHM can be read in full. Any
        /// other version, including 0 from an empty table, returns false. So does any exception,
        /// such as a missing table or an unreadable file.
        /// </summary>
        protected bool CheckDatabaseIntegrity(bool bIsFix)
        {
            try
            {
                if (ReadFormatVersion() == 4)
                {
                    using (var id = connection.CreateCommand())
                    {
                        id.CommandText = "select ALGORITHMID, CHANNELID, SUBJECTALGORITHMID from SUBJECTALGORITHM";
                        using (var reader = id.ExecuteReader())
                        {
                            while (reader.Read())
                            {
                                // Inflate all subject algorithm ids the first time we go through this.
                                int algorithmId = reader.GetInt32(0);
                                // Every row goes into channelsById keyed by SUBJECTALGORITHMID; a
                                // later row with the same id overwrites the earlier one.
                                long subjectChannelId = reader.GetInt64(1);
                                int subjectAlgorithmId = reader.GetInt32(2);
                                channelsById[subjectAlgorithmId] = new Tuple<long, int>(subjectChannelId, algorithmId);

                                // Only in fix mode is channelIdBySubject filled here, and only
                                // from the first row seen for each channel. Otherwise
                                // ConfigureChannel has to map a channel before GetChannelId can
                                // find it.
                                if (bIsFix)
                                    if (!channelIdBySubject.ContainsKey(subjectChannelId))
                                        channelIdBySubject[subjectChannelId] = subjectAlgorithmId;
                            }
                        }
                    }
                    return true;
                }
            }
            catch (Exception)
            {
                // We know that the database can't be read
                // That's OK, we will delete it
            }

            return false;
        }

        private int ReadFormatVersion()
        {
            // Stays 0 when DATAVERSION has no rows; only the first row is read.
            int nVersion = 0;
            using (SQLiteCommand id = connection.CreateCommand())
            {
                id.CommandText = "select VERSIONNUMBER from DATAVERSION";
                using (SQLiteDataReader reader = id.ExecuteReader())
                    if (reader.Read()) nVersion = reader.GetInt32(0);
            }
            return nVersion;
        }

        private void WriteFormatVersion()
        {
            using (var id = connection.CreateCommand())
            {
                id.CommandText = "insert or replace into DATAVERSION (VERSIONNUMBER, LASTUPDATED) values (@Version, @Updated)";

                // 4 is the value CheckDatabaseIntegrity accepts, so a newly written file passes
                // the check.
                id.Parameters.AddWithValue("@Version", 4);
                // Stored as UTC ticks, the count of 100-nanosecond intervals since 0001-01-01.
                id.Parameters.AddWithValue("@Updated", DateTime.UtcNow.Ticks);

                id.ExecuteNonQuery();
            }
        }

        private void PrepareCommands()
        {
            // The values lists name no columns, so the parameter order has to match the column
            // order of SCALARRESULTREAL and VECTORRESULTREAL.
            insertSampleCommand = new SQLiteCommand("insert or replace into SCALARRESULTREAL values (@SubjectChannelId, @SpanId, @Value)", connection);
            insertValueCommand = new SQLiteCommand("insert or replace into VECTORRESULTREAL values (@SubjectChannelId, @MetricId, @SpanId, @Value)", connection);
        }


        /// <summary>
        /// Inserts a subject algorithm row and returns its row id. Private helper function.
        /// </summary>
        /// <param name="subjectChannelId"></param>
        /// <param name="algorithmId"></param>
        /// <param name="channelLabel"></param>
        /// <param name="algorithmLabel"></param>
        /// <returns></returns>
        private int InsertChannel(long subjectChannelId, int algorithmId,
                                  string channelLabel, string algorithmLabel)
        {
            using (SQLiteCommand command = connection.CreateCommand())
            {
                // CreateParameter turns null or empty labels into NULL values.
                command.CommandText = "insert or replace into SUBJECTALGORITHM(CHANNELID, ALGORITHMID, CHANNELLABEL, ALGORITHMLABEL) values(@channelId, @algorithmId, @channelLabel, @algorithmLabel)";
                command.Parameters.Add(CreateParameter("@channelId", subjectChannelId));
                command.Parameters.Add(CreateParameter("@algorithmId", algorithmId));
                command.Parameters.Add(CreateParameter("@channelLabel", channelLabel));
                command.Parameters.Add(CreateParameter("@algorithmLabel", algorithmLabel));
                command.ExecuteNonQuery();
            }

            // The new id comes from last_insert_rowid on this connection, so nothing else may
            // insert between the statement above and this call.
            return GetLastInsertId();
        }

        /// <summary>
        /// Two-step lookup. For example, if ConfigureChannel mapped channel 1001 to
        /// SUBJECTALGORITHMID 3, a call with algorithm 5 uses key (3, 5). The first such call asks
        /// the database for the row with CHANNELID 1001 and ALGORITHMID 5, and later calls return
        /// the cached id.
        /// </summary>
        private int GetChannelId(long subjectChannelId, int algorithmId)
        {
            // Verify cache existence...
            if (!channelIdBySubject.ContainsKey(subjectChannelId))
                throw new InvalidDataException();

            // A channel that never went through ConfigureChannel (or the fix-mode load) fails
            // above with InvalidDataException.
            int subjectAlgorithmId = channelIdBySubject[subjectChannelId];

            Tuple<int, int> tID = Tuple.Create(subjectAlgorithmId, algorithmId);
            if (channelIdByPair.ContainsKey(tID))
                return channelIdByPair[tID];

            int cachedResult = FindChannelId((int)subjectChannelId, algorithmId);
            // -1 means no SUBJECTALGORITHM row matches; the failure is logged as fatal and thrown
            // rather than cached.
            if (cachedResult == -1)
            {
                logger.FatalFormat("Failed to find subject algorithm for subject channel '{0}' and algorithm '{1}'", subjectChannelId, algorithmId);
                throw new InvalidDataException();
            }

            channelIdByPair[tID] = cachedResult;
            return cachedResult;
        }

        /// <summary>
        /// The first argument is compared with the CHANNELID column; the first matching
        /// SUBJECTALGORITHMID is returned, or -1 when none match.
        /// </summary>
        private int FindChannelId(int subjectAlgorithmId, int algorithmId)
        {
            using (SQLiteCommand id = connection.CreateCommand())
            {
                id.CommandText = "select SUBJECTALGORITHMID from SUBJECTALGORITHM where CHANNELID = @SubjectAlgorithmId and ALGORITHMID = @AlgorithmId";

                id.Parameters.Add(CreateParameter("@SubjectAlgorithmId", subjectAlgorithmId));
                id.Parameters.Add(CreateParameter("@AlgorithmId", algorithmId));

                using (SQLiteDataReader reader = id.ExecuteReader())
                    if (reader.Read())
                        return reader.GetInt32(0);
            }

            return -1;
        }

        /// <summary>
        /// Finds a span in the Results database.
        /// </summary>
        /// <param name="begin"></param>
        /// <param name="end"></param>
        /// <returns>The ID of the span, or -1.</returns>
        private int FindRangeId(DateTime begin, DateTime end)
        {
            using (var id = connection.CreateCommand())
            {
                // Matches begin and end exactly on their tick values; DateTimeKind plays no part,
                // since only Ticks is bound.
                id.CommandText = "select RESULTSPANID from RESULTSPAN where BEGIN = @Begin and END = @End";

                id.Parameters.Add(CreateParameter("@Begin", begin.Ticks));
                id.Parameters.Add(CreateParameter("@End", end.Ticks));

                using (SQLiteDataReader reader = id.ExecuteReader())
                    if (reader.Read())
                        return reader.GetInt32(0);
            }

            return -1;
        }

        /// <summary>
        /// Finds the grouped span ids between begin and end.
        /// </summary>
        /// <param name="begin"></param>
        /// <param name="end"></param>
        private List<long> GetRecordIdsInRange(DateTime begin, DateTime end)
        {
            List<long> lResult = null;
            using (var id = connection.CreateCommand())
            {
                // Selects spans lying wholly inside the range, so a span that starts before begin
                // or ends after end is left out.
                id.CommandText = "select GroupedSpanGroupedSpanId from GroupedSpanForResultGroupLabel where SpanBegin >= @Begin and SpanEnd <= @End";

                id.Parameters.Add(CreateParameter("@Begin", begin.Ticks));
                id.Parameters.Add(CreateParameter("@End", end.Ticks));

                using (SQLiteDataReader reader = id.ExecuteReader())
                    while (reader.Read())
                    {
                        // The list is only created on the first row, so an empty result comes back
                        // as null, and callers test for null.
                        if (lResult == null)
                            lResult = new List<long>();
                        lResult.Add(reader.GetInt64(0));
                    }
            }
            return lResult;
        }

        private int FindLabeledRangeId(DateTime begin, DateTime end, string group)
        {
            using (var id = connection.CreateCommand())
            {
                // Label, begin and end must all match exactly; the label is trimmed the same way
                // InsertLabeledRange trims it when storing.
                id.CommandText = "select GROUPEDSPANID from GROUPEDSPAN where BEGIN = @Begin and END = @End and GROUPLABEL = @GroupLabel";

                id.Parameters.Add(CreateParameter("@Begin", begin.Ticks));
                id.Parameters.Add(CreateParameter("@End", end.Ticks));
                // Callers replace a null group with Garrezo2Constants.DefaultGroupDescriptor
                // first, since Trim on null would throw.
                id.Parameters.Add(CreateParameter("@GroupLabel", group.Trim()));

                using (SQLiteDataReader reader = id.ExecuteReader())
                    if (reader.Read())
                        return reader.GetInt32(0);
            }

            return -1;
        }


        private List<long> GetIdsInRangeByLabel(DateTime begin, DateTime end, string group)
        {
            List<long> lResult = null;
            // An empty group reads the union view with no label filter; any other group reads the
            // label view filtered by ResultGroupLabel.
            string sQuery = (group == string.Empty ?
                                "select GroupedSpanGroupedSpanId from GroupedSpanForResultGroupUnion where SpanBegin >= ? and SpanEnd <= ?" :
                                "select GroupedSpanGroupedSpanId from GroupedSpanForResultGroupLabel where SpanBegin >= ? and SpanEnd <= ? and ResultGroupLabel = ?");

            using (var id = connection.CreateCommand())
            {
                id.CommandText = sQuery;
                // The query uses positional "?" placeholders, so parameters bind in the order they
                // are added: begin, end, then the label.
                id.Parameters.Add(CreateParameter("@Begin", begin.Ticks));
                id.Parameters.Add(CreateParameter("@End", end.Ticks));
                if (group != string.Empty)
                    id.Parameters.Add(CreateParameter("@GroupLabel", group));

                using (SQLiteDataReader reader = id.ExecuteReader())
                    while (reader.Read())
                    {
                        // As in GetRecordIdsInRange, no matching rows gives null instead of an
                        // empty list.
                        if (lResult == null)
                            lResult = new List<long>();
                        lResult.Add(reader.GetInt64(0));
                    }
            }
            return lResult;
        }

        /*
         * Finding subject channel ids
         * 
         * Table: SUBJECTALGORITHM
         * Is:    unique, user defined
         */
        public void ConfigureChannel(long subjectChannelId, int algorithmId, string channelLabel, string algorithmLabel)
        {
            // Takes one of three paths. If the channel already maps to this same (channel,
            // algorithm) pair, it returns with no write. If a known row already holds the pair,
            // its id is reused without a write. Otherwise a new SUBJECTALGORITHM row is inserted.
            Tuple<long, int> tID = Tuple.Create(subjectChannelId, algorithmId);

            /*
             * Don't write to the database unless it has changed. Helps 
             * saving spurious writes to the same values.
             */
            if (channelIdBySubject.ContainsKey(subjectChannelId))
            {
                int oldSubjectAlgorithmId = channelIdBySubject[subjectChannelId];
                // Cannot miss, because every id stored in channelIdBySubject is a key of
                // channelsById. A channel mapped to a different algorithm falls through and is
                // remapped below.
                if (channelsById[oldSubjectAlgorithmId].Equals(tID))
                    return;
            }

            /*
             * If we know that the algorithm is defined already we can just fill in the cache with the
             * inflated values.
             */
            if (channelsById.ContainsValue(tID))
            {
                // ContainsValue and First both scan all entries, so the cost grows with the number
                // of known rows; when several rows hold the same pair, the first one enumerated is
                // used.
                int subjectAlgorithmId =
                    channelsById.First(outerPair => outerPair.Value.Equals(tID)).Key;
                channelIdBySubject[subjectChannelId] = subjectAlgorithmId;
                return;
            }

            // If we know that the channel isn't defined in the database, we 
            // will create it here. This is what happens when using Read or Write
            // of the ResultsDB.
            int nSubjectAlgorithmId = InsertChannel(subjectChannelId, algorithmId, channelLabel, algorithmLabel);
            // Both maps take the new id, so the next call for this pair returns at the first
            // check.
            channelsById[nSubjectAlgorithmId] = tID;
            channelIdBySubject[subjectChannelId] = nSubjectAlgorithmId;
        }

        private int InsertRange(DateTime begin, DateTime end)
        {
            using (var id = connection.CreateCommand())
            {
                // Only the Kind changes; the ticks stay the same, so FindRangeId, which binds raw
                // ticks, still finds this row later.
                DateTime utcBegin = new DateTime(begin.Ticks, DateTimeKind.Utc);
                DateTime utcEnd = new DateTime(end.Ticks, DateTimeKind.Utc);

                // A plain insert with no conflict clause, which is why GetOrCreateRangeId looks
                // the span up first.
                id.CommandText = "insert into RESULTSPAN (BEGIN, END) values (@Begin, @End)";
                id.Parameters.Add(CreateParameter("@Begin", utcBegin.Ticks));
                id.Parameters.Add(CreateParameter("@End", utcEnd.Ticks));

                id.ExecuteNonQuery();
            }
            return GetLastInsertId();
        }

        private int InsertLabeledRange(DateTime begin, DateTime end, string group)
        {
            using (var id = connection.CreateCommand())
            {
                DateTime utcBegin = new DateTime(begin.Ticks, DateTimeKind.Utc);
                DateTime utcEnd = new DateTime(end.Ticks, DateTimeKind.Utc);

                id.CommandText = "insert into GROUPEDSPAN (BEGIN, END, GROUPLABEL) values (@Begin, @End, @GroupLabel)";
                id.Parameters.Add(CreateParameter("@Begin", utcBegin.Ticks));
                id.Parameters.Add(CreateParameter("@End", utcEnd.Ticks));
                // Trimmed here just as in FindLabeledRangeId, so a label with surrounding spaces
                // is looked up and stored as the same text.
                id.Parameters.Add(CreateParameter("@GroupLabel", group.Trim()));

                id.ExecuteNonQuery();
            }
            return GetLastInsertId();
        }

        /// <summary>
        /// Returns the row id of the last insert on this connection, cast from long to int; an id
        /// above int.MaxValue would overflow.
        /// </summary>
        private int GetLastInsertId()
        {
            using (var id = connection.CreateCommand())
            {
                // last_insert_rowid is per connection and reflects the latest successful insert on
                // it, so this has to follow the insert it reports on directly.
                id.CommandText = "select last_insert_rowid()";
                return (int)(long)id.ExecuteScalar();
            }
        }

        internal void SaveChannelLabel(long fileId, int fileversion, string remoteMD5)
        {
            using (var id = connection.CreateCommand())
            {
                // Writes the hash row for this file id and version. The hash is trimmed first, so
                // a null value throws before anything is written.
                id.CommandText = "insert or replace into EventFileVersionMD5Hash(EventFileVersion, EventFileRemoteMD5, EventFileId) values(@FileVersion, @FileMD5, @FileID)";
                id.Parameters.Add(CreateParameter("@FileVersion", fileversion));
                id.Parameters.Add(CreateParameter("@FileMD5", remoteMD5.Trim()));
                id.Parameters.Add(CreateParameter("@FileID", fileId));
                id.ExecuteNonQuery();
            }
            // The EventFile row for the same id then gets this version as LatestRemoteVersion;
            // with no such row, the update changes nothing.
            LinkAlgorithmToChannel(fileId, fileversion);
        }

        private void LinkAlgorithmToChannel(long fileId, int fileVersion)
        {
            using (var id = connection.CreateCommand())
            {
                id.CommandText = "update EventFile set LatestRemoteVersion = @FileVersion where EventFileId = @FileID";
                id.Parameters.Add(CreateParameter("@FileVersion", fileVersion));
                id.Parameters.Add(CreateParameter("@FileID", fileId));
                id.ExecuteNonQuery();
            }
        }

        /// <summary>
        /// Caches only the most recent key. For example, (t0, t1, "A") twice hits the database
        /// once; a following (t0, t1, "B") queries again and replaces the cache. The cache key
        /// keeps the group as passed, so null and the default descriptor are different keys that
        /// resolve to the same row.
        /// </summary>
        private long GetOrCreateLabelId(DateTime begin, DateTime end, string group)
        {
            Tuple<DateTime, DateTime, string> key = Tuple.Create(begin, end, group);

            // DateTime equality compares ticks only, so spans that differ only in Kind share a
            // cache hit.
            if (cachedEventKey != null && cachedEventKey.Item2.Equals(key))
                return cachedEventKey.Item1;

            // Find database id. If we need to create it, we do that at this point.
            int nGroupId = FindLabeledRangeId(begin, end, group ?? Garrezo2Constants.DefaultGroupDescriptor);
            // Not found means insert, so calling twice with the same values never creates two
            // GROUPEDSPAN rows through this path.
            if (nGroupId == -1)
                nGroupId = InsertLabeledRange(begin, end, group ?? Garrezo2Constants.DefaultGroupDescriptor);

            cachedEventKey = Tuple.Create(nGroupId, key);

            return nGroupId;
        }

        private long GetOrCreateRangeId(DateTime begin, DateTime end)
        {
            Tuple<DateTime, DateTime> ckey = Tuple.Create(begin, end);

            // Same single-entry cache as GetOrCreateLabelId, but over RESULTSPAN rows with no
            // label.
            if (cachedRangeKey != null && cachedRangeKey.Item2.Equals(ckey))
                return cachedRangeKey.Item1;

            int nSpanId = FindRangeId(begin, end);
            if (nSpanId == -1)
                nSpanId = InsertRange(begin, end);

            cachedRangeKey = Tuple.Create(nSpanId, ckey);

            return nSpanId;
        }

        /// <summary>
        /// Metric rows are never created here: an unknown metric id throws InvalidDataException.
        /// Failed lookups are not cached, so each retry queries again.
        /// </summary>
        private int GetCachedChannelIndex(int mId)
        {
            if (channelIndexCache.ContainsKey(mId))
                return channelIndexCache[mId];

            // Attempt to lookup the mId in the resultsdatabase.
            int realMId = FindChannelIndex((long)mId);
            if (realMId != -1)
            {
                channelIndexCache[mId] = realMId;
                return realMId;
            }

            throw new InvalidDataException();
        }

        private int FindChannelIndex(long mId)
        {
            using (var id = connection.CreateCommand())
            {
                // Returns the first RESULTSMETRICID whose METRICID matches, or -1.
                id.CommandText = "select RESULTSMETRICID from RESULTSMETRIC where METRICID = @AlgorithmID";
                id.Parameters.Add(CreateParameter("@AlgorithmID", mId));

                using (SQLiteDataReader reader = id.ExecuteReader())
                    if (reader.Read())
                        return reader.GetInt32(0);

                return -1;
            }
        }

        // Inserts the @ScalarResult into the Database.
        internal void InsertSampleRecord(long subjectChannelId, int algorithmId, DateTime spanBegin, DateTime spanEnd, float? value)
        {
            // Throws InvalidDataException unless ConfigureChannel has mapped subjectChannelId
            // first.
            int idSubjectAlgorithm = GetChannelId(subjectChannelId, algorithmId);
            // Scalar results point at RESULTSPAN rows, while vector results below use labeled
            // GROUPEDSPAN rows.
            long idSpan = GetOrCreateRangeId(spanBegin, spanEnd);

            // Clear the command parameters.
            insertSampleCommand.Parameters.Clear();

            // Add new command parameters.
            insertSampleCommand.Parameters.Add(CreateParameter("@SubjectChannelId", idSubjectAlgorithm));
            // The Clear above keeps the shared command down to these three parameters; without it,
            // each call would add duplicates of the same names.
            insertSampleCommand.Parameters.Add(CreateParameter("@SpanId", idSpan));
            // A null float? boxes to null, and CreateParameter turns that into DBNull, so the row
            // stores NULL.
            insertSampleCommand.Parameters.Add(CreateParameter("@Value", value));

            // Execute the non-query
            insertSampleCommand.ExecuteNonQuery();
        }

        internal void InsertValueRecord(long subjectChannelId, int algorithmId, int mId,
            DateTime spanBegin, DateTime spanEnd,
            string resultSpanLabel, double? value)
        {
            int idSubjectAlgorithm = GetChannelId(subjectChannelId, algorithmId);
            // A null label is stored under Garrezo2Constants.DefaultGroupDescriptor by
            // GetOrCreateLabelId.
            long resultSpanId = GetOrCreateLabelId(spanBegin, spanEnd, resultSpanLabel);
            // The metric must already exist in RESULTSMETRIC, or this throws InvalidDataException
            // before anything is written.
            int metric = GetCachedChannelIndex(mId);

            // Clear the command parameters.
            insertValueCommand.Parameters.Clear();

            // Inserts the result into the database.
            insertValueCommand.Parameters.Add(CreateParameter("@SubjectChannelId", idSubjectAlgorithm));
            insertValueCommand.Parameters.Add(CreateParameter("@MetricId", metric));
            insertValueCommand.Parameters.Add(CreateParameter("@SpanId", resultSpanId));
            // Bound in the order of the VECTORRESULTREAL columns: channel, metric, span, value.
            insertValueCommand.Parameters.Add(CreateParameter("@Value", value));

            // Execute the non-query
            insertValueCommand.ExecuteNonQuery();
        }

        /// <summary>
        /// Prunes the results in the database between the @spanBegin and @spanEnd.
        /// </summary>
        /// <param name="spanBegin"></param>
        /// <param name="spanEnd"></param>
        internal void PruneResultSpan(DateTime? spanBegin, DateTime? spanEnd)
        {
            // A missing bound is opened to DateTime.MinValue or MaxValue, so (null, null) covers
            // every span in the view.
            DateTime mBegin = (spanBegin != null) ? spanBegin.Value : DateTime.MinValue;
            DateTime mEnd = (spanEnd != null) ? spanEnd.Value : DateTime.MaxValue;

            List<long> lGroupedSpanIds = GetRecordIdsInRange(mBegin, mEnd);
            // Nothing matched, so no savepoint is opened and nothing is deleted.
            if (lGroupedSpanIds == null)
                return;

            logger.InfoFormat("Prune results from '{0}' ('{1}') with begin time '{2}' and end time '{3}'",
                subject.SubjectId,
                subject.Name,
                mBegin.ToString("yyyy:MM:dd.HH:mm:ss:ms"),
                mEnd.ToString("yyyy:MM:dd.HH:mm:ss:ms"));

            // Both deletes run inside the "insert" savepoint and are committed together when
            // EndWriting releases it.
            BeginWriting();

            // Delete vector and scalar
            string vecNegation = string.Join(",", lGroupedSpanIds.ToArray());
            // The ids are longs, so the list holds only digits and commas; for example, ids 3, 8
            // and 11 give "in (3,8,11)".
            string sqlVec = "delete from VECTORRESULTREAL where GROUPEDSPANID in (" + vecNegation + ")";
            using (SQLiteCommand command1 = connection.CreateCommand())
            {
                command1.CommandText = sqlVec;
                command1.ExecuteNonQuery();
            }

            // The same id list is matched against the RESULTSPANID column of the scalar table.
            string sqlScalar = "delete from SCALARRESULTREAL where RESULTSPANID in (" + vecNegation + ")";
            using (SQLiteCommand command2 = connection.CreateCommand())
            {
                command2.CommandText = sqlScalar;
                command2.ExecuteNonQuery();
            }

            EndWriting();
        }

        internal void SetLabelById(int algorithmId, string channelName)
        {
            using (var id = connection.CreateCommand())
            {
                id.CommandText = "insert or replace into ALGORITHMRUN values (@AlgorithmID, @ChannelName)";
                id.Parameters.Add(CreateParameter("@AlgorithmID", algorithmId));
                // The name is trimmed and lowercased with the current culture; a null name throws
                // before the write.
                id.Parameters.Add(CreateParameter("@ChannelName", channelName.Trim().ToLower()));
                id.ExecuteNonQuery();
            }
        }

        internal void PruneMetricVectorSpan(DateTime? spanBegin, DateTime? spanEnd)
        {
            DateTime mBegin = (spanBegin != null) ? spanBegin.Value : DateTime.MinValue;
            DateTime mEnd = (spanEnd != null) ? spanEnd.Value : DateTime.MaxValue;

            // Passing string.Empty selects the union view without a label filter in
            // GetIdsInRangeByLabel, unlike PruneResultSpan's label view.
            List<long> lGroupedSpanIds = GetIdsInRangeByLabel(mBegin, mEnd, string.Empty);
            if (lGroupedSpanIds == null)
                return;

            logger.InfoFormat("Prune results from '{0}' ('{1}') with begin time '{2}' and end time '{3}'",
                subject.SubjectId,
                subject.Name,
                mBegin.ToString("yyyy:MM:dd.HH:mm:ss:ms"),
                mEnd.ToString("yyyy:MM:dd.HH:mm:ss:ms"));

            BeginWriting();

            // Delete vector metrics and scalar results with GroupedSpan Ids.
            string vecNegation = string.Join(",", lGroupedSpanIds.ToArray());
            string sqlVec = "delete from VECTORRESULTREAL where GROUPEDSPANID in (" + vecNegation + ")";
            using (SQLiteCommand command1 = connection.CreateCommand())
            {
                command1.CommandText = sqlVec;
                command1.ExecuteNonQuery();
            }

            string sqlScalar = "delete from SCALARRESULTREAL where RESULTSPANID in (" + vecNegation + ")";
            using (SQLiteCommand command2 = connection.CreateCommand())
            {
                command2.CommandText = sqlScalar;
                command2.ExecuteNonQuery();
            }

            EndWriting();
        }

        internal bool HasRecords(IEnumerable<long> grpIds)
        {
            // COUNT(VALUE) skips NULL values, so rows written with a null value do not count.
            string sQuery = string.Format("select COUNT(VALUE) from VECTORRESULTREAL where GROUPEDSPANID in ({0})", string.Join(",", grpIds));

            using (var id = connection.CreateCommand())
            {
                id.CommandText = sQuery;

                using (SQLiteDataReader reader = id.ExecuteReader())
                {
                    reader.Read();

                    // Return true, if the count of value > 0. False, otherwise.
                    return Convert.ToBoolean(reader[0]);
                }
            }
        }

        internal void DeleteByIds(IList<long> grIds)
        {
            // Both prunes get open bounds, so every id listed by either view is deleted first; the
            // ids passed in are deleted from VECTORRESULTREAL afterwards.
            PruneResultSpan(null, null);
            PruneMetricVectorSpan(null, null);

            using (var id = connection.CreateCommand())
            {
                id.CommandText = string.Format("delete from VECTORRESULTREAL where GROUPEDSPANID in ({0})", string.Join(",", grIds));
                id.ExecuteNonQuery();
            }
        }

        /// <summary>
        /// Clears every result table and the channel rows, but leaves DATAVERSION so the file still
        /// passes the integrity check. The in-memory channel and span caches are cleared too.
        /// </summary>
        public void ResetResults()
        {
            // Each table is cleared with its own statement and no savepoint, so each delete stands
            // on its own.
            using (var id = new SQLiteCommand("delete from VECTORRESULTREAL", connection))
                id.ExecuteNonQuery();

            using (var id = new SQLiteCommand("delete from ALGORITHMRUN", connection))
                id.ExecuteNonQuery();

            using (var id = new SQLiteCommand("delete from SCALARRESULTINT", connection))
                id.ExecuteNonQuery();

            using (var id = new SQLiteCommand("delete from RESULTSPAN", connection))
                id.ExecuteNonQuery();

            using (var id = new SQLiteCommand("delete from RESULTGROUP", connection))
                id.ExecuteNonQuery();

            using (var id = new SQLiteCommand("delete from GROUPEDSPAN", connection))
                id.ExecuteNonQuery();

            using (var id = new SQLiteCommand("delete from SCALARRESULTREAL", connection))
                id.ExecuteNonQuery();
            
            using (var id = new SQLiteCommand("delete from SUBJECTALGORITHM", connection))
                id.ExecuteNonQuery();

            // With the channel maps empty, GetChannelId throws until ConfigureChannel maps each
            // subject channel again.
            channelsById.Clear();
            channelIdBySubject.Clear();
            channelIdByPair.Clear();
            // Nulled because the span rows these caches point at were just deleted.
            cachedEventKey = null;
            cachedRangeKey = null;
        }

        private SQLiteParameter CreateParameter(string name, object value)
        {
            // A null value, such as a null float? or double?, is bound as DBNull.
            if (value == null)
                return new SQLiteParameter(name, DBNull.Value);

            // Empty strings are stored as NULL too, so "" never reaches the database as text.
            if (value is string && string.IsNullOrEmpty((string)value))
                return new SQLiteParameter(name, DBNull.Value);

            if (value is byte[])
            {
                // Byte arrays are bound with DbType.Binary; other values let the provider infer
                // the type.
                return new SQLiteParameter(name, System.Data.DbType.Binary) { Value = value };
            }

            return new SQLiteParameter(name, value);
        }

        /// <summary>
        /// Called immediately before a method begins a batch write
        /// </summary>
        public void BeginWriting()
        {
            // Outside a transaction, SQLite's SAVEPOINT starts one, so the writes up to EndWriting
            // are committed together.
            SetWritingState("insert");
        }

        /// <summary>
        /// Called immediately after a method completes a batch write, either successfully or with exceptions.
        /// It will also be called if batch write gets cancelled.
        /// </summary>
        public void EndWriting()
        {
            // Releasing the outermost savepoint commits; after nested BeginWriting calls, it
            // releases only the innermost one named "insert".
            ClearWritingState("insert");
        }

        private void SetWritingState(string name)
        {
            using (SQLiteCommand c = new SQLiteCommand("SAVEPOINT " + name, connection))
                c.ExecuteNonQuery();
        }

        private void ClearWritingState(string name)
        {
            using (SQLiteCommand c = new SQLiteCommand("RELEASE SAVEPOINT " + name, connection))
                c.ExecuteNonQuery();
        }

        private void CloseConnection()
        {
            if (connection != null)
            {
                connection.Close();
                connection.Dispose();
            }

            // Set to null even when already null, so most methods fail with NullReferenceException
            // until OpenShard runs again.
            connection = null;

            // The prepared commands are disposed but the fields are kept; PrepareCommands replaces
            // them on the next open.
            if (insertSampleCommand != null)
                insertSampleCommand.Dispose();

            if (insertValueCommand != null)
                insertValueCommand.Dispose();
        }

        private static string LoadEmbeddedSql(string name)
        {
            // Resource names are the assembly namespace path plus the file name; a missing
            // resource throws FileNotFoundException carrying that name.
            string script = "BraneRix.DataEngine.Garrezo2FileFormat.SQLScripts." + name;
            Stream scriptStream = Assembly.GetExecutingAssembly().GetManifestResourceStream(script);

            if (scriptStream == null)
            {
                throw new FileNotFoundException(name);
            }

            // Reads the whole script into one string for a single command text.
            StreamReader sr = new StreamReader(scriptStream);
            string scriptText = sr.ReadToEnd();
            scriptStream.Close();

            return scriptText;
        }

        public void Dispose()
        {
            // Reads subject.Name, so Dispose expects OpenShard to have set the subject.
            logger.InfoFormat("Unloading database for Garrezo2File for subject named '{0}'", subject.Name);
            CloseConnection();
        }
    }
}
