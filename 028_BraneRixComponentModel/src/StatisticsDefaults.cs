using BraneRix.ComponentModel;

namespace BraneRix.ComponentModel
{
    /// <summary>Define how the statistics of an event shall be treated</summary>
    public static class StatisticsDefaults
    {
        // define the default setting to be used when a period is being created
        public const Period.Relation DefaultPeriodRelation = Period.Relation.StartsIn;
    }
}
