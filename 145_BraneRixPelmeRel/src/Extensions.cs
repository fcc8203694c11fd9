/*
 * Extension methods that decide whether two strings or two doubles differ, treating null and empty
 * strings alike and comparing non-empty strings under the current culture.
 */
#region using

using System;

#endregion

namespace BraneRix.PelmeRel
{
    public static class Extensions
    {
        public static bool IsDifferentTo(this string one, string another)
        {
            if (string.IsNullOrEmpty(one))
                return !string.IsNullOrEmpty(another);
            if (string.IsNullOrEmpty(another))
                return !string.IsNullOrEmpty(one);
            return !one.Equals(another, StringComparison.CurrentCulture);
        }

        public static bool IsDifferentTo(this double one, double another)
        {
            // Counting NaNs covers three cases: NaN vs 1.0 gives 1, so they differ; NaN vs NaN
            // gives 2, so they match; with no NaN, plain equality decides.
            var isNanCount = (double.IsNaN(one) ? 1 : 0) + (double.IsNaN(another) ? 1 : 0);
            return isNanCount == 1 || isNanCount == 0 && !one.Equals(another);
        }
    }
}
