namespace BraneRix.DataEngine.BrarovanFileFormat
{
	/// <summary>
	/// Written from its callers: the file names of an EBM recording folder, which no part gives (chosen, see the README):
	/// one signal per "*.ebm" file.
	/// </summary>
	internal static class BrarovanRecordingStorage
	{
		public const string FileFilter = "*.ebm";
	}

	/// <summary>
	/// Written from its callers (chosen names): the subject XML file and the recording's compound info file that
	/// EBMLoader.LoadRecordingInfo reads when present.
	/// </summary>
	internal static class TextStorage
	{
		public const string EBM_INFO = "SubjectInfo.xml";
		public const string INFO_FILE = "RecordingInfo.ebi";
	}
}
