namespace BraneRix.ComponentModel
{
    /// <summary>
    /// SQL text helpers used by DbSchema.
    /// </summary>
    internal static class SqlStringExtensions
    {
        /// <summary>
        /// Doubles each single quote, so the text can stand between single quotes in SQL.
        /// </summary>
        public static string QuoteSql(this string text)
        {
            return text == null ? string.Empty : text.Replace("'", "''");
        }
    }
}
