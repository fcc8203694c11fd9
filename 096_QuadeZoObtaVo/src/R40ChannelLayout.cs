/*
 * Describes a fixed recorder channel layout: two lists of channel numbers, and an EDF header that
 * registers each channel with its type, number, label and sample rate. Labels are fetched from
 * StringTable by id, so building the header decodes those strings through its cache. Channel
 * numbers skip 21, 24 to 27 and 31. The numbers returned by GetChannelGroupA (22, 23) and
 * GetChannelGroupB (28 to 30) are the same numbers that appear in the header.
 */
using QuadeZo.ObtaVo.Models;
using System.Collections.Generic;

internal static class R40ChannelLayout
{
	/// <summary>
	/// Each call builds a new list, so a caller can change it without affecting later calls.
	/// </summary>
	public static List<int> GetChannelGroupA()
	{
		return new List<int> { 22, 23 };
	}

	public static List<int> GetChannelGroupB()
	{
		return new List<int> { 28, 29, 30 };
	}

	/// <summary>
	/// Channels are added in ascending number order. Numbers 0 to 30, less the gaps, are
	/// ReferentialEEG, 32 and 33 are PolygraphicAC, and all of these take the caller's sampleRate.
	/// </summary>
	public static EdfHeader CreateEdfHeader(int sampleRate)
	{
		EdfHeader edfHeader = new EdfHeader();
		edfHeader.AddChannel(new R40Channel(TrackitChannelType.ReferentialEEG, 0, StringTable.Get(-998813874), sampleRate));
		edfHeader.AddChannel(new R40Channel(TrackitChannelType.ReferentialEEG, 1, StringTable.Get(-998813868), sampleRate));
		edfHeader.AddChannel(new R40Channel(TrackitChannelType.ReferentialEEG, 2, StringTable.Get(-998813862), sampleRate));
		edfHeader.AddChannel(new R40Channel(TrackitChannelType.ReferentialEEG, 3, StringTable.Get(-998813855), sampleRate));
		edfHeader.AddChannel(new R40Channel(TrackitChannelType.ReferentialEEG, 4, StringTable.Get(-998813848), sampleRate));
		edfHeader.AddChannel(new R40Channel(TrackitChannelType.ReferentialEEG, 5, StringTable.Get(-998813825), sampleRate));
		edfHeader.AddChannel(new R40Channel(TrackitChannelType.ReferentialEEG, 6, StringTable.Get(-998813946), sampleRate));
		edfHeader.AddChannel(new R40Channel(TrackitChannelType.ReferentialEEG, 7, StringTable.Get(-998813939), sampleRate));
		edfHeader.AddChannel(new R40Channel(TrackitChannelType.ReferentialEEG, 8, StringTable.Get(-998813932), sampleRate));
		edfHeader.AddChannel(new R40Channel(TrackitChannelType.ReferentialEEG, 9, StringTable.Get(-998813925), sampleRate));
		edfHeader.AddChannel(new R40Channel(TrackitChannelType.ReferentialEEG, 10, StringTable.Get(-998813918), sampleRate));
		edfHeader.AddChannel(new R40Channel(TrackitChannelType.ReferentialEEG, 11, StringTable.Get(-998813911), sampleRate));
		edfHeader.AddChannel(new R40Channel(TrackitChannelType.ReferentialEEG, 12, StringTable.Get(-998813904), sampleRate));
		edfHeader.AddChannel(new R40Channel(TrackitChannelType.ReferentialEEG, 13, StringTable.Get(-998814009), sampleRate));
		edfHeader.AddChannel(new R40Channel(TrackitChannelType.ReferentialEEG, 14, StringTable.Get(-998814002), sampleRate));
		edfHeader.AddChannel(new R40Channel(TrackitChannelType.ReferentialEEG, 15, StringTable.Get(-998813995), sampleRate));
		edfHeader.AddChannel(new R40Channel(TrackitChannelType.ReferentialEEG, 16, StringTable.Get(-998813988), sampleRate));
		edfHeader.AddChannel(new R40Channel(TrackitChannelType.ReferentialEEG, 17, StringTable.Get(-998813981), sampleRate));
		edfHeader.AddChannel(new R40Channel(TrackitChannelType.ReferentialEEG, 18, StringTable.Get(-998813974), sampleRate));
		edfHeader.AddChannel(new R40Channel(TrackitChannelType.ReferentialEEG, 19, StringTable.Get(-998813967), sampleRate));
		edfHeader.AddChannel(new R40Channel(TrackitChannelType.ReferentialEEG, 20, StringTable.Get(-998813960), sampleRate));
		edfHeader.AddChannel(new R40Channel(TrackitChannelType.ReferentialEEG, 22, StringTable.Get(-998814065), sampleRate));
		edfHeader.AddChannel(new R40Channel(TrackitChannelType.ReferentialEEG, 23, StringTable.Get(-998814058), sampleRate));
		edfHeader.AddChannel(new R40Channel(TrackitChannelType.ReferentialEEG, 28, StringTable.Get(-998814051), sampleRate));
		edfHeader.AddChannel(new R40Channel(TrackitChannelType.ReferentialEEG, 29, StringTable.Get(-998814043), sampleRate));
		edfHeader.AddChannel(new R40Channel(TrackitChannelType.ReferentialEEG, 30, StringTable.Get(-998814035), sampleRate));
		edfHeader.AddChannel(new R40Channel(TrackitChannelType.PolygraphicAC, 32, StringTable.Get(-998814027), sampleRate));
		edfHeader.AddChannel(new R40Channel(TrackitChannelType.PolygraphicAC, 33, StringTable.Get(-998814021), sampleRate));
		// The sample counter, channel 65, is given the constant 250 instead of sampleRate. With a
		// sampleRate of 500, for example, it gets half the value the other channels get.
		edfHeader.AddChannel(new R40Channel(TrackitChannelType.SampleCounter, 65, StringTable.Get(-998814143), 250));
		return edfHeader;
	}
}
