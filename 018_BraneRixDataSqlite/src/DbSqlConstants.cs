/*
 * SQL names and format strings, with {0}, {1} and {2} filled by string.Format. ID is the id column
 * name that BaseData uses in its id, count and delete queries.
 */
namespace BraneRix.Data.Sqlite
{
    public static class DbSqlConstants
    {
        public static class Schema
        {
            internal const string ID = "id";
            internal const string Tables = "Tables";
            internal const string TableNameFilter = "Table_Name = '{0}'";
            internal const string SqlSelectLimit1 = "SELECT {0} FROM {1} ORDER BY {0} DESC LIMIT 1";
            internal const string SqlSelectWhere = "SELECT * FROM {0} WHERE {1}";
            internal const string InsertIntoValues = "INSERT INTO {0}({1}) VALUES({2})";
        }
    }
}
