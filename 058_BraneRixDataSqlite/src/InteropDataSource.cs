/*
 * Picks a file-based or in-memory connection string once at construction. A SQLite connection is
 * then opened lazily for each calling thread on first use. Commands, adapters and transaction
 * calls are all routed to that thread's ConnectionStore, so nested transaction counting is kept
 * per thread. In SQLite each connection to ":memory:" gets its own separate database, so in
 * in-memory mode threads see different data.
 */
using System;
using System.Collections.Generic;
using System.Data.Common;
using System.Data.SQLite;
using System.IO;
using System.Threading;
using BraneRix.ComponentModel;

namespace BraneRix.Data.Sqlite
{
    /// <summary>
    /// Keeps one connection per managed thread id; lookups and additions on the dictionary are locked.
    /// </summary>
    class InteropDataSource : IDataSource
    {
        private readonly string _connectionString;
        private readonly Dictionary<int, ConnectionStore> _connections;

        public InteropDataSource(string dbFile = null)
        {
            _connections = new Dictionary<int, ConnectionStore>();

            // A null or empty path selects the in-memory database.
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

        private static void CreateDbFileIfItDoesNotExist(string dbFileName)
        {
            if (File.Exists(dbFileName))
            {
                return;
            }

            // Creates a zero-length file and closes it at once. SQLite treats a zero-length file
            // as an empty database.
            FileStream fileStream = File.Create(dbFileName, 1, FileOptions.None);

            fileStream.Close();
        }

        static string CreateFileBasedConnectionString(string dbFileName)
        {
            return String.Format("Data Source={0}", dbFileName);
        }

        static string CreateInMemoryConnectionString()
        {
            return String.Format("Data Source=:memory:;Version=3;New=True;");
        }

        static int GetConnectionId()
        {
            return Thread.CurrentThread.ManagedThreadId;
        }

        public DbCommand CreateCommand(string sql)
        {
            return new SQLiteCommand(sql, (SQLiteConnection)Connection);
        }

        public DbDataAdapter CreateAdapter(string query)
        {
            return new SQLiteDataAdapter(query, (SQLiteConnection)Connection);
        }

        public DbTransaction Transaction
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

        public DbConnection Connection
        {
            get
            {
                return CurrentConnection.Connection;
            }
        }

        ConnectionStore CurrentConnection
        {
            get
            {
                int cid = GetConnectionId();

                // The lock guards the shared dictionary. The key is the thread id, so a thread
                // only ever gets back the store it created.
                lock (_connections)
                {
                    if (_connections.ContainsKey(cid))
                    {
                        return _connections[cid];
                    }

                    // The true argument selects the framework's connection-string parser. The
                    // connection is opened before it is stored, so callers always receive an open
                    // connection.
                    var c = new SQLiteConnection(_connectionString, true);
                    c.Open();
                    _connections.Add(cid, new ConnectionStore(c));
                    return _connections[cid];
                }
            }
        }

        /// <summary>
        /// Disposes the connection of every thread, not just the caller's. Each thread opens a new
        /// connection on its next access.
        /// </summary>
        public void CloseAll()
        {
            foreach (var c in _connections.Values)
            {
                c.Connection.Dispose();
            }
            _connections.Clear();
        }

        /// <summary>
        /// Affects only the calling thread's entry. That thread's next access opens a fresh
        /// connection, which in in-memory mode is a new empty database.
        /// </summary>
        public void CloseActive()
        {
            var cid = GetConnectionId();
            if (!_connections.ContainsKey(cid))
                return;
            _connections[cid].Connection.Dispose();
            _connections.Remove(cid);
        }
    }
}
