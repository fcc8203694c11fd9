/*
 * Derives a database file name from a storage path. A path that already has an extension is used
 * as is; otherwise "ndb" is appended, so "data/store" becomes "data/store.ndb".
 */
using System;
using System.IO;

namespace BraneRix.Data.Sqlite
{
    public static class Sqlite
    {
        private const string PlaceHolder = "{0}.{1}";

        public static String DbFileNameFromStoragePath(String path)
        {
            if (Path.HasExtension(path))
            {
                return path;
            }

            return String.Format(PlaceHolder, path, "ndb");
        }

        public static class Schema
        {
            internal const String DataSource = "data source={0}";
        }
    }
}
