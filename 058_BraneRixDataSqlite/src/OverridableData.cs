/*
 * Stacks two IData stores so that a local store overrides a global one. Merged reads such as
 * AllItems, All and the NonMatching methods return local data first, then add global data that
 * matches nothing already returned. Writes, deletes, transactions, raw queries, schema checks and
 * backups go to local only. Close, CloseAll and Dispose act on both stores. The count methods skip
 * the merge when global holds nothing relevant.
 */
using System;
using System.Collections.Generic;
using Lorvitor.ComponentModel;

namespace BraneRix.Data.Sqlite
{
    public class OverridableData : IData
    {
        private readonly IData local;
        private readonly IData global;

        public OverridableData(IData local, IData global)
        {
            // The fields are set before the null checks, but a null argument still throws, so the
            // object is never created with a missing store.
            this.local = local;
            this.global = global;

            if (this.local == null)
                throw new ArgumentNullException("local");
            if (this.global == null)
                throw new ArgumentNullException("global");
        }

        public IData Local
        {
            get { return local; }
        }

        public IData Global
        {
            get { return global; }
        }

        public IData Temporary
        {
            // Temporary data comes from the local store; global has no part in it.
            get { return local.Temporary; }
        }

        public void CloseAll()
        {
            local.CloseAll();
            global.CloseAll();
        }

        public void Close()
        {
            local.Close();
            global.Close();
        }

        public T[] ConvertTo<T>(IEnumerable<Record> records) where T : IDbSerializable
        {
            return local.ConvertTo<T>(records);
        }

        public T[] FilteredItems<T>(string filter, params object[] values) where T : IDbSerializable
        {
            Records items = Filtered<T>(filter, values);
            return ConvertTo<T>(items);
        }

        public T[] SearchForItems<T>(string searchText) where T : IDbSerializable
        {
            Records items = Search<T>(searchText);
            return ConvertTo<T>(items);
        }

        public bool Contains<T>(T item) where T : IDbSerializable
        {
            return local.Contains(item) || global.Contains(item);
        }

        public void Delete<T>(T item) where T : IDbSerializable
        {
            // Only local loses the item, so a matching global item can still appear in merged
            // reads afterwards.
            local.Delete(item);
        }

        public long Count<T>() where T : IDbSerializable
        {
            // With no global items of T there is nothing to merge, so local's count is returned as
            // is. Otherwise the merged list is built and its length counted. For example, 3 local
            // items plus 2 unmatched global items gives 5.
            if (global.Count<T>() == 0)
            {
                return local.Count<T>();
            }

            return AllItems<T>().Length;
        }

        public long CountFiltered<T>(string filter, params object[] values) where T : IDbSerializable
        {
            if (global.CountFiltered<T>(filter, values) == 0)
            {
                return local.CountFiltered<T>(filter, values);
            }

            // The count here comes from FilteredItems, which goes through Filtered and so reads
            // the local store only.
            return FilteredItems<T>(filter, values).Length;
        }

        public long CountQuery<T>(string query) where T : IDbSerializable
        {
            // Both stores are counted separately and the counts added, so a row the query finds in
            // both stores is counted twice.
            long a = global.CountQuery<T>(query);
            long b = local.CountQuery<T>(query);

            return b + a;
        }

        public T[] AllItems<T>() where T : IDbSerializable
        {
            List<T> output = new List<T>();
            T[] items = null;
            // Any exception from local is passed on to the caller.
            items = local.AllItems<T>();
            output.AddRange(items);

            // Any exception from global is swallowed, so the result then holds local items alone.
            try
            {
                if (items != null)
                {
                    T[] mandatories = global.NonMatchingItems(items);
                    output.AddRange(mandatories);
                }
            }
            catch {}

            return output.ToArray();
        }

        public Records NonMatching<T>(IEnumerable<T> items) where T : IDbSerializable
        {
            // The caller's items are copied so that local's results can be added to the exclusion
            // list without changing the caller's collection.
            List<T> items2 = new List<T>(items);

            Records local = this.local.NonMatching(items2);
            T[] localItems = this.local.ConvertTo<T>(local);

            items2.AddRange(localItems);

            // Global is asked to leave out both the caller's items and local's results, so global
            // never returns a record that local already supplied.
            Records result = global.NonMatching(items2);

            // Global's records are added into local's Records object, and that object is returned.
            local.Add(result);

            return local;
        }

