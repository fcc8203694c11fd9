/*
 * Defines fixed identifiers and bit-flag enums for parameter methods: IUniquelyIdentifiable gives
 * an object a string Uid, MethodIds holds one constant GUID string per method, and two [Flags]
 * enums describe which models a method reads and which kinds of output it gives.
 * MethodFormats.ApplicableTo uses MethodOutputType masks to pick the formats that fit a method's
 * output.
 */
using System;

namespace Lorvitor.ParameterLibrary.Models
{
	public interface IUniquelyIdentifiable
	{
		string Uid { get; }
	}

	public static class MethodConstants
	{
		public static class MethodIds
		{
			/// <summary>
			/// Each id is a distinct const GUID string; consts are copied into calling assemblies
			/// at compile time, so after changing a value those callers must be rebuilt to see it.
			/// </summary>
			public const string MarkerAverageDuration = "DEA0E7C7-2368-4736-8F52-910A2B4948A3";

			public const string MarkerCount = "E6448A03-6CEF-4377-A50C-05C637035275";

			public const string MarkerCountPercentage = "BB926306-634D-4DB8-B0D1-A94516D2B5C8";

			public const string MarkerCountPercentageOfReference = "C3CEE0F8-A3BB-48FB-9EBB-42775A475F84";

			public const string MarkerCountPerHour = "F6CCF766-3B2B-4295-AA13-927733646F95";

			public const string MarkerDurationFrom = "FDF76723-CD85-4B7B-A8AE-FB00FE71F87F";

			public const string MarkerDurationPercentage = "CD1F9737-7C1C-4C57-81D4-B76E1EF1611A";

			public const string MarkerLongestDuration = "BBB7E517-CE6E-4DB3-9D9C-564DFB3A1035";

			public const string MarkerPeriodFrom = "DAF15728-E536-4819-8302-5CCDF0688A6F";

			public const string MarkerPeriodTo = "F6004FAC-4974-4ADC-97EE-DFFBB544DDFD";

			public const string MarkerShortestDuration = "A652638F-AB72-40BD-B24E-759BCDE06024";

			public const string MarkerTotalDuration = "BBBAD59E-8376-4AB7-9E13-05C03783885F";

			public const string PeriodDurationPercentage = "274B81D3-D636-4D70-8E35-36E24ABB2937";

			public const string PeriodStartTime = "4EC3CB78-8664-4F12-8E43-DC2832F85D50";

			public const string PeriodStopTime = "0E398E9C-C4B7-4EF9-BEDD-D092A0550C23";

			public const string PeriodTotalDuration = "EEF8D5F6-A56A-4BDC-9FA2-C749FFB73292";

			public const string SignalAverageValue = "F66B84B8-F431-4015-9114-29A2B122AC8F";

			public const string SignalCentileValue = "7D8029A3-408E-4DF3-892F-522237B418F9";

			public const string SignalEpochAverageDrop = "962E5607-84F6-441A-8C56-1539CE6C2A90";

			public const string SignalEpochAverageMax = "EBF12876-10DD-45EB-AC98-590E5A4A0141";

			public const string SignalEpochAverageMin = "FDEF923B-6207-48E0-AA5B-1877EE83ECC0";

			public const string SignalEpochMaxDrop = "B35C27E9-4F0A-4D88-966A-3018822B6E97";

			public const string SignalEpochMaxMax = "956B02E1-962F-4E80-96AA-C8903711CEE4";

			public const string SignalEpochMaxMin = "BE23093D-8584-4A43-A911-66A618DF9A00";

			public const string SignalEpochMinDrop = "4AEB2DA7-4F4F-4A40-8C1D-262876F965DF";

			public const string SignalEpochMinMax = "B28E3359-24A4-4F5B-A650-F0B5F78298A2";

			public const string SignalEpochMinMin = "2E03784B-53F2-4D82-9C6C-F9057AB366DF";

			public const string SignalMaximumValue = "BA6ECA59-071A-4EC3-81EC-6883C5AC9875";

			public const string SignalMedianValue = "BF833946-617E-4643-83A9-AA287A511123";

			public const string SignalMinimumValue = "E6409D0A-7434-41ED-BB93-648323146464";

			public const string SignalStdValue = "D1A3EF56-0165-4BC4-B14E-6581DA4A97A0";

			public const string SignalTotalDuration = "4A91EEF0-E468-4423-B631-52BC9C6946B7";

			public const string SignalTotalDurationPercentage = "05FE4695-2508-449F-86C3-34445FE0E3E2";
		}
	}

	/// <summary>
	/// Members are distinct powers of two, so they combine with |: Marker | Signal is 6. None is 0
	/// and has no bits, so masking any value with it gives 0.
	/// </summary>
	[Flags]
	public enum MethodModelType
	{
		None = 0,
		Period = 1,
		Marker = 2,
		Signal = 4
	}

	/// <summary>
	/// ApplicableTo keeps a format when (format.OutputType &amp; requested) == requested: a format
	/// typed Duration | Percentage (12) fits a request for Duration (4), since 12 &amp; 4 is 4, but
	/// not one for Count. There is no zero member, and a request of 0 fits every format.
	/// </summary>
	[Flags]
	public enum MethodOutputType
	{
		Count = 1,
		DateTime = 2,
		Duration = 4,
		Percentage = 8,
		FloatingValue = 16,
		IntegerValue = 32,
		/// <summary>
		/// Any is 63, all six bits; a new output flag must be added here for Any to include it.
		/// </summary>
		Any = Count | DateTime | Duration | Percentage | FloatingValue | IntegerValue,
	}
}
