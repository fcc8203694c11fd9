using System.Globalization;

namespace Lorvitor.ComponentModel
{
    /// <summary>
    /// Numbers as the signal XML stores them: culture-independent text that reads back to the same
    /// value (DerivedEpochSignal's epoch size).
    /// </summary>
    public static class DoubleTextExtensions
    {
        public static string DoubleValueToString(this double value) => value.ToString("R", CultureInfo.InvariantCulture);

        public static double DoubleStringToValue(this string text) => double.Parse(text, NumberStyles.Float, CultureInfo.InvariantCulture);
    }
}
