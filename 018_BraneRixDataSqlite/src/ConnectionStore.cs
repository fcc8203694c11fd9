/*
 * Holds one SQLite connection and counts nested transaction calls on it. Only the outermost
 * BeginTransaction opens a real transaction. Each commit or cancel decrements the counter, and
 * only the call that brings it to zero commits or rolls back, then disposes the transaction and
 * clears it. Calls must stay paired: going below zero throws ApplicationException.
 */
namespace BraneRix.Data.Sqlite
{
    class ConnectionStore
    {
        private readonly Microsoft.Data.Sqlite.SqliteConnection _connection;
        private Microsoft.Data.Sqlite.SqliteTransaction _transaction;
        /// <summary>
        /// Nesting depth: 0 means no open transaction and Transaction is null.
        /// </summary>
        private int _transactionCount;

        public ConnectionStore(Microsoft.Data.Sqlite.SqliteConnection connection)
        {
            _connection = connection;
        }

        public void BeginTransaction()
        {
            if (_transactionCount == 0)
            {
                _transaction = _connection.BeginTransaction();
            }
            _transactionCount++;
        }

        public void CommitTransaction()
        {
            // An inner commit only lowers the depth. Its work becomes durable only when the
            // outermost call commits.
            _transactionCount--;
            if (_transactionCount < 0)
            {
                throw new System.ApplicationException();
            }
            if (_transactionCount == 0)
            {
                try
                {
                    _transaction.Commit();
                }
                finally
                {
                    _transaction.Dispose();
                    _transaction = null;
                }
            }
        }

        public void CancelTransaction()
        {
            // An inner cancel only lowers the depth. A rollback happens only if the outermost call
            // is a cancel.
            _transactionCount--;
            if (_transactionCount < 0)
            {
                throw new System.ApplicationException();
            }
            if (_transactionCount == 0)
            {
                _transaction.Rollback();
                _transaction.Dispose();
                _transaction = null;
            }
        }

        public Microsoft.Data.Sqlite.SqliteConnection Connection
        {
            get { return _connection; }
        }

        public Microsoft.Data.Sqlite.SqliteTransaction Transaction
        {
            get { return _transaction; }
        }
    }
}
