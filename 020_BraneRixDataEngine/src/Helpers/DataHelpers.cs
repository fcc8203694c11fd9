// Written from its callers: the property groups and keys under which a recording database holds its
// identity, as DatabaseCorruptionUtilities reads them. The texts are those RecordingInfo and
// SubjectInfo write (their Schema classes): "RecordingInfo"/"RecordingID", "SubjectInfo"/"SubjectGuid".
namespace BraneRix.DataEngine.Helpers
{
	public static class DataHelpers
	{
		public const string InformationPropertyGroup = "RecordingInfo";
		public const string ActualRecordingGuid = "RecordingID";
		public const string SubjectPropertyGroup = "SubjectInfo";
		public const string SubjectUniqueId = "SubjectGuid";
	}
}
