/*
 * Builds the data layer over a SQLite source, backed either by the given file, which is created
 * when absent, or by an in-memory database.
 */
using System;
using BraneRix.ComponentModel;

namespace BraneRix.Data.Sqlite
{
    public static class DefaultData
    {
        public static IData Create(String dbFile)
        {
            var dataSource = new InteropDataSource(dbFile);
            return new AdoData(dataSource);
        }

        public static IData CreateInMemory()
        {
            var dataSource = new InteropDataSource();
            return new AdoData(dataSource);
        }
    }
}
