using Lorvitor.ComponentModel;

// Written from its callers: the namespace Lorvitor.DetectorLibrary.Extensions that AssociationRuleManager imports
// stands in no part. Its one called member, Find(period, use:), is FinderExtensions.Find(period, expression)
// (markers overlapping the period that match the expression) under the parameter name the caller uses.
namespace Lorvitor.DetectorLibrary.Extensions
{
    public static class FinderExtensions
    {
        public static IFindResult Find(this IFinder finder, Period period, Expression use)
            => Lorvitor.ScoringEngine.Core.FinderExtensions.Find(finder, period, use);
    }
}
