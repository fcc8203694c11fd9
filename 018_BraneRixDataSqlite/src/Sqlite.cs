/*
 * Builds database file paths: a path without an extension gets ".ndb" appended, so "data/store"
 * becomes "data/store.ndb", and a path with an extension is kept unchanged.
 */
using System.IO;

namespace BraneRix.Data.Sqlite
{
    public static class Sqlite
    {
        const string PlaceHolder = "{0}.{1}";

        public static string DbFileNameFromStoragePath(string path)
        {
            if (Path.HasExtension(path)) return path;

            const string ext = "ndb";
            return string.Format(PlaceHolder, path, ext);
        }

        public static class Schema
        {
            internal const string DataSource = "data source={0}";
        }
    }
}
