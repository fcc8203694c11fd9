/*
 * Parameter whose value comes from a single period's IStatsInPeriod plus the recording and its
 * periods manager. It is returned as a nullable object or as text.
 */
namespace Lorvitor.ComponentModel
{
	public interface IStatsInPeriodRecordingPeriodsParameter : IParameter
	{
		object? GetValue(IStatsInPeriod stats, IRecording recording, IPeriodsManager periodsManager);

		string GetValueAsString(IStatsInPeriod stats, IRecording recording, IPeriodsManager periodsManager);
	}
}
