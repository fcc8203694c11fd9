/*
 * Contracts for building Periods from a marker query and signals, turning a container into
 * Periods, and reading parameter values through a periods manager.
 */
namespace Lorvitor.ComponentModel
{
    public interface IPeriodsBuilder
    {
        Periods CreatePeriods(IMarkerQuery query, ISignals signals, Periods limitingPeriods);
    }

    public interface IPeriodsContainer
    {
        Periods ToPeriods();
    }

    public interface IPeriodsManager
    {
        RecordingPeriod Active { get; }
    }

    public interface IPeriodsParameter : IParameter
    {
        object GetValue(IPeriodsManager periodsManager);
        string GetValueAsString(IPeriodsManager periodsManager);
    }
}
