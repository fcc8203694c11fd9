/*
 * Shares one data instance per database file path and reference-counts it. Each Create with the
 * same path returns the same instance and raises its count. The instance's OnDispose event passes
 * a path to RemoveFileInstance, which lowers the count and, at the last reference, unhooks the
 * handler, closes connections and commands, and forgets the path. An empty or null path instead
 * gives a new, unshared in-memory instance on every call.
 */
using System.Collections.Generic;
using Lorvitor.ComponentModel;

namespace BraneRix.Data.Sqlite
{
    public static class DefaultData
    {
        /// <summary>
        /// Example: two Create("a.ndb") calls give the same instance with count 2; the first
        /// dispose lowers it to 1, and the second closes it.
        /// </summary>
        public static IData Create(string dbFile)
        {
            if (string.IsNullOrEmpty(dbFile)) return CreateInMemory();

            lock (_lock)
            {
                if (!_instances.ContainsKey(dbFile))
                {
                    var data = new AdoData(new InteropDataSource(dbFile));
                    data.OnDispose += RemoveFileInstance;
                    _instances[dbFile] = new Instance(1, data);
                }
                else
                {
                    _instances[dbFile].Count++;
                }

                return _instances[dbFile].Data;
            }
        }

        static void RemoveFileInstance(string dbFilePath)
        {
            if (!_instances.ContainsKey(dbFilePath)) return;

            lock (_lock)
            {
                var instance = _instances[dbFilePath];
                if (instance.Count == 1)
                {
                    instance.Data.OnDispose -= RemoveFileInstance;
                    instance.Data.CloseConnectionsAndCommands();
                    _instances.Remove(dbFilePath);
                }
                else
                {
                    _instances[dbFilePath].Count--;
                }
            }
        }

        public static IData CreateInMemory()
        {
            return new AdoData(new InteropDataSource());
        }

        /// <summary>
        /// Path-keyed registry, guarded by _lock when entries are created, changed or removed.
        /// </summary>
        static Dictionary<string, Instance> _instances = new Dictionary<string, Instance>();
        static object _lock = new object();

        internal class Instance
        {
            public int Count;
            public AdoData Data;

            public Instance(int count, AdoData data)
            {
                Count = count;
                Data = data;
            }
        }
    }
}
