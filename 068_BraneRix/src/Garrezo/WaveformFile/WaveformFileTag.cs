/*
 * Internal copy of the waveform tag codes. It matches WaveformFileTagType from 5000 to 5043,
 * except that 5009 and 5040 carry an Int suffix, and it adds 5044 and 5045.
 */
namespace Garrezo.WaveformFile {
	internal enum WaveformFileTag {
		Unknown = 0,
		HeaderBegin = 5000,
		HeaderEnd = 5001,
		FileVersion = 5002,
		ChannelListPtr = 5003,
		BlockListPtr = 5004,
		ChanListBegin = 5005,
		ChanListEnd = 5006,
		ChannelBegin = 5007,
		ChannelEnd = 5008,
		/// <summary>
		/// The name ChannelId moves to 5045, so code that reads 5009 must use ChannelIdInt.
		/// </summary>
		ChannelIdInt = 5009,
		DataBlockBegin = 5010,
		DataBlockEnd = 5011,
		TicksPerSample = 5012,
		StartTime = 5013,
		EndTime = 5014,
		DataChunk = 5015,
		BlockListBegin = 5016,
		BlockListEnd = 5017,
		BlockEntryBegin = 5018,
		BlockEntryEnd = 5019,
		BlockPtr = 5020,
		Unused3 = 5021,
		StorageInfoBegin = 5022,
		StorageInfoType = 5023,
		StorageInfoEnd = 5024,
		AdLow = 5025,
		AdHigh = 5026,
		Unused1 = 5027,
		Unused2 = 5028,
		LowScale = 5029,
		HighScale = 5030,
		SuperIndexBegin = 5031,
		SuperSegmentBegin = 5032,
		SuperSegmentEnd = 5033,
		SuperIndexPtr = 5034,
		SuperEntryBegin = 5035,
		SuperEntryEnd = 5036,
		SuperIndexEnd = 5037,
		EarliestFileTime = 5038,
		LatestFileTime = 5039,
		SubjectIdInt = 5040,
		SubjectName = 5041,
		LocalTimeZoneID = 5042,
		AcqSuccessfullyCompleted = 5043,
		/// <summary>
		/// SubjectId (5044) and ChannelId (5045) have no counterpart value in WaveformFileTagType.
		/// </summary>
		SubjectId = 5044,
		ChannelId = 5045,
	}
}
