/*
 * How a recording is started. StartRecordingOnBeltsT3 is an alias of StartOnBelt (1).
 */
namespace Lorvitor.ComponentModel
{
	public enum StartRecordingType
	{
		Unspecified,
		StartOnBelt,
		Manual,
		Scheduled,
		StartRecordingOnBeltsT3 = StartOnBelt,
	}
}
