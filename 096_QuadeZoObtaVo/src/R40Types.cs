// Types the files name, written from their callers (chosen values: see the README).
using System.Collections.Generic;

namespace QuadeZo.ObtaVo.Enums
{
}

namespace QuadeZo.ObtaVo.Interfaces
{
}

namespace QuadeZo.ObtaVo.Models
{
	/// <summary>The header's fixed texts: version fields (8 characters), the EDF+ mark, the dimension names and its errors.</summary>
	public partial class EdfHeader
	{
		private const string VERSION_1 = "0";
		private const string VERSION_2 = "2       ";
		private const string EDF_PLUS = "EDF+C";
		private const string UV = "uV";
		private const string mV = "mV";
		private const string Pct = "%";
		private const string INVALID_VERSION = "The header's version is not supported.";
		private const string INVALID_CHANNEL_COUNT = "The header gives no channels.";
	}

	/// <summary>The channel's descriptor fields as the write requests send them (the config manager checks the replies against them).</summary>
	public partial class Channel
	{
		public string Transducer => TransducerType.PadRight(24).Substring(0, 24);
		public string Dim => Dimension == Dimension.MILLIVOLTS ? "[mV]" : Dimension == Dimension.PERCENT ? "[%]" : "[uV]";
		public string PhyMin => PhysicalMinimum.ToString();
		public string PhyMax => PhysicalMaximum.ToString();
		public string DigMin => DigitalMinimum.ToString();
		public string DigMax => DigitalMaximum.ToString();
	}

	/// <summary>The protocol's control characters: each packet ends with a carriage return.</summary>
	public static class CharConst
	{
		public const char CR = '\r';
	}

	/// <summary>The address field every request is sent with (two 6-bit characters, see RequestPacket).</summary>
	public static class PacketPolarityOptionEnum
	{
		public const ushort PolarityPositive = 1025;
	}

	/// <summary>The amplifier's referential inputs by montage: the 10-20 system's and the mastoid references.</summary>
	public static class R40Constants
	{
		public static readonly List<int> CHANNELS_10_REF = new List<int> { 0, 1, 2, 3, 4, 5, 6, 7, 8, 9, 10, 11, 12, 13, 14, 15, 16, 17, 18, 19, 20 };
		public static readonly List<int> CHANNELS_M10_REF = new List<int> { 22, 23 };
	}
}

namespace QuadeZo.ObtaVo
{
	public static class R40
	{
		/// <summary>The signal-type kinds of the amplifier's EEG inputs.</summary>
		public static class SignalTypes
		{
			public const string EEG10System = "EEG";
			public const string EEG5Mastoids = "EEG";
			public const string EEGOther = "EEG";
		}
	}
}

namespace Lorvitor.CommonStrings
{
	/// <summary>The kind names the R40's channels fall back to.</summary>
	internal static class SignalTypes
	{
		public const string Unknown = "Unknown";
	}
}
