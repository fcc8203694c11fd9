/*
 * Setup parser generations with explicit numbers: Undefined is -1, OldLegacy 1, NewLegacy 2,
 * FirstGen 3, SecondGen 4 and T3PSG 666.
 */
namespace Lorvitor.ComponentModel
{
	public enum SetupParserVersion
	{
		Undefined = -1,
		OldLegacy = 1,
		NewLegacy,
		FirstGen,
		SecondGen,
		T3PSG = 666,
		/// <summary>
		/// Latest is an alias of SecondGen (4). If a newer generation is added, Latest stays 4
		/// until it is pointed at the new member.
		/// </summary>
		Unknown = Undefined, Latest = SecondGen,
		V2 = NewLegacy, V3 = FirstGen, V4 = SecondGen,
		UseMarkerInformationParser3 = FirstGen, UseMarkerInformationParser4 = SecondGen,
		T3Legacy = OldLegacy, T3LegacyUTC2 = NewLegacy, T3PSuiteLegacy = T3PSG,
		WavesetupV2 = V2,
		Lorvitor6_V3_1 = V2
	}
}
