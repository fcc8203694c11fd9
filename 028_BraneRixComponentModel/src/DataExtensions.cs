using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using System.Text.RegularExpressions;
using BraneRix.ComponentModel;

namespace BraneRix.ComponentModel
{
    /// <summary>
    /// Provides extension methods for copying data from and to 
    /// <see cref="IDbSerializable"/> objects.
    /// </summary>
    /// <remarks>
    /// You can extend this class to provide similar methods for types
    /// beyond the ones currently in BraneRix components.
    /// </remarks>
    public static class DataExtensions
    {
        /// <summary>
        /// Copies a <see cref="T"/> value from a <see cref="Record"/>
        /// </summary>
        /// <typeparam name="T">The type (must be <see cref="IDbSerializable"/>)</typeparam>
        /// <param name="record">The record to copy from</param>
        public static T ConvertTo<T>(this Record record) where T : IDbSerializable
        {
            // Needs a public parameterless constructor on T; without one Activator throws
            // MissingMethodException at run time.
            T value = Activator.CreateInstance<T>();
            IDbSerializable serializable = value;
            serializable.ReadFrom(record);
            return value;
        }

        /// <summary>
        /// Copies an array of <see cref="T"/> values from an enumeration of <see cref="Record"/>
        /// </summary>
        /// <typeparam name="T">The type (must be <see cref="IDbSerializable"/>)</typeparam>
        /// <param name="records">The records to copy from</param>
        public static T[] ConvertTo<T>(this IEnumerable<Record> records) where T : IDbSerializable
        {
            // Evaluated eagerly by ToArray, so every record is read before the method returns.
            return records.Select(r => ConvertTo<T>(r)).ToArray();
        }

        /// <summary>
        /// Helper method to format a string with arguments
        /// </summary>
        /// <param name="sql">The string format</param>
        /// <param name="args">The arguments</param>
        internal static string FormatSql(string sql, object[] args)
        {
            // Null and empty input both give an empty string, even if args is non-empty.
            if (string.IsNullOrEmpty(sql)) return string.Empty;

            // Get indexes of arguments
            var indexes = Regex.Matches(sql, @"{(\d+)}");

            // Check that there are enough arguments
            if (indexes.Count != args.Length) return sql;

            // Re-assemble sql-string
            int lastIndex = -1;
            // The placeholder count must equal args.Length or the sql is returned unchanged,
            // unencoded. For "a={0} AND b={0}" with one arg, two matches against one arg leaves it
            // as is.
            var builder = new StringBuilder();

            for (int i = 0; i < indexes.Count; i++)
            {
                Match match = indexes[i];

                // Append text between arguments
                if (match.Index > 0)
                    builder.Append(sql, lastIndex + 1, match.Index - lastIndex - 1);

                // Encode and append argument
                builder.Append(FormatSqlArgument(args[i].ToString()));

                // lastIndex points at the closing brace. For "x={0}" the match sits at 2 with
                // length 3, so lastIndex is 4.
                lastIndex = match.Index + match.Length - 1;
            }

            // Append rest of sql-string after last index
            if (lastIndex < sql.Length - 1)
                builder.Append(sql, lastIndex + 1, sql.Length - lastIndex - 1);

            return builder.ToString();
        }

        /// <summary>
        /// Helper method to format a string with an argument
        /// </summary>
        /// <param name="unformatted">The unformatted string</param>
        internal static string FormatSqlArgument(string unformatted)
        {
            // Quotes are doubled so an argument cannot close a SQL string literal. For O'Brien the
            // result is O''Brien.
            return unformatted.Replace("'", "''");
        }
    }
}
