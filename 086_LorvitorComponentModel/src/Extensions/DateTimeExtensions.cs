/*
 * Formats and parses compact ISO timestamps with the invariant culture, with or without six
 * fractional second digits. It also renders a time as a relative day label (today, yesterday, up
 * to nine days ago) followed by the clock time, and falls back to the short date for other days.
 */
using System;
using System.Globalization;
using Lorvitor.CommonStrings;

namespace Lorvitor.ComponentModel.Extensions
{
    public static class DateTimeExtensions
    {
        /// <summary>
        /// The quoted 'T' is a literal separator, so a value looks like yyyyMMddTHHmmss; the
        /// fraction form adds a dot and microseconds.
        /// </summary>
        private static string CompactISOStringFormat = "yyyyMMdd'T'HHmmss";
        private static string CompactISOStringFormatWithFractions = CompactISOStringFormat + ".ffffff";

        /// <summary>
        /// Same as ToIsoString but allows to exclude fractions in the return string.
        /// Example of return strings:
        /// 20190301T095013.123456
        /// 20190301T125012
        /// </summary>
        public static string ToCompactISOString(this DateTime time)
        {
            return time.ToCompactISOString(false);
        }

        /// <summary>
        /// Same as ToIsoString but allows to exclude fractions in the return string.
        /// Example of return strings:
        /// 20190301T095013.123456
        /// 20190301T125012
        /// </summary>
        public static string ToCompactISOString(this DateTime time, bool includeFractions)
        {
            return time.ToString(includeFractions ? CompactISOStringFormatWithFractions : CompactISOStringFormat, CultureInfo.InvariantCulture);
        }

        /// <summary>
        /// Same as FromIsoString but allows to exclude fractions in the passed string.
        /// </summary>
        public static DateTime FromCompactISOString(this string isoString)
        {
            DateTime newTime;
            // The fractional form is tried first. If neither format matches, the fallback
            // ParseExact throws a FormatException.
            if (!DateTime.TryParseExact(isoString, CompactISOStringFormatWithFractions, CultureInfo.InvariantCulture,
                DateTimeStyles.RoundtripKind, out newTime))
            {
                return DateTime.ParseExact(isoString, CompactISOStringFormat, CultureInfo.InvariantCulture,
                    DateTimeStyles.RoundtripKind);
            }

            return newTime;
        }

        // the extension form RecordingPeriodSelectionControl calls; TimeSpanUtils does the work
        public static string TimespanToFormatText(this TimeSpan span, bool includeSeconds) =>
            Lorvitor.SystemUtilities.TimeSpanUtils.TimespanToFormatText(span, includeSeconds);

        public static string DateTimeToText(this DateTime? time, bool includeSeconds)
        {
            // A null time gives null.
            return time?.DateTimeToText(includeSeconds);
        }

        public static string DateTimeToText(this DateTime time, bool includeSeconds)
        {
            // Subtracting midnight of the time's date gives Days as whole days since that
            // midnight. Example: 23:00 yesterday with now at 08:00 gives 1 day 8 hours, so Days is
            // 1 and the text is "Yesterday 23:00". A later time today gives 0, and a future date
            // gives a negative value that falls through to the date form.
            var deltaDays = DeviceClock.Now - time.Date;
            // The long and short time forms follow the current culture, so only the long form
            // shows seconds.
            var timeString = includeSeconds ? time.ToLongTimeString() : time.ToShortTimeString();
            if (deltaDays.Days == 0)
                return $"{Strings.Today} {timeString}";
            if (deltaDays.Days == 1)
                return $"{Strings.Yesterday} {timeString}";
            if (deltaDays.Days == 2)
                return $"{Strings.TwoDaysAgo} {timeString}";
            if (deltaDays.Days == 3)
                return $"{Strings.ThreeDaysAgo} {timeString}";
            if (deltaDays.Days == 4)
                return $"{Strings.FourDaysAgo} {timeString}";
            if (deltaDays.Days == 5)
                return $"{Strings.FiveDaysAgo} {timeString}";
            if (deltaDays.Days == 6)
                return $"{Strings.SixDaysAgo} {timeString}";
            if (deltaDays.Days == 7)
                return $"{Strings.WeekAgo} {timeString}";
            if (deltaDays.Days == 8)
                return $"{Strings.EightDaysAgo} {timeString}";
            if (deltaDays.Days == 9)
                return $"{Strings.NineDaysAgo} {timeString}";
            return $"{time.ToShortDateString()} {timeString}";
        }
    }
}
