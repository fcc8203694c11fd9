/*
 * Range and validity checks for double values.
 */
namespace Lorvitor.SystemUtilities.Extensions
{
    public static class DoubleExtensions
    {
        /// <summary>
        /// Exclusive by default: 5.0.Between(5, 10) is false but true with includeBoundary set. NaN
        /// fails every comparison, so it is never between.
        /// </summary>
        public static bool Between(
            this double value,
            double lower,
            double upper,
            bool includeBoundary = false)
        {
            return includeBoundary
                ? value >= lower && value <= upper
                : value > lower && value < upper;
        }

     

        public static bool IsNanOrInfinity(this double value)
        {
            return double.IsNaN(value) ||
                   double.IsInfinity(value);
        }
    }
}
