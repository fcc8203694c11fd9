/*
 * Convenience overloads of IFinder.Find that fill in Period.Any, Period.Relation.Overlaps and
 * Expression.All for omitted arguments and return an empty EventContainer when the finder is null.
 * The Periods overload runs one search per period and folds the results together.
 */
using Lorvitor.ComponentModel;

namespace Lorvitor.ScoringEngine.Core
{
    public static class FinderExtensions
    {
        public static IFindResult Find(this IFinder finder)
        {
            return finder?.Find(Period.Any, Period.Relation.Overlaps, Expression.All) ?? new EventContainer();
        }

        public static IFindResult Find(this IFinder finder, Expression expression)
        {
            return finder?.Find(Period.Any, Period.Relation.Overlaps, expression) ?? new EventContainer();
        }

        public static IFindResult Find(this IFinder finder, Period period, Expression expression)
        {
            return finder?.Find(period, Period.Relation.Overlaps, expression) ?? new EventContainer();
        }

        public static IFindResult Find(this IFinder finder, Period period)
        {
            return finder?.Find(period, Period.Relation.Overlaps, Expression.All) ?? new EventContainer();
        }

        /// <summary>
        /// The first period's result becomes the accumulator and every later result is merged into
        /// it with DirtyMergeWith; with no periods an empty EventContainer is returned.
        /// </summary>
        public static IFindResult Find(this IFinder finder, Periods periods, Period.Relation relation, Expression expression)
        {
            IFindResult result = null;
            foreach (Period period in periods)
            {
                if (result == null)
                    result = finder.Find(period, relation, expression);
                else
                    result.DirtyMergeWith(finder.Find(period, relation, expression));
            }
            return result ?? new EventContainer();
        }
    }


}
