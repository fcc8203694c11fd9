/*
 * Adds helpers to IFindResult: dropping items that relate to another result, running one search
 * per period and merging the results, testing for any content, and listing marker periods.
 */
using System.Collections.Generic;
using System.Linq;

namespace Lorvitor.ComponentModel
{
    public static class FindResultExtensions
    {
        public static void RemoveRelated(this IFindResult result, IFindResult comparison, Period.Relation relation)
        {
            // Removes every element m of result for which comparison.RelatesTo(m, relation) is
            // true.
            result.RemoveIf(m => comparison.RelatesTo(m, relation));
        }

        public static IFindResult Find(this IFindResult result, Periods periods, Period.Relation relation, Expression expression)
        {
            IFindResult merge = null;

            // The first period's result becomes the merge target, and each later result is folded
            // into it with DirtyMergeWith. With no periods the method returns null.
            foreach (var period in periods)
            {
                if (merge == null)
                {
                    merge = result.Find(period, relation, expression);
                }
                else
                {
                    merge.DirtyMergeWith(result.Find(period, relation, expression));
                }
            }

            return merge;
        }

        public static bool Any(this IFindResult result)
        {
            return !result.IsEmpty;
        }

        public static List<Period> MarkerPeriods(this IFindResult result)
        {
            return result.ToMarkers().Select(m => m.Period).ToList();
        }
    }
}
