/*
 * Holds localized month and weekday name tables loaded from the resource strings, plus two UTC
 * offset strings computed once from the local time zone. The name getters hand out copies, so
 * callers such as the event property token can index or keep them without altering the shared
 * tables. The month tables carry a blank first slot so a DateTime month number (1 to 12) indexes
 * them directly. The weekday tables start at Sunday to match DayOfWeek order.
 */
using System;

namespace BraneRix.Logging.Common
{
    internal sealed class Constants
    {
        /// <summary>
        /// Index 0 is a placeholder, so DateTime.Month values 1 through 12 land on January through
        /// December without subtracting one.
        /// </summary>
        private static readonly string[] _monthNames = new string[] { "",
            BraneRix.Logging.Resources.Strings.MonthJanuary,
            BraneRix.Logging.Resources.Strings.MonthFebruary,
            BraneRix.Logging.Resources.Strings.MonthMarch,
            BraneRix.Logging.Resources.Strings.MonthApril,
            BraneRix.Logging.Resources.Strings.MonthMay,
            BraneRix.Logging.Resources.Strings.MonthJune,
            BraneRix.Logging.Resources.Strings.MonthJuly,
            BraneRix.Logging.Resources.Strings.MonthAugust,
            BraneRix.Logging.Resources.Strings.MonthSeptember,
            BraneRix.Logging.Resources.Strings.MonthOctober,
            BraneRix.Logging.Resources.Strings.MonthNovember,
            BraneRix.Logging.Resources.Strings.MonthDecember };

        /// <summary>
        /// Same layout as the full names: slot 0 is padding and slots 1 to 12 follow the months in
        /// order.
        /// </summary>
        private static readonly string[] _monthShortNames = new string[] { "",
            BraneRix.Logging.Resources.Strings.MonthShortJan,
            BraneRix.Logging.Resources.Strings.MonthShortFeb,
            BraneRix.Logging.Resources.Strings.MonthShortMar,
            BraneRix.Logging.Resources.Strings.MonthShortApr,
            BraneRix.Logging.Resources.Strings.MonthShortMay,
            BraneRix.Logging.Resources.Strings.MonthShortJun,
            BraneRix.Logging.Resources.Strings.MonthShortJul,
            BraneRix.Logging.Resources.Strings.MonthShortAug,
            BraneRix.Logging.Resources.Strings.MonthShortSep,
            BraneRix.Logging.Resources.Strings.MonthShortOct,
            BraneRix.Logging.Resources.Strings.MonthShortNov,
            BraneRix.Logging.Resources.Strings.MonthShortDec };

        /// <summary>
        /// Ordered Sunday first because DayOfWeek casts Sunday to 0 and Saturday to 6, and the
        /// event token uses that value as the index.
        /// </summary>
        private static string[] _weekdayNames = new string[] {
            BraneRix.Logging.Resources.Strings.DaySunday,
            BraneRix.Logging.Resources.Strings.DayMonday,
            BraneRix.Logging.Resources.Strings.DayTuesday,
            BraneRix.Logging.Resources.Strings.DayWednesday,
            BraneRix.Logging.Resources.Strings.DayThursday,
            BraneRix.Logging.Resources.Strings.DayFriday,
            BraneRix.Logging.Resources.Strings.DaySaturday };

        private static string[] _weekdayShortNames = new string[] {
            BraneRix.Logging.Resources.Strings.DayShortSun,
            BraneRix.Logging.Resources.Strings.DayShortMon,
            BraneRix.Logging.Resources.Strings.DayShortTue,
            BraneRix.Logging.Resources.Strings.DayShortWed,
            BraneRix.Logging.Resources.Strings.DayShortThu,
            BraneRix.Logging.Resources.Strings.DayShortFri,
            BraneRix.Logging.Resources.Strings.DayShortSat };

        /// <summary>
        /// Both offsets come from the "zzz" format of local dates, which gives a signed
        /// hours:minutes offset such as +01:00. They are fixed when the type initializes and are
        /// not recomputed afterwards.
        /// </summary>
        internal static readonly string ISO_8601_TIME_ZONE;
        internal static readonly string ISO_8601_DAYLIGHT_SAVINGS_TIME_ZONE;

        static Constants()
        {
            // A July date yields the offset in effect mid-year, stored under the plain time zone
            // name; the January date below fills the daylight-savings name.
            DateTime date1 = new DateTime(2000, 7, 1);
            ISO_8601_TIME_ZONE = date1.ToString("zzz");
            DateTime date2 = new DateTime(2000, 1, 1);
            ISO_8601_DAYLIGHT_SAVINGS_TIME_ZONE = date2.ToString("zzz");
        }

        public readonly string NEW_LINE = new string(new char[] { '\r', '\n' });

        internal static string[] MonthNames
        {
            get
            {
                // Returns a fresh copy on each call so callers cannot overwrite entries in the
                // shared static table; the other three getters follow the same pattern.
                string[] names = _monthNames;
                string[] result = new string[names.Length];
                Array.Copy(names, 0, result, 0, result.Length);
                return result;
            }
        }

        internal static string[] MonthShortNames
        {
            get
            {
                string[] shortNames = _monthShortNames;
                string[] result = new string[shortNames.Length];
                Array.Copy(shortNames, 0, result, 0, result.Length);
                return result;
            }
        }

        internal static string[] WeekdayNames
        {
            get
            {
                string[] names = _weekdayNames;
                string[] result = new string[names.Length];
                Array.Copy(names, 0, result, 0, result.Length);
                return result;
            }
        }

        internal static string[] WeekdayShortNames
        {
            get
            {
                string[] shortNames = _weekdayShortNames;
                string[] result = new string[shortNames.Length];
                Array.Copy(shortNames, 0, result, 0, result.Length);
                return result;
            }
        }
    }
}
