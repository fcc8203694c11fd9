/*
 * Parameter computed from statistics together with the recording and its periods manager. The
 * caller supplies all three, and the value comes back as a nullable object or as text.
 */
namespace Lorvitor.ComponentModel
{
	public interface IStatisticsRecordingPeriodsParameter : IParameter
	{
		object? GetValue(IStatisticsManager statistics, IRecording recording, IPeriodsManager periodsManager);

		string GetValueAsString(IStatisticsManager statistics, IRecording recording, IPeriodsManager periodsManager);
	}
}