        public T[] NonMatchingItems<T>(IEnumerable<T> items) where T : IDbSerializable
        {
            List<T> items2 = new List<T>(items);

            // Same chain as NonMatching, but with items. For example, if the caller gives {A} and
            // local returns {B}, global excludes {A, B}, may return {C}, and the output is {B, C}.
            T[] local = this.local.NonMatchingItems(items2);
            items2.AddRange(local);

            T[] global = this.global.NonMatchingItems(items2);

            List<T> output = new List<T>(local);
            output.AddRange(global);

            return output.ToArray();
        }

        public Records Filtered<T>(string filter, params object[] values) where T : IDbSerializable
        {
            // Only local is filtered; global records are not consulted.
            Records localItems = local.Filtered<T>(filter, values);

            return localItems;
        }

        public Records Search<T>(string searchText) where T : IDbSerializable
        {
            Records localRecords = local.Search<T>(searchText);
            return localRecords;
        }

        public Records All<T>() where T : IDbSerializable
        {
            Records localRecords = local.All<T>();
            T[] localItems = local.ConvertTo<T>(localRecords);
            // Global records not matching any local item are added. Unlike AllItems, exceptions
            // from global are not caught here.
            localRecords.Add(global.NonMatching(localItems));

            return localRecords;
        }

        public Records Children<T>(long parentId) where T : IDbSerializable
        {
            // Every call throws, whatever the parent id.
            throw new Exception("Not supported");
        }

        public long Write<T>(T item, AddRowInfoDelegate adder) where T : IDbSerializable
        {
            // All Write overloads store into local only; nothing in this class writes to global.
            return local.Write(item, adder);
        }

        public long Write<T>(T item) where T : IDbSerializable
        {
            return local.Write(item);
        }

        public List<Record> Write<T>(IEnumerable<T> content, AddRowInfoDelegate adder) where T : IDbSerializable
        {
            return local.Write(content, adder);
        }

        public List<Record> Write<T>(IEnumerable<T> content) where T : IDbSerializable
        {
            return local.Write(content);
        }

        public void DeleteAll<T>() where T : IDbSerializable
        {
            local.DeleteAll<T>();
        }

        public void Delete<T>(string filter, params object[] values) where T : IDbSerializable
        {
            local.Delete<T>(filter, values);
        }

        public void BeginTransaction()
        {
            // The transaction covers the local store only; global operations run outside it.
            local.BeginTransaction();
        }

        public void CommitTransaction()
        {
            local.CommitTransaction();
        }

        public void CancelTransaction()
        {
            local.CancelTransaction();
        }

        public void Dispose()
        {
            // Both stores are disposed, local first.
            if (local != null)
                local.Dispose();
            if (global != null)
                global.Dispose();
        }

        public T[] RunQueryFiltered<T>(string query, params object[] values) where T : IDbSerializable
        {
            // Raw queries and non-queries run against local alone, so global rows never appear in
            // their results.
            return local.RunQueryFiltered<T>(query, values);
        }


        public bool TableExists(string tableName)
        {
            return local.TableExists(tableName);
        }

        public void RunNonQuery(string query, params object[] values)
        {
            local.RunNonQuery(query, values);
        }

        public bool ColumnExists( string tableName, string columnName )
        {
            return local.ColumnExists(tableName, columnName);
        }

        // Members of Lorvitor.ComponentModel.IData that the old IData lacked: schema checks,
        // transactions and backups go to local, like the rest; Any looks in both, like Contains.
        public bool TableExists<T>() where T : IDbSerializable
        {
            return local.TableExists<T>();
        }

        public bool ContainsTable<T>() where T : IDbSerializable
        {
            return local.ContainsTable<T>();
        }

        public bool Any<T>() where T : IDbSerializable
        {
            // Any is true if either store holds an item of T, with local checked first.
            return local.Any<T>() || global.Any<T>();
        }

        public void ExecuteInTransaction(Action action)
        {
            local.ExecuteInTransaction(action);
        }

        public void BackupDatabase(string destination)
        {
            local.BackupDatabase(destination);
        }
    }
}
