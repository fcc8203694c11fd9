/*
 * Date buckets for grouping studies, from today back to older ones.
 */
namespace BraneRix.UI.Core
{
    public enum DateRange
    {
        Today,
        ThisMonth,
        LastMonth,
        ThisYear,
        OlderStudies
    }
}
