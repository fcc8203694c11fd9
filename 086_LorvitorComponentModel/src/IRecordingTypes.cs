/*
 * Parameter contracts that compute a value, or its string form, from a recording plus extra
 * context: a periods manager, a statistics manager or subject info.
 */
namespace Lorvitor.ComponentModel
{
    /// <summary>
    /// Simplest variant: the recording alone is passed in to compute the value.
    /// </summary>
    public interface IRecordingParameter : IParameter
    {
        object GetValue(IRecording recording);
        string GetValueAsString(IRecording recording);
    }

    public interface IRecordingPeriodsParameter : IParameter
    {
        object GetValue(IRecording recording, IPeriodsManager periodsManager);
        string GetValueAsString(IRecording recording, IPeriodsManager periodsManager);
    }

    public interface IRecordingStatisticsParameter : IParameter
    {
        object GetValue(IRecording recording, IStatisticsManager statistics);
        string GetValueAsString(IRecording recording, IStatisticsManager statistics);
    }

    public interface IRecordingSubjectInfoParameter : IParameter
    {
        object GetValue(IRecording recording, ISubjectInfo subjectInfo);
        string GetValueAsString (IRecording recording, ISubjectInfo subjectInfo);
    }
}
