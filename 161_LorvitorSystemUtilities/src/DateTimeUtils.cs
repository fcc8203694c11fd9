using System;
using System.Globalization;
using System.Threading;

namespace Lorvitor.SystemUtilities
{
    /// <summary>
    /// Date/DateTime Conversion Functions
    /// </summary>
    /// <remarks>
    /// These function are useful for transferring date to and from strings in business objects
    /// and with Web Services which should not require the use of localized objects.
    /// </remarks>
    public sealed class DateTimeUtils
    {
        /// <summary>
        /// Converts a Date/DateTime to a string
        /// </summary>
        /// <param name="val">DateTime or Date value to convert</param>
        /// <returns>DateTime value as a string</returns>
        public static string DateTimeToString(DateTime val)
        {
            // Invariant culture gives the same text on every machine, so DateTimeFromString can
            // read it back. Its general pattern has no fractional seconds, so a round trip drops
            // milliseconds.
            return val.ToString(CultureInfo.InvariantCulture);
        }

        /// <summary>
        /// Converts a Date/DateString into Date/DateTime with invariant localization
        /// to make it work for database access.
        /// </summary>
        /// <param name="val">Value to convert to a DateTime</param>
        /// <returns>Date value or Date.MinValue if value is null</returns>
        public static DateTime DateTimeFromString(string val)
        {
            // Convert.ToDateTime returns DateTime.MinValue for null. Empty or malformed text
            // throws FormatException.
            return Convert.ToDateTime(val, CultureInfo.InvariantCulture);
        }

        /// <summary>
        /// Returns the Minimum date of two dates.
        /// </summary>
        /// <param name="dt1">First date to test</param>
        /// <param name="dt2">Second date to test</param>
        /// <returns>date</returns>
        public static DateTime DateTimeMin(DateTime dt1, DateTime dt2)
        {
            // DateTime comparison uses ticks only and ignores Kind.
            if (dt1 > dt2)
                return dt2;

            return dt1;
        }

        /// <summary>
        /// Returns the Maximum date of two dates
        /// </summary>
        /// <returns>date</returns>
        public static DateTime DateTimeMax(DateTime dt1, DateTime dt2)
        {
            if (dt1 > dt2)
                return dt1;

            return dt2;
        }

        /// <summary>
        /// Formats a DateTime as a chart tick label. There are specal cases for formatting time depending on the 
        /// minuteSkip parameter.
        /// </summary>
        public static string FormatTickLabel(DateTime tickDate, double minuteSkip)
        {
            // The current thread culture decides whether a 12-hour clock with a designator is
            // used.
            CultureInfo culture = Thread.CurrentThread.CurrentCulture;


            // *** Hours are too small to show always show a date
            if (minuteSkip >= 60 * 24)
                return tickDate.ToShortDateString();


            // *** Format time portion
            string seconds = tickDate.Minute.ToString("00");

            // True when the culture's short time pattern contains an AM/PM designator. A 12-hour
            // hour is then used and the designator is appended at the end.
            bool hasMilitaryTime = culture.DateTimeFormat.ShortTimePattern.IndexOf("tt", StringComparison.CurrentCultureIgnoreCase) >= 0;

            string ampm = (hasMilitaryTime) ? " " + tickDate.ToString("tt") : string.Empty;

            string timeFormat = (hasMilitaryTime) ? "hh" : "HH";
            // For example, 14:05 in a culture without a designator gives "14:05".
            string time = tickDate.ToString(timeFormat) + ":" + seconds;

            // *** Now show seconds and milliseconds if appropriate
            if (minuteSkip < 1)
            {
                string sec = tickDate.Second.ToString("00");
                time += ":" + sec;

                // Zero milliseconds are skipped so that trimming "0" cannot leave a bare ".".
                if (minuteSkip < 0.1 && tickDate.Millisecond != 0)
                {
                    string ms = tickDate.Millisecond.ToString("000");
                    time += "." + ms.TrimEnd('0');
                }
            }

            // The designator goes after seconds and milliseconds.
            time += ampm;

            return time;
        }


        /// <summary>
        /// Input is microseconds since 1970-01-01 and the result has Kind Unspecified. For example,
        /// 1,500,000 gives 00:00:01.5.
        /// </summary>
        public static DateTime ConvertUnixMicrosecondDateTimeToDateTime(ulong unixMicrosecs)
        {
            var unixOrigin = new DateTime(1970, 1, 1, 0, 0, 0, DateTimeKind.Unspecified);
            return unixOrigin.AddSeconds(unixMicrosecs * 1e-6);
        }

        public static ulong GetUnixTime(DateTime date)
        {
            var baseDate = new DateTime(1970, 1, 1);
            // The result is in microseconds, the unit ConvertUnixMicrosecondDateTimeToDateTime
            // expects. For example, 00:00:02 gives 2,000,000.
            return (ulong)((date - baseDate).TotalMilliseconds * 1000.0);
        }
    }
}
