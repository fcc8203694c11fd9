using System;
using System.Globalization;

namespace BraneRix.ComponentModel
{
    /// <summary>
    /// Provides extension methods for the <see cref="DateTime"/> class
    /// </summary>
    public static class DateTimeExtensions
    {
        /// <summary>
        /// Converts a <see cref="DateTime"/> object into a compact ISO date time format
        /// </summary>
        /// <param name="time">The DateTime value to convert</param>
        /// <param name="includeFractions">True to include milliseconds, otherwise false.</param>
        public static string ToCompactISOString(this DateTime time, bool includeFractions = false)
        {
            // Format strings go through the invariant culture, and the time has no offset or Z
            // marker. For example 20240131T081500.250.
            if (includeFractions) return time.ToString("yyyyMMdd'T'HHmmss.fff", CultureInfo.InvariantCulture);

            return time.ToString("yyyyMMdd'T'HHmmss", CultureInfo.InvariantCulture);
        }
    }
}
