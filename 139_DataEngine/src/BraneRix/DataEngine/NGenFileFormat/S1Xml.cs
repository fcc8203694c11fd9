/*
 * Holds the file extensions for group and scoring files and builds the date-based file names that
 * the scoring writer uses.
 */
using System;

using BraneRix.ComponentModel;

namespace BraneRix.DataEngine.NGenFileFormat
{
    public class S1Xml
    {
        public const string GroupFileExtension = "grp";
        public const string ScoringFileExtension = "scr";

        private S1Xml() // so we can't instantiate it out side of class can only use constants :)
        {
        }

        internal static string CreateFileName(DateTime date)
        {
            return CreateFileName(date, string.Empty);
        }

        internal static string CreateFileName(DateTime date, string suffix)
        {
            var format = "{0}-{1}-{2}@{3}_{4}_{5}{6}";
            // Fields are not zero-padded: month 3, day 5, hour 9, minute 7 and second 2 give
            // "<year>-3-5@9_7_2", followed by the suffix.
            return string.Format(format, date.Year, date.Month, date.Day, date.Hour, date.Minute, date.Second, suffix);
        }

        internal static string CreateFileName(string first, string second)
        {
            // Joins a name and an extension with a dot, so "a" and "scr" give "a.scr".
            var format = "{0}.{1}";
            return string.Format(format, first, second);
        }
    }
}
