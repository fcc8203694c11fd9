/*
 * Holds string keys for playback and subject settings; each constant's value is spelled the same
 * as its name.
 */
namespace BraneRix.Devices.ReplayDeviceUI
{
	internal static class ReplayDeviceUIConstants
	{
		internal const string PlaybackSpeed = "PlaybackSpeed";
		internal const string RecordingPath = "RecordingPath";
		internal const string CustomSubjectInfo = "CustomSubjectInfo";
		internal const string PatientName = "PatientName";
		internal const string PatientID = "PatientID";
		internal const string SubjectInformation = "SubjectInformation";
	}
}
