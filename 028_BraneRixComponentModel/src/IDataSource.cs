/*
 * Abstracts a database source: its open connection, an optional current transaction, adapter
 * creation for query text, and transaction and close control.
 */
using System.Data.Common;

namespace BraneRix.ComponentModel
{
    public interface IDataSource
    {
        void CloseActive();

        void CloseAll();

        DbConnection Connection { get; }

        DbDataAdapter CreateAdapter(string query);

        /// <summary>
        /// Commands get this transaction only when it is not null.
        /// </summary>
        DbTransaction Transaction { get; }

        void BeginTransaction();

        void CommitTransaction();

        void CancelTransaction();
    }
}
