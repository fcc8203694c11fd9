/*
 * Holds the default period relation for statistics, set to StartsIn.
 */
namespace Lorvitor.ComponentModel.Extensions
{
    public static class StatisticsDefaults
    {
        public const Period.Relation DefaultPeriodRelation = Period.Relation.StartsIn;
    }
}
