/*
 * Opens SQLite connections lazily, one per managed thread, keyed by thread id in a shared
 * dictionary. Each connection sits in a ConnectionStore, so transaction nesting is tracked per
 * thread: a thread's commands and transactions never touch another thread's connection. Readers
 * are built on the calling thread's connection and attached to that thread's open transaction. For
 * the in-memory string, every new SQLite ":memory:" connection opens its own empty database, so
 * each thread sees separate data. CloseAll and CloseActive dispose connections; the next access on
 * a thread opens a fresh one.
 */
using System.Collections.Generic;
using System.IO;
using System.Threading;

namespace BraneRix.Data.Sqlite
{
    class InteropDataSource : IDataSource
    {
        private readonly string _connectionString;
        /// <summary>
        /// Locked on every use: a temporary copy of the data (its own PadLock) shares this source.
        /// </summary>
        private readonly Dictionary<int, ConnectionStore> _connections;

        /// <summary>
        /// A static constructor runs once, before the type is first used, so the provider is set
        /// before any connection opens.
        /// </summary>
        static InteropDataSource()
        {
            // Microsoft.Data.Sqlite's native SQLite: sqlite3mc (SQLite with encryption)
            SQLitePCL.raw.SetProvider(new SQLitePCL.SQLite3Provider_sqlite3mc());
        }

        public InteropDataSource(string dbFile = null)
        {
            _connections = new Dictionary<int, ConnectionStore>();
            if (string.IsNullOrEmpty(dbFile))
            {
                _connectionString = CreateInMemoryConnectionString();
            }
            else
            {
                CreateDbFileIfItDoesNotExist(dbFile);
                _connectionString = CreateFileBasedConnectionString(dbFile);
            }
        }

        static void CreateDbFileIfItDoesNotExist(string dbFileName)
        {
            if (File.Exists(dbFileName)) return;
            // The file is created empty and closed at once, so no handle stays open when SQLite
            // opens the file.
            File.Create(dbFileName, 1, FileOptions.None).Close();
        }

        static string CreateFileBasedConnectionString(string dbFileName)
        {
            return string.Format("Data Source={0}", dbFileName);
        }

        static string CreateInMemoryConnectionString()
        {
            return string.Format("Data Source=:memory:");
        }

        /// <summary>
        /// The connection key is the managed thread id, so each thread gets its own connection.
        /// </summary>
        static int GetConnectionId()
        {
            return Thread.CurrentThread.ManagedThreadId;
        }

        Microsoft.Data.Sqlite.SqliteCommand CreateCommand(string query, params object[] parameters)
        {
            var command = new Microsoft.Data.Sqlite.SqliteCommand(query, Connection);
            BaseData.SetParametersOn(command, parameters);

            return command;
        }

        /// <summary>
        /// Microsoft.Data.Sqlite requires a command to carry the connection's open transaction, so
        /// the calling thread's transaction is attached. It is null when none is open.
        /// </summary>
        public Microsoft.Data.Sqlite.SqliteDataReader CreateReader(string query, params object[] parameters)
        {
            var command = CreateCommand(query, parameters);
            command.Connection = Connection;
            command.Transaction = Transaction;

            return command.ExecuteReader();
        }

        public Microsoft.Data.Sqlite.SqliteTransaction Transaction
        {
            get { return CurrentConnection.Transaction; }
        }

        public void BeginTransaction()
        {
            CurrentConnection.BeginTransaction();
        }

        public void CommitTransaction()
        {
            CurrentConnection.CommitTransaction();
        }

        public void CancelTransaction()
        {
            CurrentConnection.CancelTransaction();
        }

        public Microsoft.Data.Sqlite.SqliteConnection Connection
        {
            get
            {
                return CurrentConnection.Connection;
            }
        }

        /// <summary>
        /// Looks up or creates the calling thread's store under the dictionary lock. A new
        /// connection is opened before it is stored, so every stored connection is already open.
        /// </summary>
        ConnectionStore CurrentConnection
        {
            get
            {
                var connectionId = GetConnectionId();
                lock (_connections)
                {
                    if (_connections.ContainsKey(connectionId))
                    {
                        return _connections[connectionId];
                    }

                    var connection = new Microsoft.Data.Sqlite.SqliteConnection(_connectionString);
                    connection.Open();

                    _connections.Add(connectionId, new ConnectionStore(connection));
                    return _connections[connectionId];
                }
            }
        }

        /// <summary>
        /// Disposes every thread's connection and empties the map. Any transaction counters in the
        /// stores are discarded with them.
        /// </summary>
        public void CloseAll()
        {
            lock (_connections)
            {
                foreach (var connection in _connections.Values)
                {
                    connection.Connection.Dispose();
                }

                _connections.Clear();
            }
        }

        /// <summary>
        /// Only the calling thread's connection is closed; other threads keep theirs.
        /// </summary>
        public void CloseActive()
        {
            var connectionId = GetConnectionId();
            lock (_connections)
            {
                if (!_connections.ContainsKey(connectionId)) return;

                _connections[connectionId].Connection.Dispose();
                _connections.Remove(connectionId);
            }
        }
    }
}
