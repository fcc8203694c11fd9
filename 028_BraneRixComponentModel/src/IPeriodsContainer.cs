/*
 * Anything that can convert its content into a Periods object.
 */
namespace BraneRix.ComponentModel
{
    public interface IPeriodsContainer
    {
        Periods ToPeriods();
    }
}
