using System;
using System.Globalization;

namespace Lorvitor.SystemUtilities
{
    /// <summary>
    /// Double parsing and formatting that reads both '.' and ',' as the decimal point.
    /// </summary>
    public sealed class DoubleUtils
    {
        /// <summary>
        /// Compares double values with a specific delta. Returns the same value as 
        /// CompareTo would do.
        /// </summary>
        public static int CompareDoubleValues(double p1, double p2, double delta)
        {
            // With delta 0.001, 1.0005 vs 1.0 gives 0 and 1.01 vs 1.0 gives 1. NaN on either side
            // gives -1.
            double res = p1 - p2;

            if (Math.Abs(res) <= delta)
                return 0;

            if (res > 0)
                return 1;

            return -1;
        }

        /// <summary>
        /// Converts a string from '.', to ',' based on the current locale depending on whether ',' or '.' is being used.
        /// This routine only converts . or , based settings and switches it to the current locale.
        /// </summary>
        /// <param name="data">Numeric value as a string</param>
        public static double LocaleIndependentDouble(string data)
        {
            // Input must have no group separators, because every '.' and ',' becomes the current
            // decimal separator. Parsing uses the current culture.
            data = data.Replace(".", NumberFormatInfo.CurrentInfo.NumberDecimalSeparator);
            data = data.Replace(",", NumberFormatInfo.CurrentInfo.NumberDecimalSeparator);
            return double.Parse(data);
        }

        /// <summary>
        /// Converts a double value to a string with up to 19 decimal places,
        /// always using '.' as the decimal separator.
        /// </summary>
        public static string DoubleValueToString(double val)
        {
            // The output passes through the current culture, so ',' is swapped back to '.'. Double
            // formatting keeps at most 15 significant digits.
            return (val.ToString("0.###################").Replace(',', '.'));
        }


        /// <summary>
        /// Converts a double value to the maximum possible scale without losing
        /// precision. For example 0.02 * 100 = 1.9999999999999998. This function
        /// converts the value into the maximum value scale (15) without losing
        /// precision (which 0.###################f does).
        /// </summary>
        public static double DoubleToMaximumScalePrecision(double val)
        {
            // A round trip through 15-digit text turns 1.9999999999999998 into "2" and then 2.0.
            return DoubleStringToValue(DoubleValueToString(val));
        }

        public static double DoubleStringToValue(string doubleVal)
        {
            return Convert.ToDouble(doubleVal.Replace(",", "."), CultureInfo.InvariantCulture);
        }

        public static bool TryParseInvariant(string text, out double value)
        {
            if (string.IsNullOrEmpty(text))
            {
                value = double.NaN;
                return false;
            }

            // ',' is always read as a decimal point, so "1,000" gives 1. Null or empty text gives
            // NaN and false.
            return double.TryParse(text.Replace(",", "."), NumberStyles.Any, CultureInfo.InvariantCulture, out value);
        }
    }
}
