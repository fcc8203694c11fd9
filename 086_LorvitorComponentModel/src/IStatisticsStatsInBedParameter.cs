/*
 * Parameter evaluated against one IStatsInPeriod, which exposes InBed, InAnalysis and Unfiltered
 * statistics, plus the statistics manager. The value is returned as an object or a string.
 */
namespace Lorvitor.ComponentModel
{
	public interface IStatisticsStatsInBedParameter : IParameter
	{
		object? GetValue(IStatisticsManager statistics, IStatsInPeriod period);
		string GetValueAsString(IStatisticsManager statistics, IStatsInPeriod period);
	}
}
