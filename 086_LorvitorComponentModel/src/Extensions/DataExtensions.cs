/*
 * Turns database records into typed objects, reads and writes a database version setting, and
 * builds SQL condition text by putting values in place of '?' placeholders. A record becomes an
 * object by creating a fresh instance and letting it read itself; any failure is logged and yields
 * the type's default. The version is kept as text under "DatabaseVersion" in the "Settings" store,
 * which both Version and WriteVersion use.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using System.Text.RegularExpressions;
using log4net;
using Lorvitor.SystemUtilities.Extensions;

namespace Lorvitor.ComponentModel.Extensions
{
    public static class DataExtensions
    {
        static ILog _logger = LogManager.GetLogger(typeof(DataExtensions));

        /// <summary>
        /// T needs a public parameterless constructor for Activator.CreateInstance. If ReadFrom
        /// throws, the error is logged and default(T) is returned, which is null for reference
        /// types.
        /// </summary>
        public static T ConvertTo<T>(this Record record) where T : IDbSerializable
        {
            var value = Activator.CreateInstance<T>();
            var serializable = (IDbSerializable) value;
            try
            {
                serializable.ReadFrom(record);
            }
            catch (Exception ex)
            {
                _logger.Error("Could not convert item correctly", ex);
                value = default(T);
            }
            return value;
        }


        public static T[] ConvertTo<T>(this IEnumerable<Record> records) where T : IDbSerializable
        {
            // Failed conversions come back as default(T), and the null filter drops them when T is
            // a reference type.
            return records
                    .Select(record => record.ConvertTo<T>())
                    .Where(item => item != null)
                    .ToArray();
        }

        public static Version Version(this IData db)
        {
            object version = null;
            if (db != null)
            {
                var settings = SettingsPropertiesManager.LoadFromExternal(db, "Settings", string.Empty);
                if (settings != null)
                {
                    settings.Name = "ApplicationSettings";
                    version = settings.GetValue("DatabaseVersion", null);
                }
            }

            return version != null
                    ? new Version(version.ToString())
                    : new Version("0.0.0.0");
        }

        /// <summary>
        /// Does nothing when db is null; otherwise stores version.ToString() as a text setting.
        /// </summary>
        public static void WriteVersion(this IData db, Version version)
        {
            if (db != null)
            {
                var value = new SettingsValue("Settings",
                    "ApplicationSettings",
                    "DatabaseVersion",
                    FieldType.Text,
                    version.ToString(),
                    false,
                    string.Empty);
                SettingsPropertiesManager.SaveDirect(db, value);
            }
        }

        /// <summary>
        /// Example: "Name = '?' AND Id = ?" with ("o'clock", 5) gives "Name = 'o''clock' AND Id =
        /// 5". Empty input gives an empty string, and a placeholder count that differs from the
        /// value count returns the condition unchanged.
        /// </summary>
        internal static string CreateSqlCondition(string condition, params object[] values)
        {
            if (string.IsNullOrEmpty(condition))
                return string.Empty;

            // Check for correct number of '?', return condition if something is wrong
            var matches = Regex.Matches(condition, @"\?");
            if (matches.Count != values.Length)
                return condition;

            // Build the condition in a new string
            var sqlCondition = new StringBuilder();

            // Loop over the '?' from front to back, keeping the end index needed to cut out text to be replaced
            var endIndex = -1;
            for (var i = 0; i < matches.Count; i++)
            {
                var match = matches[i];
                // endIndex holds the position of the previous '?', so the text between two
                // placeholders is copied; a '?' at position 0 has nothing before it.
                if (match.Index > 0)
                    sqlCondition.Append(condition.Substring(endIndex + 1, match.Index - endIndex - 1));
                sqlCondition.Append(Sanitize(values[i].ToString()));
                endIndex = match.Index;
            }
            // Copies any text after the last placeholder.
            if (endIndex < condition.Length - 1)
                sqlCondition.Append(condition.Substring(endIndex + 1));

            return sqlCondition.ToString();
        }

        /// <summary>
        /// Replace all occurances of ' with ''.
        /// This will avoid odd conditions that can happen when the value of a variable in the string contains ' characters (i.e. o'clock)
        /// </summary>
        internal static string Sanitize(this string input)
        {
            return input.Replace("'", "''");
        }
    }
}
