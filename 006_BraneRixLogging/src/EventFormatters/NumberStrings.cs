/*
 * Builds lookup tables of zero-padded decimal strings, so a number below the table size maps to
 * its text by index; each call builds a new array.
 */
namespace BraneRix.Logging.EventFormatters
{
    /// <summary>Tables of zero-padded numbers, indexed by the number, for fast timestamp formatting.</summary>
    internal static class NumberStrings
    {
        internal static string[] GetYearStrings()
        {
            return Table(10000, "D4");
        }

        internal static string[] GetTwoDigitStrings()
        {
            return Table(100, "D2");
        }

        internal static string[] GetMillisecondStrings()
        {
            return Table(1000, "D3");
        }

        /// <summary>
        /// With "D4", 7 becomes "0007", and 10000 entries cover years 0 to 9999.
        /// </summary>
        private static string[] Table(int count, string format)
        {
            var table = new string[count];
            for (int i = 0; i < count; i++) table[i] = i.ToString(format);
            return table;
        }
    }
}
