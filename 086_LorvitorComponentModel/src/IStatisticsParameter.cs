/*
 * Parameter whose value is read from an IStatisticsManager, either as an object (possibly null) or
 * as text.
 */
namespace Lorvitor.ComponentModel
{
	public interface IStatisticsParameter : IParameter
	{
		object? GetValue(IStatisticsManager statisticsManager);
		string GetValueAsString(IStatisticsManager statisticsManager);
	}
}
