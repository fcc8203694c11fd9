/*
 * Supplies a SQLite connection, readers, and transaction control. InteropDataSource implements it
 * with one connection per thread.
 */
namespace BraneRix.Data.Sqlite
{
    public interface IDataSource
    {
        void CloseActive();
        void CloseAll();

        Microsoft.Data.Sqlite.SqliteConnection Connection { get; }

        Microsoft.Data.Sqlite.SqliteDataReader CreateReader(string query, params object[] parameters);

        Microsoft.Data.Sqlite.SqliteTransaction Transaction { get; }

        void BeginTransaction();
        void CommitTransaction();
        void CancelTransaction();
    }
}
