namespace BraneRix.ComponentModel
{
    /// <summary>
    /// Names DbRelations uses: the id column of a stored row (DbSchema.ID) and its message text,
    /// in its plainest working form (the name as its text).
    /// </summary>
    internal static class DbEntity
    {
        public const string RelationsIdColumnName = DbSchema.ID;

        internal static class Strings
        {
            public static string EmptyRelations => "EmptyRelations";
        }
    }
}
