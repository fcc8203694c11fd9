/*
 * A parameter whose value is computed from an IStatistics object.
 */
namespace BraneRix.ComponentModel
{
    public interface IStatisticsParameter : IParameter
    {
        object GetValue(IStatistics stats);
    }
}
