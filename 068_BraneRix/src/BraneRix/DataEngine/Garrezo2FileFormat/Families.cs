/*
 * Defines two enums: a sample storage method and the numeric tag codes of a waveform file format,
 * running contiguously from 5000 to 5043. In both, Unknown = 0 is what an unassigned field or
 * default(...) yields.
 */
using System.Xml.Serialization;

namespace BraneRix.DataEngine.Garrezo2FileFormat {
	public enum DataStorageMethod {
		Unknown = 0,
		ScaledShorts = 1,
	}

	public enum WaveformFileTagType {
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
		/// In the Garrezo WaveformFileTag enum, code 5009 is named ChannelIdInt and ChannelId is
		/// 5045, so converting between the two enums must go by number, not by name.
		/// </summary>
		ChannelId = 5009,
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
		/// <summary>
		/// Likewise 5040 is SubjectIdInt in WaveformFileTag, whose SubjectId is 5044; casting 5044
		/// or 5045 into this enum gives a value with no name.
		/// </summary>
		SubjectId = 5040,
		SubjectName = 5041, 
		LocalTimeZoneID = 5042,
		AcqSuccessfullyCompleted = 5043,
	}
}
