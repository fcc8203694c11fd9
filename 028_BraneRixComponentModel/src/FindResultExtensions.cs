/*
 * Extends find results with two operations: dropping entries related to another result, and
 * running one find per period and folding all outcomes into the first.
 */
using System.Data.Common;
using System.Linq;

namespace BraneRix.ComponentModel
{
    public static class FindResultExtensions
    {
        public static void RemoveRelated(this IFindResult result, IFindResult comparison, Period.Relation relation)
        {
            result.RemoveIf(p => comparison.Any(pp => pp.When(relation).IsRelatedTo(p)));
        }

        public static IFindResult Find(this IFindResult result, Periods periods, Period.Relation relation, Expression expression)
        {
            // Stays null when periods is empty, so the caller then receives null rather than an
            // empty result.
            IFindResult aggregate = null;
            foreach (var one in periods)
                if (aggregate == null)
                    aggregate = result.Find(one, relation, expression);
                else
                    aggregate.DirtyMergeWith(result.Find(one, relation, expression));
            return aggregate;
        }
    }
}
