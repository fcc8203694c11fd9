using BraneRix.DataEngine.EVRALIXFileFormat;

namespace BraneRix.DataEngine.EVRALIXFileFormat
{
	/// <summary>
	/// Identifiers and constants for the file format.
	/// </summary>
	public class EVRALIXEnums
	{
		public enum Generator : ushort
		{
			FileCVTData = 0,
			DataQuestLabPro3X = 1,
			DataQuestART1X20 = 2,
			DataQuestART21 = 3,
			DataQuestART30 = 4
		}
		
		public enum WaveformState : byte
		{
			Singleton = 0,
			FirstSegment = 1,
			MiddleSegment = 2,
			LastSegment = 3
		}
		
		/// <summary>
		/// Record type byte required at the start of each event log record.
		/// </summary>
		public const byte DQD_LOG_ID = 34;
		
		public const byte TRIPARS_ID = 33;
		
		public const byte TRIBURST_ID = 31;
		
		public const byte TRIDEFINE_ID = 30;
		
		public const string EventLogFileID = "LD";
		
		public const string ParameterFileID = "PD";
		
		public const string WaveformFileID = "WD";
		
		/// <summary>
		/// Parameters are sampled every 0.1 unit of time, not at 0.1 per second.
		/// </summary>
		public const double ParameterSamplingRate = 0.1;
		
		public const string EVRALIXName = "EVRALIX";
		
		public const byte DefaultSeed = 170;

		/// <summary>
		/// The header IDs the reader accepts (named by its callers; Written from the IDs above, the
		/// history being the event log that the scoring reader opens through the same header reader).
		/// </summary>
		public static class DataFileType
		{
			public const string Waveform = WaveformFileID;
			public const string Parameter = ParameterFileID;
			public const string History = EventLogFileID;
		}
	}
}
