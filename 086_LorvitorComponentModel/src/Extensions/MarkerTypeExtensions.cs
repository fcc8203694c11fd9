/*
 * Combines marker types into one filter expression and builds a confidence property key from a
 * type's classification.
 */
namespace Lorvitor.ComponentModel.Extensions
{
    public static class MarkerTypeExtensions
    {
        /// <summary>
        /// An empty array returns null. The first type is used as the starting expression and each
        /// later one is OR-ed in.
        /// </summary>
        public static Expression ToExpression(this MarkerType[] markerTypes)
        {
            Expression exp = null;
            foreach (var markerType in markerTypes)
            {
                if (exp == null)
                {
                    exp = markerType;
                    continue;
                }

                exp |= markerType;
            }

            return exp;
        }

        public static string ToConfidenceKey(this MarkerType type)
        {
            // The key is "Confidence-" followed by the classification name in upper case.
            return "Confidence-" +
                   type.Classification.ToString().ToUpperInvariant();
        }

    }
}
