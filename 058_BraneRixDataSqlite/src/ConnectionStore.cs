/*
 * Wraps one SQLite connection and counts nested transaction requests. Only the outermost
 * BeginTransaction opens a real transaction, and only the commit or cancel that brings the count
 * back to zero ends it, so every begin must be matched by exactly one commit or cancel.
 */
using System;
using System.Data.Common;
using System.Data.SQLite;

namespace BraneRix.Data.Sqlite
{
    class ConnectionStore
    {
        readonly SQLiteConnection _connection;
        private DbTransaction _transaction;
        private int _transactionCount;

        public ConnectionStore(SQLiteConnection connection)
        {
            _connection = connection;
        }

        public void BeginTransaction()
        {
            // Example: begin, begin, commit leaves the count at 1 with the transaction still open,
            // and the next commit reaches 0 and commits.
            if (_transactionCount == 0)
            {
                _transaction = _connection.BeginTransaction();
            }
            _transactionCount++;
        }

        public void CommitTransaction()
        {
            _transactionCount--;

            if (_transactionCount < 0)
            {
                throw new ApplicationException();
            }

            if (_transactionCount == 0)
            {
                try
                {
                    _transaction.Commit();
                }
                finally
                {
                    // Disposing and clearing in finally means a failed commit still leaves no
                    // stale transaction for the next outermost begin.
                    _transaction.Dispose();
                    _transaction = null;
                }
            }
        }

        public void CancelTransaction()
        {
            _transactionCount--;

            if (_transactionCount < 0)
            {
                throw new ApplicationException();
            }

            if (_transactionCount == 0)
            {
                _transaction.Rollback();
                _transaction.Dispose();
                _transaction = null;
            }
        }

        public DbConnection Connection
        {
            get { return _connection; }
        }

        public DbTransaction Transaction
        {
            get { return _transaction; }
        }
    }
}
