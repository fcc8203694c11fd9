/*
 * Shorthand overloads over IFinder.Find that fill in Period.Any, the Overlaps relation or
 * Expression.All when left out.
 */
using BraneRix.ComponentModel;

namespace Lorvitor.ScoringEngine.Core
{
  public static class FinderExtensions
  {
    public static IFindResult Find(this IFinder finder)
    {
      return finder.Find(Period.Any, Period.Relation.Overlaps, Expression.All);
    }

    public static IFindResult Find(this IFinder finder, Expression expression)
    {
      return finder.Find(Period.Any, Period.Relation.Overlaps, expression);
    }

    public static IFindResult Find(this IFinder finder, Period period, Expression expression)
    {
      return finder.Find(period, Period.Relation.Overlaps, expression);
    }

    public static IFindResult Find(this IFinder finder, Period period)
    {
      return finder.Find(period, Period.Relation.Overlaps, Expression.All);
    }

    /// <summary>
    /// Searches each period in turn and folds every later result into the first with
    /// DirtyMergeWith. An empty set of periods yields an empty EventContainer.
    /// </summary>
    public static IFindResult Find(this IFinder finder, Periods periods, Period.Relation relation,
                                  Expression expression)
    {
      IFindResult result = null;
      foreach (var period in periods)
      {
        if (result == null)
          result = finder.Find(period, relation, expression);
        else
        {
          result.DirtyMergeWith(finder.Find(period, relation, expression));
        }
      }
      return result ?? new EventContainer();
    }
  }
}
